using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// Checks RALMEDEX header fields for Blu-ray and returns NG at the first unsupported field, logging
    /// one error per rejected file.
    /// </summary>
    public class BdRalmedexAnalyze : IBdAnalyze
    {
        #region const
        public const int RALMEDEX_MIN_BITRATEE = 192000;
        public const int RALMEDEX_MAX_BITRATEE = 1509000;
        #endregion

        #region constructor method
        /// <summary>
        /// Constructor of BdRalmedexAnalyze class
        /// </summary>
        public BdRalmedexAnalyze()
        {
        }
        #endregion

        #region IBdAnalyze Members

        /// <summary>
        /// Analysis 
        /// </summary>
        /// <param name="assetClass"></param>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // A wrong asset type returns NG without writing any log entry.
            if (!(assetClass is AudioRalmedex))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            AudioRalmedex ralmedexAsset = (AudioRalmedex)assetClass;

            // Exactly 15 PCM sample blocks are required.
            if (15 != ralmedexAsset.NumberOfPCMSampleBlocks)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AudioFrameLengthNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Bit rates from 192000 through 1536000 inclusive pass. The upper bound is the literal
            // 1536000, not RALMEDEX_MAX_BITRATEE.
            if (RALMEDEX_MIN_BITRATEE > ralmedexAsset.BitRate || 1536000 < ralmedexAsset.BitRate)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BitRateNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Only 48000 Hz is accepted.
            if (48000 != ralmedexAsset.SamplingFrequency)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingFrequencyNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // When a core extension of type 0 or 6 is used, the channel arrangement must be 9.
            // This is stricter than the general arrangement check that follows.
            if ((ralmedexAsset.IsUsedCoreEXTAudio)
             && ((ralmedexAsset.CoreEXTAudioType == 0)
               || (ralmedexAsset.CoreEXTAudioType == 6)) && (ralmedexAsset.ChannelArrangement != 9))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelArrangementNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Without such an extension, any arrangement accepted by IsRalmedexChannelArrangement
            // passes.
            if (!IsRalmedexChannelArrangement(ralmedexAsset.ChannelArrangement))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelArrangementNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Only flag value 3 is rejected; the other low-frequency effects values pass.
            if (3 == ralmedexAsset.LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "LowFrequencyEffectNotSupported", ralmedexAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Judge whether the channel arrangement of a RALMEDEX or not.
        /// </summary>
        /// <param name="channelArrangement">Channel arrangement of the ralmedex.</param>
        /// <returns>True: The channel arrangement of a RALMEDEX, False: Not the channel arrangement of a RALMEDEX.</returns>
        private bool IsRalmedexChannelArrangement(ushort channelArrangement)
        {
            // Accepts arrangements 0, 2 and 4 through 9. Values 1, 3 and anything above 9 are
            // rejected.
            bool isRalmedexChannelArrangement = false;
            //http://en.wikipedia.org/wiki/Channel_Mapping.28RALMEDEX.29
            switch (channelArrangement)
            {
                case 0:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                {
                    isRalmedexChannelArrangement = true;
                } break;

                default:
                {
                    isRalmedexChannelArrangement = false;
                } break;
            }
            return isRalmedexChannelArrangement;
        }
        #endregion
    }

}
