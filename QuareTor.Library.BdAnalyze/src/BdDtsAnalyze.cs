/*
 * Checks a DTS audio asset's PCM sample block count, bit rate, sampling frequency, channel
 * arrangement and LFE flag. BdAnalyze starts from a Success result and switches its code to Error
 * at the first failing check, logging a specific error key with the file path. A wrong asset type
 * fails without logging. The channel arrangement is checked twice: first by the extension-specific
 * rule, then against the general list in IsDtsChannelArrangement.
 */
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    public class BdDtsAnalyze : IBdAnalyze
    {
        #region const
        /// <summary>
        /// Lower bit rate bound; values below 192000 fail.
        /// </summary>
        public const int DTS_MIN_BITRATEE = 192000;
        public const int DTS_MAX_BITRATEE = 1509000;
        #endregion

        #region constructor method
        /// <summary>
        /// Constructor of BdDtsAnalyze class
        /// </summary>
        public BdDtsAnalyze()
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

            // Null also fails this test, so the cast below cannot throw.
            if (!(assetClass is AudioDts))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            AudioDts dtsAsset = (AudioDts)assetClass;

            // NumberOfPCMSampleBlocks must be exactly 15; any other count fails.
            if (15 != dtsAsset.NumberOfPCMSampleBlocks)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AudioFrameLengthNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // The accepted range is 192000 through 1536000 inclusive; 191999 or 1536001 fails.
            if (DTS_MIN_BITRATEE > dtsAsset.BitRate || 1536000 < dtsAsset.BitRate)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BitRateNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Only 48000 passes.
            if (48000 != dtsAsset.SamplingFrequency)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingFrequencyNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // When core extension audio is used and its type is 0 or 6, the arrangement must be
            // exactly 9. With other types, or no extension, this rule is skipped and only the list
            // check below applies. For example, type 6 with arrangement 2 fails here, while type 3
            // with arrangement 2 moves on.
            if ((dtsAsset.IsUsedCoreEXTAudio)
             && ((dtsAsset.CoreEXTAudioType == 0)
               || (dtsAsset.CoreEXTAudioType == 6)) && (dtsAsset.ChannelArrangement != 9))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelArrangementNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Arrangements 1, 3 and anything above 9 fail here.
            if (!IsDtsChannelArrangement(dtsAsset.ChannelArrangement))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChannelArrangementNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Only flag value 3 is rejected; every other value passes.
            if (3 == dtsAsset.LowFrequencyEffectsFlag)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "LowFrequencyEffectNotSupported", dtsAsset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Still Success here, since Code is changed only on a failing path.
            return result;
        }

        /// <summary>
        /// Judge whether the channel arrangement of a DTS or not.
        /// </summary>
        /// <param name="channelArrangement">Channel arrangement of the dts.</param>
        /// <returns>True: The channel arrangement of a DTS, False: Not the channel arrangement of a DTS.</returns>
        private bool IsDtsChannelArrangement(ushort channelArrangement)
        {
            bool isDtsChannelArrangement = false;
            //http://en.wikipedia.org/wiki/Channel_Mapping.28DTS.29
            switch (channelArrangement)
            {
                // Accepts 0, 2 and 4 through 9; every other ushort value falls to default and
                // returns false.
                case 0:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                {
                    isDtsChannelArrangement = true;
                } break;

                default:
                {
                    isDtsChannelArrangement = false;
                } break;
            }
            return isDtsChannelArrangement;
        }
        #endregion
    }

}
