using System;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// this class is for Jar Current Version Analyze Operation
    /// </summary>
    public class BdJarAnalyze:IBdAnalyze
    {
        /// <summary>
        /// Jar 原始文件分析构造函数
        /// </summary>
        public BdJarAnalyze()
        { }

        /// <summary>
        /// Jar 原始文件分析函数。
        /// </summary>
        /// <param name="assetClass">传入参数为Jar文件类---ＪａｒＡｓｓｅｔ</param>
        /// <returns>返回参数为分析结果---ＡｕｔｈＡｐｐＲｅｓｕｌｔ</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Every input returns Success, including null and non-jar objects; nothing is logged.
            return new AuthAppResult(AuthAppResultCode.Success);
        }
    }
}
