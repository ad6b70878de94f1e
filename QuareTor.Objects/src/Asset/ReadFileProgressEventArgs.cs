/*
 * Callback shapes for file reading: a cancel query, percent progress, and the final AuthAppResult.
 */
using QuareTor.Common.Error;

namespace QuareTor.Objects.Asset
{
	public delegate bool ReadFileCancelHandler();
	public delegate void ReadFileProgressHandler(int percent);
	public delegate void ReadFileResultHandler(AuthAppResult result);
}
