/*
 * Checks whether an AudioWave asset fits LPCM limits. BdAnalyze runs four checks in a fixed order:
 * sampling frequency, bits per sample, channel count, then channel assignment. It stops at the
 * first one that fails. Each failure writes an error to the result log, keyed by a message name
 * and the wave's file path, and returns the result with its code set to Error. If every check
 * passes, the Success result created at the start is returned unchanged.
 */
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    public class BdWaveAnalyze : IBdAnalyze
    {
        /// <summary>
        /// These constants count channel pairs; twice each value gives a channel total, so 3 gives
        /// the 6-channel limit and 4 the 8-channel limit used by IsNumberOfChannel.
        /// </summary>
        private const byte LPCM_CHANNELS_NUMBER_2 = 1;
        private const byte LPCM_CHANNELS_NUMBER_4 = 2;
        private const byte LPCM_CHANNELS_NUMBER_6 = 3;
        private const byte LPCM_CHANNELS_NUMBER_8 = 4;

        private string m_MuiFilePath = null;

        public BdWaveAnalyze(string muiPath)
        {
            m_MuiFilePath = muiPath;
        }

        #region IBdAnalyze Members

        /// <summary>
        /// The parameter is an object so the method fits the interface; the type test below is its
        /// only guard, and a non-AudioWave input returns Error without writing a log entry.
        /// </summary>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            AuthAppResult oResult = new AuthAppResult(AuthAppResultCode.Success);
            if (!(assetClass is AudioWave))
            {
                oResult.Code = AuthAppResultCode.Error;
                return oResult;
            }
            AudioWave wave = (AudioWave)assetClass;

            // The frequency must be exactly 48000, 96000 or 192000 Hz, compared as ulong against
            // the enum values; for example, 44100 is rejected here.
            if ((ulong)SamplingFrequencyValue.Freq48kHz != wave.SamplingFrequency
                && (ulong)SamplingFrequencyValue.Freq96kHz != wave.SamplingFrequency
                && (ulong)SamplingFrequencyValue.Freq192kHz != wave.SamplingFrequency)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingFrequencyNotSupported", wave.FilePath);
                oResult.Code = AuthAppResultCode.Error;
                return oResult;
            }

            // Only 16-, 20- and 24-bit samples are accepted.
            if (16 != wave.BitsPerSample && 20 != wave.BitsPerSample && 24 != wave.BitsPerSample)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BitsPerSampleNotSupported", wave.FilePath);
                oResult.Code = AuthAppResultCode.Error;
                return oResult;
            }

            // This runs after the frequency check, so the helper only ever sees one of the three
            // accepted rates.
            if (!IsNumberOfChannel(wave.NumberOfChannels, wave.SamplingFrequency))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfChannelNotSupported", wave.FilePath);
                oResult.Code = AuthAppResultCode.Error;
                return oResult;
            }

            if (!IsLpcmChannelAssignment(wave.ChannelAssignment))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelAssignmentNotSupported", wave.FilePath);
                oResult.Code = AuthAppResultCode.Error;
                return oResult;
            }

            return oResult;
        }


        #endregion

        bool IsLpcmChannelAssignment(byte channelAssignment)
        {
            bool bRet = false;
            // The byte is cast straight to the enum, so values with no named member, such as 0, 2
            // or 12, fall to default and are rejected; the accepted values are 1 and 3 through 11.
            switch ((ChannelAssignment)channelAssignment)
            {
                case ChannelAssignment.mono:
                case ChannelAssignment.stereo:
                case ChannelAssignment.L_C_R:
                case ChannelAssignment.L_C_R_S:
                case ChannelAssignment.L_R_S:
                case ChannelAssignment.L_R_LS_RS:
                case ChannelAssignment.L_C_R_LS_RS:
                case ChannelAssignment.L_C_R_LS_RS_IFE:
                case ChannelAssignment.L_C_R_LS_CS1_CS2_RS:
                case ChannelAssignment.L_C_R_LS_CS1_CS2_RS_IFE:
                    {
                        bRet = true;
                        break;
                    }
                default:
                    {
                        bRet = false;
                        break;
                    }
            }

            return bRet;
        }

        /// <summary>
        /// At 192000 Hz the limit is 6 channels (3 * 2), and at any other rate it is 8 (4 * 2);
        /// zero channels is always rejected, so 8 channels passes at 96000 but fails at 192000.
        /// </summary>
        bool IsNumberOfChannel(byte channelNum, ulong samplingFreq)
        {
            if (192000 == samplingFreq)
            {
                if (channelNum > 0 && channelNum <= (LPCM_CHANNELS_NUMBER_6 * 2))
                {
                    return true;
                }
            }
            else
            {
                if (channelNum > 0 && channelNum <= (LPCM_CHANNELS_NUMBER_8 * 2))
                {
                    return true;
                }
            }

            return false;
        }



    }
}
