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
        /// Validates whether an audio stream has the same stream parameters of RALMEDEX-CORE/ExtentionSubStream from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfRalmedex(AudioAsset current, AudioAsset previous)
        {
            // Stays UNKNOWN on every early return, so callers must test for OK rather than for a
            // failure code. Each check below logs exactly one error and stops, so only the first
            // mismatch in this order is reported.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Number of PCM Sample Blocks
            if (((AudioRalmedex)current).NumberOfPCMSampleBlocks != ((AudioRalmedex)previous).NumberOfPCMSampleBlocks)
            {
                // The mismatch in the number of PCM sample blocks is reported as a frame length
                // mismatch.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioFrameLengthMismatch);
                return result;
            }

            // Stream Type - following video, same codec is checked at once, so it can be ignored

            // Bit Rate
            if (((AudioAsset)(AudioRalmedex)current).BitRate != ((AudioAsset)(AudioRalmedex)previous).BitRate)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioBitRateMismatch);
                return result;
            }

            // Sampling Frequency
            if (((AudioAsset)(AudioRalmedex)current).SamplingFrequency != ((AudioAsset)(AudioRalmedex)previous).SamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexSamplingFrequencyMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type
            if (((AudioRalmedex)current).ChannelArrangement != ((AudioRalmedex)previous).ChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type of CoreEXTAudio
            if (((AudioRalmedex)current).IsUsedCoreEXTAudio && ((AudioRalmedex)current).CoreEXTAudioType == 6)
            {
                if (((AudioRalmedex)previous).IsUsedCoreEXTAudio && ((AudioRalmedex)previous).CoreEXTAudioType == 6)
                {
                    if (((AudioRalmedex)current).CoreEXTChannelArrangement != ((AudioRalmedex)previous).CoreEXTChannelArrangement)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                        return result;
                    }
                }
            }

            // LFE(Low Frequency Effects) Flag
            if (((AudioRalmedex)current).LowFrequencyEffectsFlag != ((AudioRalmedex)previous).LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexLowFrequencyEffectsFlagMismatch);
                return result;
            }

            // Exist Sub Stream Type
            if (((AudioRalmedex)current).IsUsedCoreEXTAudio && ((AudioRalmedex)previous).IsUsedCoreEXTAudio)
            {
                if (((AudioRalmedex)current).CoreEXTAudioType != ((AudioRalmedex)previous).CoreEXTAudioType)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexCoreEXTAudioTypeMismatch);
                    return result;
                }
            }

            // OK is reached only when every applicable parameter matched.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Validates whether an audio stream has the same stream parameters of RALMEDEX-HD from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfRalmedexHd(AudioAsset current, AudioAsset previous)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Number of PCM Sample Blocks
            if (((AudioRalmedex)(AudioRalmedexHD)current).NumberOfPCMSampleBlocks != ((AudioRalmedex)(AudioRalmedexHD)previous).NumberOfPCMSampleBlocks)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioFrameLengthMismatch);
                return result;
            }

            // Stream Type - following video, same codec is checked at once, so it can be ignored

            // Bit Rate
            if (((AudioAsset)(AudioRalmedexHD)current).BitRate != ((AudioAsset)(AudioRalmedexHD)previous).BitRate)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioBitRateMismatch);
                return result;
            }

            // Sampling Frequency
            if (((AudioAsset)(AudioRalmedexHD)current).SamplingFrequency != ((AudioAsset)(AudioRalmedexHD)previous).SamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexSamplingFrequencyMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type
            if (((AudioRalmedex)(AudioRalmedexHD)current).ChannelArrangement != ((AudioRalmedex)(AudioRalmedexHD)previous).ChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                return result;
            }

            // Audio Presentation (Channel) Type of CoreEXTAudio
            if (((AudioRalmedex)(AudioRalmedexHD)current).IsUsedCoreEXTAudio && ((AudioRalmedex)(AudioRalmedexHD)current).CoreEXTAudioType == 6)
            {
                if (((AudioRalmedex)(AudioRalmedexHD)previous).IsUsedCoreEXTAudio && ((AudioRalmedex)(AudioRalmedexHD)previous).CoreEXTAudioType == 6)
                {
                    if (((AudioRalmedex)(AudioRalmedexHD)current).CoreEXTChannelArrangement != ((AudioRalmedex)(AudioRalmedexHD)previous).CoreEXTChannelArrangement)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                        return result;
                    }
                }
            }

            // LFE(Low Frequency Effects) Flag
            if (((AudioRalmedex)(AudioRalmedexHD)current).LowFrequencyEffectsFlag != ((AudioRalmedex)(AudioRalmedexHD)previous).LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexLowFrequencyEffectsFlagMismatch);
                return result;
            }

            // Exist Sub Stream Type
            if (((AudioRalmedex)(AudioRalmedexHD)current).IsUsedCoreEXTAudio && ((AudioRalmedex)(AudioRalmedexHD)previous).IsUsedCoreEXTAudio)
            { 
                if (((AudioRalmedex)(AudioRalmedexHD)current).CoreEXTAudioType != ((AudioRalmedex)(AudioRalmedexHD)previous).CoreEXTAudioType)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexCoreEXTAudioTypeMismatch);
                    return result;
                }
            }

            // Ex Sampling Frequency
            if (((AudioRalmedexHD)current).ExSamplingFrequency != ((AudioRalmedexHD)previous).ExSamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexSamplingFrequencyMismatch);
                return result;
            }

            // Ex Audio Presentation (Channel) Type
            if (((AudioRalmedexHD)current).ExChannelArrangement != ((AudioRalmedexHD)previous).ExChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                return result;
            }

            // Extension Assignment
            if (((AudioRalmedexHD)current).ExtensionAssignment[0] != ((AudioRalmedexHD)previous).ExtensionAssignment[0]
                || ((AudioRalmedexHD)current).ExtensionAssignment[1] != ((AudioRalmedexHD)previous).ExtensionAssignment[1])
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexExtentionAssignmentMismatch);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Validates whether an audio stream has the same stream parameters of RALMEDEX-HD-LBR(Secondary) from previous audio stream.
        /// </summary>
        /// <param name="current">Audio stream</param>
        /// <param name="previous">Audio stream</param>
        /// <returns></returns>
        private static AuthAppResult IsSameAudioStreamOfRalmedexHdLbrForSecondary(AudioAsset current, AudioAsset previous)
        {
            // Only the extended sampling frequency and the extended channel arrangement are
            // compared for the secondary low-bitrate stream. Core fields such as bit rate and LFE
            // are not checked here.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // [not defined in RALMEDEX-HD BD spec] : Ex Sampling Frequency
            if (((AudioRalmedexHD)(AudioRalmedexHD)current).ExSamplingFrequency != ((AudioRalmedexHD)(AudioRalmedexHD)previous).ExSamplingFrequency)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexSamplingFrequencyMismatch);
                return result;
            }

            // Ex Audio Presentation (Channel) Type
            if (((AudioRalmedexHD)(AudioRalmedexHD)current).ExChannelArrangement != ((AudioRalmedexHD)(AudioRalmedexHD)previous).ExChannelArrangement)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_RalmedexAudioChannelArrangementMismatch);
                return result;
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }
    }
}
