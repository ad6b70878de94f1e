/*
 * Checks timing edits on play list items and clip elementary streams before they are applied, and
 * writes each problem to the Result log window. CanSetSubPlayItemInOutTime turns the result codes
 * of a library in/out check into log entries and a pass/fail answer. CanSetSyncStartPTS tests a
 * sync start PTS against the neighbouring sub play items and the play item it refers to.
 * CanSetEsTimeToStreamInClip checks a stream's offset and duration and lets CheckEsTimeForVideo
 * move video values onto GOP boundaries read from the stream's MUI data. The corrected values
 * reach the caller only when every check passes.
 */
using System;
using System.Collections;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Library.Mui;
using QuareTor.Library;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	public partial class StreamCheckRoutine
	{
        /// <summary>
        /// Returns false once any error code comes back from the library check, and true when the
        /// codes are only successes or warnings. Warnings are logged but do not block the change.
        /// </summary>
        public static bool CanSetSubPlayItemInOutTime(PlayList playList, SubPlayItem subPlayItem,
            uint inTime, uint outTime, ProjectMng pmg)
        {
            bool result = true;
            // The sub play item's current Sync_start_PTS_of_PlayItem is passed unchanged, so only
            // the proposed in and out times are under test here.
            ArrayList arList = ClipStreamLib.IsSetSubPlayItemInOutTime(playList, subPlayItem,
                inTime, outTime, subPlayItem.Sync_start_PTS_of_PlayItem, pmg);
            // Codes are handled in list order. An empty list never enters the loop, so the method
            // returns true.
            foreach (ClipStreamLib.SetInOutResult ret in arList)
            {
                // Success codes need no message, so the switch below sees only problems.
                if ((int)ClipStreamLib.SetInOutResult.Success == (int)ret)
                {
                    continue;
                }

                switch (ret)
                {
                    // Error cases log at Error level and clear result. Warning cases log at
                    // Warning level and leave result as it is.
                    case ClipStreamLib.SetInOutResult.Error_MoreThanTime:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_InvalidSubPlayItemInTime_InTimeIsMoreThanOutTime);
                        result = false;
                        break;
                    case ClipStreamLib.SetInOutResult.Error_OutOfRange:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_InvalidSubPlayItemTimeIsOutOfARangeOfClipTime);
                        result = false;
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_OutOfRangeSPIMultiAngle:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                            ErrMsg.ErrStr_InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_OverOutTimeSyncSPI:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                            ErrMsg.ErrStr_InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_PreSPIOutTimeIsClipEndTime:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                            ErrMsg.ErrStr_InvalidPreSubPlayItemOutTimeIsClipEndTime);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_ConnectionSPIInTimeIsClipStartTime:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                            ErrMsg.ErrStr_InvalidConnectionSubPlayItemTimeInTimeIsClipStartTime);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_SPISyncStartPtsOfPlayItemIsPIInTime:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                            ErrMsg.ErrStr_InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime);
                        break;
                    // This is the only message that is formatted with the sub play item's ID and
                    // Name.
                    case ClipStreamLib.SetInOutResult.Warning_ConnectionSPIPlayingIntervalLessThan3Sec:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                ErrMsg.ErrStr_SpConnectionCondition_LessThan3Sec,
                                    subPlayItem.ID, subPlayItem.Name);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasTimeGapIsLessThan3Sec:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                           ErrMsg.ErrStr_Invalid_SubPlayItemHasTimeGapIsLessThan3Sec);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasTimeOverlap:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                           ErrMsg.ErrStr_Invalid_SubPlayItemHasTimeOverlap);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasNoTimeGapIsNonSeamless:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                           ErrMsg.ErrStr_Invalid_SubPlayItemHasNoTimeGapIsNonSeamless);
                        break;
                    case ClipStreamLib.SetInOutResult.Warning_MultiSubPlayItemHasNoTimeGapIsSeamlessConcatenated:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                           ErrMsg.ErrStr_Invalid_SubPlayItemHasNoTimeGapIsSeamlessConcatenated);
                        break;

                    case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsOverTheOUT_timeOfPlayItem:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsOverTheOUT_timeOfPlayItem);
                        result = false;
                        break;
                    case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem);
                        result = false;
                        break;
                    case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem);
                        result = false;
                        break;

                    // An unrecognised code is logged as an application error, but result stays
                    // unchanged, so it does not by itself make the method return false.
                    default:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                        break;
                }

                // The first error ends the loop, so any codes after it in the list are neither
                // logged nor checked.
                if (false == result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Validates a new sync start PTS for a synchronised sub play item. It must be strictly
        /// greater than the previous sub play item's value when both share a play item. It must
        /// also be strictly less than the next one's value when both share a play item, and
        /// otherwise less than the length of the referenced play item.
        /// </summary>
        public static bool CanSetSyncStartPTS(PlayList playList, SubPath subPath,
            SubPlayItem subPlayItem, uint syncStartPTS, ProjectMng pmg)
        {
            // A missing argument is reported as a generic application error, not as a user input
            // problem.
            if (null == playList || null == subPath || null == subPlayItem ||
                null == pmg)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // A sync start PTS has meaning only for these three sub path types. Any other type is
            // rejected with the sub play item's ID and Name.
            if (SubPathType.OutOfMux_Sync_PiP_MoreES != subPath.SubPathType
                && SubPathType.InMux_Sync_PiP != subPath.SubPathType
                && SubPathType.TextST != subPath.SubPathType)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                        ErrMsg.ErrStr_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized, subPlayItem.ID, subPlayItem.Name);
                return false;
            }

            // Sync_PlayItem_id is used directly as an index into the play list's play items.
            PlayItem refPI = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
            if (null == refPI)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            // idx is this sub play item's position in the sub path. The neighbour lookups below
            // use idx - 1 and idx + 1.
            int idx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
            int sameSyncPIidx = subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID);
            if (0 < sameSyncPIidx) //having Front SubPI that has same RefPlayItem
            {
                // The ordering test uses the item directly before this one in the sub path, at idx
                // - 1.
                SubPlayItem prevSubPI = subPath.GetSubPlayItemByIdx(idx - 1);
                if (null == prevSubPI)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                // Equal values are rejected too. For example, if the previous item has 9000, then
                // 9000 fails and 9001 passes.
                if (syncStartPTS <= prevSubPI.Sync_start_PTS_of_PlayItem)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem,
                                subPlayItem.ID, subPlayItem.Name, prevSubPI.ID, prevSubPI.Name);
                    return false;
                }
            }

            // For the last sub play item in the sub path, nextSubPI is null and the else branch
            // applies.
            SubPlayItem nextSubPI = subPath.GetSubPlayItemByIdx(idx + 1);
            if (null != nextSubPI)
            //having Next SubPI
            {
                if (subPlayItem.Sync_PlayItem_id == nextSubPI.Sync_PlayItem_id)
                //refPI is same
                {
                    // When both items sync to the same play item, this one must start strictly
                    // before the next one. For example, if the next item has 20000, then 19999
                    // passes and 20000 fails.
                    if (syncStartPTS >= nextSubPI.Sync_start_PTS_of_PlayItem)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem,
                                subPlayItem.ID, subPlayItem.Name, nextSubPI.ID, nextSubPI.Name);
                        return false;
                    }
                }
                else
                {
                    // The value is compared with the play item's length, OUT_time minus IN_time,
                    // so it is treated as a position measured from the play item's start. For
                    // example, with IN 1000 and OUT 5000, values 0 to 3999 pass.
                    if (syncStartPTS >= refPI.OUT_time - refPI.IN_time)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                           ErrMsg.ErrStr_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem,
                           subPlayItem.ID, subPlayItem.Name, refPI.ID, refPI.Name);
                        return false;
                    }
                }
            }
            else //none Next SubPI
            {
                // The last sub play item in the sub path gets the same play item length bound as
                // one whose next neighbour syncs to a different play item.
                if (syncStartPTS >= refPI.OUT_time - refPI.IN_time)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                       ErrMsg.ErrStr_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem,
                       subPlayItem.ID, subPlayItem.Name, refPI.ID, refPI.Name);
                    return false;
                }
            }

            return true;
        }

        /// Check durantion setting.
        public static bool CanSetEsTimeToStreamInClip(ClipInfo clipInfo, ClipStreamType streamType,
            int streamIdx, ref UInt64 offset, ref UInt64 duration, ProjectMng pmg)
        {
            //check
            if (null == clipInfo || null == pmg)
            {
                // A missing clip or project manager is reported as an application error.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            // ES time can be set only for the primary and secondary video and audio stream types.
            // Every other type is rejected with its own message.
            if (ClipStreamType.Video != streamType && ClipStreamType.SecondaryVideo != streamType
                && ClipStreamType.PrimaryAudio != streamType && ClipStreamType.SecondaryAudio != streamType)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_EsTimeSetOnlyVideoAudio);
                return false;
            }
            ClipStreamInfo csi = clipInfo.GetClipStreamInfo(streamType, streamIdx);
            // Virtual assets cannot take an ES time, so they are rejected before any timing work
            // is done.
            if (true == ((AbstractAsset)csi.StreamAsset).IsVirtual)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_EsIsVirtualAsset);
                return false;
            }
            // A zero duration is rejected before any correction. The video snapping below works on
            // this duration, and a zero span has nothing to snap.
            if (0 == duration)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_DurationIsZero);
                return false;
            }
            // The checks work on copies, and the ref parameters are written back only at the end.
            // As a result, the caller's offset and duration stay as given whenever the method
            // returns false.
            UInt64 correctOffset = offset;
            UInt64 correctDuration = duration;
            //check for video timecode
            if (ClipStreamType.Video == streamType || ClipStreamType.SecondaryVideo == streamType)
            {
                // For video, the copies may be moved onto GOP boundaries. Warnings are logged when
                // that happens.
                if (false == CheckEsTimeForVideo(csi, ref correctOffset, ref correctDuration))
                {
                    return false;
                }
                //check if correct offset is valid or not
                if (ClipStreamType.Video == streamType)
                {
                    // For the primary video stream only, the code walks each stream type
                    // numerically from PrimaryAudio through EndStreamType. Each stream's
                    // OffsetFromVideo must stay below the corrected video duration. For example, a
                    // corrected duration of 900000 rejects an audio offset of 900000.
                    for (int type = (int)ClipStreamType.PrimaryAudio; type <= (int)ClipStreamType.EndStreamType; type++)
                    {
                        ArrayList arAst = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)type);
                        foreach (ClipStreamInfo ast in arAst)
                        {
                            if (ast.TimeInf.OffsetFromVideo >= correctDuration)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                        ErrMsg.ErrStr_CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration);
                                return false;
                            }
                        }
                    }
                }
            }
            //check for audio timecode
            else
            {
                // Audio values go through CheckEsTimeForAudio instead, and it can also change the
                // copies.
                if (false == CheckEsTimeForAudio(csi, ref correctOffset, ref correctDuration))
                {
                    return false;
                }
            }
            //modify offset and duration
            if (true == clipInfo.IsUsed)
            {
                // A clip that is already in use needs an extra check against the items that refer
                // to it before its ES time can change.
                if (false == IsAllowedToSetESTimeForRefParentItem(clipInfo, streamType, (AbstractAsset)csi.StreamAsset, pmg))
                {
                    return false;
                }
            }

            // Every check has passed by this point, so the corrected values are handed back to the
            // caller.
            offset = correctOffset;
            duration = correctDuration;

            return true;
        }

        /// Check offset of the video ES.
        /// True if input value(drop frame or non-drop frame is adjusted by the value of the first PTS of IUnit.
        private static bool CheckEsTimeForVideo(ClipStreamInfo info,
            ref UInt64 offset, ref UInt64 duration)
        {
            // The caller's values are kept, because the new duration is computed from them and the
            // warning messages report them.
            UInt64 originalClock = offset;
            UInt64 originalDuration = duration;
            UInt64 refClock = 0;
            int selectedIdx = 0;
            UnitInfo selectedUnitInfo = null;

            // The stream asset is cast to VideoAsset, so this method must be called only for video
            // stream types.
            VideoAsset videoAsset = (VideoAsset)info.StreamAsset;
            
            // The timecode frame mode comes from the asset's frame rate. Every ConvertTime and
            // TimeConverter call below uses it, so timecodes and PTS values stay on the same frame
            // grid.
            TCFrameMode tcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);
            // Both objects read the asset file. Each return after the check below disposes both of
            // them, and any new exit path must do the same.
            MUI.MUIVESInfo muiInfo = new MUI.MUIVESInfo(videoAsset.FilePath);
            MuiXuiVesInfo mxInfo = new MuiXuiVesInfo(videoAsset.FilePath);
            if (null == muiInfo || null == mxInfo)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit);
                return false;
            }

            //is right IUnit?
            if (0 != offset)
            {
                // Inputs are set through PTSClock and read back through PTS, which converts the
                // caller's clock values into the PTS scale of the unit data.
                ConvertTime curClock = new ConvertTime(tcFrameMode);
                ConvertTime curDuration = new ConvertTime(tcFrameMode);
                curClock.PTSClock = originalClock;
                curDuration.PTSClock = originalDuration;

                // Adding the stream's StartPTS turns the offset, which is relative to the stream
                // start, into an absolute PTS that can be compared with unit PTS values.
                refClock = curClock.PTS + (UInt64)muiInfo.StartPTS;
                // The search starts at the unit found for this PTS, with FR_I as the frame type
                // hint.
                selectedIdx = mxInfo.GetMUIUnitNoFromPts(refClock, MuiXuiVesInfo.Frametype.FR_I);

                while (true)
                {
                    if (selectedIdx < 0)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundGop);
                        muiInfo.Dispose();
                        mxInfo.Dispose();
                        return false;
                    }
                    selectedUnitInfo = mxInfo.GetMUIUnitInfoFromUnitNo(selectedIdx);
                    if (null == selectedUnitInfo)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundGop);
                        muiInfo.Dispose();
                        mxInfo.Dispose();
                        return false;
                    }
                    //if I-Unit or first IUnit in GOP=must
                    if (true == selectedUnitInfo.BeginningOfGOP
                        || MuiXuiVesInfo.Frametype.FR_I == selectedUnitInfo.FrameType)
                    {
                        //duration is valid?
                        if (refClock + curDuration.PTS > (UInt64)selectedUnitInfo.PTS)
                        {
                            //calc and set offset
                            ConvertTime c = new ConvertTime(tcFrameMode);
                            // The chosen unit's PTS is made relative to the stream start again and
                            // split into a timecode, which is the form the GOP lookup takes.
                            c.PTS = (UInt64)(selectedUnitInfo.PTS - muiInfo.StartPTS);
                            TimeCode tcOffset = new TimeCode();
                            tcOffset.Hours = c.Hour;
                            tcOffset.Minutes = c.Minute;
                            tcOffset.Seconds = c.Second;
                            tcOffset.Frames = c.Frame;
                            //to check first PTS unit in GOP corresponding to old MUI
                            UnitInfo firstIUnitInGOP = new UnitInfo();
                            // The GOP lookup returns the unit with the first PTS in that GOP. When
                            // that unit differs from the chosen one, it replaces it, so the offset
                            // lands on the GOP's earliest presented unit.
                            AuthAppResult firstIUnitInGOPinfo =
                                mxInfo.GetFirstPtsMuiUnitInGOP(tcOffset, tcFrameMode, videoAsset.IsDropFrame, ref firstIUnitInGOP);
                            if (false == firstIUnitInGOPinfo.IsResultSuccess)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                                ErrMsg.ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit);
                                muiInfo.Dispose();
                                mxInfo.Dispose();
                                return false;
                            }
                            else if (selectedUnitInfo.PTS != firstIUnitInGOP.PTS)
                            {
                                selectedUnitInfo = firstIUnitInGOP;
                            }
                            // If the requested offset already sits exactly on that unit, the
                            // offset and duration stay as given and no warning is logged.
                            if ((long)refClock == selectedUnitInfo.PTS)
                            {
                                //nothing to do.
                                break;
                            }
                            //check for invalid offset
                            ConvertTime d = new ConvertTime(tcFrameMode);
                            d.PTS = (UInt64)(selectedUnitInfo.PTS - muiInfo.StartPTS);
                            TimeCode toffset = new TimeCode();
                            toffset.Hours = d.Hour;
                            toffset.Minutes = d.Minute;
                            toffset.Seconds = d.Second;
                            toffset.Frames = d.Frame;
                            // The new offset goes through a timecode with the asset's drop-frame
                            // flag, so it matches the timecode the user sees.
                            offset = TimeConverter.TimeCodeToPTS(toffset, tcFrameMode, videoAsset.IsDropFrame);
                            // The end point stays fixed when the start moves earlier. For example,
                            // an offset of 100 with duration 50 that snaps to 90 gives a duration
                            // of 60, still ending at 150.
                            duration = (originalClock - offset) + originalDuration;
                            TimeCode originalOffsetNonDrop =
                                TimeConverter.PTSToTimeCode(originalClock, tcFrameMode, false);
                            TimeCode originalOffsetDrop =
                                TimeConverter.PTSToTimeCode(originalClock, tcFrameMode, true);

                            TimeCode baseOffsetNonDrop =
                                TimeConverter.PTSToTimeCode(offset, tcFrameMode, false);
                            TimeCode baseOffsetDrop =
                                TimeConverter.PTSToTimeCode(offset, tcFrameMode, true);
                            // The warning shows the new offset and then the requested offset, each
                            // in non-drop and drop-frame timecode.
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_CannotSetEsTimeInClip_CorrectTime_Offset,
                                                    baseOffsetNonDrop.Hours, baseOffsetNonDrop.Minutes,
                                                    baseOffsetNonDrop.Seconds, baseOffsetNonDrop.Frames,
                                                    baseOffsetDrop.Hours, baseOffsetDrop.Minutes,
                                                    baseOffsetDrop.Seconds, baseOffsetDrop.Frames,
                                                    originalOffsetNonDrop.Hours, originalOffsetNonDrop.Minutes,
                                                    originalOffsetNonDrop.Seconds, originalOffsetNonDrop.Frames,
                                                    originalOffsetDrop.Hours, originalOffsetDrop.Minutes,
                                                    originalOffsetDrop.Seconds, originalOffsetDrop.Frames);
                            break;
                        }
                    }
                    selectedIdx--;
                }
            }

            //check for CPI, duration comprising the epoch
            if (info.TimeInf.StartTime + offset + duration > info.TimeInf.EndTime)
            {
                // The span from the clip's StartTime plus the possibly corrected offset and
                // duration must not pass the clip's EndTime.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_OffsetIsMoreThanEndTime);
                muiInfo.Dispose();
                mxInfo.Dispose();
                return false;
            }

            //is right IUnit?
            UInt64 lastPts = TimeConverter.TimeCodeToPTS(videoAsset.DataEndTime, tcFrameMode, videoAsset.IsDropFrame);
            // The stream's data end timecode is converted to a PTS clock value, so it can be
            // compared with the clip-relative end point.
            ConvertTime dataEndTime = new ConvertTime(tcFrameMode);
            dataEndTime.PTSClock = lastPts;
            // An end that matches the data end exactly needs no GOP alignment, so the method
            // returns here with only the offset possibly changed.
            if (dataEndTime.PTSClock == info.TimeInf.StartTime + offset + duration)
            {
                muiInfo.Dispose();
                mxInfo.Dispose();
                return true;
            }

            ConvertTime curClock2 = new ConvertTime(tcFrameMode);
            // The end point, offset plus duration, is converted and made absolute in the same way
            // as the offset above.
            curClock2.PTSClock = offset + duration;

            refClock = curClock2.PTS + (UInt64)muiInfo.StartPTS;
            // The end point search uses the FR_START hint instead of FR_I.
            selectedIdx = mxInfo.GetMUIUnitNoFromPts(refClock, MuiXuiVesInfo.Frametype.FR_START);
            selectedUnitInfo = null;

            while (true)
            {
                if (selectedIdx < 0)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundGop);
                    muiInfo.Dispose();
                    mxInfo.Dispose();
                    return false;
                }
                selectedUnitInfo = mxInfo.GetMUIUnitInfoFromUnitNo(selectedIdx);
                if (null == selectedUnitInfo)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundGop);
                    muiInfo.Dispose();
                    mxInfo.Dispose();
                    return false;
                }
                //if I-Unit or first IUnit in GOP=must
                if (true == selectedUnitInfo.BeginningOfGOP
                    || MuiXuiVesInfo.Frametype.FR_I == selectedUnitInfo.FrameType)
                {
                    //duration is valid?
                    if (((UInt64)((long)dataEndTime.PTS + muiInfo.StartPTS)) > (UInt64)selectedUnitInfo.PTS)
                    {
                        //calc and set duration
                        ConvertTime c = new ConvertTime(tcFrameMode);
                        c.PTS = (UInt64)(selectedUnitInfo.PTS - muiInfo.StartPTS);
                        TimeCode tcDderOut = new TimeCode();
                        tcDderOut.Hours = c.Hour;
                        tcDderOut.Minutes = c.Minute;
                        tcDderOut.Seconds = c.Second;
                        tcDderOut.Frames = c.Frame;
                        //to check first PTS unit in GOP corresponding to old MUI
                        UnitInfo firstIUnitInGOP = new UnitInfo();
                        // The same first-PTS-in-GOP substitution as for the offset applies here,
                        // so the end also falls on the GOP's earliest presented unit.
                        AuthAppResult firstIUnitInGOPinfo =
                            mxInfo.GetFirstPtsMuiUnitInGOP(tcDderOut, tcFrameMode, videoAsset.IsDropFrame, ref firstIUnitInGOP);
                        if (false == firstIUnitInGOPinfo.IsResultSuccess)
                        {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                            ErrMsg.ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit);
                            muiInfo.Dispose();
                            mxInfo.Dispose();
                            return false;
                        }
                        else if (selectedUnitInfo.PTS != firstIUnitInGOP.PTS)
                        {
                            selectedUnitInfo = firstIUnitInGOP;
                        }
                        // An end that already sits on that unit leaves the duration unchanged and
                        // logs no warning.
                        if ((long)refClock == selectedUnitInfo.PTS)
                        {
                            //nothing to do.
                            break;
                        }
                        
                        ConvertTime e = new ConvertTime(tcFrameMode);
                        e.PTS = (UInt64)(selectedUnitInfo.PTS - muiInfo.StartPTS);
                        TimeCode tcOutPTS = new TimeCode();
                        tcOutPTS.Hours = e.Hour;
                        tcOutPTS.Minutes = e.Minute;
                        tcOutPTS.Seconds = e.Second;
                        tcOutPTS.Frames = e.Frame;
                        // The end point moves to the GOP start, and the duration becomes the
                        // distance from the offset to it. For example, an offset of 100 with a
                        // unit time of 140 gives a duration of 40.
                        duration = TimeConverter.TimeCodeToPTS(tcOutPTS, tcFrameMode, videoAsset.IsDropFrame) - offset;
                        TimeCode originalOutNonDrop =
                            TimeConverter.PTSToTimeCode(originalClock + originalDuration, tcFrameMode, false);
                        TimeCode originalOutDrop =
                            TimeConverter.PTSToTimeCode(originalClock + originalDuration, tcFrameMode, true);

                        TimeCode originalDurationNonDrop =
                            TimeConverter.PTSToTimeCode(duration + offset, tcFrameMode, false);
                        TimeCode originalDurationDrop =
                            TimeConverter.PTSToTimeCode(duration + offset, tcFrameMode, true);
                        // The warning shows the corrected end point first and then the requested
                        // end point, each in non-drop and drop-frame timecode.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                ErrMsg.ErrStr_CannotSetEsTimeInClip_CorrectTime_Duration,
                                                originalDurationNonDrop.Hours, originalDurationNonDrop.Minutes,
                                                originalDurationNonDrop.Seconds, originalDurationNonDrop.Frames,
                                                originalDurationDrop.Hours, originalDurationDrop.Minutes,
                                                originalDurationDrop.Seconds, originalDurationDrop.Frames,
                                                originalOutNonDrop.Hours, originalOutNonDrop.Minutes,
                                                originalOutNonDrop.Seconds, originalOutNonDrop.Frames,
                                                originalOutDrop.Hours, originalOutDrop.Minutes,
                                                originalOutDrop.Seconds, originalOutDrop.Frames);
                        break;
                    }
                }
                // A unit that fails the tests is passed over for the one before it, so the end can
                // only move to an earlier unit number.
                selectedIdx--;
            }

            // The end point search has succeeded or was not needed. The readers are released and
            // the possibly corrected offset and duration are kept in the ref parameters.
            muiInfo.Dispose();
            mxInfo.Dispose();
            return true;
		}
	}
}
