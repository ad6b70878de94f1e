/*
 * Edits play lists held in memory and then writes them to the database: renaming play lists and
 * play items, inserting and reordering play items, and adding or retiming play list marks. Each
 * play-list operation follows the same order: reset the shared update info, fetch this list's
 * update record, load the list with GetPlayListProc, run the validity checks, change the in-memory
 * list, record the touched mark indices on the update record, and finish with DBUpdate_PlayList.
 * Each result starts as Error and is only replaced on a success path or by the database update's
 * result; most failures also write a message to the result log window. m_pmng supplies play items,
 * clip info and new marks, and removes marks.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.UI.Log;
using MUI;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;


namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// QuareTor/Engine側の処理
    /// クリップ編集画面画面の編集処理を行うクラス
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{
        /// <summary>
        /// Rename---PlayList
        /// </summary>
        /// <param name="objectInfo">標識オブジェクト情報</param>
        /// <param name="playListName">プレイリスト名</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult RenamePlayList(IAssetObject objectInfo, string playListName)
        {
            // Each early return below hands back this Error result unchanged.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Clearing first means the update record fetched next only reflects this call;
            // renaming touches no mark or item indices, so the returned record is not kept.
            ClearPlayListUpdateInfo();
            GetPlayListUpdateInfo(objectInfo.ID);

            PlayList playList = GetPlayListProc(objectInfo.ID);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The name is changed in memory before any validation; length and duplicate checks are
            // left to DBUpdate_PlayList, and only its NameErrorTooLong and NameErrorSameName codes
            // get a specific log message. Any other failure code is returned without a log entry.
            playList.Name = playListName;

            result = DBUpdate_PlayList(playList, false);
            if (AuthAppResultCode.NameErrorTooLong == result.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
            }
            else if (AuthAppResultCode.NameErrorSameName == result.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
            }

            return result;
        }

        /// <summary>
        /// PlayListにPlayItemを追加
        /// </summary>
        /// <param name="playListID">プレイリストID</param>
        /// <param name="playItemIdx">プレイアイテムのリスト上のIndex</param>
        /// <param name="playItemId">プレイアイテムID格納先ポインタ</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult AddPlayItem(long playListID, int playItemIdx, ref long playItemId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Same reset-then-fetch order as the other play-list edits, so the update record
            // tracks only this insertion.
            ClearPlayListUpdateInfo();
            GetPlayListUpdateInfo(playListID);
            
            PlayList playList = GetPlayListProc(playListID);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }
            
            // CanAddPlayItem decides whether playItemIdx is acceptable for this list; a refusal
            // returns Error without writing anything to the log here.
            bool canAdd = StreamCheckRoutine.CanAddPlayItem(playList, playItemIdx);
            if (canAdd == false)
            {
                return result;
            }
            
            PlayItem playItem = null;
            // The list is passed by ref, and the new item comes back through the out parameter
            // only when the code is Success.
            if (AssetProc_AddPlayItem(ref playList, playItemIdx, out playItem).Code != AuthAppResultCode.Success)
            {
                return result;
            }

            // The caller's ID is written before the PiP reference step and the database update, so
            // it is set even when a later step makes this method return Error.
            playItemId = playItem.ID;

            // References for picture-in-picture are attached to the new item in memory before the
            // list is persisted.
            if (false == AddPiPRefToPlayItem(ref playList, playItem).IsResultSuccess)
            {
                return result;
            }

            result = DBUpdate_PlayList(playList, false);
            if (AuthAppResultCode.Success != result.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return result;
        }


        /// <summary>
        /// PlayListに登録済みのPlayItemを別の場所へ移動
        /// </summary>
        /// <param name="playListId">プレイリストID</param>
        /// <param name="playItemId">プレイアイテムID</param>
        /// <param name="dstPlayItemIdx">移動先のプレイアイテムのインデックス</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult MovePlayItem(long playListId, long playItemId, int dstPlayItemIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            ClearPlayListUpdateInfo();
            // The update record is kept here because mark indices are recorded on it after the
            // reorder.
            PlayListUpdateInfo info = GetPlayListUpdateInfo(playListId);

            PlayList playList = GetPlayListProc(playListId);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // 現在値と移動先が同一ならば、なにもしない
            if (playList.GetPlayItemIndex(playItemId) == dstPlayItemIdx)
            {
                // A move onto its own position counts as Success and skips the database write.
                result.Code = AuthAppResultCode.Success;
                return result;
            }

            PlayItem playItem = playList.GetPlayItemByID(playItemId);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // 65535 is the value this code treats as "not in the list"; such a result ends the
            // move with Error.
            int srcPlayItemIdx = playList.GetPlayItemIndex(playItemId);
            if (srcPlayItemIdx == 65535)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // Both seamless checks run on the unchanged list: the insert check against the
            // destination index and the delete check against the source index; either failing
            // stops the move before anything is changed.
            if (StreamCheckRoutine.CheckSeamlessConnectionForInsert(playList, playItem, dstPlayItemIdx, m_pmng).Code != AuthAppResultCode.Success)
            {
                return result;
            }

            if (StreamCheckRoutine.CheckSeamlessConnectionForDelete(playList, playItem, srcPlayItemIdx, m_pmng).Code != AuthAppResultCode.Success)
            {
                return result;
            }

            // Both branches do the same thing: remove at the source, then insert at
            // dstPlayItemIdx, so the destination index applies to the list after removal. Example
            // with A,B,C,D: moving B (1) to 3 gives A,C,D then A,C,D,B; moving D (3) to 0 gives
            // A,B,C then D,A,B,C.
            if (srcPlayItemIdx > dstPlayItemIdx)
            {
                if (playList.RemovePlayItemByIdx(srcPlayItemIdx) .Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                if (playList.AddPlayItem(dstPlayItemIdx, playItem) .Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
            }
            else
            {
                if (playList.RemovePlayItemByIdx(srcPlayItemIdx) .Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
            
                if (playList.AddPlayItem(dstPlayItemIdx, playItem) .Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
            }

            // 移動する場合の、プレイリストマークの対応
            if (MovePlMark(playList, srcPlayItemIdx, dstPlayItemIdx).Code != AuthAppResultCode.Success)
            {
                // MovePlMark adjusts the marks for the src/dst pair; its failure returns Error
                // with no log entry here.
                return result;
            }

            // 移動する場合、先頭に別プレイアイテムを追加した場合、リストの一番最初のミキシングイベント配置されていた情報が、2番目に来る。
            // 先頭のミキシングイベントを、XPEの仕様に合わせる
            // マークのタイムスタンプを移動しプレイアイテムのINタイムスタンプと同一にして、参照先を一番先頭のプレイアイテムにする
            PlayList.PlayListMarkData firstMarkData = playList.GetPlayListMarkDataByIdx(0);
            // A play list with no marks ends the move with Error at this point, after the items
            // have been reordered in memory.
            if (null == firstMarkData)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // playItem is reused here for whichever item now sits first, which may differ from the
            // moved one.
            playItem = playList.GetPlayItemByIdx(0);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The first mark takes the first item's IN time and the list as its parent, and index
            // 0 is recorded on the update record as changed.
            firstMarkData.Mark_time_stamp = playItem.IN_time;
            firstMarkData.ParentObjectID = playList.ID;
            info.AddPlayListMarkIdx(0);

            // 先頭の2番目のマークを削除
            PlayList.PlayListMarkData markData2 = playList.GetPlayListMarkDataByIdx(1);
            // After the retime, mark 1 can end up identical to mark 0 (same item index and same
            // time stamp), for example when an item is moved to the front; only then is it
            // removed.
            if ((markData2 != null) &&
                (firstMarkData.Ref_to_PlayItem_id == markData2.Ref_to_PlayItem_id) &&
                (firstMarkData.Mark_time_stamp == markData2.Mark_time_stamp))
            {
                // The duplicate is removed from the list and then from m_pmng, in that order; a
                // failure in either returns Error.
                if (playList.RemovePlayListMarkByIdx(1).Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                if (m_pmng.RemovePLMark(markData2).Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                // The value-correcting removal keeps the recorded indices of later marks in line
                // with the list, which is now one mark shorter.
                info.RemovePlayListMarkIdxWithValueCorrection(1);
            }

            result = DBUpdate_PlayList(playList, false);
            if (false == result.IsResultSuccess)
            {
                // On a failed update only NameErrorSameName gets its own message; every other
                // failure code logs the generic application error.
                if (AuthAppResultCode.NameErrorSameName == result.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
                }
                else
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }
            }

            return result;
        }


        /// <summary>
        /// Rename---PlayItem
        /// </summary>
        /// <param name="objectInfo">対象プレイアイテム情報</param>
        /// <param name="playItemName">プレイアイテム名</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult RenamePlayItem(IAssetObject objectInfo, string playItemName)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // The item is looked up directly through m_pmng by ID rather than through a play list,
            // so no play-list update info is reset here.
            object item = m_pmng.GetPlayItem(objectInfo.ID);

            if (null == item)     
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }
            
            // When the object found is not a PlayItem, nothing is renamed and Error is returned
            // without a log entry.
            if ( item is PlayItem)      
            {
                PlayItem playItem = (PlayItem)item;
                playItem.Name = playItemName;
                // As with play lists, name length and duplicate name are reported by the database
                // update, not checked beforehand.
                result = DBUpdate_PlayItem(playItem);
                if (AuthAppResultCode.NameErrorTooLong == result.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
                }
                else if (AuthAppResultCode.NameErrorSameName == result.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
                }
            }

            return result;
        }


        /// <summary>
        /// PlayListにPlayListMarkを追加
        /// </summary>
        /// <param name="playListID">プレイリストID</param>
        /// <param name="playItemID">プレイアイテムID</param>
        /// <param name="plmarkIdx">プレイリストマークのインデックス</param>
        /// <param name="markTimeStamp">マークタイムスタンプ</param>
        /// <param name="plmarkId">プレイリストマークID格納先ポインタ</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult AddPLMark(long playListID, long playItemID, int plmarkIdx, uint markTimeStamp, ref long plmarkId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            ClearPlayListUpdateInfo();
            // The update record is kept so the new mark's index can be recorded once it is
            // inserted.
            PlayListUpdateInfo info = GetPlayListUpdateInfo(playListID);

            PlayList playList = GetPlayListProc(playListID);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // 追加可能かチェック(登録済み上限)
            if (playList.IsAddOK_PlMark(plmarkIdx) == false)
            {
                // IsAddOK_PlMark is the limit check on registered marks at plmarkIdx; this is the
                // only refusal reported with the maximum-count message.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayListMark);
                return result;
            }

            // The play item must belong to this list; its list index, not its ID, is what the mark
            // stores below.
            PlayItem playItem = playList.GetPlayItemByID(playItemID);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // クリップ無し
            if (playItem.HasClip == false)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
                return result;
            }

            // The clip checks run in a fixed order, each with its own message: clip info found,
            // movie application, has a video stream, and a video type that is not one of the two
            // slide show types.
            ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
            if (null == clipInfo)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // クリップのアプリが動画でないので追加できない
            if (ClipInfo.ApplicationTypes.MovieApplication != clipInfo.ApplicationType)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddPlmk_AppTypeIsNotMovie);
                return result;
            }

            // ビデオストリーム無しだったら追加できない
            if (false == clipInfo.HasVideoStream)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClipInPlayItem);
                return result;
            }
            
            // スライドショーだったら追加できない(変換時にI-Pictureが作られず、着点が判別できず、シームレスがおかしくなるため)
            if (((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.VideoType_TimebaseSlideShow ||
                ((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.VideoType_BrowsableSlideShow)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddPlmk_VideoTypeIsSlideShow);
                return result;
            }
            
            // m_pmng creates the mark object; it is only attached to the list after all time
            // checks pass.
            PlayList.PlayListMarkData plmarkData = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
            if (null == plmarkData)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // Ref_to_PlayItem_id receives the item's position in the list; ChangePLMark later
            // reads it back with GetPlayItemByIdx.
            plmarkData.Mark_Type = MarkType.EntryMark;
            plmarkData.Ref_to_PlayItem_id = playList.GetPlayItemIndex(playItemID);
            plmarkData.Entry_ES_PID = 65535;
            plmarkData.Duration = 0;
            plmarkData.ParentObjectID = playList.ID;

            // The ID is handed to the caller before the time checks, so it is set even when the
            // mark is then rejected.
            plmarkId = plmarkData.ID;

            // CheckPLMarkIsIPicture validates the requested time for this mark; null means
            // rejection and returns Error without a log entry here. The stored stamp is the
            // converted SystemTimeClock, not the raw markTimeStamp.
            ConvertTime convTime = StreamCheckRoutine.CheckPLMarkIsIPicture(plmarkData, markTimeStamp, m_pmng);
            if (null == convTime)
            {
                return result;
            }

            plmarkData.Mark_time_stamp = convTime.SystemTimeClock;

            // マークタイムスタンプが既に登録済みと同じなので追加できない
            if (StreamCheckRoutine.IsSameMarkTimeStamp(playList, plmarkData.Ref_to_PlayItem_id, plmarkData.Mark_time_stamp) == true)
            {
                // For the duplicate-stamp message the stamp is converted to a time code twice,
                // with the flag false and then true, using the frame mode derived from the clip's
                // frame rate; both sets of hours, minutes, seconds and frames are written into the
                // message.
                TCFrameMode tcMode = ClipStreamLib.VideoFrameRateToTCFrameMode(((VideoAsset)clipInfo.VideoStream.StreamAsset).FrameRateCode);
                TimeCode tc24Hour = TimeConverter.STCToTimeCode(plmarkData.Mark_time_stamp, tcMode, false);
                TimeCode tc25Hour = TimeConverter.STCToTimeCode(plmarkData.Mark_time_stamp, tcMode, true);
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_PlayListMarkAlreadyExists, tc24Hour.Hours, tc24Hour.Minutes, tc24Hour.Seconds, tc24Hour.Frames, tc25Hour.Hours, tc25Hour.Minutes, tc25Hour.Seconds, tc25Hour.Frames);
                return result;
            }

            // メモリに登録
            if (playList.AddPlayListMark(plmarkIdx, plmarkData) .Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }
            
            // 削除情報に残っていれば、消しておく
            info.AddPlayListMarkIdx(plmarkIdx);

            // DBに反映する
            result = DBUpdate_PlayList(playList, false);

            // A failed database update is logged generically, whatever its code, and its result is
            // returned as is.
            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }
            return result;
        }

        /// <summary>
        /// プレイリストマークのタイムスタンプを更新
        /// </summary>
        /// <param name="playListID">プレイリストID</param>
        /// <param name="plmarkIdx">プレイリストマークのインデックス</param>
        /// <param name="mark_time_stamp">マークタイムスタンプ</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult ChangePLMark(long playListID, int plmarkIdx, UInt32 mark_time_stamp)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            ClearPlayListUpdateInfo();
            // The update record is kept to record the changed mark's index after the retime.
            PlayListUpdateInfo info = GetPlayListUpdateInfo(playListID);

            PlayList playList = GetPlayListProc(playListID);
            if (null == playList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // 先頭のプレイリストマークは変更しない
            if (0 == plmarkIdx)
            {
                // Index 0 is refused outright; it is the mark that MovePlayItem keeps aligned with
                // the first item's IN time.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FirstPlmkIsNotMovable);
                return result;
            }

            PlayList.PlayListMarkData plmarkData = playList.GetPlayListMarkDataByIdx(plmarkIdx);
            if (null == plmarkData)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // Ref_to_PlayItem_id holds a list index, matching how AddPLMark fills it.
            PlayItem playItem = playList.GetPlayItemByIdx(plmarkData.Ref_to_PlayItem_id);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // クリップ無し
            if (playItem.HasClip == false)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
                return result;
            }

            // Same clip checks and order as AddPLMark, but with the "cannot move" variants of the
            // messages.
            ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
            if (null == clipInfo)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // クリップのアプリケーションが動画でないので、移動できない
            if (ClipInfo.ApplicationTypes.MovieApplication != clipInfo.ApplicationType)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotMovePlmk_AppTypeIsNotMovie);
                return result;
            }

            // ビデオストリーム無しだったら移動できない
            if (false == clipInfo.HasVideoStream)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClipInPlayItem);
                return result;
            }

            // スライドショーだったら移動できない(変換時にI-Pictureが作られず、着点が判別できず、シームレスがおかしくなるため)
            if (((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.VideoType_TimebaseSlideShow ||
                ((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.VideoType_BrowsableSlideShow)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotMovePlmk_VideoTypeIsSlideShow);
                return result;
            }
            
            // The new time goes through the same validation as a new mark; null returns Error
            // without a log entry here, and only the converted SystemTimeClock is used from here
            // on.
            ConvertTime convTime = StreamCheckRoutine.CheckPLMarkIsIPicture(plmarkData, mark_time_stamp, m_pmng);
            if (null == convTime)
            {
                return result;
            }

            // マークタイムスタンプが既に登録済みと同じなので移動できない
            if (StreamCheckRoutine.IsSameMarkTimeStamp(playList, plmarkData.Ref_to_PlayItem_id, convTime.SystemTimeClock) == true)
            {
                // The duplicate message is built the same way as in AddPLMark, from the converted
                // stamp.
                TCFrameMode tcMode = ClipStreamLib.VideoFrameRateToTCFrameMode(((VideoAsset)clipInfo.VideoStream.StreamAsset).FrameRateCode);
                TimeCode tc24Hour = TimeConverter.STCToTimeCode(convTime.SystemTimeClock, tcMode, false);
                TimeCode tc25Hour = TimeConverter.STCToTimeCode(convTime.SystemTimeClock, tcMode, true);
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_PlayListMarkAlreadyExists, tc24Hour.Hours, tc24Hour.Minutes, tc24Hour.Seconds, tc24Hour.Frames, tc25Hour.Hours, tc25Hour.Minutes, tc25Hour.Seconds, tc25Hour.Frames);
                return result;
            }

            // メモリ反映
            if (playList.ReplacePlayListMark_TimeStamp(plmarkIdx, convTime.SystemTimeClock).Code != AuthAppResultCode.Success)
            {
                // A failed replace has its own message, distinct from the generic application
                // error.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedUpdatePlayListMark);
                return result;
            }
            // The index is looked up again by mark ID after the replace rather than reusing
            // plmarkIdx, so the recorded index is wherever the mark sits after its time stamp
            // change.
            int listIdx = playList.GetPlayListMarkDataIndex(plmarkData.ID);
            info.AddPlayListMarkIdx(listIdx);

            // DB反映
            result = DBUpdate_PlayList(playList, false);

            // As in AddPLMark, any failed database update gets the generic message and its result
            // is returned unchanged.
            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return result;
        }
    }
}
