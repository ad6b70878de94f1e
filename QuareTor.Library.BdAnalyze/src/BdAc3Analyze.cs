/*
 * Checks a parsed AC-3 audio asset against a fixed set of header limits and reports the first one
 * it breaks. BdAnalyze runs its checks in a fixed order: asset type, bit rate, bsid, sample rate
 * code, frame size code, then coding mode. It returns at the first rejection, so a file with
 * several problems logs only one result-window error. An asset of the wrong type returns Error
 * without any log entry.
 */
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    public class BdAc3Analyze : IBdAnalyze
    {
        #region const
        /// <summary>
        /// Inclusive bounds for FrameSizeCode: values 8 through 37 pass, so 7 or 38 is rejected.
        /// </summary>
        private const byte AC3_MIN_FRAMERATE_SIZE = 8;
        private const byte AC3_MAX_FRAMERATE_SIZE = 37;
        /// <summary>
        /// Acmod value that the last check rejects.
        /// </summary>
        private const byte AC3_ACMOD_DUALMONO = 0;
        #endregion

        #region constructor method
        /// <summary>
        /// Constructor of BdAc3Analyze class
        /// </summary>
        public BdAc3Analyze()
        {
        }
        #endregion

        #region IBdAnalyze Members

        /// <summary>
        /// Analysis 
        /// </summary>
        /// <param name="assetClass"></param>
        /// <returns>Analysis results</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Create return value
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // The is test is false for null as well, so null is rejected here and the cast below
            // cannot throw.
            if (!(assetClass is AudioAC3))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            //Check whether it converts into AudioAC3 class or not
            AudioAC3 ac3Asset = (AudioAC3)assetClass;

            // The test is strictly greater, so an asset at exactly 4736000 passes.
            if (ac3Asset.BitRate > 4736000.0)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BitRateNotSupported", ac3Asset.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Only bsid 8, 6 or 4 passes; any other value logs and fails.
            if(8 != ac3Asset.AC3Info.Bsid 
            && 6 != ac3Asset.AC3Info.Bsid 
            && 4 != ac3Asset.AC3Info.Bsid)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "bsidNotSupported", ac3Asset.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }          

            // Only sample rate code 0 is accepted.
            if (ac3Asset.AC3Info.SampleRateCode != 0)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingRateNotSupported", ac3Asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            if (AC3_MIN_FRAMERATE_SIZE > ac3Asset.AC3Info.FrameSizeCode || AC3_MAX_FRAMERATE_SIZE < ac3Asset.AC3Info.FrameSizeCode)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FrameSizeCodeNotSupported", ac3Asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // This is the last check. Reaching the else branch means every earlier check passed,
            // so result still holds the Success code it was created with.
            if (ac3Asset.AC3Info.Acmod == AC3_ACMOD_DUALMONO)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AudioCodingModeNotSupported", ac3Asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            else
            {
                return result;
            }
        }
        #endregion
    }

}
