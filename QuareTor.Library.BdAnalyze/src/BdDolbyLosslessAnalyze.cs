/*
 * Checks a Dolby lossless asset: first the fields of its Dolby Digital frame, then the sampling
 * frequency of its lossless substream. The AC3Info checks are the sample rate code, frame size
 * code and coding mode checks used by the other analyzers, with no bit rate or bsid limits. Each
 * failure logs a NotSupported error naming the field and returns Error at once. A
 * non-AudioDDLossless argument, null included, returns Error without logging.
 */
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    public class BdDolbyLosslessAnalyze : IBdAnalyze
    {
        #region constructor
        /// <summary>
        /// constructor method of BdDolbyLosslessAnalyze
        /// </summary>
        public BdDolbyLosslessAnalyze()
        {
        }
        #endregion

        #region IBdAnalyze Members

        /// <summary>
        /// Analysis DolbyLossless header
        /// </summary>
        /// <param name="assetClass">Audio Asset Class</param>
        /// <returns>Returns the result of analysis</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            if (!(assetClass is AudioDDLossless))
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            AudioDDLossless header = (AudioDDLossless)assetClass;

            // Only sample rate code 0 passes.
            if (header.AC3Info.SampleRateCode != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage
                                    ("FscodOfDolbyDigitalSyncronizationFrame")
                                    , header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // FrameSizeCode must lie in 8 through 37 inclusive.
            if (header.AC3Info.FrameSizeCode < 8
            || header.AC3Info.FrameSizeCode > 37)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage
                                    ("FrmsizecodOfDolbyDigitalSyncronizationFrame")
                                    , header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Coding mode 0 is rejected.
            if (header.AC3Info.Acmod == 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage
                                    ("AcmodOfDolbyDigitalSyncronizationFrame")
                                    , header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // The code is mapped as AudioDDLossless maps it, 44.1 kHz family included. Only 48000,
            // 96000 and 192000 pass.
            ulong frequency = AudioDDLossless.GetSubSamplingFrequency(header.SubSamplingFrequencyCode);
            // The test compares the mapped frequency, not the raw code, so whether a code passes
            // depends on how GetSubSamplingFrequency maps SubSamplingFrequencyCode.
            if (frequency != 48000
            && frequency != 96000
            && frequency != 192000)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage
                                    ("SamplingRatesOfMLPSyncronizationFrame")
                                    , header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);

            }

            // Success only after all four checks have passed.
            return new AuthAppResult(AuthAppResultCode.Success);

        }

        /// <summary>
        /// Output error log.
        /// </summary>
        /// <param name="parameter">error parameter</param>
        /// <param name="filePath">checked file path</param>
        private void OutputErrorLog(string parameter, string filePath)
        {
            // Every failure in this class is logged here under the NotSupported key, with the file
            // path and the field message as arguments.
            LogCtrl.OutPutByKey(LogWindowType.Result,
                                LogType.Error,
                                "NotSupported",
                                filePath,
                                parameter
                                );
        }

        #endregion

    }
}
