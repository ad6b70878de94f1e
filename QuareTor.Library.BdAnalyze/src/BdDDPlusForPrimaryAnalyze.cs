/*
 * Checks a Dolby Digital Plus asset used as primary audio. It first checks the fields of its Dolby
 * Digital frame in AC3Info, then the Sub* fields of the Dolby Digital Plus part. Each failing
 * check logs a NotSupported error naming the field through OutputErrorLog and returns Error at
 * once, so only the first problem is reported. The AC3Info limits match those in BdAc3Analyze,
 * except that bsid 4 is not accepted here.
 */
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    public class BdDDPlusForPrimaryAnalyze : IBdAnalyze
    {
        #region constructor method

        /// <summary>
        /// Constructor of BdDDPlusForPrimaryAnalyze Class
        /// </summary> 
        public BdDDPlusForPrimaryAnalyze()
        {
        }
        #endregion

        #region IBdAnalyze Members

        /// <summary>
        /// Analysis 
        /// </summary>
        /// <param name="assetClass">Asset information instance</param>
        /// <returns>Analysis results</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Non-AudioDDP input, null included, fails without a log entry.
            if (!(assetClass is AudioDDP))
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            AudioDDP header = (AudioDDP)assetClass;

            // Strictly greater, so exactly 4736000 passes.
            if (header.BitRate > 4736000.0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("BitRateOfDolbyDigitalSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Only bsid 8 or 6 passes; 4, which BdAc3Analyze accepts, is rejected here.
            if (header.AC3Info.Bsid != 8 && header.AC3Info.Bsid != 6)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("BsidOfDolbyDigitalSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.AC3Info.SampleRateCode != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("FscodOfDolbyDigitalSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // FrameSizeCode must lie in 8 through 37 inclusive.
            if (header.AC3Info.FrameSizeCode < 8 || header.AC3Info.FrameSizeCode > 37)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("FrmsizecodOfDolbyDigitalSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.AC3Info.Acmod == 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("AcmodOfDolbyDigitalSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // From here on the checks read the Sub* fields; SubBsid must be exactly 16.
            if (header.SubBsid != 16)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("BsidOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.SubFscod != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("FscodOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Acmod 0 is rejected for both parts; this check covers the Dolby Digital Plus one.
            if (0 == header.SubAcmod)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("AcmodOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // SubNumblkscod must be 3. SubStrmtyp must be 1 and SubStreamid 0; the secondary
            // analyzer instead requires SubStrmtyp 0.
            if (header.SubNumblkscod != 3)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("NumblkscodOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.SubStrmtyp != 1)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("StrmtypOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.SubStreamid != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("SubstreamidOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Reached only when all eleven field checks have passed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Logs under the NotSupported key, passing the file path and the message text for the
        /// failing field, taken from MessageResourceAccessor, as its arguments.
        /// </summary>
        private void OutputErrorLog(string parameter, string filePath)
        {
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
