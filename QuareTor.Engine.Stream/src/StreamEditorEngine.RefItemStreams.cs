/*
 * Adds and removes stream entries in the STN tables of a play list's play items. An entry can
 * point either at a play item's own clip or at a clip of a sub play item in a sub-path. The two
 * remove entry points look up their objects and dispatch on ClipStreamType to per-type helpers;
 * the add helpers are called directly. Every helper starts from an Error result, resolves the PID
 * and any sub-path and clip indexes, and calls the PlayItem STN-table method. Most failures are
 * logged through LogCtrl, and the helpers record the indexes of the play items they touch in the
 * list's PlayListUpdateInfo. Play-item helpers act only on angle 0; sub-path helpers target the
 * synchronized play item, or every play item for OutOfMux_ASync_PiP audio and IGMenu IG.
 */
using System;
using System.Linq;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Library.BD;
using System.Windows.Forms;
using QuareTor.Environment;


namespace QuareTor.Engine.Stream
{
    public partial class StreamEditorEngine : IEngineControlIF
    {
        #region Remove - StreamInfo
        /// <summary>
        /// Removes one stream entry that references the play item's own clip. The play item is
        /// found by ID, not index. A missing play item, a TextST stream (logged as an application
        /// error) or any ClipStreamType value not listed below returns the initial Error.
        /// SecondaryAudio and SecondaryVideo return Success with nothing changed. angleIdx is
        /// passed through unchanged, so for a non-zero angle each helper reports Success without
        /// touching the table.
        /// </summary>
        private AuthAppResult RemoveClipStreamInfoToRefPlayItem(ClipStreamInfo clipStreamInfo, ref PlayList playList, long playItemID, int angleIdx)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            PlayItem playItem = playList.GetPlayItemByID(playItemID);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            switch (clipStreamInfo.ClipStreamType)
            {
                case ClipStreamType.Video:
                    authAppResult = RemoveVideoStreamToRefPlayItem(ref playList, ref playItem, angleIdx, clipStreamInfo);
                    break;
                case ClipStreamType.PrimaryAudio:
                    authAppResult = RemovePrimaryAudioStreamToRefPlayItem(ref playList, ref playItem, angleIdx, clipStreamInfo);
                    break;

                case ClipStreamType.PG:
                    authAppResult = RemovePGStreamToRefPlayItem(ref playList, ref playItem, angleIdx, clipStreamInfo);
                    break;

                case ClipStreamType.IG:
                    authAppResult = RemoveIGStreamToRefPlayItem(ref playList, ref playItem, angleIdx, clipStreamInfo);
                    break;

                case ClipStreamType.TextST:
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    break;

                case ClipStreamType.SecondaryAudio:
                case ClipStreamType.SecondaryVideo:
                    authAppResult.Code = AuthAppResultCode.Success;
                    break;
            }

            return authAppResult;
        }

        /// <summary>
        /// Removes a stream entry that references a sub play item's clip. The sub-path and the sub
        /// play item are looked up by ID, then the synchronized play item; any miss is logged and
        /// returns Error. Video needs no removal and reports Success. Each other listed type goes
        /// to its own helper, and clipInfo is passed on only for SecondaryVideo. An unlisted type
        /// leaves the result as Error.
        /// </summary>
        private AuthAppResult RemoveClipStreamInfoToRefSubPlayItem(ClipInfo clipInfo, ClipStreamInfo clipStreamInfo, ref PlayList playList,
                                                                    long subPathID, long subPlayItemID)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            SubPath subPath = playList.GetSubPathByID(subPathID);
            if (null == subPath)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            SubPlayItem subPlayItem = subPath.GetSubPlayItemByID(subPlayItemID);
            if (null == subPlayItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // Sync_PlayItem_id is used as a position in the play list, so the index lookup is used
            // here instead of the ID lookups above. For example, a Sync_PlayItem_id of 2 selects
            // the third play item.
            PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
            if (null == playItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            switch (clipStreamInfo.ClipStreamType)
            {
                case ClipStreamType.Video:
                    authAppResult.Code = AuthAppResultCode.Success;
                    break;

                case ClipStreamType.PrimaryAudio:
                    authAppResult = RemovePrimaryAudioStreamToRefSubPlayItem(ref playList, ref subPath, ref subPlayItem, ref playItem, clipStreamInfo);
                    break;

                case ClipStreamType.PG:
                    authAppResult = RemovePGStreamToRefSubPlayItem(ref subPath, ref subPlayItem, ref playItem, clipStreamInfo);
                    break;

                case ClipStreamType.IG:
                    authAppResult = RemoveIGStreamToRefSubPlayItem(ref playList, ref subPath, ref subPlayItem, ref playItem, clipStreamInfo);
                    break;

                case ClipStreamType.TextST:
                    authAppResult = RemoveTextSTStreamToRefSubPlayItem(ref subPath, ref subPlayItem, ref playItem, clipStreamInfo);
                    break;

                case ClipStreamType.SecondaryAudio:
                    authAppResult = RemoveSecondaryAudioStreamToRefSubPlayItem(ref subPath, ref subPlayItem, ref playItem, clipStreamInfo);
                    break;

                case ClipStreamType.SecondaryVideo:
                    authAppResult = RemoveSecondaryVideoStreamToRefSubPlayItem(playList, ref subPath, ref subPlayItem, ref playItem, clipStreamInfo, clipInfo);
                    break;
            }

            return authAppResult;

        }
        #endregion

        #region Add

        #region - StreamInfo
        /// <summary>
        /// Adds a video entry for the play item's own clip to its STN table. Only angle 0 writes
        /// anything; any other angle returns Success with no change and records no index. On angle
        /// 0 the play item index is recorded even when the add fails.
        /// </summary>
        private AuthAppResult AddVideoStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo, int angleIdx)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);
                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);

                // The PID comes from the clip that owns the stream and is handed to the STN-table
                // add together with the stream info.
                ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

                authAppResult = playItem.AddStreamToSTN_tableFromPlayItem(StreamType.Video, streamPID, clipStreamInfo);
                // A failed add is only logged here. The index is still recorded, and the failing
                // result is returned to the caller.
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// Same flow as the video helper, using StreamType.PrimaryAudio. Here the play item index
        /// is read after the add.
        /// </summary>
        private AuthAppResult AddPrimaryAudioStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo, int angleIdx)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

                ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

                authAppResult = playItem.AddStreamToSTN_tableFromPlayItem(StreamType.PrimaryAudio, streamPID, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// PG streams are written with StreamType.PG_TextST, the same type the TextST sub-path
        /// helper uses.
        /// </summary>
        private AuthAppResult AddPGStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo, int angleIdx)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

                ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

                authAppResult = playItem.AddStreamToSTN_tableFromPlayItem(StreamType.PG_TextST, streamPID, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// IG variant of the same flow: angle 0 only, a failure is logged, and the index is
        /// recorded either way.
        /// </summary>
        private AuthAppResult AddIGStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo, int angleIdx)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

                ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

                authAppResult = playItem.AddStreamToSTN_tableFromPlayItem(StreamType.IG, streamPID, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// Removes the video entry for clipStreamInfo from the play item's STN table, on angle 0
        /// only. The update info is looked up through playItem.ParentObjectID rather than
        /// playList.ID, so the recorded index lands in the update info of whatever ID that property
        /// holds.
        /// </summary>
        private AuthAppResult RemoveVideoStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, int angleIdx, ClipStreamInfo clipStreamInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playItem.ParentObjectID);

                // On failure the result is logged and returned, but the play item index below is
                // still recorded.
                authAppResult = playItem.RemoveStreamInSTN_tableFromPlayItem(StreamType.Video, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// Primary audio counterpart of the video removal, with the same angle rule, update-info
        /// lookup and recording.
        /// </summary>
        private AuthAppResult RemovePrimaryAudioStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, int angleIdx, ClipStreamInfo clipStreamInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playItem.ParentObjectID);

                authAppResult = playItem.RemoveStreamInSTN_tableFromPlayItem(StreamType.PrimaryAudio, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// Removes a PG entry on angle 0, recording the play item index whatever the outcome.
        /// </summary>
        private AuthAppResult RemovePGStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, int angleIdx, ClipStreamInfo clipStreamInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playItem.ParentObjectID);

                // Removal uses PG_TextST, matching the type AddPGStreamToRefPlayItem writes.
                authAppResult = playItem.RemoveStreamInSTN_tableFromPlayItem(StreamType.PG_TextST, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// IG counterpart of the removals above, with the same angle-0 rule and index recording.
        /// </summary>
        private AuthAppResult RemoveIGStreamToRefPlayItem(ref PlayList playList, ref PlayItem playItem, int angleIdx, ClipStreamInfo clipStreamInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            if (0 == angleIdx)
            {
                PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playItem.ParentObjectID);

                authAppResult = playItem.RemoveStreamInSTN_tableFromPlayItem(StreamType.IG, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                int playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                playListUpdateInfo.AddPlayItemIdx(playItemIdx);
            }
            else
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }
        #endregion

        #region - StreamInfo, Clip, SubPath
        /// <summary>
        /// Adds a primary audio entry that points into a sub-path clip. The target is the
        /// synchronized play item, or every play item for OutOfMux_ASync_PiP.
        /// </summary>
        private AuthAppResult AddPrimaryAudioStreamToRefSubPlayItem(ref PlayList playList, ref SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem,
                                                                    ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
            // The update info is fetched once up front, because both the whole-list loop and the
            // final step record indexes into it.
            PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

            // An OutOfMux_ASync_PiP audio stream needs a known frame mode. With Unknown, an error is logged
            // and Error is returned before any table is changed.
            if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
            {
                TCFrameMode frameMode = ClipStreamLib.GetFrameModeFromStreamInfo(clipStreamInfo);
                if (TCFrameMode.TC_Rate_Unknown == frameMode)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_UnknownFrameRate);
                    return authAppResult;
                }
            }

            // For sub-path types accepted by StreamLimitInfo.IsPermitedOfSyncToPlayItem, only a
            // sub play item for which StreamCommon.IsFirstSubPlayItemInSyncPlayItem returns true
            // writes an entry. Any other sub play item returns Success with no change and no
            // recorded index. The frame-mode check above runs before this skip, so an unknown
            // frame mode still fails.
            if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem(subPath, subPlayItem))
            {
                authAppResult.Code = AuthAppResultCode.Success;
                return authAppResult;
            }

            ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

            // The entry stores the sub-path's position, not its ID, and -1 means the list does not
            // hold it. The position is later cast to ushort, where -1 would become 0xffff, so it
            // has to be rejected here.
            int subPathIdx = playList.GetSubPathIndex(subPath.ID);
            if (-1 == subPathIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // GetClipIndex returns 0xffff when the clip is not in the sub play item. Here the clip
            // is resolved before the branch, so even the InMux_Sync_PiP path, whose overload takes
            // no clip index, fails when the clip is absent.
            ushort clipIdx = subPlayItem.GetClipIndex(clipInfo.ID);
            if (0xffff == clipIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // For an OutOfMux_ASync_PiP sub-path the audio entry goes into every play item of the list, not
            // just the synchronized one, and each touched index is recorded. Any null item or a
            // result of Error stops the loop at once, so items already updated stay updated.
            if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
            {
                // Example: with three play items, indexes 0, 1 and 2 each receive the entry and
                // are recorded. Afterwards the synchronized index is recorded once more.
                for (int playItemIdx = 0; playItemIdx < playList.Number_of_PlayItems; playItemIdx++)
                {
                    PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
                    if (null == playItem)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authAppResult;
                    }

                    authAppResult = playItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PrimaryAudio, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
                    // Only an Error code stops the loop; any other non-Success code lets it
                    // continue. The assignment after the loop then overwrites the result with
                    // Success.
                    if (AuthAppResultCode.Error == authAppResult.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authAppResult;
                    }

                    playListUpdateInfo.AddPlayItemIdx(playItemIdx);
                }

                authAppResult.Code = AuthAppResultCode.Success;
            }
            else if (SubPathType.InMux_Sync_PiP != subPath.SubPathType)
            {
                // Every other sub-path type except InMux_Sync_PiP writes a single entry into the
                // synchronized play item, including the clip index.
                authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PrimaryAudio, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
            }
            else
            {
                // InMux_Sync_PiP uses the overload without a clip index, even though the index was
                // resolved above.
                authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PrimaryAudio, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipStreamInfo);
            }

            if (AuthAppResultCode.Success != authAppResult.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            // The synchronized play item is recorded even when the add failed, so a partially
            // changed item is still refreshed. For OutOfMux_ASync_PiP it is recorded a second time after the
            // loop.
            playListUpdateInfo.AddPlayItemIdx(subPlayItem.Sync_PlayItem_id);

            return authAppResult;
        }

        /// <summary>
        /// Adds a PG entry that points into a sub-path clip. There is no frame-mode check and no
        /// whole-list case: the entry always goes into syncPlayItem, subject to the same
        /// first-sub-play-item skip as primary audio.
        /// </summary>
        private AuthAppResult AddPGStreamToRefSubPlayItem(ref PlayList playList, ref SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem,
                                                            ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
            PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

            // For permitted sync types, sub play items other than the first one in their
            // synchronized play item return Success without adding anything.
            if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem(subPath, subPlayItem))
            {
                authAppResult.Code = AuthAppResultCode.Success;
                return authAppResult;
            }

            ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

            // A sub-path that is not in the list gives -1, which is rejected before the ushort
            // cast.
            int subPathIdx = playList.GetSubPathIndex(subPath.ID);
            if (-1 == subPathIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // An InMux_Sync_PiP sub-path takes no clip index; the overload without one is used.
            // Every other type must resolve the clip, and 0xffff means it is absent.
            if (SubPathType.InMux_Sync_PiP != subPath.SubPathType)
            {
                ushort clipIdx = subPlayItem.GetClipIndex(clipInfo.ID);
                if (0xffff == clipIdx)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authAppResult;
                }

                authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PG_TextST, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
            }
            else
            {
                authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PG_TextST, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipStreamInfo);
            }

            if (AuthAppResultCode.Success != authAppResult.Code)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            // The synchronized index is recorded even when the add returned a failure code.
            playListUpdateInfo.AddPlayItemIdx(subPlayItem.Sync_PlayItem_id);

            return authAppResult;
        }

        /// <summary>
        /// Adds an IG entry that points into a sub-path clip. For an IGMenu sub-path the entry goes
        /// into every play item of the list; for other types it goes only into the synchronized
        /// play item.
        /// </summary>
        private AuthAppResult AddIGStreamToRefSubPlayItem(ref PlayList playList, ref SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem,
                                                            ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
            PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

            // The same first-sub-play-item rule as the other sub-path adds; a skipped call reports
            // Success.
            if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem(subPath, subPlayItem))
            {
                authAppResult.Code = AuthAppResultCode.Success;
                return authAppResult;
            }

            ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

            int subPathIdx = playList.GetSubPathIndex(subPath.ID);
            if (-1 == subPathIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // The clip is resolved for every sub-path type here, including InMux_Sync_PiP. A
            // missing clip returns Error without a log entry, unlike the other helpers.
            ushort clipIdx = subPlayItem.GetClipIndex(clipInfo.ID);
            if (0xffff == clipIdx)
            {
                return authAppResult;
            }

            // In the IGMenu case each play item gets the entry and has its index recorded. The
            // first null item or Error result stops the loop, leaving earlier items changed. Any
            // other code continues, and the result becomes Success after the loop. This branch
            // does not record the synchronized index separately.
            if (SubPathType.IGMenu == subPath.SubPathType)
            {
                for (int playItemIdx = 0; playItemIdx < playList.Number_of_PlayItems; playItemIdx++)
                {

                    PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
                    if (null == playItem)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authAppResult;
                    }

                    authAppResult = playItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.IG, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
                    if (AuthAppResultCode.Error == authAppResult.Code)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authAppResult;
                    }

                    playListUpdateInfo.AddPlayItemIdx(playItemIdx);
                }

                authAppResult.Code = AuthAppResultCode.Success;
            }
            else
            {
                // Outside IGMenu the flow matches the PG helper: the overload with the clip index
                // is used except for InMux_Sync_PiP.
                if (SubPathType.InMux_Sync_PiP != subPath.SubPathType)
                {
                    authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.IG, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);

                }
                else
                {
                    authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.IG, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipStreamInfo);
                }

                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                // The synchronized index is recorded even after a failed add.
                playListUpdateInfo.AddPlayItemIdx(subPlayItem.Sync_PlayItem_id);
            }

            return authAppResult;
        }

        /// <summary>
        /// Adds a TextST subtitle entry that points into a sub-path clip, written into the
        /// synchronized play item's STN table as PG_TextST.
        /// </summary>
        private AuthAppResult AddTextSTStreamToRefSubPlayItem(ref PlayList playList, ref SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem,
                                                                ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);
            PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

            // The cast throws InvalidCastException if StreamAsset is not a TextSTAsset. An asset
            // with no dialog presentations is rejected before the sync skip check, so even a sub
            // play item that would otherwise be skipped with Success gets Error.
            TextSTAsset textSTAsset = (TextSTAsset)clipStreamInfo.StreamAsset;
            if (0 == textSTAsset.DialogPresentations.Count)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoDialogPresentations);
                return authAppResult;
            }

            // Non-first sub play items of a permitted sync type stop here with Success and record
            // no index.
            if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem(subPath, subPlayItem))
            {
                authAppResult.Code = AuthAppResultCode.Success;
                return authAppResult;
            }

            ushort streamPID = clipInfo.GetStreamPID(clipStreamInfo);

            // The sub-path position is required, and -1 is rejected before it is narrowed to
            // ushort.
            int subPathIdx = playList.GetSubPathIndex(subPath.ID);
            if (-1 == subPathIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authAppResult;
            }

            // Only non-InMux_Sync_PiP sub-paths add an entry here. An InMux_Sync_PiP sub-path
            // falls through and returns the initial Error result, and no play item index is
            // recorded.
            if (SubPathType.InMux_Sync_PiP != subPath.SubPathType)
            {
                ushort clipIdx = subPlayItem.GetClipIndex(clipInfo.ID);
                if (0xffff == clipIdx)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authAppResult;
                }

                // TextST shares StreamType.PG_TextST with PG. The clip index must resolve, or the
                // method returns Error before this call.
                authAppResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.PG_TextST, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
                if (AuthAppResultCode.Success != authAppResult.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                // This recording happens only on the non-InMux_Sync_PiP path, and it takes place
                // whether or not the add succeeded.
                playListUpdateInfo.AddPlayItemIdx(subPlayItem.Sync_PlayItem_id);
            }

            return authAppResult;
        }
        #endregion

        #endregion

    }
}
