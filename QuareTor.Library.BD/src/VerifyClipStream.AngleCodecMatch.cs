/*
 * Compares the stream properties of two clips, or of two individual video or audio assets, and
 * adds an AuthAppResultCode to the caller's array_err list for each mismatch. The clip-level
 * methods pair primary audio, secondary audio, PG and IG streams by their position in the per-type
 * lists and check the counts first. The codec-level methods compare fields specific to MPEG-2,
 * AVC, VC1, LPCM or AC3. Every method returns a result whose code is Success, so a caller detects
 * failures only by inspecting array_err. Because array_err is only ever appended to, one list can
 * collect codes across several calls.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;

namespace QuareTor.Library.BD {

	public partial class VerifyClipStream : VerifyBase {

		#region 슈퍼리뉴메라리 베리파이

		/// <summary>
		/// Checks that a main clip and an angle clip carry matching primary audio for a
		/// non-seamless angle change. Streams are paired by position: the i-th primary audio entry
		/// of mainClip is compared with the i-th entry of angleClip. Two clips with no primary
		/// audio pass with nothing recorded.
		/// </summary>
		private AuthAppResult IsSamePrimaryAudioStreamForNonSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList mainPASs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
			ArrayList anglePASs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);

			if (mainPASs.Count == 0 && anglePASs.Count == 0) {
				return result;
			}

			// A count mismatch is reported once and the per-stream comparison is skipped, because
			// positional pairing needs equal lengths. Example: 2 streams against 3 adds
			// VRFY_InvalidAngle_AudioStreamNum and returns.
			if (mainPASs.Count != anglePASs.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_AudioStreamNum;
				array_err.Add(err);
				return result;
			}

			for (int i = 0; i < mainPASs.Count; i++) {
				// Each cast throws InvalidCastException if the entry is not a ClipStreamInfo or if
				// its StreamAsset is not an AudioAsset.
				AudioAsset mainPA = (AudioAsset) ((ClipStreamInfo) mainPASs[i]).StreamAsset;
				AudioAsset anglePA = (AudioAsset) ((ClipStreamInfo) anglePASs[i]).StreamAsset;

				// 2.5.2 Video Assets and Audio Assets
				//
				// For audio streams, all of the assets that are referenced by each PlayItem in the Angle Block shall have the same Audio_Coding_Type,
				// Audio_Sampling_Frequency and Number_of_Audio_Channels in the case of the Non-seamless connection between PlayItems in a Clip.
				//
				if (mainPA.CodingType != anglePA.CodingType) {
					// A coding type mismatch returns at once, so the frequency and channel checks
					// never run for that pair and no later pairs are examined.
					AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType;
					array_err.Add(err);
					return result;
				}
				// Unlike the coding type case, a sampling frequency mismatch does not return. The
				// channel check below still runs, so one pair can add two codes.
				if (mainPA.SamplingFrequency != anglePA.SamplingFrequency) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_SamplingFrequency;
					array_err.Add(err);
				}
				if (mainPA.NumberOfChannels != anglePA.NumberOfChannels) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels;
					array_err.Add(err);
				}

				// The test reads the whole shared list, not just the codes added by this call. If
				// array_err already held codes on entry, the loop stops after the first pair.
				if (array_err.Count > 0) break;

			}

			return result;
		}

		/// <summary>
		/// For a non-seamless angle change, PG streams are compared only by count, and the
		/// individual PG assets are not examined. Example: a main clip with 1 PG stream and an
		/// angle clip with 0 adds VRFY_InvalidAngle_PGStreamNum.
		/// </summary>
		private AuthAppResult IsSamePGForNonSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList mainPGs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);
			ArrayList anglePGs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);

			if (mainPGs.Count == 0 && anglePGs.Count == 0) {
				return result;
			}

			if (mainPGs.Count != anglePGs.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum;
				array_err.Add(err);
				return result;
			}

			return result;
		}

		/// <summary>
		/// Same count-only check as the PG version, applied to IG streams and recording
		/// VRFY_InvalidAngle_IGStreamNum.
		/// </summary>
		private AuthAppResult IsSameIGForNonSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList mainIGs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
			ArrayList angleIGs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);

			if (mainIGs.Count == 0 && angleIGs.Count == 0) {
				return result;
			}

			if (mainIGs.Count != angleIGs.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum;
				array_err.Add(err);
				return result;
			}

			return result;
		}

		/// <summary>
		/// Mirrors the primary audio check for secondary audio streams, but compares only coding
		/// type and channel count. Sampling frequency is not compared here.
		/// </summary>
		private AuthAppResult IsSameSecondaryAudioStreamForNonSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList mainSASs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
			ArrayList angleSASs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);

			if (mainSASs.Count == 0 && angleSASs.Count == 0) {
				return result;
			}

			// Records the same VRFY_InvalidAngle_AudioStreamNum code as the primary audio check,
			// so a count mismatch in the two checks cannot be told apart by its code alone.
			if (mainSASs.Count != angleSASs.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_AudioStreamNum;
				array_err.Add(err);
				return result;
			}

			for (int i = 0; i < mainSASs.Count; i++) {
				AudioAsset mainSA = (AudioAsset) ((ClipStreamInfo) mainSASs[i]).StreamAsset;
				AudioAsset angleSA = (AudioAsset) ((ClipStreamInfo) angleSASs[i]).StreamAsset;

				// 2.5.2 Video Assets and Audio Assets
				//
				// For audio streams, all of the assets that are referenced by each PlayItem in the Angle Block shall have the same Audio_Coding_Type,
				// Audio_Sampling_Frequency and Number_of_Audio_Channels in the case of the Non-seamless connection between PlayItems in a Clip.
				//
				if (mainSA.CodingType != angleSA.CodingType) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType;
					array_err.Add(err);
					return result;
				}
				// A channel-count difference records the code whose name refers to primary audio,
				// which is the same code the primary audio check uses.
				if (mainSA.NumberOfChannels != angleSA.NumberOfChannels) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels;
					array_err.Add(err);
				}

				// As in the primary audio loop, a non-empty array_err on entry ends the loop after
				// the first pair.
				if (array_err.Count > 0) break;

			}

			return result;
		}

		/// <summary>
		/// Every path returns the success code; the Error start value is always
		/// overwritten. Mismatches appear only in array_err. previous is not read.
		/// </summary>
		private AuthAppResult IsSamePGStream(ClipInfo current, ClipInfo previous, ArrayList curIdxList, ArrayList preIdxList, ArrayList array_err) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Two empty index lists mean neither side selects any PG stream, so there is nothing
			// to compare.
			if (curIdxList.Count == 0 && preIdxList.Count == 0) {
				return new AuthAppResult(AuthAppResultCode.Success);
			}

			// A length mismatch is recorded but, unlike the clip-level checks, does not return.
			// The position check below still runs.
			if (curIdxList.Count != preIdxList.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum;
				array_err.Add(err);
			}

			// The loop bound comes from the number of PG streams in current, so the candidate
			// stream indexes run from 0 to that count minus one.
			ArrayList cpsas = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);

			for (int i = 0; i < cpsas.Count; i++) {
				// curIdxList and preIdxList hold stream indexes, and a stream passes when it sits
				// at the same position in both lists. IndexOf matches through Equals, so an entry
				// matches i only if it is a boxed int. Example: current has 3 PG streams,
				// curIdxList is [0, 2] and preIdxList is [2, 0]. For i = 0 the positions are 0 and
				// 1, so VRFY_Different_CurPG_PrePG_PID is added.
				int curIndex = curIdxList.IndexOf(i);

				// Indexes absent from curIdxList are skipped even when preIdxList contains them.
				// The first misplaced index records a code and returns.
				if (curIndex != -1 && preIdxList.IndexOf(i) != curIndex ) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurPG_PrePG_PID;
					array_err.Add(err);
					return new AuthAppResult(AuthAppResultCode.Success);
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// This seamless variant compares the PG assets themselves. The count test uses the
		/// PGStreamNum properties, while the loop runs over the list returned for
		/// ClipStreamType.PG.
		/// </summary>
		private AuthAppResult IsSamePGStreamForSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if (mainClip.PGStreamNum == 0 && angleClip.PGStreamNum == 0) {
				return result;
			}

			if (mainClip.PGStreamNum != angleClip.PGStreamNum) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum;
				array_err.Add(err);
				return result;
			}

			ArrayList mainPGs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);
			ArrayList anglePGs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG);

			for (int i = 0; i < mainPGs.Count; i++) {
				PGAsset mainPG = (PGAsset) ((ClipStreamInfo) mainPGs[i]).StreamAsset;
				PGAsset anglePG = (PGAsset) ((ClipStreamInfo) anglePGs[i]).StreamAsset;

				// A pair fails only when both the ID and the FilePath differ, so matching either
				// one is enough. Example: IDs 1 and 2 with the same file path pass. Only the first
				// failing pair is recorded.
				if (mainPG.ID != anglePG.ID && mainPG.FilePath != anglePG.FilePath) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurPG_PrePG_PID;
					array_err.Add(err);
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Applies the same position check as IsSamePGStream to IG stream indexes and records IG
		/// error codes. previous is not read here either.
		/// </summary>
		private AuthAppResult IsSameIGStream(ClipInfo current, ClipInfo previous, ArrayList curIdxList, ArrayList preIdxList, ArrayList array_err) {
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (curIdxList.Count == 0 && preIdxList.Count == 0) {
				return new AuthAppResult(AuthAppResultCode.Success);
			}

			if (curIdxList.Count != preIdxList.Count) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum;
				array_err.Add(err);
			}

			ArrayList cpsas = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);

			for (int i = 0; i < cpsas.Count; i++) {
				int curIndex = curIdxList.IndexOf(i);

				// Example: curIdxList [1] with preIdxList [1] passes. curIdxList [0, 1] with
				// preIdxList [1, 0] fails at i = 0 and returns after adding
				// VRFY_Different_CurIG_PreIG_PID.
				if (curIndex != -1 && preIdxList.IndexOf(i) != curIndex ) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurIG_PreIG_PID;
					array_err.Add(err);
					return new AuthAppResult(AuthAppResultCode.Success);
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// IG counterpart of the seamless PG check, using IGStreamNum for the count test.
		/// </summary>
		private AuthAppResult IsSameIGStreamForSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if (mainClip.IGStreamNum == 0 && angleClip.IGStreamNum == 0) {
				return result;
			}

			if (mainClip.IGStreamNum != angleClip.IGStreamNum) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum;
				array_err.Add(err);
				return result;
			}

			ArrayList mainIGs = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
			ArrayList angleIGs = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);

			for (int i = 0; i < mainIGs.Count; i++) {
				IGAsset mainIG = (IGAsset) ((ClipStreamInfo) mainIGs[i]).StreamAsset;
				IGAsset angleIG = (IGAsset) ((ClipStreamInfo) angleIGs[i]).StreamAsset;

				// As with PG, a shared ID or a shared FilePath is enough for the pair to pass.
				if (mainIG.ID != angleIG.ID && mainIG.FilePath != angleIG.FilePath) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurIG_PreIG_PID;
					array_err.Add(err);
					break;
				}
			}

			return result;
		}

		#endregion 슈퍼리뉴메라리 베리파이

		#region MPEG-2 코덱의 사항
		/// <summary>
		/// Compares two MPEG-2 video assets field by field. Every check runs regardless of earlier
		/// results, so one call can add several codes. For example, a differing horizontal size and
		/// frame rate code add two. The Error starting code is replaced with Success before the
		/// return.
		/// </summary>
		private AuthAppResult IsSameVideoStreamOfMpeg2(VideoAsset current, VideoAsset previous, bool seamlessFlag, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (current.HorizontalSize != previous.HorizontalSize) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_HorizontalSize;
				array_err.Add(err);
			}

			if (current.VerticalSize != previous.VerticalSize) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_VerticalSize;
				array_err.Add(err);
			}

			if (current.AspectRatioCode != previous.AspectRatioCode) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_AspectRatioCode;
				array_err.Add(err);
			}

			if (current.FrameRateCode != previous.FrameRateCode) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_FrameRateCode;
				array_err.Add(err);
			}

			// current and previous must be VideoMPEG2 instances, otherwise this cast throws
			// InvalidCastException.
			if (((VideoMPEG2) current).ProgressiveSequence != ((VideoMPEG2) previous).ProgressiveSequence) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_ProgressiveSequence;
				array_err.Add(err);
			}

			// Bit rate and VBV buffer size have to match only for a seamless connection, and a
			// non-seamless call skips them.
			if (seamlessFlag) {
				// The outer cast back to VideoAsset makes this read bind to the BitRate member
				// declared on VideoAsset.
				if (((VideoAsset) ((VideoMPEG2) current)).BitRate != ((VideoAsset) ((VideoMPEG2) previous)).BitRate) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_BitRate;
					array_err.Add(err);
				}

				if (((VideoMPEG2) current).VBVBufferSize != ((VideoMPEG2) previous).VBVBufferSize) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurMpg2_PreMpg2_VBVBufferSize;
					array_err.Add(err);
				}
			}

			result.Code = AuthAppResultCode.Success;

			return result;
		}
		#endregion MPEG-2 코덱의 사항

		#region AVC 코덱의 사항
		/// <summary>
		/// AVC counterpart of the MPEG-2 check. Picture size is compared in H.264 coded units,
		/// width in macroblocks minus one and height in map units minus one, rather than in pixels.
		/// Every field is checked independently, so several codes can be added.
		/// </summary>
		private AuthAppResult IsSameVideoStreamOfAvc(VideoAsset current, VideoAsset previous, bool seamlessFlag, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (((VideoMPEG4AVC)current).Pic_width_in_mbs_minus1 != ((VideoMPEG4AVC)previous).Pic_width_in_mbs_minus1) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)current).Pic_height_in_map_units_minus1 != ((VideoMPEG4AVC)previous).Pic_height_in_map_units_minus1) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)current).Aspect_ratio_idc != ((VideoMPEG4AVC)previous).Aspect_ratio_idc) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Aspect_ratio_idc;
				array_err.Add(err);
			}

			if (current.FrameRateCode != previous.FrameRateCode) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameRateCode;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)current).FrameMbsOnlyFlag != ((VideoMPEG4AVC)previous).FrameMbsOnlyFlag) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameMbsOnlyFlag;
				array_err.Add(err);
			}

			// When seamlessFlag is set, bit rate, CPB size and the entropy coding mode flag must
			// also match.
			if (seamlessFlag) {
				if (((VideoAsset) ((VideoMPEG4AVC)current)).BitRate != ((VideoAsset) ((VideoMPEG4AVC)previous)).BitRate) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Bit_rate;
					array_err.Add(err);
				}

				if (((VideoMPEG4AVC)current).Cpb_size != ((VideoMPEG4AVC)previous).Cpb_size) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Cpb_size;
					array_err.Add(err);
				}

				if (((VideoMPEG4AVC)current).Entropy_coding_mode_flag != ((VideoMPEG4AVC)previous).Entropy_coding_mode_flag) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Entropy_coding_mode_flag;
					array_err.Add(err);
				}

			}

			result.Code = AuthAppResultCode.Success;

			return result;
		}

		/// <summary>
		/// Angle variant of the AVC check, with no seamless flag. It always compares
		/// Entropy_coding_mode_flag but never compares bit rate or CPB size. It reuses the Cur/Pre
		/// error codes, so results from this method and IsSameVideoStreamOfAvc share codes.
		/// </summary>
		private AuthAppResult IsSameVideoStreamOfAvcForNonSeamlessAngleChange(VideoAsset mainVideo, VideoAsset angleVideo, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (((VideoMPEG4AVC)mainVideo).Pic_width_in_mbs_minus1 != ((VideoMPEG4AVC)angleVideo).Pic_width_in_mbs_minus1) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)mainVideo).Pic_height_in_map_units_minus1 != ((VideoMPEG4AVC)angleVideo).Pic_height_in_map_units_minus1) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)mainVideo).Aspect_ratio_idc != ((VideoMPEG4AVC)angleVideo).Aspect_ratio_idc) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Aspect_ratio_idc;
				array_err.Add(err);
			}

			if (mainVideo.FrameRateCode != angleVideo.FrameRateCode) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameRateCode;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)mainVideo).FrameMbsOnlyFlag != ((VideoMPEG4AVC)angleVideo).FrameMbsOnlyFlag) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_FrameMbsOnlyFlag;
				array_err.Add(err);
			}

			if (((VideoMPEG4AVC)mainVideo).Entropy_coding_mode_flag != ((VideoMPEG4AVC)angleVideo).Entropy_coding_mode_flag) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAvc_PreAvc_Entropy_coding_mode_flag;
				array_err.Add(err);
			}

			result.Code = AuthAppResultCode.Success;

			return result;
		}
		#endregion AVC 코덱의 사항

		#region VC1 코덱의 사항
		/// <summary>
		/// VC1 comparison in which frame rate is checked as separate numerator and denominator
		/// fields, so a change in either adds its own code. Example: an equal numerator with a
		/// different denominator adds only VRFY_Different_CurVc1_PreVc1_FrameRateDr.
		/// </summary>
		private AuthAppResult IsSameVideoStreamOfVc1(VideoAsset current, VideoAsset previous, bool seamlessFlag, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (((VideoVC1)current).MAX_CODED_WIDTH != ((VideoVC1)previous).MAX_CODED_WIDTH) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_MaxCodedWidth;
				array_err.Add(err);
			}

			if (((VideoVC1)current).MAX_CODED_HEIGHT != ((VideoVC1)previous).MAX_CODED_HEIGHT) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_MaxCodedHeight;
				array_err.Add(err);
			}

			if (((VideoVC1)current).ASPECT_RATIO != ((VideoVC1)previous).ASPECT_RATIO) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_AspectRatio;
				array_err.Add(err);
			}

			if (((VideoVC1)current).FRAMERATENR != ((VideoVC1)previous).FRAMERATENR) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_FrameRateNr;
				array_err.Add(err);
			}

			if (((VideoVC1)current).FRAMERATEDR != ((VideoVC1)previous).FRAMERATEDR) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_FrameRateDr;
				array_err.Add(err);
			}

			if (((VideoVC1)current).INTERLACE != ((VideoVC1)previous).INTERLACE) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_Interlace;
				array_err.Add(err);
			}

			// For seamless connections, bit rate and buffer size are also compared.
			if (seamlessFlag) {
				if (((VideoAsset) ((VideoVC1)current)).BitRate != ((VideoAsset) ((VideoVC1)previous)).BitRate) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_BitRate;
					array_err.Add(err);
				}


				if (((VideoVC1)current).BufferSize != ((VideoVC1)previous).BufferSize) {
					AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVc1_PreVc1_BufferSize;
					array_err.Add(err);
				}
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion VC1 코덱의 사항

		#region LPCM 코덱의 사항
		/// <summary>
		/// The LPCM comparison takes AudioAsset parameters but casts both to AudioWave. Sampling
		/// frequency, bits per sample and channel assignment are each checked independently.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfLpcm(AudioAsset current, AudioAsset previous, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (((AudioWave) current).SamplingFrequency != ((AudioWave) previous).SamplingFrequency) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_SamplingFrequency;
				array_err.Add(err);
			}
			
			if (((AudioWave)current).BitsPerSample != ((AudioWave)previous).BitsPerSample) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_BitsPerSample;
				array_err.Add(err);
			}

			if (((AudioWave)current).ChannelAssignment != ((AudioWave)previous).ChannelAssignment) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurLpcm_PreLpcm_ChannelAssignment;
				array_err.Add(err);
			}
			
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion LPCM 코덱의 사항

		#region AC3 코덱의 사항
		/// <summary>
		/// The AC3 comparison reads FrameSizeCode and Acmod from each asset's AC3Info. Both assets
		/// must be AudioAC3 instances, or the cast throws.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfAc3(AudioAsset current, AudioAsset previous, ArrayList array_err) {

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			
			if (((AudioAC3) current).AC3Info.FrameSizeCode != ((AudioAC3) previous).AC3Info.FrameSizeCode) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAc3_PreAc3_FrameSizeCode;
				array_err.Add(err);
			}

			if (((AudioAC3) current).AC3Info.Acmod != ((AudioAC3) previous).AC3Info.Acmod) {
				AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAc3_PreAc3_Acmod;
				array_err.Add(err);
			}
			
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion AC3 코덱의 사항
	}

}
