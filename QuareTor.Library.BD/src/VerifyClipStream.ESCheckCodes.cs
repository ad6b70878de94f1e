/*
 * Converts generic results from comparing a current clip's streams with a previous one's into
 * results tied to the check being run, and writes the stored error entries to the log.
 * ConvESCheckReturnCode is a plain lookup: it reads only its two value arguments, writes only the
 * ref argument and touches no field, so it has no order constraint with other members. OutPutLog
 * reads the shared m_errList and hands each entry, in list order, to the OutPutLog overload that
 * takes an ErrorStatus. It should run once the entries to report are in the list, because entries
 * appended after a call are not written by that call.
 */
using System.Collections;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// Conformance check for the clip information and stream files of a clip. It narrows generic
    /// stream comparison codes to check-specific ones and writes the collected errors through the base
    /// class logger.
    /// </summary>
    public partial class VerifyClipStream : VerifyBase
    {
        /// <summary>
        /// Maps a generic stream comparison code to the variant for the check being run: the
        /// connection-condition code when checkType is PlayItemConnection, otherwise the seamless
        /// angle change code. Codes with no such pair fall through to the default branch and come
        /// back unchanged, so the result is always assigned.
        /// dstResultCode is passed by ref, but its incoming value is never read, only overwritten.
        /// </summary>
        private void ConvESCheckReturnCode(ESCheckType checkType, AuthAppResultCode srcResultCode, ref AuthAppResultCode dstResultCode)
        {
            // Every case has the same shape: one generic code in, and a choice between two codes
            // that share its suffix. When adding a pair, keep the connection-condition variant in
            // the true branch of the conditional and the seamless angle change variant in the
            // false branch, as the existing cases do.
            switch(srcResultCode) {
			    // Trace for video type: with checkType PlayItemConnection the result is
			    // VRFY_InvalidConectCond_Different_CurVideo_PreVideo_VideoType. With any other
			    // checkType it is VRFY_InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType,
			    // whose name has no Different segment, so search for that exact member when
			    // tracing where angle results are handled.
			    case AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_VideoType:
				    // The test is equality with PlayItemConnection alone. Every other ESCheckType
				    // value, whatever it is, takes the false branch and receives the seamless
				    // angle change code, so a new check type needs its own test here if it should
				    // map differently.
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVideo_PreVideo_VideoType:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType;
				    // C# does not allow control to fall from one non-empty case into the next.
				    // Each case therefore ends with its own break after its single assignment, and
				    // a new case must do the same or the file will not compile.
				    break;

			    // Trace for audio coding type: with checkType PlayItemConnection the result is
			    // VRFY_InvalidConectCond_Different_CurAudio_PreAudio_CodingType. With any other
			    // checkType it is VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType, so
			    // this pair's false branch uses the InvalidAngle member name rather than an
			    // InvalidSeamlessAngleChange one.
			    case AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAudio_PreAudio_CodingType:
				    AuthAppResultCode.VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType;
				    break;

			    // The next four cases cover stream counts for video, audio, PG and IG. Example:
			    // src VRFY_Different_Cur_Pre_Audio_Num with checkType PlayItemConnection yields
			    // VRFY_InvalidConectCond_Different_Cur_Pre_Audio_Num, and any other checkType
			    // yields VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num.
			    case AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_Video_Num:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Video_Num;
				    break;

			    case AuthAppResultCode.VRFY_Different_Cur_Pre_Audio_Num:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_Audio_Num:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num;
				    break;

			    // The PG and IG count cases follow the same two-way choice as the video and audio
			    // count cases above. Only the stream name in the member changes.
			    case AuthAppResultCode.VRFY_Different_Cur_Pre_PG_Num:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_PG_Num:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_PG_Num;
				    break;

			    case AuthAppResultCode.VRFY_Different_Cur_Pre_IG_Num:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_IG_Num:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_IG_Num;
				    break;

			    // The next seven cases cover MPEG-2 video fields: horizontal and vertical size,
			    // aspect ratio code, frame rate code, progressive sequence, bit rate and VBV
			    // buffer size. A switch on an enum matches by numeric value, so a new case label
			    // must not share its value with an existing label, or the compiler rejects the
			    // duplicate.
			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_HorizontalSize:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_HorizontalSize:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_HorizontalSize;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_VerticalSize:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VerticalSize:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VerticalSize;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_AspectRatioCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_AspectRatioCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_AspectRatioCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_FrameRateCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_FrameRateCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_FrameRateCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_ProgressiveSequence:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_ProgressiveSequence:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_ProgressiveSequence;
				    break;

			    // The MPEG-2 bit rate and VBV buffer size cases are separate from the DTS, DTS-HD
			    // and VC1 bit rate cases below. Each source member carries its codec in the name,
			    // so a bit rate mismatch maps to the variant for that codec only, never to another
			    // codec's code.
			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_BitRate:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_BitRate:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_BitRate;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_VBVBufferSize:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VBVBufferSize:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VBVBufferSize;
				    break;

			    // The next eight cases cover AVC fields: the two picture-size fields,
			    // Aspect_ratio_idc, FrameRateCode, FrameMbsOnlyFlag, Bit_rate, Cpb_size and
			    // Entropy_coding_mode_flag. Example: src VRFY_Different_CurAvc_PreAvc_Cpb_size
			    // with checkType PlayItemConnection gives
			    // VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size.
			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Aspect_ratio_idc:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Aspect_ratio_idc:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Aspect_ratio_idc;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameRateCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameRateCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameRateCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameMbsOnlyFlag:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameMbsOnlyFlag:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameMbsOnlyFlag;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Bit_rate:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Bit_rate:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Bit_rate;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Cpb_size:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Cpb_size;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Entropy_coding_mode_flag:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Entropy_coding_mode_flag:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Entropy_coding_mode_flag;
				    break;

			    // The next three cases cover LPCM audio: sampling frequency, bits per sample and
			    // channel assignment. Each keeps its suffix unchanged and only swaps the prefix
			    // between InvalidConectCond and InvalidSeamlessAngleChange.
			    case AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_SamplingFrequency:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_SamplingFrequency:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_SamplingFrequency;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_BitsPerSample:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_BitsPerSample:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_BitsPerSample;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_ChannelAssignment:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_ChannelAssignment:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_ChannelAssignment;
				    break;

			    // The next two cases cover AC3 frame size code and Acmod. Example: src
			    // VRFY_Different_CurAc3_PreAc3_Acmod with any checkType other than
			    // PlayItemConnection gives
			    // VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod.
			    case AuthAppResultCode.VRFY_Different_CurAc3_PreAc3_FrameSizeCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAc3_PreAc3_FrameSizeCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_FrameSizeCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurAc3_PreAc3_Acmod:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurAc3_PreAc3_Acmod:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod;
				    break;

			    // The next three cases cover Ddp FrameSizeCode, Acmod and chanmap. The Ddp
			    // FrameSize case is placed further down; it is a distinct source member from
			    // FrameSizeCode and has its own pair of results.
			    case AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_FrameSizeCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSizeCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSizeCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_Acmod:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_Acmod:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_Acmod;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_chanmap:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_chanmap:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_chanmap;
				    break;

			    // The next six cases cover DTS fields: number of PCM sample blocks, bit rate,
			    // sampling frequency, channel arrangement, low frequency effects flag and core EXT
			    // audio type. Example: src VRFY_Different_CurDts_PreDts_BitRate with checkType
			    // PlayItemConnection gives VRFY_InvalidConectCond_Different_CurDts_PreDts_BitRate.
			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_NumberOfPCMSampleBlocks:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_NumberOfPCMSampleBlocks:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_NumberOfPCMSampleBlocks;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_BitRate:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_BitRate:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_BitRate;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_SamplingFrequency:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_SamplingFrequency:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_SamplingFrequency;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_ChannelArrangement:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_ChannelArrangement:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_ChannelArrangement;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_LowFrequencyEffectsFlag:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_LowFrequencyEffectsFlag:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_LowFrequencyEffectsFlag;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDts_PreDts_CoreEXTAudioType:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDts_PreDts_CoreEXTAudioType:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_CoreEXTAudioType;
				    break;

			    // These DtsHd cases cover sample blocks, sampling frequency, channel arrangement,
			    // core EXT audio type and extension assignment. The DtsHd bit rate and low
			    // frequency effects flag cases sit further down, and DtsHdLbr has its own separate
			    // members.
			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_SamplingFrequency:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_SamplingFrequency:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_SamplingFrequency;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ChannelArrangement:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ChannelArrangement:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ChannelArrangement;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ExtensionAssignment:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ExtensionAssignment:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ExtensionAssignment;
				    break;

			    // The next eight cases cover VC1 fields: maximum coded width and height, aspect
			    // ratio, frame rate numerator and denominator members, interlace, bit rate and
			    // buffer size. The numerator and denominator are separate members, so a mismatch
			    // in either one alone is still converted.
			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_MaxCodedWidth:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedWidth:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedWidth;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_MaxCodedHeight:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedHeight:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedHeight;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_AspectRatio:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_AspectRatio:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_AspectRatio;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_FrameRateNr:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateNr:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateNr;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_FrameRateDr:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateDr:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateDr;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_Interlace:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_Interlace:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_Interlace;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_BitRate:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BitRate:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BitRate;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_BufferSize:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BufferSize:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BufferSize;
				    break;

			    // The next four cases cover Ddl sampling frequency, number of MLP substreams,
			    // number of channels and audio channel assignment. Ddl FrameSizeCode and Acmod
			    // follow a few cases later.
			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_SamplingFrequency:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_SamplingFrequency:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_SamplingFrequency;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_NumberOfMlpSubstreams:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfMlpSubstreams:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfMlpSubstreams;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_NumberOfChannels:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfChannels:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfChannels;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_AudioChannelAssignment:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_AudioChannelAssignment:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_AudioChannelAssignment;
				    break;

			    // Case order has no effect on the result. The switch jumps to the label that
			    // matches srcResultCode wherever it sits, so a case placed apart from its codec
			    // group works the same as one inside it.
			    case AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_FrameSize:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSize:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSize;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_FrameSizeCode:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_FrameSizeCode:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_FrameSizeCode;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_Acmod:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDdl_PreDdl_Acmod:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_Acmod;
				    break;

			    // Trace for the DtsHd bit rate case: with checkType PlayItemConnection it gives
			    // VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_BitRate. It stays separate
			    // from the DTS bit rate case above because the source members differ.
			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_BitRate:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_BitRate:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_BitRate;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag;
				    break;

			    // The next two cases cover DtsHdLbr sampling frequency and channel arrangement.
			    // These source members differ from the DtsHd ones, so each has its own label and
			    // its own pair of results.
			    case AuthAppResultCode.VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement;
				    break;

			    // The video coding type case is separate from the video type case at the top of
			    // the switch. Each source member maps only to results carrying its own suffix.
			    case AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurVideo_PreVideo_CodingType:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurVideo_PreVideo_CodingType;
				    break;

			    // The next six cases cover PID mismatches for primary and secondary video, primary
			    // and secondary audio, PG and IG. Example: src
			    // VRFY_Different_CurSecAudio_PreSecAudio_PID with checkType PlayItemConnection
			    // gives VRFY_InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID.
			    case AuthAppResultCode.VRFY_Different_CurPriVideo_PrePriVideo_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPriVideo_PrePriVideo_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPriVideo_PrePriVideo_PID;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurSecVideo_PreSecVideo_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurSecVideo_PreSecVideo_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurSecVideo_PreSecVideo_PID;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurPriAudio_PrePriAudio_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPriAudio_PrePriAudio_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_PID;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurSecAudio_PreSecAudio_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurSecAudio_PreSecAudio_PID;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurPG_PrePG_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurPG_PrePG_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurPG_PrePG_PID;
				    break;

			    case AuthAppResultCode.VRFY_Different_CurIG_PreIG_PID:
				    dstResultCode = (checkType == ESCheckType.PlayItemConnection) ?
				    AuthAppResultCode.VRFY_InvalidConectCond_Different_CurIG_PreIG_PID:
				    AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_Different_CurIG_PreIG_PID;
				    break;

			    // Any code without a connection-condition/seamless angle pair, including success codes
			    // and codes that are already check-specific, passes through untouched. So calling this
			    // twice on the same code gives the same result as calling it once.
			    default:
				    // Trace: src VRFY_InvalidConectCond_Different_Cur_Pre_PG_Num has no case
				    // label, so dst receives that same value whatever checkType is.
				    dstResultCode = srcResultCode;
				    break;
            }
        }

        /// <summary>
        /// Writes every entry in m_errList. Nothing here clears the list, so each call walks the
        /// whole list again, and a second call writes entries that the first call already wrote.
        /// </summary>
        public void OutPutLog()
        {
            // foreach casts each ArrayList element to BDSpecVerifier.ErrorStatus, so the list must
            // hold only that type; any other element throws InvalidCastException when it is
            // reached. m_errList must be assigned before this method runs. Entries are logged in
            // list order, one this.OutPutLog call each, so the log keeps the order in which the
            // errors were added. An empty list writes nothing.
            foreach (BDSpecVerifier.ErrorStatus errStatus in m_errList)
            {
                // The ErrorStatus argument selects the one-parameter OutPutLog overload, so this
                // parameterless method does not call itself. If that call throws, the exception
                // leaves the loop, and the remaining entries are not written in this call.
                this.OutPutLog(errStatus);
            }
        }
    }
}
