/*
 * Turns one verification result into one log entry. OutPutLog reads the result code from an
 * ErrorStatus and maps it, through one large switch, to a message resource key. For some codes the
 * looked-up text is also filled with the status's extra detail. The chosen text is then placed in
 * a second resource format along with the object type and asset ID from the same status. The entry
 * goes to the instance's log window at Error level, or at Warning level when AuthAppResult
 * classifies the code as a warning. Nothing is stored between calls.
 */
using System;
using System.Text;
using System.Windows.Forms;
using static QuareTor.Library.BD.BDSpecVerifier;

using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;
using QuareTor.Library.Mui;

namespace QuareTor.Library.BD
{
	public partial class VerifyClipStream : VerifyBase
	{
        /// <summary>
        /// Takes one ErrorStatus and writes one log entry for it, unless a lookup or formatting
        /// step throws first. Three parts of the status are always read: errCode picks the text,
        /// and objectType and assetID are added after it. addtionalInfo is read only by the cases
        /// that call String.Format. The method returns nothing and keeps no state, so two calls
        /// with the same status write two identical entries.
        /// </summary>
        private void OutPutLog(BDSpecVerifier.ErrorStatus error)
        {
            // Starts empty only so the variable has a value before the switch. Every case below
            // overwrites it, the default included, so this initial empty string never reaches the
            // log.
            string strLog = string.Empty;

            // Each label is a distinct AuthAppResultCode member, because C# rejects duplicate
            // constant labels in one switch, so every listed code has exactly one key here.
            // Several codes may still share a key. Most keys are the code name with VRFY_ removed,
            // but many are not. To find a key, read its case rather than deriving it from the
            // name. The order of the cases has no effect on which one runs.
            switch (error.errCode)
            {
                // Angle codes start here. Each reads a key equal to its code name without VRFY_,
                // for example VRFY_InvalidAngle_ClipsNotFound reads InvalidAngle_ClipsNotFound.
                // The main-angle code has its own key, separate from that one, so the two texts
                // can differ.
                case AuthAppResultCode.VRFY_InvalidMainAngle_ClipsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("InvalidMainAngle_ClipsNotFound");
                    break;
                case AuthAppResultCode.VRFY_InvalidAngle_ClipsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_ClipsNotFound");
                    break;
                // The string passed to GetMessage must match the resource entry character for
                // character. It is copied from the code name as that name stands, so renaming the
                // enum member does not change the key unless this string is edited too.
                case AuthAppResultCode.VRFY_InvalidAnegle_InvalidVideoType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAnegle_InvalidVideoType");
                    break;
                // Five stream-count codes follow, one per stream kind: Video, Audio, PG, IG and
                // SecAudio. None passes a count or other detail into the text. The entry therefore
                // shows only which kind failed, plus the object type and asset ID added after the
                // switch.
                case AuthAppResultCode.VRFY_InvalidAngle_VideoStreamNum:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_VideoStreamNum");
                    break;
                case AuthAppResultCode.VRFY_InvalidAngle_AudioStreamNum:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_AudioStreamNum");
                    break;
                case AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_PGStreamNum");
                    break;
                case AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_IGStreamNum");
                    break;
                case AuthAppResultCode.VRFY_InvalidAngle_SecAudioStreamNum:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_SecAudioStreamNum");
                    break;
                // Codes for items and marks named as not found begin here. Each is a plain lookup
                // with nothing filled in, so the asset ID appended later is the only pointer to
                // the object involved.
                case AuthAppResultCode.VRFY_PlayItemIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("PlayItemIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_PlMarkIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("PlMarkIsNotFound");
                    break;
                // The mark-time code and the not-found code above it are separate codes with
                // separate keys. A log reader can therefore tell a missing mark from one with a
                // bad time, though neither entry shows the time value.
                case AuthAppResultCode.VRFY_PlMark_InvalidMarkTime:
                    strLog = MessageResourceAccessor.GetMessage("PlMark_InvalidMarkTime");
                    break;
                // The play item and sub play item versions of the in-clip check read different
                // keys, InvalidPlayItemIsNotFoundInClip being absent. Each key is its code name
                // without VRFY_.
                case AuthAppResultCode.VRFY_PlayItemIsNotFoundInClip:
                    strLog = MessageResourceAccessor.GetMessage("PlayItemIsNotFoundInClip");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItemIsNotFoundInClip:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItemIsNotFoundInClip");
                    break;
                // Missing-stream codes for main video, primary audio, IG, TextST, font file and ES
                // follow. All of them use the plain key rule and pass no detail.
                case AuthAppResultCode.VRFY_MainVideoIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("MainVideoIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_PrimaryAudioIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("PrimaryAudioIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_IGIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("IGIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_TextSTIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("TextSTIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_FontFileIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("FontFileIsNotFound");
                    break;
                case AuthAppResultCode.VRFY_ESIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("ESIsNotFound");
                    break;
                // From here through LanguageCodeIsNotSet the plain rule still holds. For example,
                // VRFY_InvalidAudioInSubPath reads InvalidAudioInSubPath.
                case AuthAppResultCode.VRFY_InvalidApplicationType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidApplicationType");
                    break;
                case AuthAppResultCode.VRFY_InvalidAudioInClip:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAudioInClip");
                    break;
                case AuthAppResultCode.VRFY_InvalidAudioInSubPath:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAudioInSubPath");
                    break;
                // This code reads VideoParamIsDifferentInPlayItem. The entry does not say which
                // parameter differed; the codec-specific connection codes further down are the
                // ones that name a single field.
                case AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("VideoParamIsDifferentInPlayItem");
                    break;
                case AuthAppResultCode.VRFY_LanguageCodeIsNotSet:
                    strLog = MessageResourceAccessor.GetMessage("LanguageCodeIsNotSet");
                    break;
                // The PlayItem IN/OUT time family begins here. Only this first code keeps the
                // plain key. From the next case on, keys are worded differently from the code
                // names, so searching the resources for a code name will not find its entry.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime:
                    strLog = MessageResourceAccessor.GetMessage("PlayItem_InvalidINOUTtime");
                    break;
                // This code and the MoreThanTime code below both read
                // InvalidPlayItemTimeIsOutOfARangeOfClipTime. The log line alone cannot tell which
                // one occurred, because errCode itself is never written to the line; only the
                // object type and asset ID follow the text.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRange:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                // Has its own label instead of sharing the one above. Its key string can therefore
                // be changed without affecting the OutOfRange code, even though the two currently
                // read the same entry.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_MoreThanTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                // This code reads InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime, not a key
                // built from its name. Any new code in this family needs its own resource entry
                // under whatever key is written in its case.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime");
                    break;
                // This key starts with InvalidPlayItemInTime, where its neighbours use
                // InvalidPlayItemTime. The ForAngle variant further down uses the same InTime form
                // with ForAngle appended.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeVideoTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTime");
                    break;
                // This key is also used for
                // VRFY_SubPlayItem_InvalidINOUTtime_OverOutTimeSyncSPI further down.
                // Both codes produce the same text.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OverOutTimeSyncSPI:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime");
                    break;
                // Reads InvalidPlayItemTimeIsNotIpicture. The check itself is not done here; this
                // method only picks the text for a result the verifier already produced.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_IsNotIpicture:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsNotIpicture");
                    break;
                // Reads InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime, a different entry from the
                // single-clip range key used by the OutOfRange codes above.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeAllVideo:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime");
                    break;
                // The Connection and PrePI codes from here through
                // PrePIOrConnectionPIIsNotMaltiAngle each have their own key. Every key begins
                // with InvalidConnection or InvalidPre, so none can be found by searching for the
                // code name.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsClipStartTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsClipStartTime");
                    break;
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsGop:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsGOP");
                    break;
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemOfMaltiAngleIsAllAngleTime");
                    break;
                // The PrePI out-time codes match the ConnectionPI in-time codes above one for one:
                // clip time, GOP and multi-angle. Each reads a separate key, so the start and end
                // sides of a connection get different texts.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsClipEndTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsClipEndTime");
                    break;
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsGop:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsGOP");
                    break;
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOfMaltiAngleIsAllAngleTime");
                    break;
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOrConnectionPIIsNotMaltiAngle:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPreOrConnectionPlayItemIsNotMaltiAngle");
                    break;
                // This angle variant reads a key separate from the one at the OutOfRangeVideoTime
                // case, so the two can carry different wording.
                case AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeVideoTimeForAngle:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTimeForAngle");
                    break;
                // SubPlayItem IN/OUT codes start here and mirror the PlayItem ones. OutOfRange and
                // MoreThanTime again share one key, InvalidSubPlayItemTimeIsOutOfARangeOfClipTime,
                // with the same loss of detail in the log.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_OutOfRange:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_MoreThanTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                // Reads InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime, a key that does
                // not follow the code name.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_OutOfRangeSPIMultiAngle:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_OverOutTimeSyncSPI:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime");
                    break;
                // The Pre and Connection sub play item codes read keys that begin InvalidPre and
                // InvalidConnection. This matches the pattern used for the play item codes above.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_PreSPIOutTimeIsClipEndTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPreSubPlayItemOutTimeIsClipEndTime");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_ConnectionSPIInTimeIsClipStartTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeInTimeIsClipStartTime");
                    break;
                // Reads InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime. That key shares
                // only the SubPlayItem part with the code name, so the link between them exists
                // only in this case.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_SPISyncStartPtsOfPlayItemIsPIInTime:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                // Reads InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime. As with the case
                // above, the code-to-key link is defined only here.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_SPIByInMuxIsMultiAnglePI:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime");
                    break;
                // The four SyncStartPTS codes use keys beginning with Verify_ where the code has
                // VRFY_. No other key in this switch uses that prefix. The keys and the resource
                // entries must keep it for the lookups to match.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized");
                    break;
                // The next and previous sub play item variants read separate keys, so an entry
                // shows which neighbour the sync start was compared against, though it shows no
                // PTS value.
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem");
                    break;
                // From here the plain rule applies again for a long run of codes. For example,
                // VRFY_TooManyESFiles reads TooManyESFiles, and VRFY_TooHighTSRecordingRate reads
                // TooHighTSRecordingRate.
                case AuthAppResultCode.VRFY_AllPlayItemsHaveNotBrowsable:
                    strLog = MessageResourceAccessor.GetMessage("AllPlayItemsHaveNotBrowsable");
                    break;
                case AuthAppResultCode.VRFY_TooHighTSRecordingRate:
                    strLog = MessageResourceAccessor.GetMessage("TooHighTSRecordingRate");
                    break;
                case AuthAppResultCode.VRFY_TooManyESFiles:
                    strLog = MessageResourceAccessor.GetMessage("TooManyESFiles");
                    break;
                // The two mismatch codes differ only in what is compared with SubPathType,
                // MainPath or Spi. They read separate keys.
                case AuthAppResultCode.VRFY_Mismatch_MainPathAppType_SubPathType:
                    strLog = MessageResourceAccessor.GetMessage("Mismatch_MainPathAppType_SubPathType");
                    break;
                case AuthAppResultCode.VRFY_Mismatch_SpiAppType_SubPathType:
                    strLog = MessageResourceAccessor.GetMessage("Mismatch_SpiAppType_SubPathType");
                    break;
                // Reads ClipIsNotReferredToByAnyItem. The clip in question is identified in the
                // log only by the asset ID appended after the switch.
                case AuthAppResultCode.VRFY_ClipIsNotReferredToByAnyItem:
                    strLog = MessageResourceAccessor.GetMessage("ClipIsNotReferredToByAnyItem");
                    break;
                case AuthAppResultCode.VRFY_SyncPlayItemOfSubPlayItemIsNotFound:
                    strLog = MessageResourceAccessor.GetMessage("SyncPlayItemOfSubPlayItemIsNotFound");
                    break;
                // These sub play item timing codes, unlike the InvalidINOUTtime ones above, use
                // keys equal to their names without VRFY_.
                case AuthAppResultCode.VRFY_SubPlayItem_IN_timeIsOverSyncPlayItem_OUT_time:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItem_IN_timeIsOverSyncPlayItem_OUT_time");
                    break;
                case AuthAppResultCode.VRFY_SubPlayItem_OUT_timeIsOverSyncPlayItem_OUT_time:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItem_OUT_timeIsOverSyncPlayItem_OUT_time");
                    break;
                case AuthAppResultCode.VRFY_PrevSubPlayItem_IN_timeIsOverSubPlayItem_IN_time:
                    strLog = MessageResourceAccessor.GetMessage("PrevSubPlayItem_IN_timeIsOverSubPlayItem_IN_time");
                    break;
                case AuthAppResultCode.VRFY_ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem");
                    break;
                // The 3Second in this code and key is part of the names only. This method applies
                // no time threshold; it maps an already decided result to its text.
                case AuthAppResultCode.VRFY_GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second:
                    strLog = MessageResourceAccessor.GetMessage("GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second");
                    break;
                // The connection-condition and seamless-concatenation codes for sub play items
                // read keys equal to their names.
                case AuthAppResultCode.VRFY_SubPlayItemIsNotSPConnectionConditon:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItemIsNotSPConnectionConditon");
                    break;
                case AuthAppResultCode.VRFY_MultiSubPlayItemNoInterval_Is_SeamlessConcatenated:
                    strLog = MessageResourceAccessor.GetMessage("MultiSubPlayItemNoInterval_Is_SeamlessConcatenated");
                    break;
                // IGIsMultiplexed is handled here, and its opposite, IGIsNonMultiplexed, much
                // further down. Their positions in the switch do not matter, since a switch on
                // constants jumps straight to the matching label.
                case AuthAppResultCode.VRFY_IGIsMultiplexed:
                    strLog = MessageResourceAccessor.GetMessage("IGIsMultiplexed");
                    break;
                // The InvalidConectCond family starts here. Its keys drop VRFY_ and otherwise
                // match the names, except for the PlayingIntervalLessThan3Sec case just below.
                case AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless");
                    break;
                // The key is InvalidConectCond_SpConnectionCondition_LessThan3Sec, which differs
                // from the code name after the family prefix. A rename on either side has to keep
                // this pair in step.
                case AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemPlayingIntervalLessThan3Sec:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SpConnectionCondition_LessThan3Sec");
                    break;
                // Reads InvalidConectCond_FirstPlayItem_Is_Seamless, a check on a single item
                // rather than a current/previous comparison like the codes that follow.
                case AuthAppResultCode.VRFY_InvalidConectCond_FirstPlayItem_Is_Seamless:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_FirstPlayItem_Is_Seamless");
                    break;
                // Current-versus-previous stream comparisons follow, grouped by codec and then by
                // field. A status carries a single errCode, so several differing fields need
                // several statuses and several calls, each writing its own line.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVideo_PreVideo_VideoType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVideo_PreVideo_VideoType");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAudio_PreAudio_CodingType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAudio_PreAudio_CodingType");
                    break;
                // Four count comparisons follow, for Video, Audio, PG and IG. The counts
                // themselves are not passed into the text.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_Video_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_Video_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_Audio_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_Audio_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_PG_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_PG_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_IG_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_IG_Num");
                    break;
                // These seven Mpg2 codes compare horizontal size, vertical size, aspect ratio
                // code, frame rate code, progressive sequence, bit rate and VBV buffer size. The
                // same seven appear again under InvalidSeamlessAngleChange further down.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_HorizontalSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_HorizontalSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VerticalSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_VerticalSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_AspectRatioCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_AspectRatioCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_FrameRateCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_FrameRateCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_ProgressiveSequence:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_ProgressiveSequence");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VBVBufferSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_VBVBufferSize");
                    break;
                // These eight Avc codes compare picture width, picture height, aspect ratio, frame
                // rate, FrameMbsOnlyFlag, bit rate, Cpb size and entropy coding flag. Each key
                // keeps the field spelling used in the code name, such as Pic_width_in_mbs_minus1.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Aspect_ratio_idc:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Aspect_ratio_idc");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameRateCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_FrameRateCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameMbsOnlyFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_FrameMbsOnlyFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Bit_rate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Bit_rate");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Entropy_coding_mode_flag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Entropy_coding_mode_flag");
                    break;
                // The audio comparisons for this family are grouped by codec: Lpcm has three codes
                // here, Ac3 two, Ddp three, Dts six and DtsHd five. The InvalidSeamlessAngleChange
                // block repeats the same counts.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_BitsPerSample:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_BitsPerSample");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_ChannelAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_ChannelAssignment");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAc3_PreAc3_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAc3_PreAc3_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAc3_PreAc3_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAc3_PreAc3_Acmod");
                    break;
                // The Ddp group differs from the Ac3 group above by an extra chanmap code. The Ddp
                // FrameSize code, as distinct from FrameSizeCode, appears later among the Vc1 and
                // Ddl cases.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_Acmod");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_chanmap:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_chanmap");
                    break;
                // The Dts codes compare sample blocks, bit rate, sampling frequency, channel
                // arrangement, LowFrequencyEffectsFlag and CoreEXTAudioType. No measured value is
                // formatted into any of these texts.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_NumberOfPCMSampleBlocks:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_ChannelArrangement");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_LowFrequencyEffectsFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_CoreEXTAudioType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDts_PreDts_CoreEXTAudioType");
                    break;
                // The DtsHd group here has no BitRate or LowFrequencyEffectsFlag code. Those two
                // are handled later, among the Vc1 and Ddl cases, each with its own key.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_ChannelArrangement");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ExtensionAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_ExtensionAssignment");
                    break;
                // Two codes about the connection as a whole close this part of the family: the
                // time between items, and a general mismatch between an item and the previous one.
                case AuthAppResultCode.VRFY_InvalidConectCond_TimeOfBetweenPlayItemIsBelow3second:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_TimeOfBetweenPlayItemIsBelow3second");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem");
                    break;
                // Carries an InvalidAngle prefix although it sits among connection codes. Its key
                // follows its own name, InvalidAngle_Different_CurAudio_PreAudio_CodingType.
                case AuthAppResultCode.VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_Different_CurAudio_PreAudio_CodingType");
                    break;
                // The InvalidSeamlessAngleChange block largely mirrors the connection block above,
                // with the family prefix changed in both code and key. This first code and its key
                // have no Different_ segment, matching each other as written.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType");
                    break;
                // As in the connection family, four count codes for Video, Audio, PG and IG each
                // read their own key under the seamless-angle prefix.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Video_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_Video_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_PG_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_PG_Num");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_IG_Num:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_IG_Num");
                    break;
                // These are the seven Mpg2 seamless-angle codes, field for field the same as the
                // connection ones, with keys equal to their names without VRFY_.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_HorizontalSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_HorizontalSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VerticalSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VerticalSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_AspectRatioCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_AspectRatioCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_FrameRateCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_FrameRateCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_ProgressiveSequence:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_ProgressiveSequence");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VBVBufferSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VBVBufferSize");
                    break;
                // These are the eight Avc seamless-angle codes, matching the connection set.
                // Pic_height_in_map_units_minus1 keeps its full spelling in the key.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Aspect_ratio_idc:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Aspect_ratio_idc");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameRateCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameRateCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameMbsOnlyFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameMbsOnlyFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Bit_rate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Bit_rate");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Cpb_size:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Cpb_size");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Entropy_coding_mode_flag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Entropy_coding_mode_flag");
                    break;
                // The seamless-angle audio codes repeat the Lpcm, Ac3, Ddp, Dts and DtsHd sets of
                // the connection family in the same order.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_BitsPerSample:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_BitsPerSample");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_ChannelAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_ChannelAssignment");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_Acmod");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_chanmap:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_chanmap");
                    break;
                // These are the six Dts seamless-angle codes, with the same fields as the Dts
                // connection group.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_NumberOfPCMSampleBlocks:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_ChannelArrangement");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_LowFrequencyEffectsFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_CoreEXTAudioType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDts_PreDts_CoreEXTAudioType");
                    break;
                // These are the five DtsHd seamless-angle codes. BitRate and
                // LowFrequencyEffectsFlag for DtsHd again come later, in the seamless-angle Vc1
                // and Ddl block.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ChannelArrangement");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ExtensionAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ExtensionAssignment");
                    break;
                // The two size-limit codes use plain keys. No size figure is passed into the text,
                // so the entry does not state the size measured or the limit.
                case AuthAppResultCode.VRFY_TooLargeFontFile:
                    strLog = MessageResourceAccessor.GetMessage("TooLargeFontFile");
                    break;
                case AuthAppResultCode.VRFY_TooLargeTextSTESFile:
                    strLog = MessageResourceAccessor.GetMessage("TooLargeTextSTESFile");
                    break;
                // PiP codes start here. This first one is a plain lookup. Every PiP case after it,
                // through InvalidPiPTimeStampInterval, passes the looked-up text to String.Format
                // with addtionalInfo as argument zero.
                case AuthAppResultCode.VRFY_PiP_PlayListIsNotFoundPiPMetadata:
                    strLog = MessageResourceAccessor.GetMessage("PiP_PlayListIsNotFoundPiPMetadata");
                    break;
                // String.Format puts addtionalInfo wherever the text has {0}. For example, a text
                // "stream {0} missing" with addtionalInfo formatting as 3 gives "stream 3
                // missing". A text with no {0} drops the detail without error. A text containing
                // {1} or higher throws FormatException, because only one argument is supplied.
                case AuthAppResultCode.VRFY_PiP_PrimaryVideoStreamNotFound:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideoStreamNotFound"), error.addtionalInfo);
                    break;
                // The secondary video variant reads its own key, but receives the same single
                // addtionalInfo argument as the primary one above.
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamNotFound:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamNotFound"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamInvalidVideoCoding"), error.addtionalInfo);
                    break;
                // The SDMV and HDMV bit-rate codes read separate keys, so each can word its limit
                // differently. Both fill the same {0} from addtionalInfo.
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_SDMV_BitRate_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_HDMV_BitRate_Over"), error.addtionalInfo);
                    break;
                // Four Mpeg4 limit codes for the secondary video follow: level, Cpb size, DPB size
                // and MvsPer2Mb. Each is formatted with addtionalInfo.
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_InvalidLevel:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_InvalidLevel"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_CpbSize_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_CpbSize_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_DPBSize_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_DPBSize_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStream_Mpeg4_MvsPer2Mb_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_MvsPer2Mb_Over"), error.addtionalInfo);
                    break;
                // Reads PiP_SecondaryVideoStreamInvalidVideoFormat, distinct from the
                // InvalidVideoCoding key a few cases above.
                case AuthAppResultCode.VRFY_PiP_SecondaryVideoStreamInvalidVideoFormat:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamInvalidVideoFormat"), error.addtionalInfo);
                    break;
                // The total-rate and coding-type combination checks are also formatted, so any {0}
                // in their texts shows addtionalInfo.
                case AuthAppResultCode.VRFY_PiP_TotalBitRate_Over:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_TotalBitRate_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_InvalidCodingType_Conbination:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_InvalidCodingType_Conbination"), error.addtionalInfo);
                    break;
                // The primary video format codes for SDMV progressive, 1080i, 1080p, 720p, 480i
                // and 576i each have their own key of the same shape. A further format would need
                // its own code, case and resource entry; without a case it would reach default.
                case AuthAppResultCode.VRFY_PiP_PrimaryVideoFormat_SDMV_Progressive_Irrelevance:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideoFormat_SDMV_Progressive_Irrelevance"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_1080i_Pixels_Irrelevance_or_different_ScanType:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_1080i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_1080p_Pixels_Irrelevance_or_different_ScanType:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_1080p_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_720p_Pixels_Irrelevance_or_different_ScanType:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_720p_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_480i_Pixels_Irrelevance_or_different_ScanType:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_480i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_576i_Pixels_Irrelevance_or_different_ScanType:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_576i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                // The frame-rate and aspect-ratio combination codes follow the same pattern: a
                // distinct key each, filled with addtionalInfo.
                case AuthAppResultCode.VRFY_PiP_InvalidFrameRate_Conbination:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_InvalidFrameRate_Conbination"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_PrimaryVideo_InvalidAspectRaito:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_InvalidAspectRaito"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_PiP_SDMV_InvalidAspectRaito_Conbination:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SDMV_InvalidAspectRaito_Conbination"), error.addtionalInfo);
                    break;
                // Reads PiP_SecondaryVideo_InvalidPosition. Any position data reaches the text
                // only through addtionalInfo.
                case AuthAppResultCode.VRFY_PiP_SecondaryVideo_InvalidPosition:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideo_InvalidPosition"), error.addtionalInfo);
                    break;
                // The code has a PiP_ segment but the key does not: it reads
                // InvalidPiPTimeStampInterval. This is the last case in the switch formatted with
                // PiP detail.
                case AuthAppResultCode.VRFY_PiP_InvalidPiPTimeStampInterval:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidPiPTimeStampInterval"), error.addtionalInfo);
                    break;
                // These two codes begin with VEFY_ in AuthAppResultCode. Their keys drop that
                // prefix just as VRFY_ is dropped elsewhere, for example
                // BrowsableComb_MainPath_TooHighTSRecordingRate.
                case AuthAppResultCode.VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate:
                    strLog = MessageResourceAccessor.GetMessage("BrowsableComb_MainPath_TooHighTSRecordingRate");
                    break;
                case AuthAppResultCode.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate:
                    strLog = MessageResourceAccessor.GetMessage("BrowsableComb_SubPath_TooHighTSRecordingRate");
                    break;
                // Three plain codes, on sub path, IG multiplexing and main video selection, sit
                // between the PiP and Vc1 groups.
                case AuthAppResultCode.VRFY_InvalidSubPath:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPath");
                    break;
                case AuthAppResultCode.VRFY_IGIsNonMultiplexed:
                    strLog = MessageResourceAccessor.GetMessage("IGIsNonMultiplexed");
                    break;
                case AuthAppResultCode.VRFY_MainVideoIsNotSelected:
                    strLog = MessageResourceAccessor.GetMessage("MainVideoIsNotSelected");
                    break;
                // The Vc1 and Ddl codes here, together with a Ddp FrameSize code, DtsHd BitRate
                // and LowFrequencyEffectsFlag codes, and two DtsHdLbr codes, extend the connection
                // family. The same set appears again under InvalidSeamlessAngleChange, starting at
                // MaxCodedWidth further down.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedWidth:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedWidth");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedHeight:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedHeight");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_AspectRatio:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_AspectRatio");
                    break;
                // FrameRateNr and FrameRateDr are separate Vc1 codes with separate keys, so the
                // entry says which of the two parts differed.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateNr:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_FrameRateNr");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateDr:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_FrameRateDr");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_Interlace:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_Interlace");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BufferSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_BufferSize");
                    break;
                // These four Ddl codes compare sampling frequency, MLP substream count, channel
                // count and channel assignment. Two more Ddl codes, FrameSizeCode and Acmod,
                // follow after a Ddp entry.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfMlpSubstreams:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_NumberOfMlpSubstreams");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfChannels:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_NumberOfChannels");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_AudioChannelAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_AudioChannelAssignment");
                    break;
                // FrameSize is a separate code and key from the Ddp FrameSizeCode case earlier.
                // Each logs its own text.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_FrameSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_Acmod");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement");
                    break;
                // Codes ending in InSTN compare entries between the current and previous item. The
                // six consecutive ones from here through StreamCodingType format addtionalInfo
                // into the text. Of the remaining InSTN codes, only StreamLanguageCode does the
                // same.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamNum_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamNum_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamEntryType_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamEntryType_InSTN"), error.addtionalInfo); 
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubClipEntryId_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToSubClipEntryId_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN"), error.addtionalInfo);
                    break;
                // A plain lookup, unlike the six cases above. addtionalInfo is ignored, so a {0}
                // in this text would appear literally in the log.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_VideoFormat_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_VideoFormat_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_VideoFrameRate_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_VideoFrameRate_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_AudioPresentationType_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_AudioPresentationType_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_AudioSamplingFrequency_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_AudioSamplingFrequency_InSTN");
                    break;
                // The only InSTN code after the first six that passes addtionalInfo to
                // String.Format. A {0} in its text is filled, while in the neighbouring plain
                // cases a {0} would stay as written.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_TextSTCharCode_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_TextSTCharCode_InSTN");
                    break;
                // The SecAudio and SecVideo reference codes compare entry counts and ID references
                // separately. Each pair reads two keys, so an entry shows whether the count or the
                // referenced ID differed.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioRefEntryNum_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioIdRef_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioIdRef_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioRefEntryNum_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioIdRef_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioIdRef_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTRefEntryNum_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTIdRef_InSTN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTIdRef_InSTN");
                    break;
                // LumaKeying and the previous item's still mode are the last InvalidConectCond
                // checks before the seamless-angle Vc1 block.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_PrevPlayItem_StillMode_Is_Finit_Or_Infinit_Duration:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_PrevPlayItem_StillMode_Is_Finit_Or_Infinit_Duration");
                    break;
                // These mirror the Vc1, Ddl, Ddp FrameSize, DtsHd and DtsHdLbr connection cases
                // above, with the InvalidSeamlessAngleChange prefix. The keys equal the code names
                // without VRFY_.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedWidth:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedWidth");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedHeight:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedHeight");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_AspectRatio:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_AspectRatio");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateNr:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateNr");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateDr:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateDr");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_Interlace:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_Interlace");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BufferSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BufferSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfMlpSubstreams:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfMlpSubstreams");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfChannels:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfChannels");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_AudioChannelAssignment:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_AudioChannelAssignment");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSize:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSize");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_FrameSizeCode:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_FrameSizeCode");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_Acmod:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_Acmod");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_BitRate:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_BitRate");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement");
                    break;
                // Two codes without a family prefix compare video format and coding type. The case
                // after them is the InvalidConectCond version of the coding-type check, with its
                // own key.
                case AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_VideoFormat:
                    strLog = MessageResourceAccessor.GetMessage("Different_CurVideo_PreVideo_VideoFormat");
                    break;
                case AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType:
                    strLog = MessageResourceAccessor.GetMessage("Different_CurVideo_PreVideo_CodingType");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVideo_PreVideo_CodingType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVideo_PreVideo_CodingType");
                    break;
                // These are PID comparisons for six stream kinds: PriVideo, SecVideo, PriAudio,
                // SecAudio, PG and IG. The same six appear again under InvalidSeamlessAngleChange
                // a few cases below. No PID value is passed into the text.
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPriVideo_PrePriVideo_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPriVideo_PrePriVideo_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurSecVideo_PreSecVideo_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurSecVideo_PreSecVideo_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPriAudio_PrePriAudio_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPriAudio_PrePriAudio_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPG_PrePG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPG_PrePG_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidConectCond_Different_CurIG_PreIG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurIG_PreIG_PID");
                    break;
                // Two seamless-angle audio-set codes and a coding-type code come before the
                // seamless-angle PID block. All three use plain keys.
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVideo_PreVideo_CodingType:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVideo_PreVideo_CodingType");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPriVideo_PrePriVideo_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPriVideo_PrePriVideo_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurSecVideo_PreSecVideo_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurSecVideo_PreSecVideo_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurSecAudio_PreSecAudio_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurSecAudio_PreSecAudio_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPG_PrePG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPG_PrePG_PID");
                    break;
                case AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurIG_PreIG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurIG_PreIG_PID");
                    break;
                // The InvalidNonSeamlessAngleChange codes follow. The first two compare PriAudio
                // sampling frequency and channel count; the rest concern sub paths and SecVideo
                // streams.
                case AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_SamplingFrequency:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_SamplingFrequency");
                    break;
                case AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels");
                    break;
                // SubPathType6 is part of the code and key names only. This method does not
                // inspect the play list; the detail comes entirely from which code the verifier
                // set.
                case AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_PlayListHasSubPathType6:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_PlayListHasSubPathType6");
                    break;
                case AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_PlayItemHasInvalidSubPath:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_PlayItemHasInvalidSubPath");
                    break;
                case AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_between_SecVideoStreams:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_between_SecVideoStreams");
                    break;
                case AuthAppResultCode.VRFY_InvalidPiPCombinationStream_SecAudioIsNotInSameClip:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPiPCombinationStream_SecAudioIsNotInSameClip");
                    break;
                // These play list composition codes use keys equal to their names. No sub path
                // identifier is formatted in, so the entry points to the object only through the
                // asset ID.
                case AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill");
                    break;
                // The audio mixing codes for sub path and play list read plain keys equal to their
                // names.
                case AuthAppResultCode.VRFY_InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_AudioMixingFlag_NotAppliedAudioMixing:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_AudioMixingFlag_NotAppliedAudioMixing");
                    break;
                case AuthAppResultCode.VRFY_InvalidPlayList_AudioMixingFlag_SetAppliedAudioMixing:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_AudioMixingFlag_SetAppliedAudioMixing");
                    break;
                case AuthAppResultCode.VRFY_ClosedCaptionLanguageCodeIsInvalid:
                    strLog = MessageResourceAccessor.GetMessage("ClosedCaptionLanguageCodeIsInvalid");
                    break;
                // Reads Shortage_ISRC. Like the neighbouring descriptor code, it passes no detail,
                // so the entry shows only the text, object type and asset ID.
                case AuthAppResultCode.VRFY_Shortage_ISRC:
                    strLog = MessageResourceAccessor.GetMessage("Shortage_ISRC");
                    break;
                case AuthAppResultCode.VRFY_BDSystemUseDescriptorIsUsed:
                    strLog = MessageResourceAccessor.GetMessage("BDSystemUseDescriptorIsUsed");
                    break;
                // The code has a WARNING_ segment that its key lacks; the key is
                // FPBBufferMayBeOverFlow. The log level is not set in this case. It comes from
                // IsWarningResultCode after the switch, so this case alone does not make the entry
                // a warning.
                case AuthAppResultCode.VRFY_WARNING_FPBBufferMayBeOverFlow:
                    strLog = MessageResourceAccessor.GetMessage("FPBBufferMayBeOverFlow");
                    break;
                // Any code not listed, including members added to AuthAppResultCode without a case
                // here, gets the text under the key Error. errCode is not written to the line, so
                // two different unlisted codes on the same asset and object type produce identical
                // entries.
                default:
                    strLog = MessageResourceAccessor.GetMessage("Error");
                    break;
            }

            // Captures the object type as text for the AdditionalInfo format. Its value is
            // whatever ToString returns for that type; for an enum, that is the member name.
            string objType = error.objectType.ToString();
            // assetID is taken as a long under the name clipId and shown as-is in the entry,
            // whatever kind of object objectType names.
            long clipId = error.assetID;

            // The builder is filled by a single AppendFormat and read once by ToString when
            // logging, so the entry is exactly the formatted AdditionalInfo text.
            StringBuilder loginfo = new StringBuilder();
            // AdditionalInfo is a composite format read from resources: strLog fills {0}, objType
            // {1} and clipId {2}, in argument order. For example, a text "{0} [{1}:{2}]" with
            // strLog X, objType Clip and assetID 7 gives "X [Clip:7]". strLog is an argument, not
            // a format, so braces left in it appear literally. A placeholder numbered 3 or higher
            // throws FormatException.
            loginfo.AppendFormat(MessageResourceAccessor.GetMessage("AdditionalInfo"), strLog, objType, clipId);

            // Error is the default level and no case in the switch changes it. The text and the
            // level are therefore chosen independently, each from errCode.
            LogType logType = LogType.Error;
            // IsWarningResultCode receives the same errCode as the switch, and the level depends
            // only on its answer. A code logged with the generic Error text can still be written
            // as a warning. A code whose name contains WARNING is a warning only if this call says
            // so.
            if (AuthAppResult.IsWarningResultCode(error.errCode)) 
            {
                logType = LogType.Warning;
            }

            // Writes to the window selected by the instance's m_logWindowType field, so every
            // entry from one VerifyClipStream goes to the same window. This is the method's only
            // output; the caller gets nothing back to tell whether logging happened.
            LogCtrl.OutPut(m_logWindowType, logType, loginfo.ToString());
        }
	}
}
