/*
 * Contract for an analyzer that checks an asset object and returns the outcome as an
 * AuthAppResult.
 */
using QuareTor.Common.Error;

namespace QuareTor.Library.BdAnalyze
{
    public interface IBdAnalyze
    {
        AuthAppResult BdAnalyze(object assetClass);

    }
}
