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
        /// Builds one log line for a single result from the disc specification check and writes it
        /// to this verifier's log window. The result code picks a localized message template. That
        /// message is then wrapped with the object type and asset ID. The severity comes from
        /// AuthAppResult, not from the switch, so adding a case here never changes whether a code
        /// is shown as a warning or an error.
        /// </summary>
        private void OutPutLog(BDSpecVerifier.ErrorStatus error)
        {
            // Every branch of the switch, default included, assigns this variable. The initial
            // empty string is never what gets logged.
            string strLog = string.Empty;

            switch (error.errCode)
            {
                case AuthAppResultCode.RC_INVALID_MAIN_ANGLE_CLIPS_NOT_FOUND:
                    // Keys are looked up by their exact string. Each key has to match its resource
                    // entry character for character, spelling included. If the spelling of a key
                    // is changed here, the resource name has to change to match.
                    strLog = MessageResourceAccessor.GetMessage("InvalidMainAngle_ClipsNotFound");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_CLIPS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_ClipsNotFound");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_INVALID_VIDEO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAnegle_InvalidVideoType");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_VIDEO_STREAM_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_VideoStreamNum");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_AUDIO_STREAM_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_AudioStreamNum");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_PG_STREAM_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_PGStreamNum");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_IG_STREAM_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_IGStreamNum");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_SEC_AUDIO_STREAM_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_SecAudioStreamNum");
                    break;
                case AuthAppResultCode.RC_PLAYITEM_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("PlayItemIsNotFound");
                    break;
                case AuthAppResultCode.RC_PLMARK_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("PlMarkIsNotFound");
                    break;
                case AuthAppResultCode.RC_PLMARK_INVALID_MARK_TIME:
                    strLog = MessageResourceAccessor.GetMessage("PlMark_InvalidMarkTime");
                    break;
                case AuthAppResultCode.RC_PLAYITEM_IS_NOT_FOUND_IN_CLIP:
                    strLog = MessageResourceAccessor.GetMessage("PlayItemIsNotFoundInClip");
                    break;
                case AuthAppResultCode.RC_SUBPLAYITEM_IS_NOT_FOUND_IN_CLIP:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItemIsNotFoundInClip");
                    break;
                case AuthAppResultCode.RC_MAIN_VIDEO_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("MainVideoIsNotFound");
                    break;
                case AuthAppResultCode.RC_PRIMARY_AUDIO_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("PrimaryAudioIsNotFound");
                    break;
                case AuthAppResultCode.RC_IG_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("IGIsNotFound");
                    break;
                case AuthAppResultCode.RC_TEXTST_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("TextSTIsNotFound");
                    break;
                case AuthAppResultCode.RC_FONT_FILE_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("FontFileIsNotFound");
                    break;
                case AuthAppResultCode.RC_ES_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("ESIsNotFound");
                    break;
                case AuthAppResultCode.RC_INVALID_APPLICATION_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidApplicationType");
                    break;
                case AuthAppResultCode.RC_INVALID_AUDIO_IN_CLIP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAudioInClip");
                    break;
                case AuthAppResultCode.RC_INVALID_AUDIO_IN_SUBPATH:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAudioInSubPath");
                    break;
                case AuthAppResultCode.RC_VIDEO_PARAM_IS_DIFFERENT_IN_PLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("VideoParamIsDifferentInPlayItem");
                    break;
                case AuthAppResultCode.RC_LANGUAGE_CODE_IS_NOT_SET:
                    strLog = MessageResourceAccessor.GetMessage("LanguageCodeIsNotSet");
                    break;
                case AuthAppResultCode.RC_PLAYITEM_INVALID_IN_OUT_TIME:
                    strLog = MessageResourceAccessor.GetMessage("PlayItem_InvalidINOUTtime");
                    break;
                // The in-time and out-time codes below share one message key. The log text alone
                // cannot tell which bound was exceeded.
                case AuthAppResultCode.RC_INVALID_PLAYITEM_IN_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_OUT_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_TIME_OUT_OF_RANGE_OF_SUBPLAYITEM_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_IN_TIME_OUT_OF_RANGE_OF_VIDEO_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTime");
                    break;
                // This key is also used for
                // RC_INVALID_SUBPLAYITEM_TIME_OUT_OF_RANGE_OF_SYNC_PLAYITEM_TIME further down.
                // Both codes produce the same text.
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_SYNC_TIME_OUT_OF_RANGE_OF_PLAYITEM_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_TIME_IS_NOT_I_PICTURE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsNotIpicture");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_TIME_OUT_OF_RANGE_OF_ALL_ANGLE_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime");
                    break;
                case AuthAppResultCode.RC_INVALID_CONNECTION_PLAYITEM_IN_TIME_IS_CLIP_START_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsClipStartTime");
                    break;
                case AuthAppResultCode.RC_INVALID_CONNECTION_PLAYITEM_IN_TIME_IS_GOP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsGOP");
                    break;
                case AuthAppResultCode.RC_INVALID_CONNECTION_PLAYITEM_OF_MULTI_ANGLE_IS_ALL_ANGLE_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemOfMaltiAngleIsAllAngleTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PRE_PLAYITEM_OUT_TIME_IS_CLIP_END_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsClipEndTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PRE_PLAYITEM_OUT_TIME_IS_GOP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsGOP");
                    break;
                case AuthAppResultCode.RC_INVALID_PRE_PLAYITEM_OF_MULTI_ANGLE_IS_ALL_ANGLE_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOfMaltiAngleIsAllAngleTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PRE_OR_CONNECTION_PLAYITEM_IS_NOT_MULTI_ANGLE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPreOrConnectionPlayItemIsNotMaltiAngle");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYITEM_IN_TIME_OUT_OF_RANGE_OF_VIDEO_TIME_FOR_ANGLE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTimeForAngle");
                    break;
                // The sub play item in-time and out-time codes share one key, just as the play
                // item pair above does.
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_IN_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_OUT_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_OF_MULTI_CLIP_OUT_OF_RANGE_OF_ALL_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_TIME_OUT_OF_RANGE_OF_SYNC_PLAYITEM_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime");
                    break;
                case AuthAppResultCode.RC_INVALID_PRE_SUBPLAYITEM_OUT_TIME_IS_CLIP_END_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPreSubPlayItemOutTimeIsClipEndTime");
                    break;
                case AuthAppResultCode.RC_INVALID_CONNECTION_SUBPLAYITEM_IN_TIME_IS_CLIP_START_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeInTimeIsClipStartTime");
                    break;
                case AuthAppResultCode.RC_INVALID_CONNECTION_SUBPLAYITEM_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_SUBPLAYITEM_OF_IN_MUX_TIME_OUT_OF_RANGE_OF_CLIP_TIME:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime");
                    break;
                case AuthAppResultCode.RC_INVALID_SYNC_START_PTS_SUBPLAYITEM_IS_NOT_SYNCHRONIZED:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized");
                    break;
                case AuthAppResultCode.RC_INVALID_SYNC_START_PTS_OVER_NEXT_SUBPLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem");
                    break;
                case AuthAppResultCode.RC_INVALID_SYNC_START_PTS_OVER_OUT_TIME_OF_PLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem");
                    break;
                case AuthAppResultCode.RC_INVALID_SYNC_START_PTS_UNDER_PREV_SUBPLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem");
                    break;
                case AuthAppResultCode.RC_ALL_PLAYITEMS_HAVE_NOT_BROWSABLE:
                    strLog = MessageResourceAccessor.GetMessage("AllPlayItemsHaveNotBrowsable");
                    break;
                case AuthAppResultCode.RC_TOO_HIGH_TS_RECORDING_RATE:
                    strLog = MessageResourceAccessor.GetMessage("TooHighTSRecordingRate");
                    break;
                case AuthAppResultCode.RC_TOO_MANY_ES_FILES:
                    strLog = MessageResourceAccessor.GetMessage("TooManyESFiles");
                    break;
                case AuthAppResultCode.RC_MISMATCH_MAINPATH_APPTYPE_SUBPATH_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("Mismatch_MainPathAppType_SubPathType");
                    break;
                case AuthAppResultCode.RC_MISMATCH_SPI_APPTYPE_SUBPATH_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("Mismatch_SpiAppType_SubPathType");
                    break;
                case AuthAppResultCode.RC_CLIP_IS_NOT_REFERRED_BY_ANY_ITEM:
                    strLog = MessageResourceAccessor.GetMessage("ClipIsNotReferredToByAnyItem");
                    break;
                case AuthAppResultCode.RC_SYNC_PLAYITEM_OF_SUBPLAYITEM_IS_NOT_FOUND:
                    strLog = MessageResourceAccessor.GetMessage("SyncPlayItemOfSubPlayItemIsNotFound");
                    break;
                case AuthAppResultCode.RC_SUBPLAYITEM_IN_TIME_IS_OVER_SYNC_PLAYITEM_OUT_TIME:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItem_IN_timeIsOverSyncPlayItem_OUT_time");
                    break;
                case AuthAppResultCode.RC_SUBPLAYITEM_OUT_TIME_IS_OVER_SYNC_PLAYITEM_OUT_TIME:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItem_OUT_timeIsOverSyncPlayItem_OUT_time");
                    break;
                case AuthAppResultCode.RC_PREV_SUBPLAYITEM_IN_TIME_IS_OVER_SUBPLAYITEM_IN_TIME:
                    strLog = MessageResourceAccessor.GetMessage("PrevSubPlayItem_IN_timeIsOverSubPlayItem_IN_time");
                    break;
                case AuthAppResultCode.RC_OVERLAP_BETWEEN_PREV_AND_CURRENT_SUBPLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem");
                    break;
                case AuthAppResultCode.RC_GAP_TIME_OF_PREV_AND_CURRENT_SUBPLAYITEM_BELOW_3SEC:
                    strLog = MessageResourceAccessor.GetMessage("GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second");
                    break;
                case AuthAppResultCode.RC_SUBPLAYITEM_IS_NOT_SP_CONNECTION_CONDITION:
                    strLog = MessageResourceAccessor.GetMessage("SubPlayItemIsNotSPConnectionConditon");
                    break;
                case AuthAppResultCode.RC_MULTI_SUBPLAYITEM_NO_INTERVAL_IS_SEAMLESS_CONCATENATED:
                    strLog = MessageResourceAccessor.GetMessage("MultiSubPlayItemNoInterval_Is_SeamlessConcatenated");
                    break;
                case AuthAppResultCode.RC_IG_IS_MULTIPLEXED:
                    strLog = MessageResourceAccessor.GetMessage("IGIsMultiplexed");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_SUBPLAYITEM_SYNC_SEAMLESS_PLAYITEM_IS_NOT_SEAMLESS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_SUBPLAYITEM_SYNC_NONSEAMLESS_PLAYITEM_IS_SEAMLESS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_SP_CONNECTION_CONDITION_LESS_THAN_3SEC:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_SpConnectionCondition_LessThan3Sec");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_FIRST_PLAYITEM_IS_SEAMLESS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_FirstPlayItem_Is_Seamless");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVIDEO_PREVIDEO_VIDEO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVideo_PreVideo_VideoType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAUDIO_PREAUDIO_CODING_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAudio_PreAudio_CodingType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_VIDEO_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_Video_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_AUDIO_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_Audio_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_PG_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_PG_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_IG_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_IG_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_HORIZONTAL_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_HorizontalSize");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_VERTICAL_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_VerticalSize");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_ASPECT_RATIO_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_AspectRatioCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_FRAME_RATE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_FrameRateCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_PROGRESSIVE_SEQUENCE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_ProgressiveSequence");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURMPG2_PREMPG2_VBV_BUFFER_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurMpg2_PreMpg2_VBVBufferSize");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_PIC_WIDTH_IN_MBS_MINUS1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_PIC_HEIGHT_IN_MAP_UNITS_MINUS1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_ASPECT_RATIO_IDC:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Aspect_ratio_idc");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_FRAME_RATE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_FrameRateCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_FRAME_MBS_ONLY_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_FrameMbsOnlyFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Bit_rate");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_CPB_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAVC_PREAVC_ENTROPY_CODING_MODE_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAvc_PreAvc_Entropy_coding_mode_flag");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURLPCM_PRELPCM_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURLPCM_PRELPCM_BITS_PER_SAMPLE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_BitsPerSample");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURLPCM_PRELPCM_CHANNEL_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurLpcm_PreLpcm_ChannelAssignment");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAC3_PREAC3_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAc3_PreAc3_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURAC3_PREAC3_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurAc3_PreAc3_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDP_PREDDP_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDP_PREDDP_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDP_PREDDP_CHANMAP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_chanmap");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_NUMBER_OF_PCM_SAMPLE_BLOCKS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_LOW_FREQUENCY_EFFECTS_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTS_PREDTS_CORE_EXT_AUDIO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedex_PreRalmedex_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_NUMBER_OF_PCM_SAMPLE_BLOCKS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_CORE_EXT_AUDIO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_EXTENSION_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_ExtensionAssignment");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_TIME_BETWEEN_PLAYITEM_IS_BELOW_3SEC:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_TimeOfBetweenPlayItemIsBelow3second");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_MISMATCH_PLAYITEM_AND_PREV_PLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem");
                    break;
                case AuthAppResultCode.RC_INVALID_ANGLE_DIFFENRENT_CURAUDIO_PREAUDIO_CODING_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidAngle_Different_CurAudio_PreAudio_CodingType");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_CURVIDEO_PREVIDEO_VIDEO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CUR_PRE_VIDEO_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_Video_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CUR_PRE_AUDIO_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CUR_PRE_PG_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_PG_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CUR_PRE_IG_NUM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_Cur_Pre_IG_Num");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_HORIZONTAL_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_HorizontalSize");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_VERTICAL_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VerticalSize");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_ASPECT_RATIO_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_AspectRatioCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_FRAME_RATE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_FrameRateCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_PROGRESSIVE_SEQUENCE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_ProgressiveSequence");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURMPG2_PREMPG2_VBV_BUFFER_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VBVBufferSize");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_PIC_WIDTH_IN_MBS_MINUS1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_PIC_HEIGHT_IN_MAP_UNITS_MINUS1:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_ASPECT_RATIO_IDC:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Aspect_ratio_idc");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_FRAME_RATE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameRateCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_FRAME_MBS_ONLY_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameMbsOnlyFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Bit_rate");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_CPB_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Cpb_size");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAVC_PREAVC_ENTROPY_CODING_MODE_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Entropy_coding_mode_flag");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURLPCM_PRELPCM_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURLPCM_PRELPCM_BITS_PER_SAMPLE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_BitsPerSample");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURLPCM_PRELPCM_CHANNEL_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_ChannelAssignment");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAC3_PREAC3_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURAC3_PREAC3_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDP_PREDDP_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDP_PREDDP_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDP_PREDDP_CHANMAP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_chanmap");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_NUMBER_OF_PCM_SAMPLE_BLOCKS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_LOW_FREQUENCY_EFFECTS_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTS_PREDTS_CORE_EXT_AUDIO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedex_PreRalmedex_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_NUMBER_OF_PCM_SAMPLE_BLOCKS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_NumberOfPCMSampleBlocks");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_CORE_EXT_AUDIO_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_CoreEXTAudioType");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_EXTENSION_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_ExtensionAssignment");
                    break;
                case AuthAppResultCode.RC_TOO_LARGE_FONT_FILE:
                    strLog = MessageResourceAccessor.GetMessage("TooLargeFontFile");
                    break;
                case AuthAppResultCode.RC_TOO_LARGE_TEXTST_ES_FILE:
                    strLog = MessageResourceAccessor.GetMessage("TooLargeTextSTESFile");
                    break;
                case AuthAppResultCode.RC_PIP_PLAYLIST_IS_NOT_FOUND_PIP_METADATA:
                    strLog = MessageResourceAccessor.GetMessage("PiP_PlayListIsNotFoundPiPMetadata");
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_STREAM_NOT_FOUND:
                    // The PiP messages and some of the STN messages are templates with a {0} slot
                    // that takes error.addtionalInfo. Here String.Format has a single argument, so
                    // a null addtionalInfo fills the slot with an empty string. A template that
                    // refers to {1} or higher throws a FormatException.
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideoStreamNotFound"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_NOT_FOUND:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamNotFound"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_INVALID_VIDEO_CODING:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamInvalidVideoCoding"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_SDMV_BITRATE_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_SDMV_BitRate_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_HDMV_BITRATE_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_HDMV_BitRate_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_MPEG4_INVALID_LEVEL:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_InvalidLevel"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_MPEG4_CPB_SIZE_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_CpbSize_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_MPEG4_DPB_SIZE_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_DPBSize_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_MPEG4_MVS_PER_2MB_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStream_Mpeg4_MvsPer2Mb_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_STREAM_INVALID_VIDEO_FORMAT:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideoStreamInvalidVideoFormat"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_TOTAL_BITRATE_OVER:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_TotalBitRate_Over"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_INVALID_CODING_TYPE_COMBINATION:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_InvalidCodingType_Conbination"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_FORMAT_SDMV_PROGRESSIVE_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideoFormat_SDMV_Progressive_Irrelevance"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_1080I_PIXELS_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_1080i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_1080P_PIXELS_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_1080p_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_720P_PIXELS_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_720p_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_480I_PIXELS_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_480i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_576I_PIXELS_IRRELEVANCE:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_576i_Pixels_Irrelevance_or_different_ScanType"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_INVALID_FRAME_RATE_COMBINATION:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_InvalidFrameRate_Conbination"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_PRIMARY_VIDEO_INVALID_ASPECT_RATIO:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_PrimaryVideo_InvalidAspectRaito"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SDMV_INVALID_ASPECT_RATIO_COMBINATION:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SDMV_InvalidAspectRaito_Conbination"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_PIP_SECONDARY_VIDEO_INVALID_POSITION:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("PiP_SecondaryVideo_InvalidPosition"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_PIP_TIMESTAMP_INTERVAL:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidPiPTimeStampInterval"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_BROWSABLE_COMB_MAINPATH_TOO_HIGH_TS_RECORDING_RATE:
                    strLog = MessageResourceAccessor.GetMessage("BrowsableComb_MainPath_TooHighTSRecordingRate");
                    break;
                case AuthAppResultCode.RC_BROWSABLE_COMB_SUBPATH_TOO_HIGH_TS_RECORDING_RATE:
                    strLog = MessageResourceAccessor.GetMessage("BrowsableComb_SubPath_TooHighTSRecordingRate");
                    break;
                case AuthAppResultCode.RC_INVALID_SUBPATH:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSubPath");
                    break;
                case AuthAppResultCode.RC_MAIN_ANGLE_INVALID_VIDEO_STREAM_PID_IN_PLAYITEM:
                    strLog = MessageResourceAccessor.GetMessage("IGIsNonMultiplexed");
                    break;
                case AuthAppResultCode.RC_MAIN_ANGLE_CLIP_IS_NOT_SELECTED:
                    strLog = MessageResourceAccessor.GetMessage("MainVideoIsNotSelected");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_MAXCODED_WIDTH:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedWidth");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_MAXCODED_HEIGHT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedHeight");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_ASPECT_RATIO:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_AspectRatio");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_FRAMERATENR:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_FrameRateNr");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_FRAMERATEDR:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_FrameRateDr");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_INTERLACE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_Interlace");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURVC1_PREVC1_BUFFER_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVc1_PreVc1_BufferSize");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_NUMBER_MLP_SUBSTREAM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_NumberOfMlpSubstreams");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_NUMBER_CHANNEL:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_NumberOfChannels");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_AUDIO_CHANNEL_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_AudioChannelAssignment");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDP_PREDDP_FRAME_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdp_PreDdp_FrameSize");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDDL_PREDDL_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurDdl_PreDdl_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHD_PREDTSHD_LOW_FREQUENCY_EFFECTS_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHd_PreRalmedexHd_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHDLBR_PREDTSHDLBR_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHdLbr_PreRalmedexHdLbr_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CURDTSHDLBR_PREDTSHDLBR_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurRalmedexHdLbr_PreRalmedexHdLbr_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_STREAM_NUM_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamNum_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_STREAM_ENTRY_TYPE_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamEntryType_InSTN"), error.addtionalInfo); 
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_REF_TO_STREAM_PID_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_REF_TO_SUB_PATH_ID_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_REF_TO_SUB_CLIP_ENTRY_ID_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_RefToSubClipEntryId_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_STREAM_CODING_TYPE_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_VIDEO_FORMAT_IN_STN:
                    // This and the other STN cases called without String.Format use the template
                    // text as it stands. Any addtionalInfo that came with the error does not
                    // appear in the log. If such a template contains braces, they reach
                    // AppendFormat only as part of {0}'s value, so they are not parsed again.
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_VideoFormat_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_VIDEO_FRAME_RATE_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_VideoFrameRate_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_AUDIO_PRESENTATIOIN_TYPE_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_AudioPresentationType_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SAMPLING_FREQUENCY_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_AudioSamplingFrequency_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_STREAM_LANGUAGE_CODE_IN_STN:
                    strLog = String.Format(MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN"), error.addtionalInfo);
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_TEXTST_CHAR_CODE_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_TextSTCharCode_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_AUDIO_TO_PRI_AUD_REF_ENTRY_NUM_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_AUDIO_TO_PRI_AUD_REF_ID_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioIdRef_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_VIDEO_TO_SEC_AUD_REF_ENTRY_NUM_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_VIDEO_TO_SEC_AUD_REF_ID_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioIdRef_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_VIDEO_TO_PG_TEXTST_REF_ENTRY_NUM_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTRefEntryNum_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_SEC_VIDEO_TO_PG_TEXTST_REF_ID_IN_STN:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTIdRef_InSTN");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_LUMA_KEYING_OF_PIP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_PREV_PLAYITEM_STILL_MODE_FINIT_OR_INFINIT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_PrevPlayItem_StillMode_Is_Finit_Or_Infinit_Duration");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_MAXCODED_WIDTH:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedWidth");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_MAXCODED_HEIGHT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedHeight");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_ASPECT_RATIO:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_AspectRatio");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_FRAMERATENR:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateNr");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_FRAMERATEDR:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateDr");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_INTERLACE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_Interlace");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURVC1_PREVC1_BUFFER_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BufferSize");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_NUMBER_MLP_SUBSTREAM:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfMlpSubstreams");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_NUMBER_CHANNEL:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfChannels");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_AUDIO_CHANNEL_ASSIGNMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_AudioChannelAssignment");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDP_PREDDP_FRAME_SIZE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSize");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_FRAME_SIZE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_FrameSizeCode");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDDL_PREDDL_ACMOD:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_Acmod");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_BIT_RATE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_BitRate");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHD_PREDTSHD_LOW_FREQUENCY_EFFECTS_FLAG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHd_PreRalmedexHd_LowFrequencyEffectsFlag");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHDLBR_PREDTSHDLBR_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHdLbr_PreRalmedexHdLbr_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURDTSHDLBR_PREDTSHDLBR_CHANNEL_ARRANGEMENT:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurRalmedexHdLbr_PreRalmedexHdLbr_ChannelArrangement");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_VIDEO_FORMAT:
                    strLog = MessageResourceAccessor.GetMessage("Different_CurVideo_PreVideo_VideoFormat");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFENRENT_CUR_PRE_CODING_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("Different_CurVideo_PreVideo_CodingType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_PRE_CODING_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurVideo_PreVideo_CodingType");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_PRI_VIDEO_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPriVideo_PrePriVideo_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_SEC_VIDEO_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurSecVideo_PreSecVideo_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_PRI_AUDIO_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPriAudio_PrePriAudio_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_SEC_AUDIO_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_PG_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurPG_PrePG_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_DIFFERENT_CUR_IG_STREAMPID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidConectCond_Different_CurIG_PreIG_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_SET_DIFFERENT_AUDIO:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios");
                    break;
                case AuthAppResultCode.RC_INVALID_CONECT_COND_CUR_PRE_DIFFERENT_AUDIOS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFERENT_CURVIDEO_PREVIDEO_CODING_TYPE:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurVideo_PreVideo_CodingType");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURPRIVIDEO_PREPRIVIDEO_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPriVideo_PrePriVideo_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFERENT_CURSECVIDEO_PRESECVIDEO_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurSecVideo_PreSecVideo_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURPRIAUDIO_PREPRIAUDIO_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFERENT_CURSECAUDIO_PRESECAUDIO_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurSecAudio_PreSecAudio_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURPG_PREPG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurPG_PrePG_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_SAACE_DIFFENRENT_CURIG_PREIG_PID:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSeamlessAngleChange_Different_CurIG_PreIG_PID");
                    break;
                case AuthAppResultCode.RC_INVALID_NSAACE_DIFFENRENT_CURPRIAUDIO_PREPRIAUDIO_SAMPLING_FREQUENCY:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_SamplingFrequency");
                    break;
                case AuthAppResultCode.RC_INVALID_NSAACE_DIFFENRENT_CURPRIAUDIO_PREPRIAUDIO_NUMBER_OF_CHANNELS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels");
                    break;
                case AuthAppResultCode.RC_INVALID_NSAACE_PLAYLIST_HAS_SUBPATH_TYPE_6:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_PlayListHasSubPathType6");
                    break;
                case AuthAppResultCode.RC_INVALID_NSAACE_PLAYITEM_HAS_INVALID_SUBPATH:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_PlayItemHasInvalidSubPath");
                    break;
                case AuthAppResultCode.RC_INVALID_NSAACE_BETWEEN_SECVIDEOS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidNonSeamlessAngleChange_between_SecVideoStreams");
                    break;
                case AuthAppResultCode.RC_INVALID_PIP_COMBISTREAM_SECAUDIO_IS_NOT_IN_SAMECLIP:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPiPCombinationStream_SecAudioIsNotInSameClip");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYLIST_HAS_SPBSSAUDIO_AND_PLAYITEM_IG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYLIST_HAS_SPBSSAUDIO_AND_NOTALLOW_OTHER:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYLIST_HAS_SPIGMENU_AND_NOTALLOW_OTHER_HAVE_IG:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYLIST_HAS_SPASYNC_PIP_AND_ITEM_IS_NOT_SEAMLESS:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless");
                    break;
                case AuthAppResultCode.RC_INVALID_PLAYLIST_HAS_SPASYNC_PIP_AND_ITEM_IS_NOTSTILL:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill");
                    break;
                case AuthAppResultCode.RC_INVALIDSEC_AUDIO_MIXING_SECVIDEO_ZERO_PRIAUDIO_NOTZERO:
                    strLog = MessageResourceAccessor.GetMessage("InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero");
                    break;
                case AuthAppResultCode.RC_INVALIDPLAYITEM_NO_PRIAUDIO_BUTISSEC_AUDIO:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio");
                    break;
                case AuthAppResultCode.RC_INVALIDPLAYLIST_AUDIO_MIXING_FLAG_NOTAPPLIED_AUDIO_MIXING:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_AudioMixingFlag_NotAppliedAudioMixing");
                    break;
                case AuthAppResultCode.RC_INVALIDPLAYLIST_AUDIO_MIXING_FLAG_SETAPPLIED_AUDIO_MIXING:
                    strLog = MessageResourceAccessor.GetMessage("InvalidPlayList_AudioMixingFlag_SetAppliedAudioMixing");
                    break;
                case AuthAppResultCode.RC_INVALID_CLOSED_CAPTION_LANGUAGE_CODE:
                    strLog = MessageResourceAccessor.GetMessage("ClosedCaptionLanguageCodeIsInvalid");
                    break;
                case AuthAppResultCode.RC_INVALID_ISRC_IS_SHORTAGE:
                    strLog = MessageResourceAccessor.GetMessage("Shortage_ISRC");
                    break;
                case AuthAppResultCode.RC_INVALID_BDSYSTEM_USEDESCRIPTOR_IS_USED:
                    strLog = MessageResourceAccessor.GetMessage("BDSystemUseDescriptorIsUsed");
                    break;
                case AuthAppResultCode.RC_INVALID_FPB_BUFFER_MAYBE_OVERFLOW:
                    strLog = MessageResourceAccessor.GetMessage("FPBBufferMayBeOverFlow");
                    break;
                // A code without a case of its own still gets logged, but only with the generic
                // "Error" text plus its object type and asset ID. The specific cause is lost in
                // that case. A new AuthAppResultCode value needs its own case here to get readable
                // text.
                default:
                    strLog = MessageResourceAccessor.GetMessage("Error");
                    break;
            }

            // ToString on the enum gives the member name, or the number for an undefined value.
            // This part of the line is never localized.
            string objType = error.objectType.ToString();
            // The asset ID is passed to the template as a long, so it is formatted in decimal
            // using the current culture's rules.
            long clipId = error.assetID;

            StringBuilder loginfo = new StringBuilder();
            // The "AdditionalInfo" template receives the code's message as {0}, the object type
            // name as {1} and the asset ID as {2}. For example, with the message "Font file is not
            // found", object type FontFile and asset 12, a template such as "{0} ({1}:{2})" gives
            // "Font file is not found (FontFile:12)". If the template uses an index above {2},
            // String.Format throws a FormatException.
            loginfo.AppendFormat(MessageResourceAccessor.GetMessage("AdditionalInfo"), strLog, objType, clipId);

            // Every result starts as an error and is lowered to a warning only when
            // IsWarningResultCode says so. A code unknown to that check is therefore logged as an
            // error.
            LogType logType = LogType.Error;
            if (AuthAppResult.IsWarningResultCode(error.errCode)) 
            {
                logType = LogType.Warning;
            }

            // The log window comes from m_logWindowType on this instance. Results from this
            // verifier always go to the same window, whatever their severity.
            LogCtrl.OutPut(m_logWindowType, logType, loginfo.ToString());
        }
	}
}
