/*
 * Static pre-checks for stream editing in a project. Each Can method tests whether adding,
 * removing, moving or changing a play list, play item, sub path, sub play item, clip or elementary
 * stream is allowed. On refusal it logs the reason to the result log window and returns false.
 * CanAddESToClip and CanRemoveESFromClip change the objects they are given, while the other checks
 * report without editing anything shown here. Sub path removal runs the sub play item check on
 * each of its items. ES removal first builds per-stream-type asset lists and asset-to-clip-index
 * tables with AddDataForRemoveESFromClip, then walks them in a fixed type order.
 */
using System;
using System.IO;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.BD;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// Routine class for Stream Engine
	/// </summary>
	public partial class StreamCheckRoutine
	{
        #region Fields (None)
        #endregion

        #region Can Edit??

        #region For PlayList

        /// <summary>
        /// A null pmg is an application error. The &gt;= test means a project that already holds
        /// exactly MaxNumOfPlayList play lists cannot get one more.
        /// </summary>
        public static bool CanAddPlayList(ProjectMng pmg)
        {
            if (pmg == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false; 
            }

            if (pmg.GetNumberOfPlayLists() >= QuareTor.Library.BD.StreamLimitInfo.MaxNumOfPlayList)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayList);
                return (false);
            }

            return true;
        }

        #endregion

        #region For PlayItem

        /// <summary>
        /// playItemIdx is the insertion position. It may equal Number_of_PlayItems, which appends,
        /// but may not exceed it: with 3 items, positions 0 to 3 pass and 4 is an application
        /// error. The count limit is tested only after the position is found valid.
        /// </summary>
        public static bool CanAddPlayItem(PlayList playList, int playItemIdx)
        {
            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            if (playList.Number_of_PlayItems < playItemIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            if (playList.Number_of_PlayItems >= QuareTor.Library.BD.StreamLimitInfo.MaxNumOfPlayItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayItem);
                return (false);
            }
            return true;
        }

        #endregion

        #region For SubPath

        /// <summary>
        /// Unlike CanAddPlayItem, the count limit is tested before the insertion position, so a
        /// full list reports MaxSubPath even for a bad position. A sub path needs at least one play
        /// item in the list. Only after these cheap checks are the main path and the other sub
        /// paths tested against subPathType. Either helper returning false ends the check, and any
        /// message is left to that helper.
        /// </summary>
        public static bool CanAddSubPath(PlayList playList, int subPathIdx, SubPathType subPathType, ProjectMng pmg)
        {
            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            if (playList.Number_of_SubPaths >= QuareTor.Library.BD.StreamLimitInfo.MaxNumOfSubPath)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxSubPath);
                return (false);
            }
            if (playList.Number_of_SubPaths < subPathIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            if (playList.Number_of_PlayItems == 0)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_NoPlayItem);
                return (false);
            }

            // Check whether main path is consistent with subpath type
            bool ret = CheckMainPathAboutSubPathType(playList, subPathType, -1, null, pmg);
            if (ret == false)
            {
                return false;
            }
            // Check whether other subpath is consistent with subpath type
            ret = CheckOtherSubPathAboutSubPathType(playList, subPathType, pmg);
            if (ret == false)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region For SubPlayItem

        /// <summary>
        /// The item limit comes from GetLimitsForSubPathType for this sub path's own type, not from
        /// a single global maximum. subPlayIdx follows the same insertion rule as play items: a
        /// value equal to the current count appends, and a larger one is an application error.
        /// </summary>
        public static bool CanAddSubPlayItem(PlayList playList, SubPath subPath, int subPlayIdx, ProjectMng pmg)
        {
            if (playList == null || subPath == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            QuareTor.Library.BD.StreamLimitInfo.LimitsForSubPathType limits =
                QuareTor.Library.BD.StreamLimitInfo.GetLimitsForSubPathType(subPath.SubPathType);

            if (subPath.Number_of_SubPlayItems < subPlayIdx)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            if (subPath.Number_of_SubPlayItems >= limits.MaxNumOfSubPlayItem)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxSubPlayItem);
                return (false);
            }

            return true;
        }

        #endregion

        #region For Clip

        /// <summary>
        /// Same pattern as CanAddPlayList: a null pmg is an application error, and a project
        /// already holding MaxNumOfClip clip infos refuses another.
        /// </summary>
        public static bool CanAddClip(ProjectMng pmg)
        {
            if (pmg == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            if (pmg.GetNumberOfClipInfos() >= QuareTor.Library.BD.StreamLimitInfo.MaxNumOfClip)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxClipInfo);
                return (false);
            }

            return true;
        }

        /// <summary>
        /// A clip that is still in use cannot be removed. When both kinds of reference exist, the
        /// play item message wins. If IsUsed is true but neither flag is set, false is returned
        /// with no message.
        /// </summary>
        public static bool CanRemoveClip(ClipInfo clipInfo, ProjectMng pmg)
        {
            if (clipInfo == null || pmg == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            if (clipInfo.IsUsed == true)
            {
                if (clipInfo.IsUsedByPlayItem == true)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClip_ClipIsReferencedByPlayItem);
                }
                else if (clipInfo.IsUsedBySubPlayItem == true)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClip_ClipIsReferencedBySubPlayItem);
                }

                return false;
            }

            return true;
        }

        #endregion

        #region For SubPath

        /// <summary>
        /// A sub path can be removed only if every sub play item in it could be removed. Each item
        /// is checked with EditType.RemoveSubPathFromPlayList, which skips the first-sync-item rule
        /// in CanRemoveSubPlayItem, so only the clip reference checks apply. The first missing or
        /// refused item stops the loop, and an empty sub path passes.
        /// </summary>
        public static bool CanRemoveSubPath(PlayList playList, SubPath subPath, ProjectMng pmg)
        {
            for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
            {
                SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                if (subPlayItem == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                bool ret = CanRemoveSubPlayItem(playList, subPath, subPlayItem, EditType.RemoveSubPathFromPlayList, pmg);
                if (ret == false)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region For SubPlayItem

        /// <summary>
        /// Runs three kinds of checks in order. First, the first-sync-item rule, which applies only
        /// to the two PiP sub path types. Second, a clip reference check for the item's main clip.
        /// Third, the same check for the extra clip entries when IsMultiClipEntries is set. The
        /// first refusal returns false. subPlayItem and pmg are used without null tests, so callers
        /// must pass real objects.
        /// </summary>
        public static bool CanRemoveSubPlayItem(PlayList playList, SubPath subPath, SubPlayItem subPlayItem, EditType editType, ProjectMng pmg)
        {
            if ((EditType.RemoveSubPlayItemFromSubPath == editType)
                && (SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType
                    || SubPathType.InMux_Sync_PiP == subPath.SubPathType))
            {
                int ret = subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID);
                // By this comparison, an item at position 0 among the items sharing its
                // Sync_PlayItem_id is refused when position 1 for that play item yields an ID
                // other than -1. Example: items A and B both synced to play item 2; removing A
                // fails, while removing B, or A when it is alone, passes.
                if (0 == ret && subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 1) != -1)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItem_IsFirstSyncSubPlayItem,
                                   subPlayItem.ID, subPlayItem.Name, subPath.ID, subPath.Name);
                    return false;
                }
            }

            // check whether the clip is referenced for subplayitem 
            ClipInfo clipInfo = (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
            if (clipInfo == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            bool ret1 = IsAllowedToRemoveClipFromSubPlayItem(playList, subPath, subPlayItem, clipInfo, pmg, editType);
            if (ret1 == false)
            {
                return false;
            }

            if (subPlayItem.IsMultiClipEntries)
            {
                // Only indices 0 to Number_of_Clip_entries - 2 are read. With 3 clip entries,
                // entries 0 and 1 are fetched, each clip is looked up and judged against the same
                // sub play item, and the clipInfo variable is reused.
                for (int i = 0; i < subPlayItem.Number_of_Clip_entries - 1; i++)
                {
                    SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx(i);
                    if (multiClipEntries == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }
                    clipInfo = (ClipInfo)pmg.GetClipInfo(multiClipEntries.ClipInfoID);
                    if (clipInfo == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }

                    ret1 = IsAllowedToRemoveClipFromSubPlayItem(playList, subPath, subPlayItem, clipInfo, pmg, editType);
                    if (ret1 == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion


        /// <summary>
        /// Only a name clash in the destination folder is checked. NameErrorSameName gets its own
        /// message, and any other non-success code from ContainsSameNameObjectInFolder is logged as
        /// a general application error.
        /// </summary>
        public static bool CanMoveClip(ClipInfo clipInfo, long dstParentFolderID, ProjectMng pmg)
        {
            if (clipInfo == null || pmg == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // check whether same Name ClipInfo in destination folder
            AuthAppResult ret = pmg.ContainsSameNameObjectInFolder(clipInfo, dstParentFolderID);
            if (ret.Code != AuthAppResultCode.Success)
            {
                if (AuthAppResultCode.NameErrorSameName == ret.Code)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
                }
                else
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                }

                return false;
            }

            return true;
        }


        /// <summary>
        /// The change is refused whenever the clip is referenced by anything, with a single message
        /// for every kind of reference.
        /// </summary>
        public static bool CanSetApplicationType(
            ClipInfo clipInfo, ClipInfo.ApplicationTypes appType, ProjectMng pmg)
        {
            if (clipInfo == null || pmg == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }


            if (clipInfo.IsUsed == true)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeAppType_ClipIsReferenced);
                return false;
            }

            return true;
        }


        #region For Edit ESs In Clip

        /// <summary>
        /// asset must be an AbstractAsset; any other IAssetObject is an application error. The
        /// stream kind check runs first, then the application type rules, and for referenced clips
        /// only, the parent-item check.
        /// </summary>
        public static bool CanAddESToClip(IAssetObject asset, ClipInfo clipInfo,
                                          ClipStreamType clipStreamType, int clipStreamIdx, ProjectMng pmg)
        {
            if (asset == null || !(asset is AbstractAsset) || clipInfo == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            bool ret2;
            AbstractAsset abstractAsset = (AbstractAsset)asset;
			// check avaiability
			ret2 = IsAllowedESToAddToClip(abstractAsset, clipStreamType);
			if (ret2 == false)
			{
				return false;
			}

            // With no application type chosen yet, each candidate from GetAppTypeByClipES is
            // written into clipInfo in turn and tried; the first success is enough.
            // ApplicationType is set back to Unknown on both exits. Example: with candidates Movie
            // then TimebaseSlideshow, a Movie failure on video type followed by a Timebase pass
            // returns true. On this path, failed trials are not logged and the IsUsed parent-item
            // check is not run.
            if (ClipInfo.ApplicationTypes.Unknown == clipInfo.ApplicationType)
            {
                ArrayList appTypeList = ClipStreamLib.GetAppTypeByClipES(clipInfo);
                if (appTypeList.Count == 0)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                foreach (ClipInfo.ApplicationTypes appType in appTypeList)
                {
                    clipInfo.ApplicationType = appType;

                    ErrMsg ret = CanAddESToClipByAppType(abstractAsset, clipStreamType, clipInfo, pmg);
                    if (ret.IsSuccess == true)
                    {
                        clipInfo.ApplicationType = ClipInfo.ApplicationTypes.Unknown;
                        return true;
                    }
                }

                clipInfo.ApplicationType = ClipInfo.ApplicationTypes.Unknown;
                return false;
            }

            // With a fixed application type, the ErrMsg text from the single trial is logged as it
            // is.
            ErrMsg err = CanAddESToClipByAppType(abstractAsset, clipStreamType, clipInfo, pmg);
            if (!err.IsSuccess)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, err.ErrStr);
                return false;
            }

            // Adding to a clip that is already referenced also needs the referencing items to
            // accept the new stream. clipStreamIdx is used only in this check.
            if (clipInfo.IsUsed == true)
            {
                ret2 = IsAllowedToAddESForRefParentItem(clipInfo, clipStreamType, clipStreamIdx, abstractAsset, pmg);
                if (ret2 == false)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Builds an ErrMsg that starts as a failure and gets ErrStr from the first failing rule;
        /// IsSuccess becomes true only when every rule passes. The order is: application type
        /// against stream type, then for video streams the VideoType against the application type,
        /// then the per-clip stream limit, then a duplicate asset ID in that stream type. Nothing
        /// is logged here.
        /// </summary>
        private static ErrMsg CanAddESToClipByAppType(
            AbstractAsset abstractAsset, ClipStreamType clipStreamType, ClipInfo clipInfo, ProjectMng pmg)
        {

            ErrMsg err = new ErrMsg { IsSuccess = false };

            // check is match application type and stream type
            bool ret1 = IsMatchAppTypeAndStreamType(clipInfo.ApplicationType, clipStreamType);
            if (!ret1)
            {
                err.ErrStr = string.Format(ErrMsg.ErrStr_CannotAddEsToClip_StreamTypeMismatchAppType,
                                           clipInfo.ApplicationType.ToString());
                return err;
            }
            // For the two video stream types the asset is cast to VideoAsset, so the cast throws
            // InvalidCastException for other asset classes. MovieApplication and
            // OneOrMoreElementaryStreamsPath both need VideoType_Movie. Each slideshow type needs
            // its own slideshow video type, and other application types skip this test.
            if (ClipStreamType.Video == clipStreamType || ClipStreamType.SecondaryVideo == clipStreamType)
            {
                // check is match application type and video type
                if (ClipInfo.ApplicationTypes.MovieApplication == clipInfo.ApplicationType) // 1
                {
                    if (VideoType.VideoType_Movie != ((VideoAsset)abstractAsset).VideoType)
                    {
                        err.ErrStr = string.Format(ErrMsg.ErrStr_CannotAddEsToClip_VideoTypeMismatchAppType,
                                                   ((VideoAsset)abstractAsset).VideoType.ToString(),
                                                   clipInfo.ApplicationType.ToString());
                        return err;
                    }
                }
                else if (ClipInfo.ApplicationTypes.BrowsableSlideshow == clipInfo.ApplicationType) // 3
                {
                    if (VideoType.VideoType_BrowsableSlideShow != ((VideoAsset)abstractAsset).VideoType)
                    {
                        err.ErrStr = string.Format(ErrMsg.ErrStr_CannotAddEsToClip_VideoTypeMismatchAppType,
                                                   ((VideoAsset)abstractAsset).VideoType.ToString(),
                                                   clipInfo.ApplicationType.ToString());
                        return err;
                    }
                }
                else if (ClipInfo.ApplicationTypes.TimebaseSlideshow == clipInfo.ApplicationType) // 2
                {
                    if (VideoType.VideoType_TimebaseSlideShow != ((VideoAsset)abstractAsset).VideoType)
                    {
                        err.ErrStr = string.Format(ErrMsg.ErrStr_CannotAddEsToClip_VideoTypeMismatchAppType,
                                                   ((VideoAsset)abstractAsset).VideoType.ToString(),
                                                   clipInfo.ApplicationType.ToString());
                        return err;
                    }
                }
                else if (ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath == clipInfo.ApplicationType)
                {
                    if (VideoType.VideoType_Movie != ((VideoAsset)abstractAsset).VideoType)
                    {
                        err.ErrStr = string.Format(ErrMsg.ErrStr_CannotAddEsToClip_VideoTypeMismatchAppType,
                                                   ((VideoAsset)abstractAsset).VideoType.ToString(),
                                                   clipInfo.ApplicationType.ToString());
                        return err;
                    }
                }
            }

            // check whether max stream in the clip
            ret1 = IsReachedMaxLimitOfStreamInClip(clipInfo, clipStreamType);
            if (true == ret1)
            {
                err.ErrStr = ErrMsg.ErrStr_CannotAddEsToClip_MaxStreamInClip;
                return err;
            }

            // check whether same stream exist
            ret1 = IsExistSameESInClip(clipInfo, clipStreamType, abstractAsset.ID);
            if (true == ret1)
            {
                err.ErrStr = ErrMsg.ErrStr_CannotAddEsToClip_SameStreamAlreadyExists;
                return err;
            }

            err.IsSuccess = true;
            return err;
        }

        /// <summary>
        /// Unlike the other Can methods, this one performs the removal. For each asset it removes
        /// the matching stream from every referencing clip that IsAllowedToRemoveESFromClip
        /// accepts, and otherwise records the asset in unremovableObjTable as asset ID to object
        /// type. clipInfoList returns the affected clips, minus those marked in the sub play item
        /// pass. A false result can come after some streams were already removed.
        /// </summary>
        public static bool CanRemoveESFromClip(RemoveObjectData removeObjectData, Hashtable unremovableObjTable, ref ArrayList clipInfoList, ProjectMng pmng)
        {
            if (removeObjectData == null || unremovableObjTable == null || clipInfoList == null || pmng == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // clipStreamListList[type] holds the assets to remove for that stream type.
            // clipStreamTableList[type] maps an asset ID to an ArrayList of indices into
            // clipInfoList. clipStreamTypeList gives the order in which types are processed.
            ArrayList clipStreamListList = new ArrayList();
            ArrayList clipStreamTableList = new ArrayList();  //(kind of asset + list of asset)
            ArrayList clipStreamTypeList = new ArrayList();   //(kind of clip stream type)
            if (AddDataForRemoveESFromClip(
                removeObjectData.RemoveObjList, ref clipInfoList, ref clipStreamListList, ref clipStreamTableList, ref clipStreamTypeList, pmng) == false)
            {
                return false;
            }

            for (int clipStreamTypeListIdx = 0; clipStreamTypeListIdx < (int)clipStreamTypeList.Count; clipStreamTypeListIdx++)
            {
                ClipStreamType streamType = (ClipStreamType)clipStreamTypeList[clipStreamTypeListIdx];
                // Using the stream type as an int slot index relies on AddDataForRemoveESFromClip
                // having created a list and a table for each slot.
                ArrayList streamList = (ArrayList)clipStreamListList[(int)streamType];
                Hashtable streamTable = (Hashtable)clipStreamTableList[(int)streamType];

                // for Remove Video, TG, SubPath, IG, GEM, PG
                for (int streamListIdx = 0; streamListIdx < streamList.Count; streamListIdx++)
                {
                    AbstractAsset tmpAsset = (AbstractAsset)streamList[streamListIdx];

                    // Every asset in streamList has an entry here, because setup fills the list
                    // and the table together.
                    ArrayList clipInfoIdxList = (ArrayList)streamTable[tmpAsset.ID];
                    for (int clipInfoIdxListIdx = 0; clipInfoIdxListIdx < clipInfoIdxList.Count; clipInfoIdxListIdx++)
                    {
                        int clipInfoIdx = (int)clipInfoIdxList[clipInfoIdxListIdx];
                        // clipInfoList is shortened only after this loop, so the indices recorded
                        // during setup should still be in range here.
                        if (clipInfoIdx < 0 || clipInfoIdx >= clipInfoList.Count)
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        // remove clip stream
                        ClipInfo clipInfo = (ClipInfo)clipInfoList[clipInfoIdx];
                        int clipStreamIdx = clipInfo.GetStreamIdx(streamType, tmpAsset.ID);
                        if (clipStreamIdx == -1)
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        bool ret = IsAllowedToRemoveESFromClip(unremovableObjTable, clipStreamTableList, tmpAsset, clipInfo, streamType, pmng);
                        // When allowed, the stream is removed at once, so later checks in this
                        // loop see the clip without it. When refused, the asset is recorded and
                        // its remaining clips are skipped, while streams already removed from
                        // earlier clips stay removed. Hashtable.Add throws ArgumentException if
                        // the asset ID is already a key.
                        if (true == ret)
                        {
                            if (AuthAppResultCode.Success != clipInfo.RemoveStream(streamType, clipStreamIdx).Code)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                                return false;
                            }
                        }
                        else
                        {
                            unremovableObjTable.Add(tmpAsset.ID, tmpAsset.ObjectType);
                            break;
                        }
                    }
                }
            }

            // set usedClipList
            int beforeUnremovableObjTableCount = unremovableObjTable.Count;
            ArrayList removeClipInfoIdxList = new ArrayList();
            for (int clipInfoIdx = 0; clipInfoIdx < clipInfoList.Count; clipInfoIdx++)
            {
                // is in usedClip
                ClipInfo clipInfo = (ClipInfo)clipInfoList[clipInfoIdx];
                if (clipInfo.IsUsedBySubPlayItem == true)
                {
                    if (false == IsAllowedToRemoveESFromClipInSubPlayItem(clipInfo, clipInfoIdx, clipStreamListList, clipStreamTableList,
                                                                          unremovableObjTable, pmng))
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }

                    if (beforeUnremovableObjTableCount != unremovableObjTable.Count)
                    {
                        // Set the ClipInfo of removed SubPlayItem
                        removeClipInfoIdxList.Add(clipInfoIdx);

                        beforeUnremovableObjTableCount = unremovableObjTable.Count;
                    }
                }
            }

            // remove ClipInfo of removed SubPlayItem
            for (int removeClipInfoIdxListIdx = removeClipInfoIdxList.Count - 1; removeClipInfoIdxListIdx >= 0; removeClipInfoIdxListIdx--)
            {
                int removeClipInfoIdx = (int)removeClipInfoIdxList[removeClipInfoIdxListIdx];

                // remove clip from list
                clipInfoList.RemoveAt(removeClipInfoIdx);
            }

            return true;
        }

        /// <summary>
        /// Setup for CanRemoveESFromClip. For each object it looks up the asset and every clip that
        /// references it, and adds each clip to clipInfoList once, matched by ID. For every stream
        /// type the asset has in a clip, it records that clip's index. An object with no asset or
        /// no referencing clip fails the whole call. It ends by appending the fixed processing
        /// order of stream types.
        /// </summary>
        private static bool AddDataForRemoveESFromClip(ArrayList removeObjectList, ref ArrayList clipInfoList,
            ref ArrayList clipStreamListList, ref ArrayList clipStreamTableList, ref ArrayList clipStreamTypeList, ProjectMng pmng)
        {
            if (removeObjectList == null || clipInfoList == null || clipStreamListList == null || clipStreamTableList == null || clipStreamTypeList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // add clip stream list and table
            for (int streamType = 0; streamType <= 6; streamType++)
            {
                ArrayList list = new ArrayList();
                clipStreamListList.Add(list);

                Hashtable table = new Hashtable();
                clipStreamTableList.Add(table);
            }
            
            // add data for removing es from clip
            for (int removeObjectListIdx = 0; removeObjectListIdx < removeObjectList.Count; removeObjectListIdx++)
            {
                ObjectInfo remObj = (ObjectInfo)removeObjectList[removeObjectListIdx];

                AbstractAsset tmpAsset = (AbstractAsset)pmng.GetAsset(remObj.ObjectID, remObj.ObjectType);
                if (tmpAsset == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                ArrayList referClipInfoList = pmng.GetClipInfoByReferenceId(tmpAsset.ID);
                if (referClipInfoList == null || referClipInfoList.Count == 0)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                for (int referClipInfoListIdx = 0; referClipInfoListIdx < referClipInfoList.Count; referClipInfoListIdx++)
                {
                    // add clip to list
                    ClipInfo clipInfo = (ClipInfo)referClipInfoList[referClipInfoListIdx];
                    // A linear search by ID reuses the clip's position if another asset or the
                    // caller already added it. A miss leaves clipInfoIdx equal to the count, which
                    // is exactly the index the appended clip gets. Example: assets A and B both in
                    // clip X with an empty list; A appends X at 0, and B then finds X at 0.
                    int clipInfoIdx = 0;
                    for (; clipInfoIdx < clipInfoList.Count; clipInfoIdx++)
                    {
                        ClipInfo tmpClipInfo = (ClipInfo)clipInfoList[clipInfoIdx];
                        if (clipInfo.ID == tmpClipInfo.ID)
                        {
                            // Clip Fount!
                            break;
                        }
                    }
                    if (clipInfoIdx == clipInfoList.Count)
                    {
                        // Clip Not Fount
                        clipInfoList.Add(clipInfo);
                    }


                    // One asset can hold several stream types in the same clip, so each type
                    // returned by GetClipStreamType gets its own entry.
                    ArrayList clipStreamTypeListOfReferedItem = clipInfo.GetClipStreamType(tmpAsset.ObjectType, tmpAsset.ID, tmpAsset.CodingType);
                    if (clipStreamTypeList == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }

                    for (int clipStreamTypeListOfReferedItemIdx = 0; clipStreamTypeListOfReferedItemIdx < clipStreamTypeListOfReferedItem.Count; clipStreamTypeListOfReferedItemIdx++)
                    {
                        ClipStreamType clipStreamTypeFromInAsset = (ClipStreamType)clipStreamTypeListOfReferedItem[clipStreamTypeListOfReferedItemIdx];
                        // Types outside the Video to SecondaryVideo range, in enum order, are
                        // rejected before their integer value is used as a slot index.
                        if (ClipStreamType.Video > clipStreamTypeFromInAsset || ClipStreamType.SecondaryVideo < clipStreamTypeFromInAsset)
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        // get stream table idx by stream type
                        Hashtable streamTable = (Hashtable)clipStreamTableList[(int)clipStreamTypeFromInAsset];
                        // The first clip found for an asset in a type adds the asset to that
                        // type's list and starts its index list. Later clips only append their
                        // index, so each asset is listed once per type. Example: asset A as PG in
                        // clips at 0 and 2 gives table[PG][A.ID] = [0, 2].
                        if (streamTable.ContainsKey(tmpAsset.ID) == false)
                        {
                            // add asset to stream list
                            ArrayList streamList = (ArrayList)clipStreamListList[(int)clipStreamTypeFromInAsset];
                            streamList.Add(tmpAsset);

                            // add to stream table
                            // (add clip info idx list)
                            ArrayList clipInfoIdxList = new ArrayList();
                            clipInfoIdxList.Add(clipInfoIdx);
                            streamTable.Add(tmpAsset.ID, clipInfoIdxList);
                        }
                        else
                        {
                            ArrayList clipInfoIdxList = (ArrayList)streamTable[tmpAsset.ID];
                            if (clipInfoIdxList == null)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                                return false;
                            }

                            clipInfoIdxList.Add(clipInfoIdx);
                        }
                    }
                }
            }

            // idx order
            clipStreamTypeList.Add(ClipStreamType.SecondaryVideo);
            clipStreamTypeList.Add(ClipStreamType.IG);
            clipStreamTypeList.Add(ClipStreamType.SecondaryAudio);
            clipStreamTypeList.Add(ClipStreamType.TextST);
            clipStreamTypeList.Add(ClipStreamType.PG);
            clipStreamTypeList.Add(ClipStreamType.PrimaryAudio);
            clipStreamTypeList.Add(ClipStreamType.Video);

            return true;
        }

        #endregion For Edit ESs In Clip

        #endregion
    }
}
