/*
 * Checks whether two consecutive items of a playlist, or two consecutive sub play items of a sub
 * path, can be joined under their connection condition. When the condition is not Seamless, the
 * check looks up the used streams of both items and compares them by stream kind. The comparison
 * helpers pair the indices of the used streams by position and hand each matching asset pair to a
 * codec-specific comparer. After that come structural and timing checks on the neighbouring items
 * and on any sub play items synced to the item. Every failure is written to the Result log window
 * as it is found, and an AuthAppResult carries the outcome back.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Library.BD;

namespace QuareTor.Engine.Stream
{
    public partial class StreamCheckRoutine
    {
        #region Check Connectiono Condition
        /// <summary>
        /// Validates the connection between playItem and previousPlayItem, where playItemIdx is
        /// playItem's position in playList. The result starts as Error, and each failed check logs
        /// its own message and returns that Error result. The code is set to Success only after
        /// every check has run.
        /// </summary>
        private static AuthAppResult CheckConnectCondition(PlayList playList, PlayItem playItem, PlayItem previousPlayItem, Int32 playItemIdx, ProjectMng pmg)
        {
            // Every early return below hands back this Error result unchanged, so callers can tell
            // a rejected connection only by the code and the log entry.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            // Both items must reference a clip, because every later step resolves clip info or
            // stream lists from them.
            if (!playItem.HasClip || !previousPlayItem.HasClip)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_NoClipInPlayItem);
                return ret;
            }
            // The stream attribute comparisons run only when the connection condition is something
            // other than Seamless. The multi-angle, timing and sub path checks further down run
            // for every condition.
            if (playItem.Connection_condition != ConnectionCondition.Seamless)
            {
                // GetClipInfo returns a general object that is cast here. A null result means the
                // clip is unknown and is rejected together with clips that have no video.
                ClipInfo curClipInfo = (ClipInfo)pmg.GetClipInfo(playItem.ClipInfoID);
                ClipInfo preClipInfo = (ClipInfo)pmg.GetClipInfo(previousPlayItem.ClipInfoID);
                if (curClipInfo == null || curClipInfo.HasVideoStream == false ||
                    preClipInfo == null || preClipInfo.HasVideoStream == false)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_NoVideoInClipInPlayItem);
                    return ret;
                }

                // The clips must contain video, and each play item must also select a video stream
                // in slot 0 of its STN table.
                if (playItem.GetVideoStreamFromSTN_table(0) == null || previousPlayItem.GetVideoStreamFromSTN_table(0) == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_NoSelectionOfVideoInPlayItem);
                    return ret;
                }

                // Each result holds one index list per stream kind and is read by ClipStreamType. A
                // null result means the lookup itself failed, which is logged as an application
                // error instead of a mismatch.
                ArrayList arrayListCurrent = ClipStreamLib.GetUsedStreamList(pmg, playItem);
                ArrayList arrayListPrevious = ClipStreamLib.GetUsedStreamList(pmg, previousPlayItem);
                ArrayList curIdxList = null;
                ArrayList preIdxList = null;
                if (arrayListCurrent == null || arrayListPrevious == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }

                //----Primary Video stream
                curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.Video];
                preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.Video];
                // The false flag selects the primary video stream kind, including its stream-count
                // and PID mismatch messages.
                if (IsSameVideoStreamEX(curClipInfo, preClipInfo, curIdxList, preIdxList, false).Code != AuthAppResultCode.Success)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_PrimaryVideoMismatch);
                    return ret;
                }
                //----Primary Audio stream
                curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.PrimaryAudio];
                preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.PrimaryAudio];

                // The false flag makes the helper read the clips' PrimaryAudio stream info and
                // report primary-audio count and PID mismatches.
                if (IsSameAudioStream(curClipInfo, preClipInfo, curIdxList, preIdxList, false).Code != AuthAppResultCode.Success)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_PrimaryAudioMismatch);
                    return ret;
                }
                //----PG stream
                curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.PG];
                preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.PG];

                // The PG and IG comparers take no primary or secondary flag, since there is only
                // one kind of each stream.
                if (IsSamePGStream(curClipInfo, preClipInfo, curIdxList, preIdxList).Code != AuthAppResultCode.Success)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_PgMismatch);
                    return ret;
                }
                //----IG stream
                curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.IG];
                preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.IG];

                if (IsSameIGStream(curClipInfo, preClipInfo, curIdxList, preIdxList).Code != AuthAppResultCode.Success)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_IgMismatch);
                    return ret;
                }
            }

            // This check covers both items together with the playlist, so a multi-angle layout
            // that does not match on both sides is rejected here, whatever the connection
            // condition.
            if (!ClipStreamLib.CheckConnectionMultiAngleStructure(playItem, previousPlayItem, playList).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                     ErrMsg.ErrStr_InvalidPreOrConnectionPlayItemIsNotMaltiAngle);
                return ret;
            }

            // The outgoing side is checked first, against the next play item, but only when one
            // exists. With 4 play items and playItemIdx 3, 3 < 3 is false and the call is skipped.
            if (playItemIdx < playList.Number_of_PlayItems - 1 && !ClipStreamLib.CheckConnectionPresentationTime(playItem,
                playList.GetPlayItemByIdx(playItemIdx + 1), playList).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_ConnectionCondition_LessThan3Sec, playItem.ID, playItem.Name);
                return ret;
            }

            // The incoming side, previous to current, is always checked. The log names the
            // previous item because that item is the one whose presentation time falls short.
            if (!ClipStreamLib.CheckConnectionPresentationTime(previousPlayItem, playItem, playList).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_ConnectionCondition_LessThan3Sec, previousPlayItem.ID, previousPlayItem.Name);
                return ret;
            }

            // A PiP metadata mismatch between the two items is logged as a luma keying warning,
            // but execution carries on to the sub path checks instead of returning.
            if (!ClipStreamLib.CheckPipMetadataBetweenPlayItemsConnectedSeamless(playList, previousPlayItem, playItem).
                IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_ConnectionCondition_LumaKeyingMismatch, playItem.ID, playItem.Name);
            }

            // Scans every sub path of the playlist. Only synced PiP types, in-mux or out-of-mux,
            // are checked against this play item.
            for (Int32 sp_idx = 0; sp_idx < playList.Number_of_SubPaths; sp_idx++)
            {
                SubPath subPath = playList.GetSubPathByIdx(sp_idx);
                if (subPath != null)
                {
                    //Synced PlayItem_ID check for InMux and SecondaryVideo
                    if (subPath.SubPathType == SubPathType.InMux_Sync_PiP ||
                        subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
                    {
                        // Fetches the ID of the first sub play item (index 0) among those synced
                        // to the play item at playItemIdx. A value of -1 means no sub play item in
                        // this sub path is synced to it.
                        Int64 copi_spi_id = subPath.GetSubPlayItemIDByIdxSameSyncPI((Int32)playItemIdx, 0);
                        if (copi_spi_id != -1)
                        {
                            SubPlayItem co_pis = subPath.GetSubPlayItemByID(copi_spi_id);
                        // The ID can still fail to resolve to an object, and that case is skipped
                        // without any message.
                        if (co_pis != null)
                            {
                                ret = ClipStreamLib.CheckSpConnectionWithSyncPlayItem(co_pis, subPath,
                                    playItem, playList);
                                // Three known result codes each map to their own warning. Any
                                // other failing code breaks out of the loop without logging
                                // anything.
                                if (!ret.IsResultSuccess)
                                {
                                    if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless)
                                    {
                                        QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result,
                                            QuareTor.UI.Log.LogType.Warning,
                                            ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncNonSeamlessPlayItemIsSeamless);
                                    }
                                    else if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless)
                                    {
                                        QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result,
                                            QuareTor.UI.Log.LogType.Warning,
                                            ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessPlayItemIsNotSeamless);
                                    }
                                    else if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated)
                                    {
                                        QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result,
                                            QuareTor.UI.Log.LogType.Warning,
                                            ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated);
                                    }

                                    // The scan stops at the first sub path whose synced sub play
                                    // item fails, so later sub paths are not examined.
                                    break;
                                }
                            }
                        }
                    }
                }
            }


            // The code is overwritten here, so a failure that was only logged, such as the luma
            // keying mismatch or a synced sub play item mismatch, still ends with Success.
            ret.Code = AuthAppResultCode.Success;
            return ret;
        }

        /// <summary>
        /// Validates the connection between subPlayItem and previousSubPlayItem in subPath, where
        /// subPlayItemIdx is subPlayItem's position. It follows the same pattern as
        /// CheckConnectCondition: Error is returned at the first logged failure, and Success is set
        /// only at the end.
        /// </summary>
        private static AuthAppResult CheckSpConnectCondition(SubPath subPath, SubPlayItem subPlayItem,
            SubPlayItem previousSubPlayItem, Int32 subPlayItemIdx, ProjectMng pmg)
        {
            // This Error result is what every early return below hands back, including the default
            // branch of the sub path type switch.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            // Unlike the play item check, a missing clip here is logged with Error severity rather
            // than Warning.
            if (!subPlayItem.HasClip || !previousSubPlayItem.HasClip)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                    ErrMsg.ErrStr_NoClipInSubPlayItem);
                return ret;
            }
            // The stream comparisons run only when the sub path connection condition is not
            // Seamless. In that branch, a clip info that cannot be resolved counts as an
            // application error, not a user mismatch.
            if (subPlayItem.Sp_Connection_Condition != SpConnectionCondition.Seamless)
            {
                ClipInfo curClipInfo = (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
                ClipInfo preClipInfo = (ClipInfo)pmg.GetClipInfo(previousSubPlayItem.ClipInfoID);
                // Here the clip infos are not checked for video, because which stream kinds matter
                // depends on the sub path type tested in the switch below.
                if (curClipInfo == null || preClipInfo == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }

                SubPlayItem curSubPlayItem = null; //only question of sync_playitem for allighment
                SubPlayItem preSubPlayItem = null; //only question of sync_playitem for allighment

                //current subpath
                if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
                {
                    curSubPlayItem = subPlayItem;
                }
                else
                {
                    // When the sub play item is not the first one synced to its play item, the
                    // check falls back to the first sub play item synced to the same
                    // Sync_PlayItem_id. The stream lists are then read from that one, while the
                    // clip infos above still come from the item itself.
                    Int64 cur_no = subPath.GetSubPlayItemIDByIdxSameSyncPI((Int32)subPlayItem.Sync_PlayItem_id, 0);
                    curSubPlayItem = subPath.GetSubPlayItemByID(cur_no);
                }

                //pre subpath
                if (subPath.GetSubPlayItemIdxSameSyncPI(previousSubPlayItem.ID) == 0)
                {
                    preSubPlayItem = previousSubPlayItem;
                }
                else
                {
                    Int64 pre_no = subPath.GetSubPlayItemIDByIdxSameSyncPI((Int32)previousSubPlayItem.Sync_PlayItem_id, 0);
                    preSubPlayItem = subPath.GetSubPlayItemByID(pre_no);
                }

                // A lookup through the sync play item ID can fail when no sub play item is synced
                // to that index. That case is treated as an application error.
                if (curSubPlayItem == null || preSubPlayItem == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }

                // The used-stream lists come from the resolved sync-aligned sub play items, not
                // necessarily from subPlayItem and previousSubPlayItem themselves.
                ArrayList arrayListCurrent = ClipStreamLib.GetUsedStreamList(pmg, curSubPlayItem, 0);
                ArrayList arrayListPrevious = ClipStreamLib.GetUsedStreamList(pmg, preSubPlayItem, 0);
                ArrayList curIdxList = null;
                ArrayList preIdxList = null;
                if (arrayListCurrent == null || arrayListPrevious == null)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    return ret;
                }

                // Only synced PiP sub paths compare streams. For them, primary audio, PG, IG,
                // secondary audio and secondary video are checked in that order, and the first
                // mismatch returns.
                switch(subPath.SubPathType)
                {
                    case SubPathType.InMux_Sync_PiP:
                    case SubPathType.OutOfMux_Sync_PiP_MoreES:
                        //Primary Audio stream
                        curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.PrimaryAudio];
                        preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.PrimaryAudio];

                        if (IsSameAudioStream(curClipInfo, preClipInfo, curIdxList, preIdxList, false).Code != AuthAppResultCode.Success)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_PrimaryAudioMismatch);
                            return ret;
                        }
                        //PG stream
                        curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.PG];
                        preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.PG];

                        if (IsSamePGStream(curClipInfo, preClipInfo, curIdxList, preIdxList).Code != AuthAppResultCode.Success)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_PgMismatch);
                            return ret;
                        }
                        //IG stream
                        curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.IG];
                        preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.IG];

                        if (IsSameIGStream(curClipInfo, preClipInfo, curIdxList, preIdxList).Code != AuthAppResultCode.Success)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_IgMismatch);
                            return ret;
                        }

                        //Secondary Audio stream
                        curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.SecondaryAudio];
                        preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.SecondaryAudio];

                        // The true flag makes the helper read the clips' SecondaryAudio stream
                        // info and use the secondary-audio mismatch messages.
                        if (IsSameAudioStream(curClipInfo, preClipInfo, curIdxList, preIdxList, true).Code != AuthAppResultCode.Success)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_SecondaryAudioMismatch);
                            return ret;
                        }

                        //Secondary Video stream
                        curIdxList = (ArrayList)arrayListCurrent[(int)ClipStreamType.SecondaryVideo];
                        preIdxList = (ArrayList)arrayListPrevious[(int)ClipStreamType.SecondaryVideo];

                        // Secondary video goes through the same comparer as primary video, but
                        // with the flag set to true, so that it reads the SecondaryVideo stream
                        // info.
                        if (IsSameVideoStreamEX(curClipInfo, preClipInfo, curIdxList, preIdxList, true).Code != AuthAppResultCode.Success)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_SecondaryVideoMismatch);
                            return ret;
                        }
                        // Leaving the switch carries a synced PiP sub path on to the timing and
                        // sync checks below.
                        break;

                    case SubPathType.OutOfMux_ASync_PiP:
                    case SubPathType.SecondaryAudioForLocalStrage:
                    default:
                        // For every other sub path type, a non-Seamless condition ends the check
                        // here and returns the initial Error result, without any log entry.
                        return ret; //No Connect condition left
                        
                }
            }
            // Checks the gap to the next sub play item only when one exists. For example, with 2
            // sub play items and subPlayItemIdx 1, 1 < 1 is false and the call is skipped.
            if (subPlayItemIdx < subPath.Number_of_SubPlayItems - 1 &&
                !ClipStreamLib.CheckSpConnectionPresentationTime(
                subPlayItem, subPath.GetSubPlayItemByIdx(subPlayItemIdx + 1), subPath).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_SpConnectionCondition_LessThan3Sec, subPlayItem.ID, subPlayItem.Name);
                return ret;

            }

            if (!ClipStreamLib.CheckSpConnectionPresentationTime(
                previousSubPlayItem, subPlayItem, subPath).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_SpConnectionCondition_LessThan3Sec, previousSubPlayItem.ID, previousSubPlayItem.Name);
                return ret;

            }

            // Note the argument order: the current sub play item comes first here, while the
            // presentation time checks above pass the earlier item first.
            if (!ClipStreamLib.CheckSpConnectionNoGapTime(subPlayItem, previousSubPlayItem, subPath).IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                    ErrMsg.ErrStr_Invalid_SubPlayItemHasNoTimeGapIsSeamlessConcatenated);
                return ret;
            }

            // The sub path's parent object ID is used to look up the owning playlist, whose play
            // items are needed for the sync comparison.
            PlayList refPlayList = (PlayList)pmg.GetPlayList(subPath.ParentObjectID);
            if (refPlayList == null)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                    ErrMsg.ErrStr_ApplicationError);
                return ret;
            }
            // Sync_PlayItem_id is cast to int and used as a position in the playlist's play item
            // list, not as an ID lookup.
            PlayItem co_playItem = refPlayList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);

            // This assignment replaces ret, so the code checked below is the code returned by the
            // sync comparison. Its three known failure codes each log a warning, but none of them
            // returns early.
            ret = ClipStreamLib.CheckSpConnectionWithSyncPlayItem(subPlayItem, subPath,
                co_playItem, refPlayList);
            if (!ret.IsResultSuccess)
            {
                if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncNonSeamlessPlayItemIsSeamless);
                }
                else if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessPlayItemIsNotSeamless);
                }
                else if (ret.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated);
                }
            }

            // Whatever the sync comparison returned, the code becomes Success here. The only trace
            // of a sync mismatch is the warning logged above.
            ret.Code = AuthAppResultCode.Success;
            return ret;
        }
        #endregion Check Connectiono Condition

        #region Check Stream Attribute

        /// <summary>
        /// Compares two video assets directly, without clip infos or index lists. The order is
        /// video type first, then coding type, then the codec-specific comparer chosen by the
        /// shared coding type.
        /// </summary>
        public static AuthAppResult IsSameVideoStream(VideoAsset videoAsset, VideoAsset previousVideoAsset)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            // The type checks run before the codec dispatch, so the codec comparers receive only
            // pairs whose video type and coding type already agree. These mismatches are logged
            // with Error severity.
            if (videoAsset.VideoType != previousVideoAsset.VideoType)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                    ErrMsg.ErrStr_VideoVideoTypeMismatch);
                return ret;
            }

            if (videoAsset.CodingType != previousVideoAsset.CodingType)
            {
                QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error,
                    ErrMsg.ErrStr_VideoCodingTypeMismatch);
                return ret;
            }

            // The codec comparers here receive false as their third argument, while
            // IsSameVideoStreamEX passes true.
            switch (videoAsset.CodingType)
            {
                case CodingType.Video_MPEG2:
                    ret = IsSameVideoStreamOfMpeg2(videoAsset, previousVideoAsset, false);
                    break;

                case CodingType.Video_MPEG4AVC:
                    ret = IsSameVideoStreamOfAvc(videoAsset, previousVideoAsset, false);
                    break;

                case CodingType.Video_VC1:
                    ret = IsSameVideoStreamOfVc1(videoAsset, previousVideoAsset, false);
                    break;
            }

            // A coding type outside MPEG-2, MPEG-4 AVC and VC-1 matches no case, so the initial
            // Error result is returned without a log entry.
            return ret;
        }
        
        /// <summary>
        /// Compares the used primary or secondary video streams of two clips. curIdxList and
        /// preIdxList hold the stream indices in use, and isSecVideo selects which stream kind and
        /// which messages apply. Streams are paired by their position in the index lists, then
        /// compared by coding type and by a codec-specific comparer.
        /// </summary>
        private static AuthAppResult IsSameVideoStreamEX(ClipInfo current, ClipInfo previous, ArrayList curIdxList,
                                                ArrayList preIdxList, bool isSecVideo)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            ArrayList curStreamInfoList = null;
            ArrayList preStreamInfoList = null;
            // If neither item uses a stream of this kind, there is nothing to compare. If only one
            // side has streams, the count check below rejects it, for example 1 used stream
            // against 0.
            if (curIdxList.Count == 0 && preIdxList.Count == 0)
            {
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }
            // Both branches first require equal numbers of used streams, and differ only in the
            // message they log and in the stream kind they read from the clip infos.
            if (isSecVideo == true)
            {
                if (curIdxList.Count != preIdxList.Count)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                         ErrMsg.ErrStr_SecondaryVideoStreamNumMismatch);
                    return ret;
                }
                curStreamInfoList = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
                preStreamInfoList = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
            }
            else
            {
                if (curIdxList.Count != preIdxList.Count)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_PrimaryVideoStreamNumMismatch);
                    return ret;
                }
                curStreamInfoList = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);
                preStreamInfoList = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);
            }
        
            // Walks the current clip's stream info positions and skips every position j that the
            // current item does not use.
            for (int j = 0; j < curStreamInfoList.Count; j++)
            {
                // cur_idx is the slot of stream j in the current index list, and the previous list
                // must hold j in the same slot. For example, cur [0,2] with pre [0,2] passes, but
                // cur [0,2] with pre [2,0] fails at j = 0, because IndexOf gives 0 against 1.
                Int32 cur_idx = curIdxList.IndexOf(j);
                if (cur_idx != -1)
                {
                    // A slot mismatch is reported as a PID mismatch. The message depends on
                    // whether primary or secondary video is being checked.
                    if (preIdxList.IndexOf(j) != cur_idx)
                    {
                        if (isSecVideo == true)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_SecondaryVideoPidMismatch);
                        }
                        else
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                                ErrMsg.ErrStr_PrimaryVideoPidMismatch);
                        }
                       ret.Code = AuthAppResultCode.Error;
                       return ret;
                    }
                    // The same j indexes both clips' stream info lists, so stream j of the current
                    // clip is compared with stream j of the previous clip.
                    VideoAsset curAsset = (VideoAsset)((ClipStreamInfo)curStreamInfoList[j]).StreamAsset;
                    VideoAsset preAsset = (VideoAsset)((ClipStreamInfo)preStreamInfoList[j]).StreamAsset;

                    // Both assets must share a coding type before the codec-specific comparer is
                    // chosen from the current asset's type.
                    if (preAsset.CodingType != curAsset.CodingType)
                    {
                        QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                            ErrMsg.ErrStr_VideoCodingTypeMismatch);
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    // The codec comparers here receive true as their third argument. A coding type
                    // outside the three listed cases leaves ret holding the previous stream's
                    // result or the initial Error.
                    switch (curAsset.CodingType)
                    {
                        case CodingType.Video_MPEG2:
                            ret = IsSameVideoStreamOfMpeg2(curAsset, preAsset, true);
                            break;

                        case CodingType.Video_MPEG4AVC:
                            ret = IsSameVideoStreamOfAvc(curAsset, preAsset, true);
                            break;

                        case CodingType.Video_VC1:
                            ret = IsSameVideoStreamOfVc1(curAsset, preAsset, true);
                            break;
                    }

                    // Stops at the first stream pair that fails. The comparer's result is returned
                    // as it is, so its own code reaches the caller.
                    if (ret.IsResultSuccess == false)
                    {
                        return ret;
                    }
                }
            }

            // Reached when every used stream matched, or when no position j was in the current
            // index list.
            ret.Code = AuthAppResultCode.Success;
            return ret;

        }

        /// <summary>
        /// The audio counterpart of IsSameVideoStreamEX. isSecAudio chooses between the
        /// PrimaryAudio and SecondaryAudio stream info and their messages, and the positional
        /// pairing of index lists works the same way.
        /// </summary>
        private static AuthAppResult IsSameAudioStream(ClipInfo current, ClipInfo previous, ArrayList curIdxList,
                                ArrayList preIdxList, Boolean isSecAudio)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            ArrayList curStreamInfoList = null;
            ArrayList preStreamInfoList = null;
            // Neither side using audio of this kind counts as a match. A one-sided use fails the
            // count check below.
            if (curIdxList.Count == 0 && preIdxList.Count == 0)
            {
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }
            // Equal counts are required before any pairing, so a current item that uses 2 streams
            // against a previous item that uses 3 is rejected without comparing assets.
            if (isSecAudio == true)
            {
                if (curIdxList.Count != preIdxList.Count)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                         ErrMsg.ErrStr_SecondaryAudioStreamNumMismatch);
                    return ret;
                }
                curStreamInfoList = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
                preStreamInfoList = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
            }
            else
            {
                if (curIdxList.Count != preIdxList.Count)
                {
                    QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                        ErrMsg.ErrStr_PrimaryAudioStreamNumMismatch);
                    return ret;
                }
                curStreamInfoList = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
                preStreamInfoList = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
            }

            
            // Only the positions in use by the current item are compared. For each, the previous
            // item must hold the same stream index in the same slot of its list.
            for (Int32 j = 0; j < curStreamInfoList.Count; j++)
            {
                Int32 cur_idx = curIdxList.IndexOf(j);
                if (cur_idx != -1)
                {
                    // For example, cur [1] with pre [1] pairs stream 1 with stream 1, while cur
                    // [1] with pre [0] fails at j = 1, because IndexOf on the previous list
                    // returns -1 and not 0.
                    if (preIdxList.IndexOf(j) != cur_idx)
                    {
                        if (isSecAudio == true)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                             ErrMsg.ErrStr_SecondaryAudioPidMismatch);
                       }
                        else
                        {
                            QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                            ErrMsg.ErrStr_PrimaryAudioPidMismatch);
                        }
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    // Stream j is read from both clips' audio stream info lists and cast to
                    // AudioAsset for the attribute comparison.
                    AudioAsset curAsset = (AudioAsset)((ClipStreamInfo)curStreamInfoList[j]).StreamAsset;
                    AudioAsset preAsset = (AudioAsset)((ClipStreamInfo)preStreamInfoList[j]).StreamAsset;

                    if (curAsset.CodingType != preAsset.CodingType)
                    {
                        QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Warning,
                            ErrMsg.ErrStr_AudioCodingTypeMismatch);
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    // Dispatches to a comparer for each of the eight listed audio coding types.
                    // Any other type leaves ret holding the previous stream's result or the
                    // initial Error.
                    switch (curAsset.CodingType)
                    {
                        case CodingType.Audio_Wave:
                            ret = IsSameAudioStreamOfLpcm(curAsset, preAsset);
                            break;

                        case CodingType.Audio_AC3:
                            ret = IsSameAudioStreamOfAc3(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DolbyDigitalPlus_Primary:
                            ret = IsSameAudioStreamOfDdp(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DolbyDigitalPlus_Secondary:
                            ret = IsSameAudioStreamOfDdpForSecondary(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DolbyLossless:
                            ret = IsSameAudioStreamOfDdl(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DTS:
                            ret = IsSameAudioStreamOfDts(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DTSHD:
                            ret = IsSameAudioStreamOfDtsHd(curAsset, preAsset);
                            break;

                        case CodingType.Audio_DTSHDLBR_Secondary:
                            ret = IsSameAudioStreamOfDtsHdLbrForSecondary(curAsset, preAsset);
                            break;
                    }
                    // Returns the first failing comparer's result unchanged, so its specific code
                    // reaches the caller.
                    if (ret.IsResultSuccess == false)
                    {
                        return ret;
                    }
                }
            }

            // Every used audio stream passed its coding type check and its codec comparison.
            ret.Code = AuthAppResultCode.Success;
            return ret;

        }
        #endregion Check Stream Attribute
    }
}
