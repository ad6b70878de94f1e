/*
 * Declares a parameterless, void delegate type, so handlers receive no sender or arguments.
 */
namespace QuareTor.UI.Common
{
	public delegate void ChangePTSTimeHandler();
}
