/*
 * Checks a Dolby Digital Plus asset used as secondary audio, reading only its bit rate and Sub*
 * fields; unlike the primary analyzer it never looks at AC3Info. Checks run in order, and the
 * first failure logs a NotSupported error through OutputErrorLog and returns Error. The frame-size
 * limit depends on SubAcmod. SubMixmdate and SubPgmscle are constrained here but not in the
 * primary analyzer.
 */
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Common.Error;


namespace QuareTor.Library.BdAnalyze
{
    public class BdDDPlusForSecondaryAnalyze : IBdAnalyze
    {
        #region constructor method

        /// <summary>
        /// Constructor of BdDDPlusForSecondaryAnalyze Class
        /// </summary> 
        public BdDDPlusForSecondaryAnalyze()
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

            // The bit rate limit is 256000, against 4736000 for primary audio; exactly 256000
            // passes.
            if (header.BitRate > 256000)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("BitRateOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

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

            if (header.SubNumblkscod != 3)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("NumblkscodOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // The SubFrameSize cap depends on SubAcmod: 1 or 11 allows up to 255, above 11 allows
            // up to 1023, and 2 through 10 get no cap. For example SubAcmod 5 with SubFrameSize
            // 2000 passes this step, while SubAcmod 12 with 1024 fails. SubAcmod 0 also skips the
            // cap but is rejected by the next check.
            if (1 == header.SubAcmod || 11 == header.SubAcmod)
            {
                if (header.SubFrameSize > 255)
                {
                    OutputErrorLog(MessageResourceAccessor.GetMessage("FrmsizOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
            }
            else if (11 < header.SubAcmod)
            {
                if (header.SubFrameSize > 1023)
                {
                    OutputErrorLog(MessageResourceAccessor.GetMessage("FrmsizOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
            }

            // Because this comes after the frame-size step, SubAcmod 0 is always reported as an
            // acmod error and never as a frame-size error.
            if (header.SubAcmod == 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("AcmodOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Secondary streams need SubStrmtyp 0, whereas the primary analyzer needs 1.
            if (header.SubStrmtyp != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("StrmtypOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.SubStreamid != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("SubstreamidOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // SubMixmdate must be exactly 1, and below SubPgmscle must be 0.
            if (header.SubMixmdate != 1)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("MixmdateOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (header.SubPgmscle != 0)
            {
                OutputErrorLog(MessageResourceAccessor.GetMessage("PgmscleOfDolbyDigitalPlusSynchronizationFrames"), header.FilePath);
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // Reached only when every check above has passed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Output error log.
        /// </summary>
        /// <param name="parameter">error parameter</param>
        /// <param name="filePath">checked file path</param>
        private void OutputErrorLog(string parameter, string filePath)
        {
            // Every failure in this class goes through here, so all its errors share the
            // NotSupported key and differ only in the field-name argument.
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
