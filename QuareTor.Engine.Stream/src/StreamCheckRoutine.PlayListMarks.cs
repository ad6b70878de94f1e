/*
 * Validates edits to PlayList marks and PlayItems. It checks a mark's type and a proposed mark
 * time against the mark's PlayItem, clip, video stream and neighbouring marks. It resets or
 * rechecks seamless connection flags when PlayItems are inserted, removed or reordered, and tests
 * whether a mark time lies on an I-picture. Each problem is written through LogCtrl to the Result
 * log window, and the caller gets back an AuthAppResult, a ConvertTime or a bool. The mark-time
 * check walks a fixed chain of lookups (PlayItem, stored mark, clip, video asset) and stops at the
 * first failure, so each later check can rely on the earlier ones having passed. The seamless
 * helpers change Connection_condition on PlayItems from the list and leave the pairwise
 * compatibility decision to CheckConnectCondition.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Objects.BD;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// Stream資料型態比較チェック管理クラス
    /// </summary>
    public partial class StreamCheckRoutine
    {
        #region Public Method
        /// <summary>
        /// Mark Typeチェック
        /// </summary>
        /// <param name="markType">Mark Type</param>
        /// <returns>成否、エラーメッセージ</returns>
        public static AuthAppResult ChkPlMarkMarkType(MarkType markType)
        {
            // The result starts as Error so the early return reports failure; only the final step
            // switches it to Success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Exactly three MarkType values are accepted. Any other value is logged with its
            // numeric form and rejected; for example, EntryMark passes, while any value outside
            // these three lands in this branch.
            if (markType != MarkType.EntryMark && markType != MarkType.LinkPoint && markType != MarkType.Mark_type)
            {
                // Invalid Mark Type が指定されています。(Mark Type:0x{0:X2})
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidMarkType, markType);
                // エラーを返す
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// PlayListMarkのmark_time_stampチェック
        /// </summary>
        /// <param name="playList">PlayList</param>
        /// <param name="plMark">チェック対象のPlayListMark</param>
        /// <param name="pmg">ProjectMng</param>
        /// <returns>成否、エラーメッセージ</returns>
        public static AuthAppResult ChkPlMarkMarkTimeStamp(PlayList playList, PlayList.PlayListMarkData plMark, ProjectMng pmg)
        {
            // The result stays Error through the whole chain of checks below. Each failing check
            // logs one message and returns it unchanged.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // The mark's Ref_to_PlayItem_id is used directly as a PlayItem index, so this is the
            // PlayItem the proposed values point at. A missing item is reported as an application
            // error.
            PlayItem playItem = playList.GetPlayItemByIdx(plMark.Ref_to_PlayItem_id);
            if (playItem == null)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return result;
            }

            // plMark carries the edited values, while the copy already stored in the PlayList is
            // found by ID. This lets the later checks compare the old position with the new one;
            // an ID the list does not hold is an application error.
            PlayList.PlayListMarkData existPlMark = playList.GetPlayListMarkDataByID(plMark.ID);
            if (existPlMark == null)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return result;
            }

            // A stored mark on PlayItem 0 that sits exactly on the IN_time of the looked-up
            // PlayItem is treated as the list's first entry mark. It may not be moved, whatever
            // new time is requested.
            if (existPlMark.Ref_to_PlayItem_id == 0 && existPlMark.Mark_time_stamp == playItem.IN_time)
            {
                // PlayListファイル内の先頭EntryIndexに対応するMarkの時刻は更新できません。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FirstPlmkIsNotMovable);
                // エラーを返す
                return result;
            }

            // The clip and then its video stream are needed below for the application type, the
            // slide-show type and the frame rate used to format time codes.
            if (!playItem.HasClip)
            {
                // PlayItemにclip情報が存在しません。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
                // エラーを返す
                return result;
            }

            // The clip is looked up with index 0 of the PlayItem, and a null result is an
            // application error.
            ClipInfo clipInfo = ClipStreamLib.GetClipInfo(playItem, 0, pmg);
            if (clipInfo == null)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return result;
            }

            // Only clips of the Movie application type allow the mark time to change.
            if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication)
            {
                // リンク元のStreamのApplicationTypeがMovie以外の場合、Mark_time_stampを変更することはできません。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotMovePlmk_AppTypeIsNotMovie);
                // エラーを返す
                return result;
            }

            // Without a video stream there is neither a video type to check nor a frame rate for
            // the time-code messages.
            if (!clipInfo.HasVideoStream)
            {
                // PlayItemからリンクしているClipにVideoStreamが存在しません。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClipInPlayItem);
                // エラーを返す
                return result;
            }

            // The stream asset is cast to VideoAsset. Its VideoType is used to reject slide shows,
            // and its FrameRateCode drives the time-code conversion in every error message below.
            VideoAsset videoAsset = (VideoAsset)clipInfo.VideoStream.StreamAsset;
            if (videoAsset == null)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return result;
            }

            // Both time-based and browsable slide shows are rejected.
            if (videoAsset.VideoType == VideoType.VideoType_TimebaseSlideShow || videoAsset.VideoType == VideoType.VideoType_BrowsableSlideShow)
            {
                // VideoTypeがSlide Showの場合、Mark Time Timestampを変更することはできません。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotMovePlmk_VideoTypeIsSlideShow);
                // エラーを返す
                return result;
            }

            // The allowed range is half-open: IN_time <= Mark_time_stamp < OUT_time. For example,
            // with IN_time 1000 and OUT_time 5000, a new time of 999 is rejected here, 1000
            // passes, and 5000 is rejected by the next check.
            if (playItem.IN_time > plMark.Mark_time_stamp)
            {
                // 変更後のMark Timeが、リンク元のPlayItemのIn_Timeより前の位置にあります。(変更後Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, 変更後PTS={4:D2}:{5:D2}:{6:D2}.{7:D2}, In Time:{8:D2}:{9:D2}:{10:D2}.{11:D2}, 変更後PTS={12:D2}:{13:D2}:{14:D2}.{15:D2})
                TCFrameMode tcFrameMode = ClipStreamLib.ConvFrameRate(videoAsset.FrameRateCode);
                // Time codes are computed only on this error path. Each value is converted twice,
                // once without and once with drop-frame counting, so the message can show both
                // forms for the mark and for IN_time.
                TimeCode markTCNonDrop = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, false);
                TimeCode markTCDropFrame = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, true);
                TimeCode inTCNonDrop = TimeConverter.STCToTimeCode(playItem.IN_time, tcFrameMode, false);
                TimeCode inTCDropFrame = TimeConverter.STCToTimeCode(playItem.IN_time, tcFrameMode, true);
                LogCtrl.OutPut(LogWindowType.Result, 
                    LogType.Error, 
                    ErrMsg.ErrStr_MarkTimeIsLessThanPiInTime,
                    markTCNonDrop.Hours,
                    markTCNonDrop.Minutes,
                    markTCNonDrop.Seconds,
                    markTCNonDrop.Frames, 
                    markTCDropFrame.Hours,
                    markTCDropFrame.Minutes,
                    markTCDropFrame.Seconds,
                    markTCDropFrame.Frames,
                    inTCNonDrop.Hours,
                    inTCNonDrop.Minutes,
                    inTCNonDrop.Seconds,
                    inTCNonDrop.Frames,
                    inTCDropFrame.Hours,
                    inTCDropFrame.Minutes,
                    inTCDropFrame.Seconds,
                    inTCDropFrame.Frames);
                // エラーを返す
                return result;
            }

            // Being equal to OUT_time already fails, so a mark can never sit on the PlayItem's out
            // point.
            if (playItem.OUT_time <= plMark.Mark_time_stamp)
            {
                // 変更後のMark Timeが、リンク元のPlayItemのOut_Timeより後の位置にあります。(変更後Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, 変更後PTS={4:D2}:{5:D2}:{6:D2}.{7:D2}, Out Time:{8:D2}:{9:D2}:{10:D2}.{11:D2}, 変更後PTS={12:D2}:{13:D2}:{14:D2}.{15:D2})
                TCFrameMode tcFrameMode = ClipStreamLib.ConvFrameRate(videoAsset.FrameRateCode);
                // Same paired non-drop and drop-frame formatting as above, this time against
                // OUT_time.
                TimeCode markTCNonDrop = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, false);
                TimeCode markTCDropFrame = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, true);
                TimeCode outTCNonDrop = TimeConverter.STCToTimeCode(playItem.OUT_time, tcFrameMode, false);
                TimeCode outTCDropFrame = TimeConverter.STCToTimeCode(playItem.OUT_time, tcFrameMode, true);
                LogCtrl.OutPut(LogWindowType.Result,
                    LogType.Error,
                    ErrMsg.ErrStr_MarkTimeIsMoreThanPiOutTime,
                    markTCNonDrop.Hours,
                    markTCNonDrop.Minutes,
                    markTCNonDrop.Seconds,
                    markTCNonDrop.Frames,
                    markTCDropFrame.Hours,
                    markTCDropFrame.Minutes,
                    markTCDropFrame.Seconds,
                    markTCDropFrame.Frames,
                    outTCNonDrop.Hours,
                    outTCNonDrop.Minutes,
                    outTCNonDrop.Seconds,
                    outTCNonDrop.Frames,
                    outTCDropFrame.Hours,
                    outTCDropFrame.Minutes,
                    outTCDropFrame.Seconds,
                    outTCDropFrame.Frames);
                // エラーを返す
                return result;
            }

            // This is the mark's position in the list before the edit. The neighbour checks use
            // this old position, not a position derived from the new time, and an index of 0xFFFF
            // is handled as a lookup failure.
            int existPlMarkIdx = playList.GetPlayListMarkDataIndex(plMark.ID);
            if (existPlMarkIdx == 0xFFFF)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return result;
            }

            // 変更前のPlayListMarkの前に存在するplMarkをチェックする
            if (existPlMarkIdx != 0)
            {
                // 前のPlayListMarkの情報取り出し
                existPlMark = playList.GetPlayListMarkDataByIdx(existPlMarkIdx - 1);
                // When the old index is above 0 the previous mark must exist; a null here means
                // the list is inconsistent and is reported as an application error.
                if (existPlMark == null)
                {
                    // アプリケーションエラーが発生しました。
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    // エラーを返す
                    return result;
                }

                // 変更前のplMarkが参照するPlayItemと同じPlayItemの場合、Mark_time_stampがもとの順番を超える変更はできない
                if (plMark.Ref_to_PlayItem_id == existPlMark.Ref_to_PlayItem_id && plMark.Mark_time_stamp < existPlMark.Mark_time_stamp)
                {
                    // 変更後のMark Timeが、もとの並びの前のChapterのMark Timeより前の位置にあります。(変更後Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, {0:D2}:{1:D2}:{2:D2}.{4:D2})
                    TCFrameMode tcFrameMode = ClipStreamLib.ConvFrameRate(videoAsset.FrameRateCode);
                    // The neighbour limit applies only when both marks point at the same PlayItem,
                    // so a mark cannot be moved before the mark that preceded it there. For
                    // example, with the previous mark at 3000, a new time of 2999 fails; 3000
                    // itself passes this check but is caught by the duplicate scan below.
                    TimeCode markTCNonDrop = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, false);
                    TimeCode markTCDropFrame = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, true);
                    LogCtrl.OutPut(LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_MarkTimeIsSetBeforePreviousPlmk,
                        markTCNonDrop.Hours,
                        markTCNonDrop.Minutes,
                        markTCNonDrop.Seconds,
                        markTCNonDrop.Frames,
                        markTCDropFrame.Hours,
                        markTCDropFrame.Minutes,
                        markTCDropFrame.Seconds,
                        markTCDropFrame.Frames);
                    // エラーを返す
                    return result;
                }
            }
            // 変更前のPlayListMarkの後に存在するplMarkをチェックする
            if (existPlMarkIdx != playList.Number_of_PlayList_marks - 1)
            {
                // 後ろのPlayListMarkの情報取り出し
                existPlMark = playList.GetPlayListMarkDataByIdx(existPlMarkIdx + 1);
                // This branch is skipped for the last mark in the list, since it has no following
                // neighbour.
                if (existPlMark == null)
                {
                    // アプリケーションエラーが発生しました。
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    // エラーを返す
                    return result;
                }

                // 変更前のplMarkが参照するPlayItemと同じPlayItemの場合、Mark_time_stampがもとの順番を超える変更はできない
                if (plMark.Ref_to_PlayItem_id == existPlMark.Ref_to_PlayItem_id && plMark.Mark_time_stamp > existPlMark.Mark_time_stamp)
                {
                    // 変更後のMark Timeが、もとの並びの後のChapterのMark Timeより後の位置にあります。(変更後Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, {0:D2}:{1:D2}:{2:D2}.{4:D2})
                    TCFrameMode tcFrameMode = ClipStreamLib.ConvFrameRate(videoAsset.FrameRateCode);
                    // Mirror of the previous rule: a new time later than the following mark on the
                    // same PlayItem is rejected. An equal time is left for the duplicate scan to
                    // catch.
                    TimeCode markTCNonDrop = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, false);
                    TimeCode markTCDropFrame = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, true);
                    LogCtrl.OutPut(LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_MarkTimeIsSetAfterNextPlmk,
                        markTCNonDrop.Hours,
                        markTCNonDrop.Minutes,
                        markTCNonDrop.Seconds,
                        markTCNonDrop.Frames,
                        markTCDropFrame.Hours,
                        markTCDropFrame.Minutes,
                        markTCDropFrame.Seconds,
                        markTCDropFrame.Frames);
                    // エラーを返す
                    return result;
                }
            }
            // 変更前のPlayListMarkと他のPlayListMarkが重なっていないかをチェックする。
            for (int i = 0; i < playList.Number_of_PlayList_marks; ++i)
            {
                // チェック対象から除外する。
                if (i == existPlMarkIdx) continue;

                // Indexの指定したplMark情報が存在しない場合、ループを抜ける
                existPlMark = playList.GetPlayListMarkDataByIdx(i);
                // Every other mark is scanned, skipping the edited one by its old index, and a
                // null entry ends the scan early without failing. A mark on a different PlayItem
                // with the same timestamp is no conflict, because only a matching
                // Ref_to_PlayItem_id counts.
                if (existPlMark == null) break;

                // Mark Timestampが同一の場合NG
                if (existPlMark.Ref_to_PlayItem_id == plMark.Ref_to_PlayItem_id && existPlMark.Mark_time_stamp == plMark.Mark_time_stamp)
                {
                    // PlayListMarkの時刻が同一のMarkは既に存在します。{0:D2}:{1:D2}:{2:D2}.{3:D2}, {0:D2}:{1:D2}:{2:D2}.{4:D2}
                    TCFrameMode tcFrameMode = ClipStreamLib.ConvFrameRate(videoAsset.FrameRateCode);
                    // Reached when another mark on the same PlayItem already has exactly this
                    // time.
                    TimeCode markTCNonDrop = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, false);
                    TimeCode markTCDropFrame = TimeConverter.STCToTimeCode(plMark.Mark_time_stamp, tcFrameMode, true);
                    LogCtrl.OutPut(LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_PlayListMarkAlreadyExists,
                        markTCNonDrop.Hours,
                        markTCNonDrop.Minutes,
                        markTCNonDrop.Seconds,
                        markTCNonDrop.Frames,
                        markTCDropFrame.Hours,
                        markTCDropFrame.Minutes,
                        markTCDropFrame.Seconds,
                        markTCDropFrame.Frames);
                    // エラーを返す
                    return result;
                }
            }
            // All checks passed: the proposed time lies inside the PlayItem, keeps the mark order
            // on that PlayItem and is not already in use there.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        #region SeamlessConnection
        /// <summary>
        /// PlayItemの新規追加に伴うSeamless ConnectionのState設定
        /// </summary>
        /// <param name="playList">PlayItemが属するPlayList</param>
        /// <param name="playItem">Check対象のPlayItem</param>
        /// <param name="playItemIdx">Check対象のPlayItemIndex</param>
        /// <param name="pmg">ProjectManager</param>
        /// <returns>成否、エラーメッセージ</returns>
        public static AuthAppResult CheckSeamlessConnectionForInsert(PlayList playList, PlayItem playItem, int playItemIdx, ProjectMng pmg)
        {
            // The result starts as Success because nothing needs doing unless the inserted
            // PlayItem requests a seamless connection.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Only a Seamless request needs a recheck. Every other Connection_condition value is
            // left as it is, and Success is returned.
            if (playItem.Connection_condition == ConnectionCondition.Seamless)
            {
                // ConnectionConditionがSeamlessのため、接続関係を再度検索する
                if (playItemIdx == 0)
                {
                    // The first PlayItem has no predecessor to connect to, so a Seamless request
                    // is downgraded to NotSeamless without any further check.
                    playItem.Connection_condition = ConnectionCondition.NotSeamless;
                }
                else
                {
                    // The predecessor is the item at playItemIdx-1. If it is missing, the error is
                    // logged and Error is returned.
                    PlayItem beforPlayItem = playList.GetPlayItemByIdx(playItemIdx - 1);
                    if (beforPlayItem == null)
                    {
                        // アプリケーションエラーが発生しました。
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        result.Code = AuthAppResultCode.Error;
                        // エラーを返す
                        return result;
                    }

                    // CheckConnectCondition decides whether this pair can connect seamlessly, and
                    // its result replaces the local one. A failure is logged as a warning, and
                    // that non-success result is what the caller receives.
                    result = CheckConnectCondition(playList, playItem, beforPlayItem, playItemIdx, pmg);
                    if (result.Code != AuthAppResultCode.Success)
                    {
                        // PlayItemの接続関係が正しくありません。ConnectionConditionをNo_connect(指定なし)にします。
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_PlayItemConnectionRelationship);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// PlayItemの削除・順序入れ替え・後ろに新しいPlayItemが挿入することに伴うSeamless ConnectionのState設定
        /// </summary>
        /// <param name="playList">PlayItemが属するPlayList</param>
        /// <param name="playItem">Check対象のPlayItem</param>
        /// <param name="playItemIdx">Check対象のPlayItemIndex</param>
        /// <param name="pmg">ProjectManager</param>
        /// <returns>成否、エラーメッセージ</returns>
        public static AuthAppResult CheckSeamlessConnectionForDelete(PlayList playList, PlayItem playItem, int playItemIdx, ProjectMng pmg)
        {
            // The result starts as Error. Every completed path sets Success explicitly, so only a
            // missing predecessor returns Error.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // The item after the changed position is the one whose link to its predecessor may now
            // be wrong, so it is the one rechecked.
            PlayItem afterPlayItem = playList.GetPlayItemByIdx(playItemIdx + 1);
            if (afterPlayItem == null)
            {
                // With no following item there is no connection to recheck.
                result.Code = AuthAppResultCode.Success;
                return result;
            }
            if (playItemIdx == 0)
            {
                // When the change is at index 0, the following item is forced to NotSeamless
                // without comparing it to anything.
                afterPlayItem.Connection_condition = ConnectionCondition.NotSeamless;
                result.Code = AuthAppResultCode.Success;
                return result;
            }

            // 元の後ろのPlayItemのConnection_conditionがシームレス接続の場合のときのみ再チェックを行う
            if (afterPlayItem.Connection_condition == ConnectionCondition.Seamless)
            {
                // ConnectionConditionがSeamlessのため、接続関係を再度検索する
                PlayItem beforPlayItem = playList.GetPlayItemByIdx(playItemIdx - 1);
                // A missing predecessor returns the initial Error result after logging.
                if (beforPlayItem == null)
                {
                    // アプリケーションエラーが発生しました。
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                // The following item is checked against the item at playItemIdx-1, with
                // playItemIdx+1 passed as the index of the item being checked.
                result = CheckConnectCondition(playList, afterPlayItem, beforPlayItem, playItemIdx + 1, pmg);
                if (result.Code != AuthAppResultCode.Success)
                {
                    // PlayItemの接続関係が正しくありません。ConnectionConditionをNo_connect(指定なし)にします。
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_PlayItemConnectionRelationship);
                    // A failed connection check is logged only as a warning here, and the method
                    // still returns Success.
                    result.Code = AuthAppResultCode.Success;
                }
            }
            else
            {
                // A following item that is not Seamless needs no recheck.
                result.Code = AuthAppResultCode.Success;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Mark_time_stampがGOPの先頭かどうかを判定
        /// </summary>
        /// <param name="playListMark">チェック対象のPlaylistMarkData</param>
        /// <param name="pmg">ProjectMng</param>
        /// <returns>TCFrameMode,ErrorMessageのセット(エラー時はnull)</returns>
        public static ConvertTime CheckPLMarkIsIPicture(PlayList.PlayListMarkData playListMark, ProjectMng pmg)
        {
            // Checks the time already stored in the mark.
            return checkPLMarkIsIPicture(playListMark, playListMark.Mark_time_stamp, pmg);
        }

        /// <summary>
        /// Mark_time_stampがGOPの先頭かどうかを判定
        /// </summary>
        /// <param name="playListMark">チェック対象のPlaylistMarkData</param>
        /// <param name="markTimeStamp">チェック対象のMarkTimeStamp</param>
        /// <param name="pmg">ProjectMng</param>
        /// <returns>TCFrameMode,ErrorMessageのセット(エラー時はnull)</returns>
        public static ConvertTime CheckPLMarkIsIPicture(PlayList.PlayListMarkData playListMark, uint markTimeStamp, ProjectMng pmg)
        {
            // Lets a caller test a candidate time before it is written into the mark.
            return checkPLMarkIsIPicture(playListMark, markTimeStamp, pmg);
        }
        
        /// <summary>
        /// Mark_time_stampがGOPの先頭かどうかを判定(内部用関数)
        /// </summary>
        /// <param name="playListMark">チェック対象のPlaylistMarkData</param>
        /// <param name="markTimeStamp">チェック対象のMarkTimeStamp</param>
        /// <param name="pmg">ProjectMng</param>
        /// <returns>TCFrameMode,ErrorMessageのセット(エラー時はnull)</returns>
        private static ConvertTime checkPLMarkIsIPicture(PlayList.PlayListMarkData playListMark, uint markTimeStamp, ProjectMng pmg)
        {
            // The owning PlayList is found through the mark's ParentObjectID. Any failed lookup in
            // this chain returns null instead of a ConvertTime.
            PlayList playList = (PlayList)pmg.GetPlayList(playListMark.ParentObjectID);
            if (playList == null)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return null;
            }

            // As elsewhere, Ref_to_PlayItem_id is used as the PlayItem index. An item without a
            // clip cannot supply a video stream, so it is rejected together with a missing item.
            PlayItem playItem = playList.GetPlayItemByIdx(playListMark.Ref_to_PlayItem_id);
            if (playItem == null || playItem.HasClip == false)
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return null;
            }

            // Here the clip is fetched from the project manager by the PlayItem's ClipInfoID.
            // ChkPlMarkMarkTimeStamp uses an index-based lookup instead.
            ClipInfo clipInfo = (ClipInfo)(pmg.GetClipInfo(playItem.ClipInfoID));
            if ((clipInfo == null) || (clipInfo.HasVideoStream == false))
            {
                // アプリケーションエラーが発生しました。
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                // エラーを返す
                return null;
            }

            // The video stream's asset supplies the frame rate and the picture index used for the
            // search.
            VideoAsset videoAsset = (VideoAsset)(clipInfo.VideoStream.StreamAsset);

            // The frame rate sets how markTimeStamp is turned into a ConvertTime, whose PTSClock
            // is used for the picture search and the warning messages.
            TCFrameMode frameRate = playList.ConvFrameRate(videoAsset.FrameRateCode);
            // This unadjusted value is what the method returns in every non-null case. Findings
            // about I-pictures only add warnings to the log.
            ConvertTime retConvertTIme = new ConvertTime(markTimeStamp, frameRate);

            // Virtual Assetの場合はIPictureチェックを行わない。
            if (!videoAsset.IsVirtual)
            {
                // Searches forward (Mode_Next) from the mark's PTS for an I-picture. When the mark
                // is already on an I-picture, the found PTS equals the input, and no warning is
                // written.
                ConvertTime convertTime = videoAsset.FindPicture(PictureSearchMode.Mode_Next, PictureType.PictureType_I, retConvertTIme.PTSClock);

                // Finding no I-picture is only a warning, and the requested mark time is still
                // returned.
                if (convertTime == null)
                {
                    // ストリーム内にI-Pictureが見つかりませんでした。リンク元に指定したStream(Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, 変更後PTS={4:D2}:{5:D2}:{6:D2}.{7:D2})
                    TimeCode markTCNonDrop = TimeConverter.PTSToTimeCode(retConvertTIme.PTSClock, frameRate, false);
                    TimeCode markTCDropFrame = TimeConverter.PTSToTimeCode(retConvertTIme.PTSClock, frameRate, true);
                    LogCtrl.OutPut(LogWindowType.Result, 
                        LogType.Warning,
                        ErrMsg.ErrStr_FailedSearchIPicture,
                        markTCNonDrop.Hours, markTCNonDrop.Minutes, markTCNonDrop.Seconds, markTCNonDrop.Frames,
                        markTCDropFrame.Hours, markTCDropFrame.Minutes, markTCDropFrame.Seconds, markTCDropFrame.Frames);
                }
                else if (retConvertTIme.PTSClock != convertTime.PTSClock)
                {
                    // 入力したMarkTimeがI-Picture上でない場合は、I-Pictureに近い位置へ補正して表示するので
                    // ワーニングを出す。(Mark Time:{0:D2}:{1:D2}:{2:D2}.{3:D2}, 変更後PTS={4:D2}:{5:D2}:{6:D2}.{7:D2})、(補正後Mark Time:{0:D2}:{1:D2}:{2:D2}.{8:D2}, 補正後PTS={9:D2}:{10:D2}:{11:D2}.{12:D2})
                    TimeCode markTCNonDrop = TimeConverter.PTSToTimeCode(retConvertTIme.PTSClock, frameRate, false);
                    TimeCode markTCDropFrame = TimeConverter.PTSToTimeCode(retConvertTIme.PTSClock, frameRate, true);
                    // The PTS of the I-picture found is formatted as the corrected position and
                    // shown next to the requested one. The returned value is not replaced by it.
                    TimeCode markFixTCNonDrop = TimeConverter.PTSToTimeCode(convertTime.PTSClock, frameRate, false);
                    TimeCode markFixTCDropFrame = TimeConverter.PTSToTimeCode(convertTime.PTSClock, frameRate, true);
                    LogCtrl.OutPut(LogWindowType.Result,
                        LogType.Warning,
                        ErrMsg.ErrStr_MarkTimeIsNotIPicture,
                        markTCNonDrop.Hours, markTCNonDrop.Minutes, markTCNonDrop.Seconds, markTCNonDrop.Frames,
                        markTCDropFrame.Hours, markTCDropFrame.Minutes, markTCDropFrame.Seconds, markTCDropFrame.Frames,
                        markFixTCNonDrop.Hours, markFixTCNonDrop.Minutes, markFixTCNonDrop.Seconds, markFixTCNonDrop.Frames,
                        markFixTCDropFrame.Hours, markFixTCDropFrame.Minutes, markFixTCDropFrame.Seconds, markFixTCDropFrame.Frames);
                }
            }

            return retConvertTIme;
        }

        /// <summary>
        /// Secondary Video Setが使用可能な設定かをチェックする。
        /// </summary>
        /// <param name="videoAsset">チェック対象のVideoAsset</param>
        /// <returns>使用可能な場合、true
        /// 使用不可能な場合、false</returns>
        private static bool IsVideoForSecondaryVideo(VideoAsset videoAsset)
        {
            // ret starts false, so codecs other than MPEG-2, VC-1 and MPEG-4 AVC never qualify.
            bool ret = false;

            if (videoAsset.CodingType == CodingType.Video_MPEG2)
            {
                // MPEG-2 Video Progressieveをチェックする
                VideoMPEG2 video = (VideoMPEG2)videoAsset;
                // Each of the three codecs must be progressive: MPEG-2 by ProgressiveSequence,
                // VC-1 by INTERLACE being false, and AVC by FrameMbsOnlyFlag.
                ret = video.ProgressiveSequence;
            }
            else if (videoAsset.CodingType == CodingType.Video_VC1)
            {
                // VC-1 Interlaced FieldをCheckする
                ret = (!((VideoVC1)videoAsset).INTERLACE);
            }
            else if (videoAsset.CodingType == CodingType.Video_MPEG4AVC)
            {
                // MPEG-4 AVC Video Progressiveをチェックする
                ret = (((VideoMPEG4AVC)videoAsset).FrameMbsOnlyFlag);
            }
            
            // Only 720-wide frames qualify, in just two size and rate combinations: 720x480 at
            // 23.97, 24 or 29.97, or 720x576 at 25. For example, a progressive 720x576 stream at
            // 29.97 falls through to false.
            if (ret && videoAsset.HorizontalSize == 720)
            {
                if (videoAsset.VerticalSize == 480)
                {
                    if (videoAsset.FrameRateCode == VideoFrameRate.Rate_23_97
                        || videoAsset.FrameRateCode == VideoFrameRate.Rate_24_00
                        || videoAsset.FrameRateCode == VideoFrameRate.Rate_29_97)
                    {
                        return true;
                    }
                }
                else if (videoAsset.VerticalSize == 576
                    && videoAsset.FrameRateCode == VideoFrameRate.Rate_25_00)
                {
                    return true;
                }
            }

            // Any other width, height or frame rate, and any non-progressive source, ends here.
            return false;
        }

        /// <summary>
        /// 自分のPlayListMark以外で同じTimeStampを利用していないかチェックする
        /// </summary>
        /// <param name="refPlayItemIdx">チェック対象のrelative_EntryPLMark_number</param>
        /// <param name="markTime">チェックするMark Time(Relative Time [90kHz])</param>
        /// <param name="playList">チェック対象のPlayList</param>
        /// <returns>同じタイムスタンプのPlayListMarkが存在する場合、true</returns>
        public static bool IsSameMarkTimeStamp(PlayList playList, int refPlayItemIdx, uint markTime)
        {
            bool ret = false;

            // Marks are scanned in list order, and a null entry ends the scan as if the list were
            // shorter. The early exit on a larger Ref_to_PlayItem_id depends on the marks being
            // stored in ascending PlayItem order.
            for (int i = 0; i < playList.Number_of_PlayList_marks; ++i)
            {
                PlayList.PlayListMarkData pl = playList.GetPlayListMarkDataByIdx(i);

                // PlayListMarkを取れなくなったらループを抜ける
                if (pl == null) break;
                // Only marks on the same PlayItem are compared. No mark is excluded from the scan,
                // so any mark on that PlayItem with the same time gives true.
                if (pl.Ref_to_PlayItem_id == refPlayItemIdx)
                {
                    // 同じタイムスタンプのPlayListMarkが存在するかどうか
                    if (pl.Mark_time_stamp == markTime)
                    {
                        // The first match is enough, so the scan stops here.
                        ret = true;
                        break;
                    }
                }
                else if (pl.Ref_to_PlayItem_id > refPlayItemIdx)
                {
                    // 参照先が次のPlayItemになったらその後にはtimestampがあることはないので
                    // ループを抜ける
                    break;
                }
            }
            // false is returned when the scan ends without finding the time on that PlayItem,
            // including when the list has no marks.
            return ret;
        }
        #endregion
    }
}
