/*
 * Compares the audio parameters of a current segment against a previous one, for Dolby Digital
 * Plus, Dolby lossless, DTS, DTS-HD, and the secondary-audio forms. Each method casts both assets
 * to one codec type, so the caller must choose the method that matches the stream, or the cast
 * throws InvalidCastException. Each mismatch found adds a result code to the caller's array_err,
 * in the order the checks run. Every method returns Success once it finishes, so the list, not the
 * return value, carries the outcome.
 */
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.BD
{
	public partial class VerifyClipStream : VerifyBase
	{
		/// <summary>
		/// Checks the core AC3 frame size code and acmod, then the substream frame size, acmod and
		/// channel map. Both assets are cast before any code is added, so a wrong type adds nothing
		/// to array_err.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDdp(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			// The Error starting value is always replaced by Success before the method returns,
			// because no branch returns early.
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Error);

			AuthAppResultCode err_code;

			if ((int)((AudioDDP)current).AC3Info.FrameSizeCode != (int)((AudioDDP)previous).AC3Info.FrameSizeCode)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_FrameSizeCode;
				// array_err is only touched when a field differs, so a null list throws
				// NullReferenceException only on the first mismatch.
				array_err.Add(err_code);
			}

			if ((int)((AudioDDP)current).AC3Info.Acmod != (int)((AudioDDP)previous).AC3Info.Acmod)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_Acmod;
				array_err.Add(err_code);
			}
			// A substream frame size mismatch adds the FrameSize code, which is separate from the
			// core FrameSizeCode code added above.
			if ((int)((AudioDDP)current).SubFrameSize != (int)((AudioDDP)previous).SubFrameSize)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_FrameSize;
				array_err.Add(err_code);
			}

			// This check adds the same Acmod code as the core check. For example, core acmod 7
			// against 7 with SubAcmod 2 against 3 adds one Acmod entry, and if both differ the
			// list holds Acmod twice.
			if ((int)((AudioDDP)current).SubAcmod != (int)((AudioDDP)previous).SubAcmod)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_Acmod;
				array_err.Add(err_code);
			}

			if ((int)((AudioDDP)current).SubChannelMap != (int)((AudioDDP)previous).SubChannelMap)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_chanmap;
				array_err.Add(err_code);
			}

			aRtn.Code = AuthAppResultCode.Success;

			return aRtn;
		}
		/// <summary>
		/// The secondary check compares only the substream acmod and uses the same code as the
		/// primary check.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDdpForSecondary(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Error);

			if ((int)((AudioDDP)current).SubAcmod != (int)((AudioDDP)previous).SubAcmod)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDdp_PreDdp_Acmod;
				array_err.Add(err_code);
			}

			aRtn.Code = AuthAppResultCode.Success;

			return aRtn;
		}
		/// <summary>
		/// Compares the core AC3 frame size code and acmod, then the sampling frequency code, the
		/// substream count, the channel count and the channel assignment code. Each field has its
		/// own result code.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDdl(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Error);

			AuthAppResultCode err_code;

			if ((int)((AudioDDLossless)current).AC3Info.FrameSizeCode != (int)((AudioDDLossless)previous).AC3Info.FrameSizeCode)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_FrameSizeCode;
				array_err.Add(err_code);
			}

			if ((int)((AudioDDLossless)current).AC3Info.Acmod != (int)((AudioDDLossless)previous).AC3Info.Acmod)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_Acmod;
				array_err.Add(err_code);
			}
			if ((int)((AudioDDLossless)current).SubSamplingFrequencyCode != (int)((AudioDDLossless)previous).SubSamplingFrequencyCode)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_SamplingFrequency;
				array_err.Add(err_code);
			}

			if ((int)((AudioDDLossless)current).SubNumberOfSubstreams != (int)((AudioDDLossless)previous).SubNumberOfSubstreams)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_NumberOfMlpSubstreams;
				array_err.Add(err_code);
			}

			if ((int)((AudioDDLossless)current).NumberOfChannels != (int)((AudioDDLossless)previous).NumberOfChannels)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_NumberOfChannels;
				array_err.Add(err_code);
			}

			if ((int)((AudioDDLossless)current).SubChannelAssignmentCode != (int)((AudioDDLossless)previous).SubChannelAssignmentCode)
			{
				err_code = AuthAppResultCode.VRFY_Different_CurDdl_PreDdl_AudioChannelAssignment;
				array_err.Add(err_code);
			}

			aRtn.Code = AuthAppResultCode.Success;

			return aRtn;
		}

		/// <summary>
		/// Compares the sample block count, bit rate, sampling frequency, channel arrangement, XXCH
		/// extension layout, LFE flag and extension type. Each field is cast to int before the
		/// comparison.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDts(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Error);

			if ((int)((AudioDts)current).NumberOfPCMSampleBlocks != (int)((AudioDts)previous).NumberOfPCMSampleBlocks)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_NumberOfPCMSampleBlocks;
				array_err.Add(err_code);
			}

			if ((int)((AudioDts)current).BitRate != (int)((AudioDts)previous).BitRate)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_BitRate;
				array_err.Add(err_code);
			}

			if ((int)((AudioDts)current).SamplingFrequency != (int)((AudioDts)previous).SamplingFrequency)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_SamplingFrequency;
				array_err.Add(err_code);
			}

			if ((int)((AudioDts)current).ChannelArrangement != (int)((AudioDts)previous).ChannelArrangement)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_ChannelArrangement;
				array_err.Add(err_code);
			}

			// The extension channel arrangement is compared only when both segments use an XXCH
			// extension. Any other extension type, or a segment without one, skips this check.
			if (((AudioDts)current).IsUsedCoreEXTAudio
				&& ((AudioDts)current).CoreEXTAudioType == (ushort)AudioDts.EnumEXTAudioType.EnumXXCH
				&& ((AudioDts)previous).IsUsedCoreEXTAudio
				&& ((AudioDts)previous).CoreEXTAudioType == (ushort)AudioDts.EnumEXTAudioType.EnumXXCH

				&& (int)((AudioDts)current).CoreEXTChannelArrangement != (int)((AudioDts)previous).CoreEXTChannelArrangement)
			{
				// This adds the same code as the core channel arrangement check, so a segment that
				// differs in both ends up with two identical entries.
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_ChannelArrangement;
				array_err.Add(err_code);
			}

			if ((int)((AudioDts)current).LowFrequencyEffectsFlag != (int)((AudioDts)previous).LowFrequencyEffectsFlag)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_LowFrequencyEffectsFlag;
				array_err.Add(err_code);
			}

			// The extension type is compared only when both segments use an extension. For
			// example, if the current segment has XXCH and the previous has none, both this check
			// and the XXCH layout check are skipped, and nothing is added.
			if (((AudioDts)current).IsUsedCoreEXTAudio
				&& ((AudioDts)previous).IsUsedCoreEXTAudio
				&& (int)((AudioDts)current).CoreEXTAudioType != (int)((AudioDts)previous).CoreEXTAudioType)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDts_PreDts_CoreEXTAudioType;
				array_err.Add(err_code);
			}

			aRtn.Code = AuthAppResultCode.Success;

			return aRtn;
		}
		/// <summary>
		/// Runs the same checks as the DTS method, with DTS-HD codes. It then adds checks on the
		/// extension sampling frequency, the extension channel arrangement and the first two
		/// ExtensionAssignment entries.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDtsHd(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Error);

			if ((int)((AudioDtsHD)current).NumberOfPCMSampleBlocks != (int)((AudioDtsHD)previous).NumberOfPCMSampleBlocks)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks;
				array_err.Add(err_code);
			}

			if ((int)((AudioDtsHD)current).BitRate != (int)((AudioDtsHD)previous).BitRate)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_BitRate;
				array_err.Add(err_code);
			}

			if ((int)((AudioDtsHD)current).SamplingFrequency != (int)((AudioDtsHD)previous).SamplingFrequency)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_SamplingFrequency;
				array_err.Add(err_code);
			}

			if ((int)((AudioDtsHD)current).ChannelArrangement != (int)((AudioDtsHD)previous).ChannelArrangement)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ChannelArrangement;
				array_err.Add(err_code);
			}

			// As in the DTS check, the extension channel layout is compared only when both
			// segments carry an XXCH extension.
			if (((AudioDtsHD)current).IsUsedCoreEXTAudio
				&& ((AudioDtsHD)current).CoreEXTAudioType == (ushort)AudioDtsHD.EnumEXTAudioType.EnumXXCH
				&& ((AudioDtsHD)previous).IsUsedCoreEXTAudio
				&& ((AudioDtsHD)previous).CoreEXTAudioType == (ushort)AudioDtsHD.EnumEXTAudioType.EnumXXCH
				&& (int)((AudioDtsHD)current).CoreEXTChannelArrangement != (int)((AudioDtsHD)previous).CoreEXTChannelArrangement)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ChannelArrangement;
				array_err.Add(err_code);
			}

			if ((int)((AudioDtsHD)current).LowFrequencyEffectsFlag != (int)((AudioDtsHD)previous).LowFrequencyEffectsFlag)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag;
				array_err.Add(err_code);
			}

			if (((AudioDtsHD)current).IsUsedCoreEXTAudio
				&& ((AudioDtsHD)previous).IsUsedCoreEXTAudio
				&& (int)((AudioDtsHD)current).CoreEXTAudioType != (int)((AudioDtsHD)previous).CoreEXTAudioType)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType;
				array_err.Add(err_code);
			}

			// This adds the same SamplingFrequency code as the core check, so a core and an
			// extension mismatch together add it twice.
			if (((AudioDtsHD)current).ExSamplingFrequency != ((AudioDtsHD)previous).ExSamplingFrequency)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_SamplingFrequency;
				array_err.Add(err_code);
			}

			if (((AudioDtsHD)current).ExChannelArrangement != ((AudioDtsHD)previous).ExChannelArrangement)
			{
				// This reuses the ChannelArrangement code, so up to three identical entries can
				// come from the core, XXCH and extension arrangement checks.
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ChannelArrangement;
				array_err.Add(err_code);
			}

			// Only indexes 0 and 1 are read. An array shorter than two throws
			// IndexOutOfRangeException. A difference in either entry, or in both, adds a single
			// entry.
			if (((AudioDtsHD)current).ExtensionAssignment[0] != ((AudioDtsHD)previous).ExtensionAssignment[0]
				|| ((AudioDtsHD)current).ExtensionAssignment[1] != ((AudioDtsHD)previous).ExtensionAssignment[1])
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHd_PreDtsHd_ExtensionAssignment;
				array_err.Add(err_code);
			}

			aRtn.Code = AuthAppResultCode.Success;

			return aRtn;
		}

		/// <summary>
		/// The secondary LBR check compares only the extension sampling frequency and the extension
		/// channel arrangement, using codes specific to LBR. The result is created as Success and
		/// is never changed.
		/// </summary>
		private AuthAppResult IsSameAudioStreamOfDtsHdLbrForSecondary(AudioAsset current, AudioAsset previous, ArrayList array_err)
		{
			AuthAppResult aRtn = new AuthAppResult(AuthAppResultCode.Success);

			if (((AudioDtsHD)current).ExSamplingFrequency != ((AudioDtsHD)previous).ExSamplingFrequency)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency;
				array_err.Add(err_code);
			}

			if (((AudioDtsHD)current).ExChannelArrangement != ((AudioDtsHD)previous).ExChannelArrangement)
			{
				AuthAppResultCode err_code = AuthAppResultCode.VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement;
				array_err.Add(err_code);
			}

			return aRtn;
		}
	}
}
