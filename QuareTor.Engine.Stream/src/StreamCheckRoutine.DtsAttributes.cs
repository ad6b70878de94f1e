using System;
using System.Linq;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Resource;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// Provides common functions for stream check routines.
    /// </summary>
    public partial class StreamCheckRoutine
    {
        /// <summary>
        /// Validates whether an audio stream has the same stream parameters of DTS-CORE/ExtentionSubStream from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfDts(AudioAsset current, AudioAsset previous)
        {
            // Stays UNKNOWN on every early return, so callers must test for OK rather than for a
            // failure code. Each check below logs exactly one error and stops, so only the first
            // mismatch in this order is reported.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Number of PCM Sample Blocks
            if (((AudioDts)current).NumberOfPCMSampleBlocks != ((AudioDts)previous).NumberOfPCMSampleBlocks)
            {
                // The mismatch in the number of PCM sample blocks is reported as a frame length
                // mismatch.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioFrameLengthMismatch);
                return result;
            }

            // Stream Type - following video, same codec is checked at once, so it can be ignored

            // Bit Rate
            if (((AudioAsset)(AudioDts)current).BitRate != ((AudioAsset)(AudioDts)previous).BitRate)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioBitRateMismatch);
                return result;
            }

            // Sampling Frequency
            if (((AudioAsset)(AudioDts)current).SamplingFrequency != ((AudioAsset)(AudioDts)previous).SamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsSamplingFrequencyMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type
            if (((AudioDts)current).ChannelArrangement != ((AudioDts)previous).ChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type of CoreEXTAudio
            if (((AudioDts)current).IsUsedCoreEXTAudio && ((AudioDts)current).CoreEXTAudioType == 6)
            {
                if (((AudioDts)previous).IsUsedCoreEXTAudio && ((AudioDts)previous).CoreEXTAudioType == 6)
                {
                    if (((AudioDts)current).CoreEXTChannelArrangement != ((AudioDts)previous).CoreEXTChannelArrangement)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                        return result;
                    }
                }
            }

            // LFE(Low Frequency Effects) Flag
            if (((AudioDts)current).LowFrequencyEffectsFlag != ((AudioDts)previous).LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsLowFrequencyEffectsFlagMismatch);
                return result;
            }

            // Exist Sub Stream Type
            if (((AudioDts)current).IsUsedCoreEXTAudio && ((AudioDts)previous).IsUsedCoreEXTAudio)
            {
                if (((AudioDts)current).CoreEXTAudioType != ((AudioDts)previous).CoreEXTAudioType)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsCoreEXTAudioTypeMismatch);
                    return result;
                }
            }

            // OK is reached only when every applicable parameter matched.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Validates whether an audio stream has the same stream parameters of DTS-HD from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfDtsHd(AudioAsset current, AudioAsset previous)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Number of PCM Sample Blocks
            if (((AudioDts)(AudioDtsHD)current).NumberOfPCMSampleBlocks != ((AudioDts)(AudioDtsHD)previous).NumberOfPCMSampleBlocks)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioFrameLengthMismatch);
                return result;
            }

            // Stream Type - following video, same codec is checked at once, so it can be ignored

            // Bit Rate
            if (((AudioAsset)(AudioDtsHD)current).BitRate != ((AudioAsset)(AudioDtsHD)previous).BitRate)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioBitRateMismatch);
                return result;
            }

            // Sampling Frequency
            if (((AudioAsset)(AudioDtsHD)current).SamplingFrequency != ((AudioAsset)(AudioDtsHD)previous).SamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsSamplingFrequencyMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type
            if (((AudioDts)(AudioDtsHD)current).ChannelArrangement != ((AudioDts)(AudioDtsHD)previous).ChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type of CoreEXTAudio
            if (((AudioDts)(AudioDtsHD)current).IsUsedCoreEXTAudio && ((AudioDts)(AudioDtsHD)current).CoreEXTAudioType == 6)
            {
                if (((AudioDts)(AudioDtsHD)previous).IsUsedCoreEXTAudio && ((AudioDts)(AudioDtsHD)previous).CoreEXTAudioType == 6)
                {
                    if (((AudioDts)(AudioDtsHD)current).CoreEXTChannelArrangement != ((AudioDts)(AudioDtsHD)previous).CoreEXTChannelArrangement)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                        return result;
                    }
                }
            }

            // LFE(Low Frequency Effects) Flag
            if (((AudioDts)(AudioDtsHD)current).LowFrequencyEffectsFlag != ((AudioDts)(AudioDtsHD)previous).LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsLowFrequencyEffectsFlagMismatch);
                return result;
            }

            // Exist Sub Stream Type
            if (((AudioDts)(AudioDtsHD)current).IsUsedCoreEXTAudio && ((AudioDts)(AudioDtsHD)previous).IsUsedCoreEXTAudio)
            { 
                if (((AudioDts)(AudioDtsHD)current).CoreEXTAudioType != ((AudioDts)(AudioDtsHD)previous).CoreEXTAudioType)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsCoreEXTAudioTypeMismatch);
                    return result;
                }
            }

            // Ex Sampling Frequency
            if (((AudioDtsHD)current).ExSamplingFrequency != ((AudioDtsHD)previous).ExSamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsSamplingFrequencyMismatch);
                return result;
            }

            // Ex Audio Presentation (Channel) Type
            if (((AudioDtsHD)current).ExChannelArrangement != ((AudioDtsHD)previous).ExChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                return result;
            }

            // Extension Assignment
            if (((AudioDtsHD)current).ExtensionAssignment[0] != ((AudioDtsHD)previous).ExtensionAssignment[0]
                || ((AudioDtsHD)current).ExtensionAssignment[1] != ((AudioDtsHD)previous).ExtensionAssignment[1])
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsExtentionAssignmentMismatch);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Validates whether an audio stream has the same stream parameters of DTS-HD-LBR(Secondary) from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfDtsHdLbrForSecondary(AudioAsset current, AudioAsset previous)
        {
            // Only the extended sampling frequency and the extended channel arrangement are
            // compared for the secondary low-bitrate stream. Core fields such as bit rate and LFE
            // are not checked here.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // [not defined in DTS-HD BD spec] : Ex Sampling Frequency
            if (((AudioDtsHD)(AudioDtsHD)current).ExSamplingFrequency != ((AudioDtsHD)(AudioDtsHD)previous).ExSamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsSamplingFrequencyMismatch);
                return result;
            }

            // Ex Audio Presentation (Channel) Type
            if (((AudioDtsHD)(AudioDtsHD)current).ExChannelArrangement != ((AudioDtsHD)(AudioDtsHD)previous).ExChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_DtsAudioChannelArrangementMismatch);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }
    }
}
