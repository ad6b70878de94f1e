using System;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// this class is for DTSHD Current Version Analyze Operation
    /// </summary>
    public class BdDTSHDLBRForSecondaryAnalyze : IBdAnalyze
    {
        /// <summary>
        /// Set on each BdAnalyze call so that OutPutErrorLog can read FilePath; sharing one
        /// instance across calls at once would mix up paths.
        /// </summary>
        private AudioDtsHD dtshdlbr = null;

        /// <summary>
        /// DTS HD 二次编码音频质量文件分析构造函数
        /// </summary>
        public BdDTSHDLBRForSecondaryAnalyze()
        { }
        /// <summary>
        /// DTS HD 二次编码音频质量文件分析函数。
        /// </summary>
        /// <param name="assetClass">传入参数为DTS HD文件类---AudioDtsHD</param>
        /// <returns>返回参数为分析结果</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Only the extension (LBR) fields of the asset are checked here; core fields are
            // ignored.
            if (!(assetClass is AudioDtsHD))
                return new AuthAppResult(AuthAppResultCode.Error);

            this.dtshdlbr = (AudioDtsHD)assetClass;

            //Extension substream
            //Sampling frequency of the extension sub-stream (LBR)
            if (this.dtshdlbr.ExSamplingFrequency != 48000)
            {
                OutPutErrorLog("Sampling Frequency");
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //Bit rate of the extension sub-stream (LBR)                                
            if (this.dtshdlbr.ExBitRate > 256000)
            {
                // 256000 itself passes; only a rate above it fails.
                OutPutErrorLog("Bit Rate");
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //BMixMetadata    =   1             
            if (!this.dtshdlbr.BMixMetadataEnable)
            {
                // Secondary audio must carry mixing metadata, so a disabled flag fails.
                OutPutErrorLog("BMixMetadataEnable");
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //NuMainAudioScaleCode must be 0 or 1
            if (this.dtshdlbr.NuMainAudioScaleCode != 0 && this.dtshdlbr.NuMainAudioScaleCode != 1)
            {
                OutPutErrorLog("NuMainAudioScaleCode");
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            return new AuthAppResult(AuthAppResultCode.Success);

        }

        /// <summary>
        /// DTSHD 二次编码音频质量报错WRITE LOG
        /// </summary>
        /// <param name="s_ErrContent">传入参数为报错内容---Ｓｔｒｉｎｇ</param>
        public void OutPutErrorLog(string s_ErrContent)
        {
            // Labels are passed as literal text rather than resource keys, so they are not
            // localized.
            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NotSupported", new object[] { dtshdlbr.FilePath, s_ErrContent });
        }
    }

}
