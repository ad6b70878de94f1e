/*
 * Contract for analyzers that take an untyped asset object and return an AuthAppResult.
 */
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Config;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// IBdAnalyze Interface file.
    /// </summary>
    public interface IBdAnalyze
    {
        AuthAppResult BdAnalyze(object assetClass);
    }
}
