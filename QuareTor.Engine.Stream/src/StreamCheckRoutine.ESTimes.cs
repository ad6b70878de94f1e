/*
 * Checks and adjusts elementary stream timing and clip placement in a play list project. Every
 * check writes an error or warning to the result log and returns false to refuse the edit. The
 * audio check limits a requested offset and duration to the clip's time range. For primary Dolby
 * Digital Plus audio it also moves the offset onto a core frame, found by scanning unit metadata
 * backwards. CmpAudioPTSByTimeCode decides whether a change is small enough to pass without a
 * warning by comparing rendered timecodes. The public Can* methods run before edits:
 * offset-from-video limits, asset replacement, play list mark duration changes, and adding a clip
 * to a play item, which hands off to main-angle or other-angle rules.
 */
using System;
using System.Collections;
using QuareTor.Common;
using System.IO;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects;
using QuareTor.Objects.Project;
using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream {
    public partial class StreamCheckRoutine {
        /// <summary>
        /// If appropriate PTS for start and end exist at audio frame, offset is converted to rounded value.
        /// Duration is converted to value which is within correct audio frame range.
        /// If appropriate PTS doesn't exist, offset is set with the first found core value.
        /// If not found core frame, return false.
        /// </summary>
        private static bool CheckEsTimeForAudio(ClipStreamInfo info, ref ulong offset, ref ulong duration) {
            // The requested values are saved first because offset and duration are rewritten in
            // place. The end check, the duration compensation and the warning arguments all need
            // the originals.
            ulong orgOffset = offset;
            ulong orgDuration = duration;
            ulong totalTime = 0;
            int newUnitNo = 0;

            // info must carry an AudioAsset. Its frame rate chooses the timecode mode used by
            // every PTS-to-timecode comparison below.
            AudioAsset audioAsset = (AudioAsset)info.StreamAsset;
            TCFrameMode frameMode = ClipStreamLib.ConvFrameRate(audioAsset.FrameRate);

            // Any stream that is not primary Dolby Digital Plus skips frame alignment and only has
            // its end limited. Example: StartTime 1000, offset 200, duration 900 and EndTime 2000
            // give a total of 2100. If 2100 and 2000 render to the same timecode, duration drops
            // by 100 to 800. Otherwise the edit is refused.
            if (info.ClipStreamType != ClipStreamType.PrimaryAudio || audioAsset.CodingType != CodingType.Audio_DolbyDigitalPlus_Primary) {
                totalTime = info.TimeInf.StartTime + offset + duration;
                if (totalTime > info.TimeInf.EndTime) {
                    if (CmpAudioPTSByTimeCode(totalTime, info.TimeInf.EndTime, frameMode)) {
                        duration = duration - (totalTime - info.TimeInf.EndTime);
                    } else {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_OffsetIsMoreThanEndTime);
                        return false;
                    }
                }
                return true;
            }

            // Both readers open the asset file's unit metadata. The using blocks dispose them when
            // the block exits, including on every early return inside it.
            using (MUI.MUIVESInfo muiInfo = new MUI.MUIVESInfo(audioAsset.FilePath))
            using (MuiXuiVesInfo xuiInfo = new MuiXuiVesInfo(audioAsset.FilePath)) {
                if (null == muiInfo || null == xuiInfo) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit);
                    return false;
                }

                // An offset of zero needs no alignment. Otherwise the offset becomes an absolute
                // PTS by adding the stream's start PTS, and the unit at that point is looked up as
                // the place to start searching.
                if (orgOffset != 0 && info.ClipStreamType == ClipStreamType.PrimaryAudio) {
                    totalTime = orgOffset + (ulong)muiInfo.StartPTS;
                    newUnitNo = xuiInfo.GetMUIUnitNoFromPts(totalTime, MuiXuiVesInfo.Frametype.FR_CORE);
                    UnitInfo unitInfo = null;

                    // Walks unit numbers downward until a usable core frame is found. Going below
                    // zero, or reading a unit that comes back null, means no core frame can anchor
                    // the offset, and the whole check fails.
                    while (true) {
                        if (newUnitNo < 0) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundCore);
                            return false;
                        }

                        unitInfo = xuiInfo.GetMUIUnitInfoFromUnitNoForAudio(newUnitNo);

                        if (null == unitInfo) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundCore);
                            return false;
                        }

                        // Extension and other frame types are skipped by the decrement at the
                        // bottom of the loop.
                        if (unitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_CORE) {
                            if (audioAsset.CodingType == CodingType.Audio_DolbyDigitalPlus_Primary) {
                                // For Dolby Digital Plus, a core frame only counts if the next
                                // unit is an extension frame with the same PTS. If not, the search
                                // steps back one unit and continues.
                                UnitInfo core7Unit = xuiInfo.GetMUIUnitInfoFromUnitNoForAudio(newUnitNo + 1);
                                if (null == core7Unit || MuiXuiVesInfo.Frametype.FR_EXTENSION != core7Unit.FrameType || unitInfo.PTS != core7Unit.PTS) {
                                    newUnitNo -= 1;
                                    continue;
                                }
                            }

                            // The core frame is accepted only if it starts before the end of the
                            // requested range, that is the original offset plus duration plus the
                            // start PTS. A core at or after that end is skipped, and the backward
                            // scan goes on.
                            if ((ulong)((long)(orgDuration + orgOffset) + muiInfo.StartPTS) > (ulong)unitInfo.PTS) {
                                // Worked example: with start PTS 1000, orgOffset 5000 and a core
                                // at PTS 5800, offset becomes 4800, measured from the stream
                                // start.
                                offset = (ulong)(unitInfo.PTS - (long)(muiInfo.StartPTS));
                                // If the move does not show in the rendered timecode, the loop
                                // stops. At that point offset already holds the core position and
                                // duration is left as requested.
                                if (CmpAudioPTSByTimeCode(orgOffset, offset, frameMode)) {
                                    break;
                                } else {
                                    // A visible move lengthens duration by the distance moved, so
                                    // the requested end point is kept. With orgOffset 5000 and
                                    // offset 4800, duration grows by 200.
                                    duration = duration + (orgOffset - offset);

                                    // Each position is rendered in both timecode forms the
                                    // converter offers, chosen by its last flag. This lets the
                                    // warning show the corrected and requested values side by
                                    // side.
                                    TimeCode tcAOrgOffset = TimeConverter.PTSToTimeCode_Audio(orgOffset, frameMode, false);
                                    TimeCode frameOrgOffset = TimeConverter.PTSToTimeCode_Audio(orgOffset, frameMode, true);
                                    TimeCode tcAOffset = TimeConverter.PTSToTimeCode_Audio(offset, frameMode, false);
                                    TimeCode frameOffset = TimeConverter.PTSToTimeCode_Audio(offset, frameMode, true);
                                    string correctTimeMsg;
                                    // Only the message template depends on the coding type. The
                                    // argument list is the same for both.
                                    if (audioAsset.CodingType == CodingType.Audio_DolbyDigitalPlus_Primary) {
                                        correctTimeMsg = ErrMsg.ErrStr_CannotSetEsTimeInClipForAudioDLL_CorrectTime_Offset;
                                    } else {
                                        correctTimeMsg = ErrMsg.ErrStr_CannotSetEsTimeInClipForAudio_CorrectTime_Offset;
                                    }
                                    LogCtrl.OutPut(LogWindowType.Result,
                                                   LogType.Warning,
                                                   correctTimeMsg,
                                                   tcAOffset.Hours,
                                                   tcAOffset.Minutes,
                                                   tcAOffset.Seconds,
                                                   tcAOffset.Frames,
                                                   frameOffset.Hours,
                                                   frameOffset.Minutes,
                                                   frameOffset.Seconds,
                                                   frameOffset.Frames,
                                                   tcAOrgOffset.Hours,
                                                   tcAOrgOffset.Minutes,
                                                   tcAOrgOffset.Seconds,
                                                   tcAOrgOffset.Frames,
                                                   frameOrgOffset.Hours,
                                                   frameOrgOffset.Minutes,
                                                   frameOrgOffset.Seconds,
                                                   frameOrgOffset.Frames);
                                    break;
                                }
                            }
                        }

                        newUnitNo -= 1;     // --newUnitNoでも可
                    }
                }

                // The end is limited again after alignment, because moving the offset and
                // lengthening the duration can push the total past EndTime. The same one-timecode
                // tolerance decides between trimming and refusing.
                totalTime = info.TimeInf.StartTime + offset + duration;
                if (totalTime > info.TimeInf.EndTime) {
                    if (CmpAudioPTSByTimeCode(totalTime, info.TimeInf.EndTime, frameMode)) {
                        duration = duration - (totalTime - info.TimeInf.EndTime);
                    } else {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_OffsetIsMoreThanEndTime);
                        return false;
                    }
                }

                if (audioAsset.CodingType == CodingType.Audio_Wave || audioAsset.CodingType == CodingType.Audio_Wave) {
                    if (info.TimeInf.EndTime == (offset + duration)) {
                        return true;
                    }

                    totalTime = offset + duration + (ulong)muiInfo.StartPTS;
                    newUnitNo = xuiInfo.GetMUIUnitNoFromPts(totalTime, MuiXuiVesInfo.Frametype.FR_CORE);
                    UnitInfo unitInfo = null;

                    while (true) {
                        if (newUnitNo < 0) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundCore);
                            return false;
                        }

                        unitInfo = xuiInfo.GetMUIUnitInfoFromUnitNoForAudio(newUnitNo);

                        if (null == unitInfo) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_NotFoundCore);
                            return false;
                        }

                        if (unitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_CORE) {
                            if ((ulong)((long)info.TimeInf.EndTime + muiInfo.StartPTS) > (ulong)unitInfo.PTS) {
                                duration = (ulong)unitInfo.PTS - (offset + (ulong)muiInfo.StartPTS);
                                if (CmpAudioPTSByTimeCode(orgOffset, offset, frameMode)) {
                                    break;
                                } else {
                                    TimeCode tcAOrgDuration = TimeConverter.PTSToTimeCode_Audio(orgOffset + orgDuration, frameMode, false);
                                    TimeCode frameOrgDuration = TimeConverter.PTSToTimeCode_Audio(orgOffset + orgDuration, frameMode, true);
                                    TimeCode tcADuration = TimeConverter.PTSToTimeCode_Audio(offset + duration, frameMode, false);
                                    TimeCode frameDuration = TimeConverter.PTSToTimeCode_Audio(offset + duration, frameMode, true);
                                    LogCtrl.OutPut(LogWindowType.Result,
                                                   LogType.Warning,
                                                   ErrMsg.ErrStr_CannotSetEsTimeInClipForAudioDDP_CorrectTime_End,
                                                   tcADuration.Hours,
                                                   tcADuration.Minutes,
                                                   tcADuration.Seconds,
                                                   tcADuration.Frames,
                                                   frameDuration.Hours,
                                                   frameDuration.Minutes,
                                                   frameDuration.Seconds,
                                                   frameDuration.Frames,
                                                   tcAOrgDuration.Hours,
                                                   tcAOrgDuration.Minutes,
                                                   tcAOrgDuration.Seconds,
                                                   tcAOrgDuration.Frames,
                                                   frameOrgDuration.Hours,
                                                   frameOrgDuration.Minutes,
                                                   frameOrgDuration.Seconds,
                                                   frameOrgDuration.Frames);
                                    break;
                                }
                            }
                            break;
                        }

                        newUnitNo -= 1;     // --newUnitNoでも可
                    }
                }
            }

            // When orgOffset was non-zero, the loop above only exits through a break after offset
            // was set from a core frame. So reaching this point means the offset is aligned and
            // the end fits within the clip.
            return true;
        }

        /// <summary>
        /// Two PTS values count as equal when both render to the same hours, minutes, seconds and
        /// frames, using the converter form picked by the false flag. A small difference is
        /// tolerated as long as both values fall inside the same timecode frame.
        /// </summary>
        private static bool CmpAudioPTSByTimeCode(ulong pts1, ulong pts2, TCFrameMode frameMode) {
            TimeCode tc1 = TimeConverter.PTSToTimeCode_Audio(pts1, frameMode, false);
            TimeCode tc2 = TimeConverter.PTSToTimeCode_Audio(pts2, frameMode, false);
            if (tc1.Hours == tc2.Hours &&
                tc1.Minutes == tc2.Minutes &&
                tc1.Seconds == tc2.Seconds &&
                tc1.Frames == tc2.Frames) {

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only non-video streams are limited here. They need a registered first video stream at
        /// index 0, and an offset strictly below that stream's duration, so an offset equal to the
        /// duration is refused. A video stream type passes with no checks.
        /// </summary>
        public static bool CanSetEsOffsetTimeFromVideo(ClipInfo clipInfo, ClipStreamType streamType, int streamIdx, ulong offsetFromVideo, ProjectMng pmg) {
            if (null == clipInfo || null == pmg) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            if (ClipStreamType.Video != streamType) {
                clipInfo.GetClipStreamInfo(streamType, streamIdx);
                ClipStreamInfo refStream = clipInfo.GetClipStreamInfo(ClipStreamType.Video, 0);
                if (null == refStream) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_VideoIsNotRegistered);
                    return false;
                }

                if (offsetFromVideo >= (uint)refStream.TimeInf.Duration) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Guards replacing the asset behind one of a clip's streams. Every failure is logged, and
        /// the first one ends the check.
        /// </summary>
        public static bool CanUpdateObjTimeWithUpdatingAsset(ClipInfo clipInfo, ClipStreamType clipStreamType, AbstractAsset streamAssetObj, AbstractAsset oldStreamAssetObj, ProjectMng pmg) {
            if (null == clipInfo || null == streamAssetObj) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // offsetFromVideoチェック
            if (ObjectType.Video == streamAssetObj.ObjectType && ClipStreamType.Video == clipStreamType) {
                ulong videoDuration = ((VideoAsset)streamAssetObj).Duration;
                // The loop depends on the stream type enum order: every value from PrimaryAudio up
                // to IG is scanned. Each stream of those types must start before the new video
                // duration, or the video replacement is refused.
                for (int i = ((int)(ClipStreamType.PrimaryAudio)); i <= ((int)(ClipStreamType.IG)); i++) {
                    ArrayList streamInfos = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
                    foreach (ClipStreamInfo info in streamInfos) {
                        if (info.TimeInf.OffsetFromVideo >= videoDuration) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration);
                            return false;
                        }
                    }
                }
            }

            // ObjにESが登録されているかチェック
            ClipStreamInfo streamObj = clipInfo.GetClipStreamInfo(clipStreamType, streamAssetObj.ID);
            if (null == streamObj) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // Further checks run only when the time info would change. A change that is not
            // allowed is reported with the duration-is-zero message, which names the asset.
            if (IsClipStreamTimeInfChanged(clipStreamType, streamAssetObj, oldStreamAssetObj, streamObj)) {
                if (!IsAllowedToChangeClipStreamTimeInf(clipStreamType, streamAssetObj)) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotUpdateEs_DurationIsZero, streamAssetObj.Name);
                    return false;
                }
                // Changing the video timing of a clip that play items use must be accepted for
                // each referencing play item and angle. A missing play list or play item gives an
                // application error, and the first refusal ends the check.
                if (clipInfo.IsUsedByPlayItem && ClipStreamType.Video == clipStreamType) {
                    foreach (ClipInfo.RefPlayItemInfo refPlayItem in clipInfo.AllPlayItemRefs) {
                        PlayList playList = (PlayList)pmg.GetPlayList(refPlayItem.PlayListID);
                        if (null == playList) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        PlayItem playItem = playList.GetPlayItemByID(refPlayItem.PlayItemID);
                        if (null == playItem) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        int angleID = refPlayItem.AngleID;

                        if (!CanEditMainPathVideoAboutSpiRelation(playList, playItem, angleID, EditType.UpdateObjTimeWithUpdatingAsset)) {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same offset and play item checks as asset replacement, but with an explicit new
        /// video duration from a play list mark change. It does not look up stream info or compare
        /// time info.
        /// </summary>
        public static bool CanUpdateObjTimeWithUpdatingPLMarkDuration(ClipInfo clipInfo, ClipStreamType clipStreamType, VideoAsset videoAsset, ulong videoDuration, ProjectMng pmg) {
            if (null == clipInfo || null == videoAsset) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // offsetFromVideoチェック
            if (ClipStreamType.Video == clipStreamType) {
                for (int i = ((int)(ClipStreamType.PrimaryAudio)); i <= ((int)(ClipStreamType.IG)); i++) {
                    ArrayList streamInfos = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
                    foreach (ClipStreamInfo info in streamInfos) {
                        if (info.TimeInf.OffsetFromVideo >= videoDuration) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration);
                            return false;
                        }
                    }
                }
            }

            // Every play item referencing the clip must accept the change under the
            // ChangePLMarkDuration edit type.
            if (clipInfo.IsUsedByPlayItem && ClipStreamType.Video == clipStreamType) {
                foreach (ClipInfo.RefPlayItemInfo refPlayItem in clipInfo.AllPlayItemRefs) {
                    PlayList playList = (PlayList)pmg.GetPlayList(refPlayItem.PlayListID);
                    if (null == playList) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }

                    PlayItem playItem = playList.GetPlayItemByID(refPlayItem.PlayItemID);
                    if (null == playItem) {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }

                    int angleID = refPlayItem.AngleID;

                    if (!CanEditMainPathVideoAboutSpiRelation(playList, playItem, angleID, EditType.ChangePLMarkDuration)) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// PlayItemにクリップを追加してもよいかどうかのチェック
        /// </summary>
        /// <param name="mainStreamIdxListList">indexがClipStreamType順で、中に対象ストリームのindexが格納されているArrayList</param>
        public static bool CanAddClipToPlayItem(PlayList playList, PlayItem playItem, int angleIndex, ClipInfo clipInfo, ArrayList mainStreamIdxListList, ProjectMng pmg) {
            if (null == playItem || null == clipInfo || null == mainStreamIdxListList || null == pmg) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // An unknown application type gets its own message. After that, any type other than
            // movie, timebase slideshow or browsable slideshow is refused as invalid.
            if (ClipInfo.ApplicationTypes.Unknown == clipInfo.ApplicationType) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToPlayItem_UnknownAppType);
                return false;
            }

            if (ClipInfo.ApplicationTypes.MovieApplication != clipInfo.ApplicationType &&
                ClipInfo.ApplicationTypes.TimebaseSlideshow != clipInfo.ApplicationType &&
                ClipInfo.ApplicationTypes.BrowsableSlideshow != clipInfo.ApplicationType) {

                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToPlayItem_InvalidAppType);
                return false;
            }

            bool result;
            // Angle index 0 is the main angle and uses the main-angle rules. Other indexes go
            // through the angle check, which also receives the requested stream indexes.
            if (0 == angleIndex) {
                result = CanAddMainAngleToPlayItem(playList, playItem, clipInfo, pmg);
            } else {
                result = CanAddAngleToPlayItem(playList, playItem, angleIndex, clipInfo, mainStreamIdxListList, pmg);
            }
            
            if (!result) {
                return false;
            }

            // The clip's application type must suit the play list's sub paths. The error reports
            // the play item ID, its name and the numeric application type.
            result = CheckSubPathAboutApptypeOfMainPath(playList, clipInfo.ApplicationType);
            if (!result) {
                LogCtrl.OutPut(LogWindowType.Result,
                               LogType.Error,
                               ErrMsg.ErrStr_CannotAddClipToPlayItem_MismatchBetweenMainTypeAndSubType, 
                               playItem.ID,
                               playItem.Name,
                               (int)clipInfo.ApplicationType);
                return false;
            }

            // ESチェック
            for (int i = (int)(ClipStreamType.Video); i <= (int)(ClipStreamType.EndStreamType); i++) {
                ArrayList streamIdxList = (ArrayList)mainStreamIdxListList[i];
                if (null != streamIdxList && 0 != streamIdxList.Count) {
                    ArrayList streamInfoAL = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);

                    if (null != streamInfoAL && 0 != streamInfoAL.Count) {
                        for (int count = 0; count < streamIdxList.Count; count++) {
                            int streamIdx = (int)streamIdxList[count];
                            // Requested indexes are handled in list order. The first index past
                            // the clip's streams of that type ends the scan for that type, so any
                            // later indexes in the list are not checked.
                            if (streamInfoAL.Count <= streamIdx) {
                                break;
                            }

                            ClipStreamInfo info = (ClipStreamInfo)streamInfoAL[streamIdx];
                            // Each selected elementary stream must be allowed in this play item
                            // for the given angle. The first refusal refuses the whole add.
                            if (!IsAllowedToAddESForRefPlayItem(playList, playItem, clipInfo, angleIndex, (AbstractAsset)info.StreamAsset, (ClipStreamType)i, pmg)) {
                                return false;
                            }
                        }

                        // The stream-count limit is checked only for the main angle. It uses the
                        // number of requested indexes for the type, cast to ushort.
                        if (0 == angleIndex) {
                            if (IsReachedMaxLimitOfStreamInSTN_table(playItem, (ClipStreamType)i, (ushort)streamIdxList.Count)) {
                                LogCtrl.OutPut(LogWindowType.Result,
                                               LogType.Error,
                                               ErrMsg.ErrStr_CannotAddClipToPlayItem_MaxStreamInStnTable,
                                               playItem.ID,
                                               playItem.Name);
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A main clip can be added only to a play item that has no clip yet.
        /// </summary>
        public static bool CanAddMainAngleToPlayItem(PlayList playList, PlayItem playItem, ClipInfo clipInfo, ProjectMng pmg) {
            if (null == playList || null == playItem || null == clipInfo) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // hasclipチェック
            if (playItem.HasClip) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToPlayItem_HasMainClip);
                return false;
            }

            // The play list type decides slideshow compatibility. A browsable slideshow list
            // accepts only browsable clips, a non-browsable list refuses them, and any other list
            // type sets no limit here.
            PlayListType plType = GetPlayListType(playList, pmg);
            if (plType == PlayListType.BrowsableSlidshow) {
                if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.BrowsableSlideshow) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToPlayItem_PlayListIsOnlyForBrowsable);
                    return false;
                }
            } else if (plType == PlayListType.NotBrowsableSlidshow) {
                if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow) {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToPlayItem_PlayListIsNotForBrowsable);
                    return false;
                }
            }

            return true;
        }
    }
}
