/*
 * These are pairwise checks that decide whether a replacement asset matches the asset it replaces,
 * plus a size check for moving an asset under a new parent. Each Is…Update method returns false,
 * without a message, when either object is not its expected type. It then compares a fixed set of
 * stream properties and reports each mismatch through WrapErrMsgOutPut with the
 * ReplaceDifferentValue code. Some checks return at the first mismatch and others keep going so
 * every mismatch is reported. Where a bit rate differs, m_replacedObjectInfo.IsReplaced decides
 * between failing and setting IsReferenced.
 */
#region Using

using QuareTor.UI.ProgressBar;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
#endregion

#region Using for LibraryCall
using QuareTor.Library.BdAnalyze;
using QuareTor.Library.Mui;
using QuareTor.Library.EncDec;
using QuareTor.Library.BD;
using QuareTor.Library.BDNImport;
#endregion

using QuareTor.UI.Log;
using QuareTor.UI.Common;

using QuareTor.Resource;


namespace QuareTor.Engine.Data
{
	public partial class DataEditorEngine : IEngineControlIF
	{
		/// <summary>
		/// Check functions for replaced AC3 asset
		/// </summary>
		private bool IsAC3AssetUpdate(object oldObj, object newObj)
		{
			// Both objects must be AudioAC3. A type mismatch returns false before any message is
			// written, so the message output alone cannot tell it apart from a value mismatch.
			if (!(oldObj is AudioAC3))
				return false;
			if (!(newObj is AudioAC3))
				return false;
			AudioAC3 c_oldAsset = (AudioAC3)oldObj;
			AudioAC3 c_newAsset = (AudioAC3)newObj;
			bool b_ret = true;
			// A frame size code mismatch returns at once, so acmod and bit rate are neither
			// compared nor reported in that case.
			if (c_oldAsset.AC3Info.FrameSizeCode != c_newAsset.AC3Info.FrameSizeCode)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrmsizcodOfDDIsDifferent);
				return false;
			}
			// From here on, mismatches are recorded in b_ret and checking continues, so an acmod
			// difference and a bit rate difference are both reported.
			if (c_oldAsset.AC3Info.Acmod != c_newAsset.AC3Info.Acmod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AcmodDifferent);
				b_ret = false;
			}
			// A bit rate difference fails only while m_replacedObjectInfo.IsReplaced is false.
			// When it is true, the difference is accepted and IsReferenced is set on the shared
			// info. This can happen even when the acmod check has already made the result false.
			if (c_oldAsset.BitRate != c_newAsset.BitRate)
			{
				if (!m_replacedObjectInfo.IsReplaced)
				{
					//BitRate confrmed on customer
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
					b_ret = false;
				}
				else
					m_replacedObjectInfo.IsReferenced = true;
			}
			// True only when the frame size code, acmod and (unless accepted through IsReplaced)
			// bit rate all matched.
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced LPCM asset
		/// </summary>
		private bool IsWaveAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioWave))
				return false;
			if (!(newObj is AudioWave))
				return false;
			AudioWave c_oldAsset = (AudioWave)oldObj;
			AudioWave c_newAsset = (AudioWave)newObj;
			bool b_ret = true;
			// Bit depth and channel assignment mismatches are each reported, and checking goes on
			// to the derived bit rate.
			if (c_oldAsset.BitsPerSample != c_newAsset.BitsPerSample)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitsPerSampleDifferent);
				b_ret = false;
			}
			if (c_oldAsset.ChannelAssignment != c_newAsset.ChannelAssignment)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ChannelAssignmentDifferent);
				b_ret = false;
			}
			// An odd channel count is rounded up to the next even number before the bit rate is
			// derived: 1 becomes 2, 5 becomes 6, and 6 stays 6.
			ushort c_OldAssetChannel = 0;
			if (c_oldAsset.NumberOfChannels % 2 != 0)
			{
				c_OldAssetChannel = (ushort)(c_oldAsset.NumberOfChannels + 1);
			}
			else
			{
				c_OldAssetChannel = c_oldAsset.NumberOfChannels;
			}
			// The new asset's count is padded the same way, so the two counts are compared on
			// equal terms.
			ushort c_NewAssetChannel = 0;
			if (c_newAsset.NumberOfChannels % 2 != 0)
			{
				c_NewAssetChannel = (ushort)(c_newAsset.NumberOfChannels + 1);
			}
			else
			{
				c_NewAssetChannel = c_newAsset.NumberOfChannels;
			}
			// Derived bit rate is padded channels × BitsPerSample × SamplingFrequency. For
			// example, 5 channels at 24 bits and 48000 Hz give 6 × 24 × 48000 = 6,912,000. A
			// 6-channel asset with the same depth and rate gives the same value, so no bit rate
			// mismatch is raised between them.
			ulong uiOldBitRate = (ulong)c_OldAssetChannel * (ulong)(c_oldAsset.BitsPerSample * c_oldAsset.SamplingFrequency);
			ulong uiNewBitRate = (ulong)c_NewAssetChannel * (ulong)(c_newAsset.BitsPerSample * c_newAsset.SamplingFrequency);
			// The same IsReplaced rule as the other audio checks applies to the derived value.
			if (uiOldBitRate != uiNewBitRate)
			{
				if (!m_replacedObjectInfo.IsReplaced)
				{
					//BitRate confrmed on customer
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
					b_ret = false;
				}
				else
					m_replacedObjectInfo.IsReferenced = true;
			}
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced Dts asset
		/// </summary>
		private bool IsDtsAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDts))
				return false;
			if (!(newObj is AudioDts))
				return false;
			AudioDts c_oldAsset = (AudioDts)oldObj;
			AudioDts c_newAsset = (AudioDts)newObj;
			bool b_ret = true;
			// All five DTS comparisons accumulate into b_ret rather than returning early, so one
			// call can emit several messages.
			if (c_oldAsset.NumberOfPCMSampleBlocks != c_newAsset.NumberOfPCMSampleBlocks)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.NumberOfPCMSampleBlocksDifferent);
				b_ret = false;
			}
			// A ChannelArrangement mismatch is reported with the ChannelAssignmentDifferent
			// message, which is the same message the LPCM check uses.
			if (c_oldAsset.ChannelArrangement != c_newAsset.ChannelArrangement)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ChannelAssignmentDifferent);
				b_ret = false;
			}
			if (c_oldAsset.LowFrequencyEffectsFlag != c_newAsset.LowFrequencyEffectsFlag)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.LowFrequencyEffectsFlagDifferent);
				b_ret = false;
			}
			// This follows the same rule as the other bit rate checks. Because it runs before the
			// CoreEXTAudioType comparison, IsReferenced may already be set when that later
			// comparison fails.
			if (c_oldAsset.BitRate != c_newAsset.BitRate)
			{
				if (!m_replacedObjectInfo.IsReplaced)
				{
					//BitRate confrmed on customer
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
					b_ret = false;
				}
				else
					m_replacedObjectInfo.IsReferenced = true;
			}
			// The core/extension audio type is compared last. A mismatch still fails the check
			// even when a bit rate difference was accepted.
			if (c_oldAsset.CoreEXTAudioType != c_newAsset.CoreEXTAudioType)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.CoreEXTAudioTypeDifferent);
				b_ret = false;
			}
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced PG asset
		/// </summary>
		private bool IsPGAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is PGAsset))
				return false;
			if (!(newObj is PGAsset))
				return false;
			PGAsset c_oldAsset = (PGAsset)oldObj;
			PGAsset c_newAsset = (PGAsset)newObj;
			// Only the frame rate is compared for PG assets. A mismatch returns false at once.
			if (c_oldAsset.FrameRate != c_newAsset.FrameRate)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrameRateDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced PGDisplaySet asset
		/// </summary>
		private bool IsPGDisplaySetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is PGDisplaySet))
				return false;
			if (!(newObj is PGDisplaySet))
				return false;
			PGDisplaySet c_oldAsset = (PGDisplaySet)oldObj;
			PGDisplaySet c_newAsset = (PGDisplaySet)newObj;
			bool b_ret = true;
			// The timing comes from each display set's Page. A null Page on either side would
			// throw NullReferenceException here. Start and end time mismatches are both reported.
			if (c_oldAsset.Page.StartTime != c_newAsset.Page.StartTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.StartTimeDifferent);
				b_ret = false;
			}
			if (c_oldAsset.Page.EndTime != c_newAsset.Page.EndTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.EndTimeDifferent);
				b_ret = false;
			}
			return b_ret;
		}

		/// <summary>
		/// Check functions for replaced PGPage asset
		/// </summary>
		private bool IsPGPageAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is PGPage))
				return false;
			if (!(newObj is PGPage))
				return false;
			PGPage c_oldAsset = (PGPage)oldObj;
			PGPage c_newAsset = (PGPage)newObj;
			bool b_ret = true;
			// This applies the same start and end time rule as the display set check, but directly
			// on the page objects.
			if (c_oldAsset.StartTime != c_newAsset.StartTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.StartTimeDifferent);
				b_ret = false;
			}
			if (c_oldAsset.EndTime != c_newAsset.EndTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.EndTimeDifferent);
				b_ret = false;
			}
			return b_ret;

		}
		/// <summary>
		/// Check functions for replaced IG asset
		/// </summary>
		private bool IsIGAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is IGAsset))
				return false;
			if (!(newObj is IGAsset))
				return false;
			IGAsset c_oldAsset = (IGAsset)oldObj;
			IGAsset c_newAsset = (IGAsset)newObj;
			// As with PG assets, only the frame rate decides the result.
			if (c_oldAsset.FrameRate != c_newAsset.FrameRate)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrameRateDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced IGDisplaySet asset
		/// </summary>
		private bool IsIGDisplaySetAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is IGDisplaySet))
				return false;
			if (!(newObj is IGDisplaySet))
				return false;
			IGDisplaySet c_oldAsset = (IGDisplaySet)oldObj;
			IGDisplaySet c_newAsset = (IGDisplaySet)newObj;
			// The presentation time stamps come from GetPts rather than from a stored field.
			ulong ui_oldPts = c_oldAsset.GetPts(); ;
			ulong ui_newPts = c_newAsset.GetPts();
			// A PTS mismatch returns immediately, so a composition timeout difference is not
			// reported in that case.
			if (ui_oldPts != ui_newPts)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.PtsDifferent);
				return false;
			}
			// The composition timeout is compared only once the PTS values are equal.
			if (c_oldAsset.CompositionTimeoutPtsDB != c_newAsset.CompositionTimeoutPtsDB)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.CompositionTimeoutPtsDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced TextST asset
		/// </summary>
		private bool IsTextSTDPAssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is TextSTDialogPresentation))
				return false;
			if (!(newObj is TextSTDialogPresentation))
				return false;
			TextSTDialogPresentation c_oldAsset = (TextSTDialogPresentation)oldObj;
			TextSTDialogPresentation c_newAsset = (TextSTDialogPresentation)newObj;
			bool b_ret = true;
			// Dialog presentations must keep identical start and end times. Both mismatches are
			// reported before returning.
			if (c_oldAsset.StartTime != c_newAsset.StartTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.StartTimeDifferent);
				b_ret = false;
			}
			if (c_oldAsset.EndTime != c_newAsset.EndTime)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.EndTimeDifferent);
				b_ret = false;
			}
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced MPEG4AVC asset
		/// </summary>
		private bool IsMpeg4AssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is VideoMPEG4AVC))
				return false;
			if (!(newObj is VideoMPEG4AVC))
				return false;
			VideoMPEG4AVC c_oldAsset = (VideoMPEG4AVC)oldObj;
			VideoMPEG4AVC c_newAsset = (VideoMPEG4AVC)newObj;
			bool b_ret = true;
			// For MPEG-4 AVC video, FrameMbsOnlyFlag is the only property compared.
			if (c_oldAsset.FrameMbsOnlyFlag != c_newAsset.FrameMbsOnlyFlag)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrameMbsOnlyFlagDifferent);
				b_ret = false;
			}
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced DTSHDPrimary asset
		/// </summary>
		private bool IsDtsHDPrimaryUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDtsHD))
				return false;
			if (!(newObj is AudioDtsHD))
				return false;
			AudioDtsHD c_oldAsset = (AudioDtsHD)oldObj;
			AudioDtsHD c_newAsset = (AudioDtsHD)newObj;
			bool b_ret = true;
			// The primary DTS-HD check compares the same fields as the DTS check, but reports
			// arrangement differences with ChannelArrangementDifferent. It then adds the extension
			// assignment comparison.
			if (c_oldAsset.NumberOfPCMSampleBlocks != c_newAsset.NumberOfPCMSampleBlocks)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.NumberOfPCMSampleBlocksDifferent);
				b_ret = false;
			}
			if (c_oldAsset.ChannelArrangement != c_newAsset.ChannelArrangement)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ChannelArrangementDifferent);
				b_ret = false;
			}
			if (c_oldAsset.LowFrequencyEffectsFlag != c_newAsset.LowFrequencyEffectsFlag)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.LowFrequencyEffectsFlagDifferent);
				b_ret = false;
			}
			// Bit rate follows the shared IsReplaced rule, so IsReferenced can be set here even if
			// other fields make the result false.
			if (c_oldAsset.BitRate != c_newAsset.BitRate)
			{
				if (!m_replacedObjectInfo.IsReplaced)
				{
					//BitRate confrmed on customer
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
					b_ret = false;
				}
				else
					m_replacedObjectInfo.IsReferenced = true;
			}
			if (c_oldAsset.CoreEXTAudioType != c_newAsset.CoreEXTAudioType)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.CoreEXTAudioTypeDifferent);
				b_ret = false;
			}

			// A length difference is reported once, and the element loop still runs over the
			// shorter length.
			if (c_oldAsset.ExtensionAssignment.Length != c_newAsset.ExtensionAssignment.Length)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ExtensionAssignmentDifferent);
				b_ret = false;
			}

			// Only indices that exist in both arrays are compared, and each differing index emits
			// its own message. For example, old [a,b,c] and new [a,x] produce the length message
			// plus one for index 1.
			for (int i = 0; i < c_newAsset.ExtensionAssignment.Length && i < c_oldAsset.ExtensionAssignment.Length; i++)
			{
				if (c_oldAsset.ExtensionAssignment[i] != c_newAsset.ExtensionAssignment[i])
				{
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ExtensionAssignmentDifferent);
					b_ret = false;
				}
			}
			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced DTSHDSecondary asset
		/// </summary>
		private bool IsDtsHDSecondaryUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDtsHD))
				return false;
			if (!(newObj is AudioDtsHD))
				return false;
			AudioDtsHD c_oldAsset = (AudioDtsHD)oldObj;
			AudioDtsHD c_newAsset = (AudioDtsHD)newObj;
			bool b_ret = true;
			// In the secondary check, a NumberOfPCMSampleBlocks mismatch is reported with
			// AudioFrameLengthDifferent rather than NumberOfPCMSampleBlocksDifferent.
			if (c_oldAsset.NumberOfPCMSampleBlocks != c_newAsset.NumberOfPCMSampleBlocks)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AudioFrameLengthDifferent);
				b_ret = false;
			}
			// ExChannelArrangement is compared here, where the primary check compares
			// ChannelArrangement.
			if (c_oldAsset.ExChannelArrangement != c_newAsset.ExChannelArrangement)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ChannelArrangementDifferent);
				b_ret = false;
			}
			if (c_oldAsset.LowFrequencyEffectsFlag != c_newAsset.LowFrequencyEffectsFlag)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.LowFrequencyEffectsFlagDifferent);
				b_ret = false;
			}
			// This is the same bit rate rule as the other audio checks, applied before the
			// extension type comparison.
			if (c_oldAsset.BitRate != c_newAsset.BitRate)
			{
				if (!m_replacedObjectInfo.IsReplaced)
				{
					//BitRate confrmed on customer
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
					b_ret = false;
				}
				else
					m_replacedObjectInfo.IsReferenced = true;
			}
			if (c_oldAsset.CoreEXTAudioType != c_newAsset.CoreEXTAudioType)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.CoreEXTAudioTypeDifferent);
				b_ret = false;
			}

			// No length comparison precedes this loop. Arrays of different lengths are compared
			// only over their common prefix, so old [a,b] and new [a,b,c] raise no extension
			// assignment message.
			for (int i = 0; i < c_newAsset.ExtensionAssignment.Length && i < c_oldAsset.ExtensionAssignment.Length; i++)
			{
				if (c_oldAsset.ExtensionAssignment[i] != c_newAsset.ExtensionAssignment[i])
				{
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ExtensionAssignmentDifferent);
					b_ret = false;
				}
			}

			return b_ret;
		}
		/// <summary>
		/// Check functions for replaced DDPPrimary asset
		/// </summary>
		private bool IsDDPlusPrimaryUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDDP))
				return false;
			if (!(newObj is AudioDDP))
				return false;
			AudioDDP c_oldAsset = (AudioDDP)oldObj;
			AudioDDP c_newAsset = (AudioDDP)newObj;
			// Each Dolby Digital Plus comparison returns at the first mismatch, so a call reports
			// at most one message. No bit rate is compared, so m_replacedObjectInfo is never
			// touched here.
			if (c_oldAsset.AC3Info.FrameSizeCode != c_newAsset.AC3Info.FrameSizeCode)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrmsizcodOfDDIsDifferent);
				return false;
			}
			if (c_oldAsset.AC3Info.Acmod != c_newAsset.AC3Info.Acmod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AcmodOfDDIsDifferent);
				return false;
			}
			// The Sub-prefixed fields are checked only after the AC3Info frame size code and acmod
			// match. Each has its own message, which lets the output tell the two layers apart.
			if (c_oldAsset.SubFscod != c_newAsset.SubFscod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrmsizcodOfDDPIsDifferent);
				return false;
			}
			if (c_oldAsset.SubAcmod != c_newAsset.SubAcmod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AcmodOfDDPIsDifferent);
				return false;
			}
			if (c_oldAsset.SubChannelMap != c_newAsset.SubChannelMap)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ChanmapOfDDPIsDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced DDPSecondary asset
		/// </summary>
		private bool IsDDPlusSecondaryUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDDP))
				return false;
			if (!(newObj is AudioDDP))
				return false;
			AudioDDP c_oldAsset = (AudioDDP)oldObj;
			AudioDDP c_newAsset = (AudioDDP)newObj;
			// Only AC3Info.Acmod is compared for the secondary variant. It is reported with the
			// AcmodOfDDPIsDifferent message rather than AcmodOfDDIsDifferent.
			if (c_oldAsset.AC3Info.Acmod != c_newAsset.AC3Info.Acmod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AcmodOfDDPIsDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced DDLossless asset
		/// </summary>
		private bool IsDDLosslessUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is AudioDDLossless))
				return false;
			if (!(newObj is AudioDDLossless))
				return false;
			AudioDDLossless c_oldAsset = (AudioDDLossless)oldObj;
			AudioDDLossless c_newAsset = (AudioDDLossless)newObj;
			// The check returns at the first mismatch, starting with the same frame size code and
			// acmod comparisons as the DD+ primary check.
			if (c_oldAsset.AC3Info.FrameSizeCode != c_newAsset.AC3Info.FrameSizeCode)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrmsizcodOfDDIsDifferent);
				return false;
			}
			if (c_oldAsset.AC3Info.Acmod != c_newAsset.AC3Info.Acmod)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AcmodOfDDIsDifferent);
				return false;
			}
			// The Sub-prefixed sampling frequency, substream count and channel assignment code are
			// reported with the MLP messages, in that order.
			if (c_oldAsset.SubSamplingFrequencyCode != c_newAsset.SubSamplingFrequencyCode)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.SamplingFrequencyOfMLPIsDifferent);
				return false;
			}
			if (c_oldAsset.SubNumberOfSubstreams != c_newAsset.SubNumberOfSubstreams)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.NumberOfMLPSubstreamsIsDifferent);
				return false;
			}
			if (c_oldAsset.SubChannelAssignmentCode != c_newAsset.SubChannelAssignmentCode)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AudioChannelAssignmentOfMLPIsDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Check functions for replaced VC1 asset
		/// </summary>
		private bool IsVC1AssetUpdate(object oldObj, object newObj)
		{
			if (!(oldObj is VideoVC1))
				return false;
			if (!(newObj is VideoVC1))
				return false;
			VideoVC1 c_oldAsset = (VideoVC1)oldObj;
			VideoVC1 c_newAsset = (VideoVC1)newObj;
			// VC-1 replacement is rejected only when the INTERLACE value differs.
			if (c_oldAsset.INTERLACE != c_newAsset.INTERLACE)
			{
				WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.INTERLACEIsDifferent);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks whether a moved asset has the same video size as its destination
		/// </summary>
		private AuthAppResult CheckDifferentVideoSize(object dstParentObj, object moveAssetObj, ref bool b_SameSize)
		{
			// The result defaults to Error. It becomes Success only at the end, after both assets
			// resolved to comparable upstream video objects.
			AuthAppResult c_ret = new AuthAppResult(AuthAppResultCode.Error);
			// Both arguments are cast directly, so an object that is not an IAssetObject throws
			// InvalidCastException instead of returning Error.
			IAssetObject c_DstParentObj = (IAssetObject)dstParentObj;
			IAssetObject c_MoveAssetObj = (IAssetObject)moveAssetObj;
			// Both assets are resolved by ID and type to their upstream object of
			// ObjectType.Video, and the sizes are compared on those objects.
			object ObjDstParent = projectManager.GetUpstreamAssetObject(c_DstParentObj.ID, c_DstParentObj.ObjectType, ObjectType.Video);
			object ObjMoveAssetObj = projectManager.GetUpstreamAssetObject(c_MoveAssetObj.ID, c_MoveAssetObj.ObjectType, ObjectType.Video);

			// If the destination has no upstream asset, the method returns Error and b_SameSize
			// is left as the caller set it.
			if (!(ObjDstParent is IAssetObject))
			{
				c_ret.Code = AuthAppResultCode.Error;
				return c_ret;
			}
			IAssetObject c_DstParentAsset = (IAssetObject)ObjDstParent;
			// Both the GRPHAPIC and the GRAPHICS object types take the graphics branch.
			if (ObjectType.GRPHAPIC == c_DstParentAsset.ObjectType || ObjectType.GRAPHICS == c_DstParentAsset.ObjectType)
			{
				if (!(ObjDstParent is GraphBaseAsset))
				{
					c_ret.Code = AuthAppResultCode.Error;
					return c_ret;
				}
				GraphBaseAsset c_DstGraphObj = (GraphBaseAsset)ObjDstParent;

				// When the destination is graphics, the moved asset's upstream object must also be
				// a GraphBaseAsset, or the result is Error and b_SameSize is left unchanged.
				if (!(ObjMoveAssetObj is GraphBaseAsset))
				{
					c_ret.Code = AuthAppResultCode.Error;
					return c_ret;
				}
				GraphBaseAsset c_MoveGraphObj = (GraphBaseAsset)ObjMoveAssetObj;
				// The sizes match only when both height and width are equal. For example,
				// 1920×1080 against 1920×720 sets b_SameSize to false.
				if (c_DstGraphObj.VideoHeight != c_MoveGraphObj.VideoHeight
					|| c_DstGraphObj.VideoWidth != c_MoveGraphObj.VideoWidth)
				{
					b_SameSize = false;
				}
				else
				{
					b_SameSize = true;
				}
			}
			else if (ObjectType.TextST == c_DstParentAsset.ObjectType)
			{
				// The TextST branch compares the same height and width properties on TextSTAsset
				// objects.
				if (!(ObjDstParent is TextSTAsset))
				{
					c_ret.Code = AuthAppResultCode.Error;
					return c_ret;
				}
				TextSTAsset c_DstTextObj = (TextSTAsset)ObjDstParent;

				// A moved asset whose upstream is not TextST returns Error even when the
				// destination is TextST.
				if (!(ObjMoveAssetObj is TextSTAsset))
				{
					c_ret.Code = AuthAppResultCode.Error;
					return c_ret;
				}
				TextSTAsset c_MoveTextObj = (TextSTAsset)ObjMoveAssetObj;
				if (c_DstTextObj.VideoHeight != c_MoveTextObj.VideoHeight
					|| c_DstTextObj.VideoWidth != c_MoveTextObj.VideoWidth)
				{
					b_SameSize = false;
				}
				else
				{
					b_SameSize = true;
				}
			}
			// A destination upstream of any other object type reaches this line without a size
			// comparison. In that case the method returns Success and leaves b_SameSize as the
			// caller set it, and the moved asset's upstream object is never inspected.
			c_ret.Code = AuthAppResultCode.Success;
			return c_ret;
		}
	}
}
