/*
 * Checks two behaviours of AuthAppResult: which result codes count as warnings, and whether Clear
 * undoes an error set with SetErrorInfo, including its target asset and message.
 */
using QuareTor.Common;
using QuareTor.Common.Error;
using Xunit;

namespace QuareTor.Tests
{
    public class ResultCodeTests
    {
        [Fact]
        public void WarningsStartAtMinusTenThousand()
        {
            Assert.True(AuthAppResult.IsWarningResultCode(AuthAppResultCode.VRFY_WARNING_MOHasMultiplePlayLists));
            Assert.False(AuthAppResult.IsWarningResultCode(AuthAppResultCode.Cancel));
            Assert.False(AuthAppResult.IsWarningResultCode(AuthAppResultCode.Success));
        }

        [Fact]
        public void ClearResetsToSuccessWithNoTarget()
        {
            var result = new AuthAppResult(AuthAppResultCode.Error);
            // Replaces the constructor's code with FileNotFound, target asset 7 and message "x";
            // the asserts after Clear show all three are reset.
            result.SetErrorInfo(AuthAppResultCode.FileNotFound, 7, ObjectType.Unknown, "x");
            Assert.False(result.IsResultSuccess);
            result.Clear();
            Assert.True(result.IsResultSuccess);
            Assert.Equal(-1, result.TargetAssetID);
            Assert.Equal("", result.Message);
        }
    }
}
