/*
 * Checks BD playlists, clips and play-item connections against sub-path, stream and connection
 * rules, and reports faults in one of two ways chosen by the shared m_option field. With
 * VerifyErrorOption.Interrupt a method returns the fault's code at once; in any other mode it
 * records the fault through SetErrorCode against a playlist, play item, sub path, sub play item or
 * clip, and keeps going. The sub-path methods each scan a playlist's sub paths for IGMenu entries
 * that clash with other sub-path kinds, and VerifyAllClip drives VerifyClip over every clip that
 * m_prjMng returns. CheckPlayItemConnectCondition checks a play item's link to its predecessor and
 * hands the stream, PiP-metadata and sub-path checks to CheckConnectCondition, while the two
 * angle-change methods collect stream-comparison codes in an ArrayList and convert each one with
 * ConvESCheckReturnCode before reporting it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using static QuareTor.Library.BD.BDSpecVerifier;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using static QuareTor.Objects.MUXInfo;
using QuareTor.Resource;
using MUI;

namespace QuareTor.Library.BD
{
    public partial class VerifyClipStream : VerifyBase
    {
        /// <summary>
        /// Scans sub paths from index 1, so index 0 is never examined. When playItemIgFlag is true,
        /// an IGMenu sub path is itself reported; when it is false, the IGMenu sets unSyncPI, and
        /// each later PiP sub path is then reported. The flag is only ever set, so order matters:
        /// [_, PiP, IGMenu] passes the unSyncPI test, while [_, IGMenu, PiP] reports the PiP. Every
        /// PiP sub play item whose clip has IG streams is also checked against the used IG streams
        /// of its reference sub play item.
        /// </summary>
        private AuthAppResult VerifyAllSubPathIGMenu(PlayList playList, bool playItemIgFlag)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            // Stays false until an IGMenu sub path is met while playItemIgFlag is false, and is
            // never cleared afterwards within this scan.
            var unSyncPI = false;
            for (var subPathIndex = 1; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES || subPath.SubPathType == SubPathType.OutOfMux_ASync_PiP
                    || subPath.SubPathType == SubPathType.InMux_Sync_PiP)
                {
                    if (unSyncPI)
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                            return result;
                        }
                        SetErrorCode(ObjectType.PlayList, playList.ID,
                            AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                    }
                    // Walks each sub play item of the PiP sub path. Only items whose clip has a
                    // non-zero IGStreamNum go on to the used-stream check.
                    for (var subPlItemIdx = 0; subPlItemIdx < subPath.Number_of_SubPlayItems; subPlItemIdx++)
                    {
                        var subPlayItem = subPath.GetSubPlayItemByIdx(subPlItemIdx);
                        if (subPlayItem == null)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.Error;
                                return result;
                            }
                            SetErrorCode(ObjectType.SubPath, subPath.ID, AuthAppResultCode.Error);
                        }
                        var clipInfo = GetClipInfo(subPlayItem.ClipInfoID);
                        if (clipInfo == null)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.Error;
                                return result;
                            }
                            SetErrorCode(ObjectType.SubPlayItem, subPlayItem.ID,
                                AuthAppResultCode.Error);
                        }
                        if (clipInfo.IGStreamNum != 0)
                        {
                            SubPlayItem mainPlayItem = null;
                            // If GetSubPlayItemIdxSameSyncPI returns 0 for this item, the item is
                            // its own reference. Otherwise the reference is the item at position 0
                            // for the same Sync_PlayItem_id, found through
                            // GetSubPlayItemIDByIdxSameSyncPI and GetSubPlayItemByID. For example,
                            // a return value of 2 leads to a lookup of position 0 for that sync
                            // id.
                            if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
                            {
                                mainPlayItem = subPlayItem;
                            }
                            else
                            {
                                var idx = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
                                mainPlayItem = subPath.GetSubPlayItemByID(idx);
                            }
                            // The table is fetched for the reference item, not for the current
                            // one, so every sub play item that resolves to the same reference is
                            // judged against the same IG slot.
                            var tblLstOfUsedStream = ClipStreamLib.GetUsedStreamList(m_prjMng, mainPlayItem, 0);
                            if (tblLstOfUsedStream == null)
                            {
                                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                {
                                    result.Code = AuthAppResultCode.Error;
                                    return result;
                                }
                                SetErrorCode(ObjectType.SubPath, subPath.ID, AuthAppResultCode.Error);
                            }

                            // The used-stream table is indexed by ClipStreamType, and each slot holds
                            // an ArrayList. A non-empty IG slot on the reference item means it
                            // already uses an IG stream, which is reported as a reference to
                            // multiple clips.
                            if (((ArrayList)tblLstOfUsedStream[(int)ClipStreamType.IG]).Count != 0)
                            {
                                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                {
                                    result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                                    return result;
                                }
                                SetErrorCode(ObjectType.PlayList, playList.ID,
                                    AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                            }
                        }
                    }
                }
                else if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    // When playItemIgFlag is true, the IGMenu sub path is reported directly. When
                    // it is false, it is remembered in unSyncPI so that PiP sub paths at higher
                    // indexes are reported.
                    if (playItemIgFlag)
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                            return result;
                        }
                        SetErrorCode(ObjectType.PlayList, playList.ID,
                            AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                    }
                    else
                    {
                        unSyncPI = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reports any IGMenu sub path at index 1 or above with the IG-conflict code, once per such
        /// sub path in record mode. A playlist with one sub path or none returns Success without
        /// examining any.
        /// </summary>
        private AuthAppResult VerifyAllSubPathTextST(PlayList playList)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            for (var subPathIndex = 1; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID,
                        AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the same IGMenu scan as VerifyAllSubPathTextST, except that the loop starts at
        /// index 0, so the sub path in the first slot is examined as well.
        /// </summary>
        private AuthAppResult VerifyAllSubPathOutOfMux_Sync_PiP_MoreES(PlayList playList)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            for (var subPathIndex = 0; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID,
                        AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs two passes: the IGMenu scan from index 1, then a pass over every play item. Each
        /// play item must have Still_mode NotStill. Each play item after the first must not use the
        /// NotSeamless connection condition. For example, conditions [NotSeamless, NotSeamless]
        /// report only the second item.
        /// </summary>
        private AuthAppResult VerifyAllSubPathOutOfMux_ASync_PiP(PlayList playList)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            for (var subPathIndex = 1; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID,
                        AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                }
            }
            for (var playItemIdx = 0; playItemIdx < playList.Number_of_PlayItems; playItemIdx++)
            {
                var playItem = playList.GetPlayItemByIdx(playItemIdx);
                if (playItem == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (playItem.Still_mode != StillMode.NotStill)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill);
                }
                // The playItemIdx > 0 test exempts the first item, so in a one-item playlist only
                // the still mode is checked.
                if (playItemIdx > 0 && playItem.Connection_condition == ConnectionCondition.NotSeamless)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless);
                }
            }
            return result;
        }

        /// <summary>
        /// Has the same effect as VerifyAllSubPathTextST: IGMenu sub paths from index 1 upward are
        /// reported, and nothing else is checked here.
        /// </summary>
        private AuthAppResult VerifyAllSubPathInMux_Sync_PiP(PlayList playList)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            for (var subPathIndex = 1; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.Error);
                }
                if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID,
                        AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG);
                }
            }
            return result;
        }

        /// <summary>
        /// In Interrupt mode the first failing clip's result is returned. Otherwise every clip is
        /// verified and its codes are recorded through SetErrorCode. An empty or null clip list
        /// yields Success.
        /// </summary>
        public AuthAppResult VerifyAllClip()
        {
            // ret is replaced by each clip's result. Outside Interrupt mode the returned value is
            // therefore the last clip's result, which VerifyClip sets to Success in that mode.
            var ret = new AuthAppResult(AuthAppResultCode.Success);
            var clipLst = m_prjMng.GetAllClipInfo();
            if (clipLst == null || clipLst.Count <= 0)
            {
                return ret;
            }
            foreach (ClipInfo clip in clipLst)
            {
                ret = VerifyClip(clip);
                if (ret.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Applies two clip-level checks. The clip must be referenced by at least one playlist
        /// whose used-content flag is set, and on a BDROM disc it must carry no
        /// BDSystemUseDescriptor data. Interrupt mode returns the first failing code; otherwise
        /// both codes can be recorded for the same clip.
        /// </summary>
        public AuthAppResult VerifyClip(ClipInfo clipInfo)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            // Clips that IsNeedVerifyCheck rejects return Success without any check.
            if (!IsNeedVerifyCheck(clipInfo.IsUsedContent))
            {
                return result;
            }
            // Starts true so that a clip with IsUsed false fails only through the !IsUsed test
            // below. For a used clip it is reset to false and must be proven by a referencing
            // playlist.
            var bUsedPlayList = true;
            if (clipInfo.IsUsed)
            {
                bUsedPlayList = false;
                // Stops at the first referencing playlist whose used-content flag is set. For
                // example, references to playlists 5 and 7 with only 7 flagged still count as
                // used. An empty ID list leaves bUsedPlayList false, so the clip is reported as
                // unreferenced.
                var playLstIDs = ClipStreamLib.GetPlayListIDsByRefClip(clipInfo);
                foreach (long playListId in playLstIDs)
                {
                    if (m_prjMng.GetIsUsedContentFlag(playListId,ObjectType.PlayList))
                    {
                        bUsedPlayList = true;
                        break;
                    }
                }
            }
            if (!clipInfo.IsUsed || !bUsedPlayList)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_ClipIsNotReferredToByAnyItem;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_ClipIsNotReferredToByAnyItem);
            }
            // Applies only when DiscMediaType is BDROM and the descriptor is non-null with a
            // positive Length. Other disc types skip this check entirely.
            if (DiscMediaType == MuxDiscType.BDROM && clipInfo.BDSystemUseDescriptor != null
                && clipInfo.BDSystemUseDescriptor.Length > 0)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_BDSystemUseDescriptorIsUsed;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_BDSystemUseDescriptorIsUsed);
            }
            // In record mode the outcome is always Success. Faults are reported only through
            // SetErrorCode.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Checks the connection of the play item at playItemIdx. The connectCondition argument,
        /// not the item's own field, decides whether anything runs: NotSeamless returns Success at
        /// once. The first item must itself be NotSeamless, and later items go to
        /// CheckConnectCondition together with their predecessor. Outside Interrupt mode every
        /// fault this method handles is recorded and Success is returned, so a failure code comes
        /// back only in Interrupt mode.
        /// </summary>
        private AuthAppResult CheckPlayItemConnectCondition(PlayList playList, int playItemIdx,
            ConnectionCondition connectCondition, ProjectMng pmg)
        {
            var result = new AuthAppResult(AuthAppResultCode.Error);
            if (connectCondition == ConnectionCondition.NotSeamless)
            {
                result.Code = AuthAppResultCode.Success;
                return result;
            }
            var playItem = playList.GetPlayItemByIdx(playItemIdx);
            if (playItem == null)
            {
                result.Code = AuthAppResultCode.Error;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
                // In record mode the missing play item is recorded, and Success is returned so
                // that the caller keeps verifying other items.
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            // Index 0 tests the item's own Connection_condition, because there is no previous item
            // to compare against. A seamless first item is reported with
            // VRFY_InvalidConectCond_FirstPlayItem_Is_Seamless.
            if (playItemIdx == 0)
            {
                if (playItem.Connection_condition == ConnectionCondition.NotSeamless)
                {
                    return new AuthAppResult(AuthAppResultCode.Success);
                }
                result.Code = AuthAppResultCode.VRFY_InvalidConectCond_FirstPlayItem_Is_Seamless;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            // The predecessor of index n is the item at n - 1; for example, item 3 is compared
            // with item 2.
            var previousPlayItem = playList.GetPlayItemByIdx(playItemIdx - 1);
            if (previousPlayItem == null)
            {
                result.Code = AuthAppResultCode.Error;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
            }
            // Whatever code CheckConnectCondition returns is collapsed into
            // VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem. Its detailed codes are recorded
            // inside that method.
            if (CheckConnectCondition(playList, playItem, previousPlayItem, playItemIdx, pmg).Code != AuthAppResultCode.Success)
            {
                result.Code = AuthAppResultCode.VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        
        /// <summary>
        /// All six stream comparisons run before anything is reported, each appending its codes to
        /// allReturnCode. Every code is converted for SeamlessAngle before it is recorded. With
        /// Interrupt, only the first converted code is returned. An empty list yields Success.
        /// </summary>
        private AuthAppResult PlayItemIsSeamlessAngleChange(PlayItem playItem, ClipInfo mainClip, ClipInfo angleClip)
        {
            var result = new AuthAppResult(AuthAppResultCode.Error);
            var allReturnCode = new ArrayList();
            IsSameVideoStreamForSeamlessAngleChange(mainClip, angleClip, allReturnCode);
            IsSameAudioStreamForSeamlessAngleChange(playItem, mainClip, angleClip, allReturnCode);
            IsSamePGStreamForSeamlessAngleChange(mainClip, angleClip, allReturnCode);
            IsSameIGStreamForSeamlessAngleChange(mainClip, angleClip, allReturnCode);
            IsSameSecAudioStreamForSeamlessAngleChange(mainClip, angleClip, allReturnCode);
            IsSameSecVideoStreamForSeamlessAngleChange(mainClip, angleClip, allReturnCode);

            // Passed by ref so that ConvESCheckReturnCode can place the converted code in it. The
            // Error start value is what it holds before the first conversion.
            var emConvReturnCode = AuthAppResultCode.Error;
            foreach (AuthAppResultCode code in allReturnCode)
            {
                ConvESCheckReturnCode(ESCheckType.SeamlessAngle, code, ref emConvReturnCode);
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result = new AuthAppResult(emConvReturnCode);
                    return result;
                }
                // Outside Interrupt mode each code is recorded against the play item, so a single
                // angle pair can produce several entries.
                SetErrorCode(ObjectType.PlayItem, playItem.ID, emConvReturnCode);
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Checks a non-seamless angle change between mainClip and angleClip. An optional sub-path
        /// pass runs first. Next come five stream comparisons, whose codes are converted and
        /// reported as in the seamless case. Finally, secondary video in either clip is reported.
        /// Outside Interrupt mode all faults are recorded and Success is returned.
        /// </summary>
        private AuthAppResult PlayItemIsNonSeamlessAngleChange(PlayList playList, PlayItem playItem, ClipInfo mainClip,
            ClipInfo angleClip)
        {
            var result = new AuthAppResult(AuthAppResultCode.Error);
            var tblErrCode = new ArrayList();
            // The sub-path pass runs only when angleClip is at clip index 1 of the play item. In
            // that pass an OutOfMux_ASync_PiP sub path is a fault. For other sub paths except
            // TextST, any sub play item synced to this play item is a fault. Angle clips at other
            // indexes go straight to the stream comparisons.
            if (playItem.GetClipIndex(angleClip.ID) == 1)
            {
                // The play item's position in the playlist, which Sync_PlayItem_id is compared
                // against below. For example, the third play item has index 2, so sub play items
                // with Sync_PlayItem_id 2 are reported.
                var playItemIdx = playList.GetPlayItemIndex(playItem.ID);
                for (var subPathIndex = 0; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
                {
                    SubPath subPath = playList.GetSubPathByIdx(subPathIndex);
                    if (subPath == null)
                    {
                        result.Code = AuthAppResultCode.Error;
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            return result;
                        }
                        SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
                    }
                    if (subPath.SubPathType == SubPathType.OutOfMux_ASync_PiP)
                    {
                        result.Code = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_PlayListHasSubPathType6;
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            return result;
                        }
                        SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
                    }
                    else if (subPath.SubPathType != SubPathType.TextST) //字幕SubPath没有独自的SubPlayItem，不需要检查。
                    {
                        for (var i = 0; i < subPath.Number_of_SubPlayItems; i++)
                        {
                            SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                            if (subPlayItem == null)
                            {
                                result.Code = AuthAppResultCode.Error;
                                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                {
                                    return result;
                                }
                                SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
                            }
                            if (subPlayItem.Sync_PlayItem_id == playItemIdx)
                            {
                                result.Code = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_PlayItemHasInvalidSubPath;
                                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                {
                                    return result;
                                }
                                SetErrorCode(ObjectType.PlayList, playList.ID, result.Code);
                            }
                        }
                    }
                }
            }
            // There is no secondary-video stream comparison here, unlike
            // PlayItemIsSeamlessAngleChange; secondary video is rejected outright after the loop.
            IsSameVideoStreamForNonSeamlessAngleChange(mainClip, angleClip, tblErrCode);
            IsSamePrimaryAudioStreamForNonSeamlessAngleChange(mainClip, angleClip, tblErrCode);
            IsSamePGForNonSeamlessAngleChange(mainClip, angleClip, tblErrCode);
            IsSameIGForNonSeamlessAngleChange(mainClip, angleClip, tblErrCode);
            IsSameSecondaryAudioStreamForNonSeamlessAngleChange(mainClip, angleClip, tblErrCode);

            var convEsReturnCode = AuthAppResultCode.Error;
            foreach (AuthAppResultCode code in tblErrCode)
            {
                // The codes are converted with the SeamlessAngle check type, the same one
                // PlayItemIsSeamlessAngleChange uses.
                ConvESCheckReturnCode(ESCheckType.SeamlessAngle, code, ref convEsReturnCode);
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result = new AuthAppResult(convEsReturnCode);
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, convEsReturnCode);
            }
            // Any secondary video stream in either clip reports the code; for example, 0 in
            // mainClip and 1 in angleClip is enough.
            if (mainClip.SecondaryVideoStreamNum != 0 || angleClip.SecondaryVideoStreamNum != 0)
            {
                result.Code = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_between_SecVideoStreams;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
            }
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Checks that playItem can follow previousPlayItem. The structural checks come first: the
        /// predecessor's still mode when the join is seamless, then the presence of clips, then
        /// video in both clips. After that the STN tables are compared, then the used video,
        /// primary audio, PG and IG streams, then the PiP metadata. Last comes the first sub play
        /// item of each synchronous PiP sub path that is synced to playItemIdx.
        /// </summary>
        private AuthAppResult CheckConnectCondition(PlayList playList, PlayItem playItem, PlayItem previousPlayItem,
            int playItemIdx, ProjectMng pmg)
        {
            var result = new AuthAppResult(AuthAppResultCode.Success);
            // Only a seamless item is barred from following a predecessor in StillInFinitDuration
            // or StillFinitDuration; a NotSeamless item skips this test.
            if (playItem.Connection_condition != ConnectionCondition.NotSeamless)
            {
                if (previousPlayItem.Still_mode == StillMode.StillInFinitDuration
                    || previousPlayItem.Still_mode == StillMode.StillFinitDuration)
                {
                    result.Code = AuthAppResultCode.VRFY_InvalidConectCond_PrevPlayItem_StillMode_Is_Finit_Or_Infinit_Duration;
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
                }
            }
            // A missing clip on either side ends the checks before GetClipInfo is called. Outside
            // Interrupt mode the fault is recorded and Success is returned.
            if (!playItem.HasClip || !previousPlayItem.HasClip) //mux stream有的时候要有对应的clip
            {
                result.Code = AuthAppResultCode.VRFY_ConectCond_PlayItemHasNotClip;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            var curClip = GetClipInfo(playItem.ClipInfoID);
            var previousClip = GetClipInfo(previousPlayItem.ClipInfoID);
            // A null clip, or a clip without video, on either side also ends the method the same
            // way, before any stream comparison runs.
            if (curClip == null || !curClip.HasVideoStream || previousClip == null || !previousClip.HasVideoStream)
            {
                result.Code = AuthAppResultCode.VRFY_Cur_or_Pre_HasNot_Video;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            var tblErrCode = new ArrayList();
            result = IsSameSTN_table(playItem, previousPlayItem);
            // A non-Success STN result ends the method in Interrupt mode, and a plain Error ends
            // it in any mode. Any other code in record mode falls through to the stream checks
            // without being recorded by this method.
            if (result.Code != AuthAppResultCode.Success)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt || AuthAppResultCode.Error == result.Code)
                {
                    return result;
                }
            }
            ArrayList streamLst;
            ArrayList previousStreamLst;
            ArrayList useStreamLst = ClipStreamLib.GetUsedStreamList(m_prjMng, playItem);
            ArrayList previousUseStreamLst = ClipStreamLib.GetUsedStreamList(m_prjMng, previousPlayItem);
            // Missing used-stream lists return Error in both modes without a call to SetErrorCode.
            // The caller, CheckPlayItemConnectCondition, then reports its mismatch code.
            if (null == useStreamLst || null == previousUseStreamLst)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // Video, audio, PG and IG are compared in turn. Each pair of lists is taken from the
            // same ClipStreamType slot of the current item and the previous item.
            streamLst = (ArrayList)useStreamLst[(int)ClipStreamType.Video];
            previousStreamLst = (ArrayList)previousUseStreamLst[(int)ClipStreamType.Video];
            IsSameVideoStreamEX(curClip, previousClip, streamLst, previousStreamLst, false, tblErrCode);
            streamLst = (ArrayList)useStreamLst[(int)ClipStreamType.PrimaryAudio];
            previousStreamLst = (ArrayList)previousUseStreamLst[(int)ClipStreamType.PrimaryAudio];
            IsSameAudioStream(curClip, previousClip, streamLst, previousStreamLst, false, tblErrCode);
            streamLst = (ArrayList)useStreamLst[(int)ClipStreamType.PG];
            previousStreamLst = (ArrayList)previousUseStreamLst[(int)ClipStreamType.PG];
            IsSamePGStream(curClip, previousClip, streamLst, previousStreamLst, tblErrCode);
            streamLst = (ArrayList)useStreamLst[(int)ClipStreamType.IG];
            previousStreamLst = (ArrayList)previousUseStreamLst[(int)ClipStreamType.IG];
            IsSameIGStream(curClip, previousClip, streamLst, previousStreamLst, tblErrCode);
            // The collected codes are converted with the PlayItemConnection check type. In
            // Interrupt mode the first one is returned; otherwise all of them are recorded against
            // the play item.
            var convEsReturnCode = AuthAppResultCode.Error;
            foreach (AuthAppResultCode code in tblErrCode)
            {
                ConvESCheckReturnCode(ESCheckType.PlayItemConnection, code, ref convEsReturnCode);
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result = new AuthAppResult(convEsReturnCode);
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, convEsReturnCode);
            }

            // Only the luma-keying mismatch code from the PiP metadata check is acted on; any
            // other code this call returns is discarded.
            result = ClipStreamLib.CheckPipMetadataBetweenPlayItemsConnectedSeamless(playList, previousPlayItem, playItem);
            if (result.Code == AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return result;
                }
                SetErrorCode(ObjectType.PlayItem, playItem.ID, result.Code);
            }

            // A null sub path is skipped here, whereas the sub-path scans above report it.
            for (var subPathIndex = 0; subPathIndex < playList.Number_of_SubPaths; subPathIndex++)
            {
                var subPath = playList.GetSubPathByIdx(subPathIndex);
                if (subPath == null)
                {
                    continue;
                }
                // Only the two synchronous PiP types are checked; OutOfMux_ASync_PiP sub paths are
                // not examined in this loop.
                if (subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES
                    || subPath.SubPathType == SubPathType.InMux_Sync_PiP)
                {
                    // Takes the sub play item at position 0 among those synced to playItemIdx. A
                    // value of -1 is treated as no synced sub play item in this sub path, so the
                    // sub path is skipped.
                    var subPlItemId = subPath.GetSubPlayItemIDByIdxSameSyncPI(playItemIdx, 0);
                    if (subPlItemId == -1)
                    {
                        continue;
                    }
                    var subPlItem = subPath.GetSubPlayItemByID(subPlItemId);
                    if (subPlItem == null)
                    {
                        continue;
                    }
                    result = ClipStreamLib.CheckSpConnectionWithSyncPlayItem(subPlItem, subPath, playItem, playList);
                    if (!result.IsResultSuccess)
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            return result;
                        }
                        SetErrorCode(ObjectType.SubPlayItem, subPlItem.ID, result.Code);
                    }
                }
            }
            // A failure from the last sub-path check can still be in result in record mode, so it
            // is reset to Success here. In that mode faults reach the caller only through
            // SetErrorCode.
            result.Code = AuthAppResultCode.Success;
            return result;
        }
    }
}
