/*
 * Decides whether an elementary stream may be added to, or removed from, a clip that a SubPlayItem
 * references, logging an error to the result log window on most refusals. The add check first
 * tests the STN_table stream limit of the synchronized PlayItem, or of PlayItems from index 0, and
 * then hands off to a per-type add check. The remove check first removes the stream from the
 * project's ClipInfo to test that the clip still has streams, then tests the clip's duration and
 * the SubPlayItem's stream selection. For audio, PG and TextST it then resolves the referencing
 * PlayList, SubPath and SubPlayItem and asks the synchronized PlayItem whether the stream's
 * STN_table entry is still referenced by a secondary stream.
 */
namespace QuareTor.Engine.Stream
{
    using QuareTor.Objects.BD;
    using QuareTor.Client.ProjectManager;
    using QuareTor.Library.BD;
    using QuareTor.UI.Log;
    using QuareTor.Common.Error;
    using QuareTor.Objects.Asset;
    using QuareTor.Common;
    using System.Collections;
    using QuareTor.Library;

    /// <summary>
    /// Ｃｌｉｐへの、Ｅｌｅｍｅｎｔａｒｙ Ｓｔｒｅａｍ追加時のルールに関するチェック類をまとめたクラス
    /// </summary>
    public partial class StreamCheckRoutine
    {
        /// <summary>
        /// 対象の Clip / SubPlayItem に対して、ES の追加が可能かチェック
        /// </summary>
        /// <param name="clipInfo">clipInfo</param>
        /// <param name="playList">playList</param>
        /// <param name="subPath">subPath</param>
        /// <param name="subPlayItem">subPlayItem</param>
        /// <param name="syncPlayItemIdx">syncPlayItemIdx</param>
        /// <param name="abstractAsset">abstractAsset</param>
        /// <param name="clipStreamType">clipStreamType</param>
        /// <param name="clipStreamIdx">clipStreamIdx</param>
        /// <param name="pmg">pmg</param>
        /// <returns>ES 追加可能フラグ</returns>
        private static bool IsAllowedToAddESForRefSubPlayItem(ClipInfo clipInfo, PlayList playList, SubPath subPath, SubPlayItem subPlayItem, int syncPlayItemIdx, AbstractAsset abstractAsset, ClipStreamType clipStreamType, int clipStreamIdx, ProjectMng pmg)
        {
            bool flag = true;
            // The SubPath type's limits choose which STN_tables are checked: only the synchronized
            // PlayItem's when PermitedOfSyncToPlayItem is set, otherwise PlayItems counted from
            // index 0.
            StreamLimitInfo.LimitsForSubPathType limitsForSubPathType = StreamLimitInfo.GetLimitsForSubPathType(subPath.SubPathType);
            if (limitsForSubPathType.PermitedOfSyncToPlayItem)
            {
                // A value of -1 means the caller gave no PlayItem index, so the SubPlayItem's own
                // Sync_PlayItem_id is used; any other value overrides it.
                if (-1 == syncPlayItemIdx)
                {
                    syncPlayItemIdx = subPlayItem.Sync_PlayItem_id;
                }
                PlayItem item = playList.GetPlayItemByIdx(syncPlayItemIdx);
                // An index that resolves to no PlayItem is logged as a general application error,
                // not as a stream limit error.
                if (null == item)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError, new object[0]);
                    return false;
                }
                // A true result from the limit check logs the MaxStreamInStnTable message with the
                // PlayItem's ID and name, and the add is refused.
                flag = IsReachedMaxLimitOfStreamInSTN_table(item, clipStreamType);
                if (flag)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddEsToClip_MaxStreamInStnTable, new object[] { item.ID, item.Name });
                    return false;
                }
            }
            else
            {
                // When PlayList has zero PlayItems the loop does not run and no limit check is
                // made.
                for (int i = 0; i < playList.Number_of_PlayItems; i++)
                {
                    // Only the OutOfMux_ASync_PiP and OutOfMux_Sync_PiP_MoreES SubPath types check
                    // every PlayItem; for any other type the loop breaks at i = 1. For example,
                    // with three PlayItems and a different type, only PlayItem 0 is checked, while
                    // an OutOfMux_ASync_PiP SubPath checks PlayItems 0, 1 and 2.
                    if ((0 != i) && (SubPathType.OutOfMux_ASync_PiP != subPath.SubPathType) && (SubPathType.OutOfMux_Sync_PiP_MoreES != subPath.SubPathType))
                    {
                        break;
                    }
                    PlayItem item2 = playList.GetPlayItemByIdx(i);
                    if (null == item2)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError, new object[0]);
                        return false;
                    }
                    flag = IsReachedMaxLimitOfStreamInSTN_table(item2, clipStreamType);
                    if (flag)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddEsToClip_MaxStreamInStnTable, new object[] { item2.ID, item2.Name });
                        return false;
                    }
                }
            }
            // Each case after the limit checks adds its own rule; Video, PG and TextST need
            // nothing beyond the STN_table limit.
            switch (clipStreamType)
            {
                case ClipStreamType.Video:
                case ClipStreamType.PG:
                case ClipStreamType.TextST:
                    return true;

                case ClipStreamType.PrimaryAudio:
                    // The casts require the asset to match the stream type; an asset of another
                    // class makes the cast throw InvalidCastException.
                    flag = IsAllowedToAddPrimaryAudioESForRefSubPlayItem(subPath, subPlayItem, (AudioAsset)abstractAsset, clipStreamIdx, pmg);
                    break;

                case ClipStreamType.SecondaryVideo:
                    flag = IsAllowedToAddSecondaryVideoESForRefSubPlayItem(subPath, subPlayItem, (VideoAsset)abstractAsset, clipStreamIdx, pmg);
                    break;

                case ClipStreamType.SecondaryAudio:
                    flag = IsAllowedToAddSecondaryAudioESForRefSubPlayItem(subPath, subPlayItem, (AudioAsset)abstractAsset, clipStreamIdx, pmg);
                    break;

                case ClipStreamType.IG:
                    // The IG check depends only on the PlayList and SubPath, not on the asset or
                    // stream index.
                    flag = IsAllowedToAddIGESForRefSubPlayItem(playList, subPath);
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Returns true only when every step passes, and logs an error for each refusal made in
        /// this method. The order is: remove the stream from the project's ClipInfo, require that a
        /// stream remains, require a nonzero clip duration, check the SubPlayItem's stream
        /// selection, and finally run the per-type reference check.
        /// </summary>
        private static bool IsAllowedToRemoveESForRefSubPlayItem(ClipInfo clipInfo, ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo, ClipStreamType clipStreamType, AbstractAsset abstractAsset, ProjectMng pmg)
        {
            // This instance only fills the out argument of GetClipTime, which replaces it.
            TCFrameMode tCFrame = new TCFrameMode();
            bool flag = false;
            // RemoveStream acts on the ClipInfo returned by the project manager, and the
            // HasAnyStream test below reads that same object.
            ClipInfo info = (ClipInfo)pmg.GetClipInfo(clipInfo.ID);
            // ClipInfoからStreamを削除
            AuthAppResult result = info.RemoveStream(abstractAsset.ID);
            // A failed removal is reported as a general application error.
            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError, new object[0]);
                return flag;
            }

            // Check about Asset's usage of ClipInfo
            if (!info.HasAnyStream)
            {
                // Removing this stream would leave the clip with no ES, which a clip used by a
                // SubPlayItem may not have.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveEsFromClip_NoEsInClipOfSubPlayItem, new object[] { info.ID, info.Name });
                return flag;
            }

            // Check about StreamLimit of Clip timing
            if (0L == ClipStreamLib.GetClipTime(clipInfo, out tCFrame))
            {
                // A clip time of 0 blocks the removal.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveEsFromClip_DurationIsZero, new object[0]);
                return flag;
            }

            SubPlayItem subPlayItem = (SubPlayItem)pmg.GetSubPlayItem(refSubPlayItemInfo.SubPlayItemID);
            if (null == subPlayItem)
            {
                // The SubPlayItem named by the reference info could not be found.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError, new object[0]);
                return flag;
            }

            // streamIdx is the asset's position among the clip's streams of this type; clipIndex
            // is the clip's position within the SubPlayItem, and both select entries in the used
            // stream list.
            int streamIdx = clipInfo.GetStreamIdx(clipStreamType, abstractAsset.ID);
            int clipIndex = subPlayItem.GetClipIndex(clipInfo.ID);
            ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(pmg, subPlayItem, clipIndex); // get [vi/pr/sv/sa/pg/text/ig][list] 
            // The outer list is indexed by ClipStreamType cast to int, and each inner list holds
            // the stream indices selected for that type.
            ArrayList list3 = (ArrayList)usedStreamList[(int)clipStreamType];
            int index = list3.IndexOf(streamIdx);
            // An index of -1 means the stream is not selected in this SubPlayItem, so the
            // selection checks are skipped and only the per-type check below runs.
            if (-1 != index)
            {
                int selectedStreamNum = GetSelectedStreamNum(usedStreamList, clipInfo);
                // A count of 1 means the stream being removed is the only selected one. For
                // example, with only video 0 selected, removing video 0 is refused; with video 0
                // and audio 1 selected the count is 2 and the checks continue.
                if (1 == selectedStreamNum)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem, new object[0]);
                    return flag;
                }

                // The SubPath is found through the SubPlayItem's ParentObjectID, and the
                // composition check needs it.
                SubPath subPath = (SubPath)pmg.GetSubPath(subPlayItem.ParentObjectID);
                if (null == subPath)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError, new object[0]);
                    return flag;
                }

                // The stream is dropped from the list before the composition check, so that check
                // sees the selection as it would be after the removal.
                list3.RemoveAt(index);

                if (!IsAllowedToSelectStreamInSubPlayItemsAboutComposition(subPath, subPlayItem, usedStreamList, pmg))
                {
                    return flag;
                }
            }

            // flag is still false here, so a stream type that no case names is refused.
            switch (clipStreamType)
            {
                case ClipStreamType.PrimaryAudio:
                case ClipStreamType.SecondaryAudio:
                    // Both audio types share one check, which decides on its own from the asset
                    // whether it is primary or secondary audio.
                    flag = IsAllowedToRemoveAudioESForRefSubPlayItem(clipInfo, refSubPlayItemInfo, (AudioAsset)abstractAsset, pmg, EditType.RemoveESFromClip);
                    return flag;

                case ClipStreamType.PG:
                    flag = IsAllowedToRemovePGESForRefSubPlayItem(clipInfo, refSubPlayItemInfo, (PGAsset)abstractAsset, pmg, EditType.RemoveESFromClip);
                    return flag;

                case ClipStreamType.TextST:
                    flag = IsAllowedToRemoveTextSTESForRefSubPlayItem(clipInfo, refSubPlayItemInfo, (TextSTAsset)abstractAsset, pmg, EditType.RemoveESFromClip);
                    return flag;

                // These types need no reference check once the steps above have passed.
                case ClipStreamType.Video:
                case ClipStreamType.IG:
                case ClipStreamType.SecondaryVideo:
                    return true;
            }

            return flag;
        }

        /// <summary>
        /// Resolves the PlayList, SubPath and SubPlayItem named by the reference info, then
        /// delegates to the overload below. If any lookup finds nothing, false is returned without
        /// a log entry.
        /// </summary>
        private static bool IsAllowedToRemoveAudioESForRefSubPlayItem(ClipInfo clipInfo, ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo, AudioAsset audioAsset, ProjectMng pmg, EditType editType)
        {
            bool flag = false;
            PlayList refPlayList = (PlayList)pmg.GetPlayList(refSubPlayItemInfo.PlayListID);
            if (null != refPlayList)
            {
                SubPath subPathByID = refPlayList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
                if (null != subPathByID)
                {
                    SubPlayItem refSubPlayItem = subPathByID.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
                    if (null != refSubPlayItem)
                    {
                        flag = IsAllowedToRemoveAudioESForRefSubPlayItem(refPlayList, refSubPlayItem, clipInfo, audioAsset, pmg, editType);
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Refuses the removal when the audio stream's STN_table entry in the synchronized PlayItem
        /// is still referenced. Primary audio is checked against secondary audio, and secondary
        /// audio against secondary video. editType sets the scope of the reference test, and an
        /// editType that no branch handles leaves false.
        /// </summary>
        private static bool IsAllowedToRemoveAudioESForRefSubPlayItem(PlayList refPlayList, SubPlayItem refSubPlayItem, ClipInfo clipInfo, AudioAsset audioAsset, ProjectMng pmg, EditType editType)
        {
            bool flag = false;
            // Only PrimaryAudio and SecondaryAudio have branches here; any other classification
            // returns false.
            ClipStreamType type4 = StreamCommon.GetStreamType(audioAsset, false);
            if (type4 == ClipStreamType.PrimaryAudio)
            {
                // A clip with no primary audio entry for this asset gives false without a log
                // entry.
                ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.PrimaryAudio, audioAsset.ID);
                if (null != clipStreamInfo)
                {
                    // The STN_table to search belongs to the PlayItem that the SubPlayItem is
                    // synchronized to.
                    PlayItem playItemByIdx = refPlayList.GetPlayItemByIdx((int)refSubPlayItem.Sync_PlayItem_id);
                    if (null != playItemByIdx)
                    {
                        // This is the index of the STN_table entry registered for this SubPlayItem
                        // and clip stream, and the reference checks below take it.
                        int streamIdxInSTN_table = playItemByIdx.GetStreamIdxInSTN_table(StreamType.PrimaryAudio, ObjectType.SubPlayItem, refSubPlayItem.ID, clipStreamInfo);
                        // For the first three edit types, ClipStreamLib scopes the test by the
                        // object being removed: the SubPath (the SubPlayItem's ParentObjectID),
                        // the SubPlayItem ID, or the ClipInfo ID. Each of these logs its own
                        // message.
                        if (EditType.RemoveSubPathFromPlayList == editType)
                        {
                            if (ClipStreamLib.IsReferencedPriAudioBySecAudio(playItemByIdx, streamIdxInSTN_table, ObjectType.SubPath, refSubPlayItem.ParentObjectID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathPriAudio_RefBySecAudio, new object[] { audioAsset.Name, clipInfo.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveSubPlayItemFromSubPath == editType)
                        {
                            if (ClipStreamLib.IsReferencedPriAudioBySecAudio(playItemByIdx, streamIdxInSTN_table, ObjectType.SubPlayItem, refSubPlayItem.ID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemPriAudio_RefBySecAudio, new object[] { audioAsset.Name, clipInfo.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveClipFromSubPlayItem == editType)
                        {
                            if (ClipStreamLib.IsReferencedPriAudioBySecAudio(playItemByIdx, streamIdxInSTN_table, ObjectType.ClipInfo, clipInfo.ID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromSubPlayItemPriAudio_RefBySecAudio, new object[] { audioAsset.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveESFromClip == editType)
                        {
                            // For ES removal and selection removal, the PlayItem checks the entry
                            // index directly, with no object scope.
                            if (playItemByIdx.IsReferencedPriAudioBySecAudio(streamIdxInSTN_table))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio, new object[0]);
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveSelectionFromSubPlayItem == editType)
                        {
                            if (playItemByIdx.IsReferencedPriAudioBySecAudio(streamIdxInSTN_table))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePriAudioFromSubPlayItem_RefBySecAudio, new object[] { audioAsset.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                    }
                }
                // Returning here keeps a primary audio result from reaching the secondary audio
                // branch.
                return flag;
            }
            // The secondary audio branch mirrors the primary one, but tests whether secondary
            // video references the entry.
            if (type4 == ClipStreamType.SecondaryAudio)
            {
                ClipStreamInfo info2 = clipInfo.GetClipStreamInfo(ClipStreamType.SecondaryAudio, audioAsset.ID);
                if (null != info2)
                {
                    PlayItem item2 = refPlayList.GetPlayItemByIdx((int)refSubPlayItem.Sync_PlayItem_id);
                    if (null != item2)
                    {
                        // The same lookup as for primary audio, using the SecondaryAudio stream
                        // type and the secondary clip stream info.
                        int num2 = item2.GetStreamIdxInSTN_table(StreamType.SecondaryAudio, ObjectType.SubPlayItem, refSubPlayItem.ID, info2);
                        if (EditType.RemoveSubPathFromPlayList == editType)
                        {
                            if (ClipStreamLib.IsReferencedSecAudioBySecVideo(item2, num2, ObjectType.SubPath, refSubPlayItem.ParentObjectID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathSecAudio_RefBySecVideo, new object[] { audioAsset.Name, clipInfo.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveSubPlayItemFromSubPath == editType)
                        {
                            if (ClipStreamLib.IsReferencedSecAudioBySecVideo(item2, num2, ObjectType.SubPlayItem, refSubPlayItem.ID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemSecAudio_RefBySecVideo, new object[] { audioAsset.Name, clipInfo.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveClipFromSubPlayItem == editType)
                        {
                            if (ClipStreamLib.IsReferencedSecAudioBySecVideo(item2, num2, ObjectType.ClipInfo, clipInfo.ID, pmg))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromSubPlayItemSecAudio_RefBySecVideo, new object[] { audioAsset.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveESFromClip == editType)
                        {
                            // Like the primary branch, ES and selection removal skip ClipStreamLib
                            // and ask the PlayItem directly.
                            if (item2.IsReferencedSecAudioBySecVideo(num2))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSecAudioFromClip_RefBySecVideo, new object[0]);
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else if (EditType.RemoveSelectionFromSubPlayItem == editType)
                        {
                            if (item2.IsReferencedSecAudioBySecVideo(num2))
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSecAudioFromSubPlayItem_RefBySecVideo, new object[] { audioAsset.Name });
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                    }
                }
            }
            // false unless a secondary audio branch set it, including when the clip has no entry
            // or the PlayItem is missing.
            return flag;
        }

        /// <summary>
        /// Performs the same PlayList, SubPath and SubPlayItem resolution as the audio wrapper; a
        /// failed lookup returns false without logging.
        /// </summary>
        private static bool IsAllowedToRemovePGESForRefSubPlayItem(ClipInfo clipInfo, ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo, PGAsset pgAsset, ProjectMng pmg, EditType editType)
        {
            bool flag = false;
            PlayList refPlayList = (PlayList)pmg.GetPlayList(refSubPlayItemInfo.PlayListID);
            if (null != refPlayList)
            {
                SubPath subPathByID = refPlayList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
                if (null != subPathByID)
                {
                    SubPlayItem refSubPlayItem = subPathByID.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
                    if (null != refSubPlayItem)
                    {
                        flag = IsAllowedToRemovePGESForRefSubPlayItem(refPlayList, refSubPlayItem, clipInfo, pgAsset, pmg, editType);
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Refuses the PG removal when secondary video still references its STN_table entry. The
        /// edit-type branches follow the audio checks: ClipStreamLib scopes the first three by
        /// object ID, and the PlayItem answers the last two directly.
        /// </summary>
        private static bool IsAllowedToRemovePGESForRefSubPlayItem(PlayList refPlayList, SubPlayItem refSubPlayItem, ClipInfo clipInfo, PGAsset pgAsset, ProjectMng pmg, EditType editType)
        {
            bool flag = false;
            // A clip without a PG entry for this asset gives false without logging.
            ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.PG, pgAsset.ID);
            if (null != clipStreamInfo)
            {
                PlayItem playItemByIdx = refPlayList.GetPlayItemByIdx((int)refSubPlayItem.Sync_PlayItem_id);
                if (null != playItemByIdx)
                {
                    // PG and TextST share the PG_TextST stream type in the STN_table, so the index
                    // is looked up under that combined type.
                    int streamIdxInSTN_table = playItemByIdx.GetStreamIdxInSTN_table(StreamType.PG_TextST, ObjectType.SubPlayItem, refSubPlayItem.ID, clipStreamInfo);
                    // Each branch sets flag to true only when no reference is found; an unhandled
                    // editType leaves it false.
                    if (EditType.RemoveSubPathFromPlayList == editType)
                    {
                        if (ClipStreamLib.IsReferencedPgTextStBySecVideo(playItemByIdx, streamIdxInSTN_table, ObjectType.SubPath, refSubPlayItem.ParentObjectID, pmg))
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathPg_RefBySecVideo, new object[] { pgAsset.Name, clipInfo.Name });
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else if (EditType.RemoveSubPlayItemFromSubPath == editType)
                    {
                        if (ClipStreamLib.IsReferencedPgTextStBySecVideo(playItemByIdx, streamIdxInSTN_table, ObjectType.SubPlayItem, refSubPlayItem.ID, pmg))
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemPg_RefBySecVideo, new object[] { pgAsset.Name, clipInfo.Name });
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else if (EditType.RemoveClipFromSubPlayItem == editType)
                    {
                        if (ClipStreamLib.IsReferencedPgTextStBySecVideo(playItemByIdx, streamIdxInSTN_table, ObjectType.ClipInfo, clipInfo.ID, pmg))
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromSubPlayItemPg_RefBySecVideo, new object[] { pgAsset.Name });
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else if (EditType.RemoveESFromClip == editType)
                    {
                        if (playItemByIdx.IsReferencedPgTextStBySecVideo(streamIdxInSTN_table))
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePgFromClip_RefBySecVideo, new object[0]);
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else if (EditType.RemoveSelectionFromSubPlayItem == editType)
                    {
                        if (playItemByIdx.IsReferencedPgTextStBySecVideo(streamIdxInSTN_table))
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePgFromSubPlayItem_RefBySecAudio, new object[] { pgAsset.Name });
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Resolves the reference info into its PlayList, SubPath and SubPlayItem just as the PG
        /// and audio wrappers do, then runs the TextST overload with the same edit type.
        /// </summary>
        private static bool IsAllowedToRemoveTextSTESForRefSubPlayItem(ClipInfo clipInfo, ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo, TextSTAsset textStAsset, ProjectMng pmg, EditType editType)
        {
            bool flag = false;
            PlayList refPlayList = (PlayList)pmg.GetPlayList(refSubPlayItemInfo.PlayListID);
            if (null != refPlayList)
            {
                SubPath subPathByID = refPlayList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
                if (null != subPathByID)
                {
                    SubPlayItem refSubPlayItem = subPathByID.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
                    if (null != refSubPlayItem)
                    {
                        // Reached only when all three lookups succeed; otherwise false is returned
                        // with no log entry.
                        flag = IsAllowedToRemoveTextSTESForRefSubPlayItem(refPlayList, refSubPlayItem, clipInfo, textStAsset, pmg, editType);
                    }
                }
            }
            return flag;
        }
    }
}
