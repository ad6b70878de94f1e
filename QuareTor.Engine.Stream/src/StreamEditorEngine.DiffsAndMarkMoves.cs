/*
 * Validates edits by comparing a stored play list object with its edited copy, and moves play list
 * marks when a play item changes position. Each CheckDiffTo method compares fields in a fixed
 * order and acts only on the first field that differs: it accepts the change, hands it to a
 * StreamCheckRoutine check, or logs an error and returns an Error result. The asset checks reject
 * only a few changes and report through a ref flag whether any timing changed. MovePlMark
 * relocates marks in place, records each touched index in the play list's PlayListUpdateInfo, and
 * creates or releases marks through m_pmng; RemoveSubPlayItemByIdx strips every clip from a sub
 * play item.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream {
    public partial class StreamEditorEngine :  IEngineControlIF{
        /// <summary>
        /// Only the first differing field, tested from the random access flag down to
        /// Ref_to_STC_id, decides the result. For example, if both IN_time and OUT_time changed,
        /// only ChkPlayItemInTime runs. If no listed field differs, the default Success result is
        /// returned.
        /// </summary>
        private AuthAppResult CheckDiffToPlayItem(PlayList parentPlayList, PlayItem DBPlayItem, PlayItem novelPlayItem) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            int index = parentPlayList.GetPlayItemIndex(DBPlayItem.ID);
            // An index of 65535 from GetPlayItemIndex is treated as an application error. The
            // valid index is needed later by the connection condition check.
            if (index == 65535) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            // A differing random access flag returns Success at once, and the fields below it are
            // not compared.
            if (DBPlayItem.PlayItem_random_access_flag != novelPlayItem.PlayItem_random_access_flag) {
                return result;
            }
            if (DBPlayItem.UO_mask_table_value != novelPlayItem.UO_mask_table_value) {
                result = StreamCheckRoutine.ChkUoMask(novelPlayItem.UO_mask_table.TableValue);
                return result;
            }
            if (DBPlayItem.Connection_condition != novelPlayItem.Connection_condition) {
                result = StreamCheckRoutine.ChkPlayItemConnectCondition(parentPlayList, index, novelPlayItem.Connection_condition, m_pmng);
                return result;
            }
            if (DBPlayItem.IN_time != novelPlayItem.IN_time) {
                result = StreamCheckRoutine.ChkPlayItemInTime(DBPlayItem, novelPlayItem.IN_time, m_pmng);
                return result;
            }
            if (DBPlayItem.OUT_time != novelPlayItem.OUT_time) {
                result = StreamCheckRoutine.ChkPlayItemOutTime(DBPlayItem, novelPlayItem.OUT_time, m_pmng);
                return result;
            }
            if (DBPlayItem.Still_mode != novelPlayItem.Still_mode) {
                result = StreamCheckRoutine.ChkPlayItemStillMode(novelPlayItem.Still_mode);
                return result;
            }
            // A Still_time change is accepted as is, and the fields below it are not compared.
            if (DBPlayItem.Still_time != novelPlayItem.Still_time) {
                return result;
            }
            // When the seamless angle flag changed, the angle check runs only if the new item has
            // angles. A failure there stops the check; otherwise SetIsDifferentAudios supplies the
            // final result. Ref_to_STC_id is compared only when the flag is unchanged.
            if (DBPlayItem.Is_seamless_angle_change != novelPlayItem.Is_seamless_angle_change) {
                if (novelPlayItem.Number_of_angles != 0) {
                    result = StreamCheckRoutine.ChkPlayItemIsSeamlessAngleChange(novelPlayItem, m_pmng);
                    if (result.Code != AuthAppResultCode.Success) {
                        return result;
                    }
                }
                result = SetIsDifferentAudios(novelPlayItem);
            } else if (DBPlayItem.Ref_to_STC_id != novelPlayItem.Ref_to_STC_id) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeRefToStcId);
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            return result;
        }
        /// <summary>
        /// The result starts as Error so that the SubPathType rejection can return it directly. A
        /// repeat flag change is decided by CanSetRepeateSubPath alone, and SubPathType is then not
        /// compared.
        /// </summary>
        private AuthAppResult CheckDiffToSubPath(SubPath DBSubPath, SubPath novelSubPath) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (DBSubPath.IsRepeatSubPath != novelSubPath.IsRepeatSubPath) {
                if (StreamCheckRoutine.CanSetRepeateSubPath(DBSubPath, novelSubPath.IsRepeatSubPath)) {
                    return new AuthAppResult(AuthAppResultCode.Success);
                }
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            if (DBSubPath.SubPathType != novelSubPath.SubPathType) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeSubPathType);
                return result;
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        /// <summary>
        /// The result starts as Error. Only a connection condition change is delegated to a check;
        /// a change to any of the other compared fields is rejected with its own message.
        /// </summary>
        private AuthAppResult CheckDiffToSubPlayItem(SubPath parentSubPath, SubPlayItem DBSubPlayItem, SubPlayItem novelSubPlayItem) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // The position is looked up by the edited item's ID, which is assumed to match the
            // stored item's position in the parent sub path.
            int subIndex = parentSubPath.GetSubPlayItemIdxByID(novelSubPlayItem.ID);
            if (DBSubPlayItem.Sp_Connection_Condition != novelSubPlayItem.Sp_Connection_Condition) {
                return StreamCheckRoutine.ChkSubPlayItemConnectCondition(parentSubPath, subIndex, novelSubPlayItem.Sp_Connection_Condition, m_pmng);
            }
            else if (DBSubPlayItem.Sync_PlayItem_id != novelSubPlayItem.Sync_PlayItem_id) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeSyncPlayItemId);
                return result;
            }
            else if (DBSubPlayItem.Sync_start_PTS_of_PlayItem != novelSubPlayItem.Sync_start_PTS_of_PlayItem) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeSyncStartPtsOfPlayItem);
                return result;
            }
            else if (DBSubPlayItem.IsMultiClipEntries != novelSubPlayItem.IsMultiClipEntries) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeIsMultiClipEntries);
                return result;
            }
            else if (DBSubPlayItem.Ref_to_STC_id != novelSubPlayItem.Ref_to_STC_id) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeRefToStcId);
                return result;
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// The result starts as Error. Mark type and time stamp changes go to their checks, and
        /// changes to the referenced play item, entry PID or duration are rejected. Only the first
        /// differing field is examined.
        /// </summary>
        private AuthAppResult CheckDiffToPlMark(PlayList parentPlayList, PlayList.PlayListMarkData DBPlMart, PlayList.PlayListMarkData novelPlMark) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (DBPlMart.Mark_Type != novelPlMark.Mark_Type) {
                result = StreamCheckRoutine.ChkPlMarkMarkType(novelPlMark.Mark_Type);
                return result;
            }
            if (DBPlMart.Mark_time_stamp != novelPlMark.Mark_time_stamp) {
                return StreamCheckRoutine.ChkPlMarkMarkTimeStamp(parentPlayList, novelPlMark, m_pmng);
            }
            if (DBPlMart.Ref_to_PlayItem_id != novelPlMark.Ref_to_PlayItem_id) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeRefToPlayItemId);
                return result;
            }
            if (DBPlMart.Entry_ES_PID != novelPlMark.Entry_ES_PID) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeEntryEsPid);
                return result;
            }
            if (DBPlMart.Duration != novelPlMark.Duration) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangePlmkDuration);
                return result;
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        /// <summary>
        /// Dispatches on the old asset's ObjectType. If either asset is not the expected class, or
        /// the type is not one of the five cases, the result stays Success. isTimeUpdated is only
        /// ever set to true, never cleared, so the caller must initialise it and can collect it
        /// across several calls.
        /// </summary>
        private AuthAppResult CheckDiffToAbstractAsset(AbstractAsset oldAsset, AbstractAsset newAsset, ref bool isTimeUpdated)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            switch (oldAsset.ObjectType)
            {
                case ObjectType.Video:
                    if (oldAsset is VideoAsset && newAsset is VideoAsset)
                    {
                        if (!IsVideoUpdatable((VideoAsset)oldAsset, (VideoAsset)newAsset, ref isTimeUpdated)) {
                            result.Code = AuthAppResultCode.Error;
                        }
                    }
                    break;
                case ObjectType.Audio:
                    if (oldAsset is AudioAsset && newAsset is AudioAsset)
                    {
                        if (!IsAudioUpdatable((AudioAsset)oldAsset, (AudioAsset)newAsset, ref isTimeUpdated))
                        {
                            result.Code = AuthAppResultCode.Error;
                        }
                    }
                    break;
                case ObjectType.PG:
                    if (oldAsset is PGPage && newAsset is PGPage) {
                        if (!IsPGPageUpdatable((PGPage)oldAsset, (PGPage)newAsset, ref isTimeUpdated))
                        {
                            result.Code = AuthAppResultCode.Error;
                        }
                    }
                    break;
                case ObjectType.IG:
                    if (oldAsset is IGDisplaySet && newAsset is IGDisplaySet)
                    {
                        if (!IsIGDisplaySetUpdatable((IGDisplaySet)oldAsset, (IGDisplaySet)newAsset, ref isTimeUpdated))
                        {
                            result.Code = AuthAppResultCode.Error;
                        }
                    }
                    break;
                case ObjectType.TextST:
                    if (oldAsset is TextSTDialogPresentation && newAsset is TextSTDialogPresentation)
                    {
                        if (!IsTextSTDialogPresentationUpdatable((TextSTDialogPresentation)oldAsset, (TextSTDialogPresentation)newAsset, ref isTimeUpdated))
                        {
                            result.Code = AuthAppResultCode.Error;
                        }
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// A frame rate or video type change is rejected. Start and end times are compared field by
        /// field as time codes, and any difference only raises isTimeUpdated.
        /// </summary>
        private bool IsVideoUpdatable(VideoAsset oldVideo, VideoAsset newVideo, ref bool isTimeUpdated)
        {
            if (oldVideo.FrameRateCode != newVideo.FrameRateCode) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeFrameRate);
                return false;
            }
            if (oldVideo.VideoType != newVideo.VideoType) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeVideoType);
                return false;
            }
            // Hours, minutes, seconds and frames are compared one by one, so a start time of
            // 00:00:01:00 against 00:00:01:01 counts as a time update.
            if (oldVideo.DataStartTime.Hours != newVideo.DataStartTime.Hours ||
                oldVideo.DataStartTime.Minutes != newVideo.DataStartTime.Minutes ||
                oldVideo.DataStartTime.Seconds != newVideo.DataStartTime.Seconds ||
                oldVideo.DataStartTime.Frames != newVideo.DataStartTime.Frames)
            {
                isTimeUpdated = true;
            }
            if (oldVideo.DataEndTime.Hours != newVideo.DataEndTime.Hours ||
                oldVideo.DataEndTime.Minutes != newVideo.DataEndTime.Minutes ||
                oldVideo.DataEndTime.Seconds != newVideo.DataEndTime.Seconds ||
                oldVideo.DataEndTime.Frames != newVideo.DataEndTime.Frames)
            {
                isTimeUpdated = true;
            }
            return true;
        }
        /// <summary>
        /// Never rejects a change. It reports a time update when the duration differs at time code
        /// precision or when the frame rate changed.
        /// </summary>
        private bool IsAudioUpdatable(AudioAsset oldAudio, AudioAsset newAudio, ref bool isTimeUpdated){
            // Both durations are converted with the old asset's frame rate mode. Two durations
            // that fall in the same frame therefore compare equal and do not flag an update.
            TCFrameMode mode = ClipStreamLib.VideoFrameRateToTCFrameMode(oldAudio.FrameRate);
            TimeCode oldTC = TimeConverter.PTSToTimeCode(oldAudio.duration, mode, false);
            TimeCode newTC = TimeConverter.PTSToTimeCode(newAudio.duration, mode, false);

            if (oldTC.Hours != newTC.Hours ||
                oldTC.Minutes != newTC.Minutes ||
                oldTC.Seconds != newTC.Seconds ||
                oldTC.Frames != newTC.Frames)
            {
                isTimeUpdated = true;
            }
            if (oldAudio.FrameRate != newAudio.FrameRate)
            {
                isTimeUpdated = true;
            }
            return true;
        }
        private bool IsPGPageUpdatable(PGPage oldPgPage, PGPage newPgPage, ref bool isTimeUpdated)
        {
            if (oldPgPage.StartTime != newPgPage.StartTime)
            {
                isTimeUpdated = true;
            }
            if (oldPgPage.EndTime != newPgPage.EndTime)
            {
                isTimeUpdated = true;
            }
            return true;
        }
        /// <summary>
        /// The composition timeout is compared only when both display sets use the multiplexed
        /// stream model. Otherwise only the presentation time stamp counts.
        /// </summary>
        private bool IsIGDisplaySetUpdatable(IGDisplaySet oldIgDisplaySet, IGDisplaySet newIgDisplaySet, ref bool isTimeUpdated)
        {
            ulong oldTimeStamp = oldIgDisplaySet.GetPts();
            ulong newTimeStamp = newIgDisplaySet.GetPts();
            if (oldTimeStamp != newTimeStamp) {
                isTimeUpdated = true;
            }
            if (oldIgDisplaySet.StreamModel == StreamModelType.Multiplexed &&
                newIgDisplaySet.StreamModel == StreamModelType.Multiplexed)
            {
                ulong oldTimeout = oldIgDisplaySet.GetCompositionTimeoutPts();
                ulong newTimeout = newIgDisplaySet.GetCompositionTimeoutPts();
                if (oldTimeout != newTimeout) {
                    isTimeUpdated = true;
                }
            }
            return true;
        }
        private bool IsTextSTDialogPresentationUpdatable(TextSTDialogPresentation oldDlgPresentation, TextSTDialogPresentation newDlgPresentation,  ref bool isTimeUpdated)
        {
            if (oldDlgPresentation.StartTime != newDlgPresentation.StartTime)
            {
                isTimeUpdated = true;
            }
            if (oldDlgPresentation.EndTime != newDlgPresentation.EndTime)
            {
                isTimeUpdated = true;
            }
            return true;
        }
        /// <summary>
        /// Removes clips one at a time until the sub play item reports no clip entries. A missing
        /// sub play item, or one without a clip, yields Success with nothing removed.
        /// </summary>
        private AuthAppResult RemoveSubPlayItemByIdx(PlayList playList, SubPath subPath, int idx) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(idx);
            if (subPlayItem != null && subPlayItem.HasClip) {
                // The loop ends only when AssetProc_RemoveClipFromSubPlayItem lowers
                // Number_of_Clip_entries. The clip ID is read again on each pass so that each pass
                // works on the clip that is current then.
                while (subPlayItem.Number_of_Clip_entries > 0) {
                    ClipInfo subClipInfo = (ClipInfo)m_pmng.GetClipInfo(subPlayItem.ClipInfoID);
                    if (subClipInfo == null) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    int clipIndex = subPlayItem.GetClipIndex(subClipInfo.ID);
                    // The streams the clip uses at this index are gathered before removal and
                    // passed along with the clip.
                    ArrayList subStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, clipIndex);
                    if (subStreamList == null) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    result = AssetProc_RemoveClipFromSubPlayItem(playList, subPath.ID, subPlayItem.ID, subClipInfo, subStreamList);
                    if (result.Code != AuthAppResultCode.Success) {
                        return result;
                    }
                }
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        /// <summary>
        /// Moves marks that refer to play item playItemIdx so that they refer to dstPlayItemIdx.
        /// Marks referring to play items in between are renumbered by one, and the moved marks are
        /// reinserted at the point where their new play item's marks begin. Every touched index is
        /// recorded in the play list's update info. The result starts as Error, so each early
        /// return reports failure.
        /// </summary>
        private AuthAppResult MovePlMark(PlayList playList, int playItemIdx, int dstPlayItemIdx) {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            PlayList.PlayListMarkData playMark = null;

            ArrayList movedMarks = new ArrayList();
            bool isSetDone = false;

            PlayListUpdateInfo updateInfo = GetPlayListUpdateInfo(playList.ID);
            // Mark 0 is never examined. Each matching mark is retargeted, kept in movedMarks in
            // list order and removed. idx-- re-reads the slot that the next mark shifts into, so
            // adjacent matches are not skipped.
            for (int idx = 1; idx < playList.Number_of_PlayList_marks; idx++) {
                playMark = playList.GetPlayListMarkDataByIdx(idx);
                if (playMark == null) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
                if (playMark.Ref_to_PlayItem_id == playItemIdx) {
                    playMark.Ref_to_PlayItem_id = dstPlayItemIdx;
                    movedMarks.Add(playMark);
                    if (!playList.RemovePlayListMarkByIdx(idx).IsResultSuccess) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return result;
                    }
                    idx--;
                }
            }
            // Moving forward, for example item 1 to 3: mark references [0,1,2,3,4] become
            // [0,2,3,4] after removal, then 2→1 and 3→2. The mark referring to 4 is the first
            // beyond 3, so the moved marks are inserted before it, giving [0,1,2,3,4] with the
            // moved mark at reference 3.
            if (playItemIdx < dstPlayItemIdx) {
                for (int idx = 1; idx < playList.Number_of_PlayList_marks; idx++) {
                    playMark = playList.GetPlayListMarkDataByIdx(idx);
                    if (playMark == null) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return result;
                    }
                    if (playMark.Ref_to_PlayItem_id > playItemIdx) {
                        if (playMark.Ref_to_PlayItem_id > dstPlayItemIdx) {
                            for (int movedIdx = 0; movedIdx < movedMarks.Count; movedIdx++) {
                                PlayList.PlayListMarkData moveData = (PlayList.PlayListMarkData)movedMarks[movedIdx];
                                // The moved marks keep their original order by being inserted at
                                // consecutive positions starting at the first mark past the
                                // destination.
                                if (!playList.AddPlayListMark(idx + movedIdx, moveData).IsResultSuccess) {
                                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                                    return result;
                                }
                                updateInfo.AddPlayListMarkIdx(idx + movedIdx);
                            }
                            isSetDone = true;
                            break;
                        }
                        playMark.Ref_to_PlayItem_id -= 1;
                        updateInfo.AddPlayListMarkIdx(idx);
                    }
                }
            }
            else {
                int lastMoveIdx = -1;
                for (int idx = 1; idx < playList.Number_of_PlayList_marks; idx++) {
                    playMark = playList.GetPlayListMarkDataByIdx(idx);
                    if (playMark == null) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return result;
                    }
                    if (playMark.Ref_to_PlayItem_id >= dstPlayItemIdx) {
                        if (lastMoveIdx == -1) {
                            lastMoveIdx = idx;
                        }
                        if (playMark.Ref_to_PlayItem_id >= playItemIdx) {
                            break;
                        }
                        playMark.Ref_to_PlayItem_id += 1;
                        updateInfo.AddPlayListMarkIdx(idx);
                    }
                }
                if (lastMoveIdx != -1) {
                    int copyIdx = 0;
                    // When moving to the first play item, the first moved mark is dropped if its
                    // time stamp equals that of mark 0. It stays only in movedMarks and is
                    // released at the end.
                    if (dstPlayItemIdx == 0 && movedMarks.Count > 0)
                    {
                        PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(0);
                        PlayList.PlayListMarkData moveData = (PlayList.PlayListMarkData)movedMarks[0];
                        if (playListMark != null && moveData != null && playListMark.Mark_time_stamp == moveData.Mark_time_stamp)
                        {
                            copyIdx = 1;
                        }
                    }
                    for (; copyIdx < movedMarks.Count; copyIdx++) {
                        PlayList.PlayListMarkData moveData = (PlayList.PlayListMarkData)movedMarks[copyIdx];
                        if (!playList.AddPlayListMark(lastMoveIdx, moveData).IsResultSuccess) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return result;
                        }
                        // Each insertion goes at the next position so the moved marks stay in
                        // order.
                        updateInfo.InsertPlayListMarkIdxWithValueCorrection(lastMoveIdx);

                        lastMoveIdx++;
                    }
                    isSetDone = true;
                }
            }
            // If no mark lies beyond the destination (forward) or at or after it (backward), the
            // moved marks are appended at the end, with the same first mark rule when the
            // destination is 0.
            if (!isSetDone) {
                int copyIdx = 0;
                if (dstPlayItemIdx == 0 && movedMarks.Count > 0)
                {
                    PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(0);
                    PlayList.PlayListMarkData moveData = (PlayList.PlayListMarkData)movedMarks[0];
                    if (playListMark != null && moveData != null && playListMark.Mark_time_stamp == moveData.Mark_time_stamp)
                    {
                        copyIdx = 1;
                    }
                }
                for (; copyIdx < movedMarks.Count; copyIdx++) {
                    PlayList.PlayListMarkData moveData = (PlayList.PlayListMarkData)movedMarks[copyIdx];
                    if (!playList.AddPlayListMark((int)playList.Number_of_PlayList_marks, moveData).IsResultSuccess) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return result;
                    }
                    updateInfo.AddPlayListMarkIdx(playList.Number_of_PlayList_marks - 1);
                }
            }
            // baseIdx is the play item that leaves or takes the first position. If item 0 moved,
            // it now sits at dstPlayItemIdx. If an item moved to 0, the former first item is now
            // at index 1. Otherwise no mark is added.
            int baseIdx = -1;
            if (playItemIdx == 0) {
                baseIdx = dstPlayItemIdx;
            }
            else if (dstPlayItemIdx == 0) {
                baseIdx = dstPlayItemIdx + 1;
            }
            if (-1 != baseIdx) {
                PlayItem playItem = playList.GetPlayItemByIdx(baseIdx);
                if (playItem == null) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
                // An entry mark is added only when that play item's clip has a video stream of
                // LeftView or RightView type and the play item has video stream entries.
                if (clipInfo != null && clipInfo.HasVideoStream && 0 < playItem.Number_of_video_stream_entries) {
                    if (((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.LeftView
                        || ((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType == VideoType.RightView) {
                        int markIdx = 0;
                        // Finds the first mark referring to baseIdx or a later play item. The new
                        // mark is inserted there, so marks stay ordered by play item. If there is
                        // none, markIdx ends at the mark count and the mark is appended.
                        for (; markIdx < playList.Number_of_PlayList_marks; markIdx++) {
                            PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(markIdx);
                            if (playListMark == null) {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            }
                            if (baseIdx <= playListMark.Ref_to_PlayItem_id) {
                                break;
                            }
                        }
                        PlayList.PlayListMarkData newPlm = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
                        if (newPlm == null) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return result;
                        }
                        newPlm.Mark_Type = MarkType.EntryMark;
                        newPlm.Ref_to_PlayItem_id = baseIdx;
                        // The new entry mark starts at the play item's IN_time, with zero duration
                        // and an Entry_ES_PID of 65535.
                        newPlm.Mark_time_stamp = playItem.IN_time;
                        newPlm.Entry_ES_PID = (ushort)65535;
                        newPlm.Duration = 0;
                        newPlm.ParentObjectID = playList.ID;
                        AuthAppResult newRes = playList.AddPlayListMark(markIdx, newPlm);
                        if (newRes.Code != AuthAppResultCode.Success) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return result;
                        }
                        updateInfo.InsertPlayListMarkIdxWithValueCorrection(markIdx);
                    }
                }
            }
            // A moved mark that is no longer in the play list, such as one dropped by the time
            // stamp rule, is released through m_pmng.RemovePLMark.
            if (0 < movedMarks.Count) {
                for (int movedIdx = 0; movedIdx < movedMarks.Count; movedIdx++) {
                    PlayList.PlayListMarkData playListMark = (PlayList.PlayListMarkData)movedMarks[movedIdx];
                    if (playListMark == null) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return result;
                    }
                    if (playList.GetPlayListMarkDataByID(playListMark.ID) == null) {
                        result = m_pmng.RemovePLMark(playListMark);
                        if (result.Code != AuthAppResultCode.Success) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return result;
                        }
                    }
                }
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        /// <summary>
        /// Left-pads the decimal ID with zeros to five characters: 42 gives "00042". IDs of five or
        /// more digits are returned unchanged, so 123456 stays "123456".
        /// </summary>
        private string MakeFileName(long id) {
            string fileName = null;
            string stringId = id.ToString();
            // fileName starts as null. Appending to a null string works like appending to an empty
            // one, so an ID of 0 gives "00000".
            for (int cnt = 5 - (stringId.Length); 0 < cnt; cnt--) {
                fileName += "0";
            }
            fileName += stringId;
            return fileName;
        }
    }
}
