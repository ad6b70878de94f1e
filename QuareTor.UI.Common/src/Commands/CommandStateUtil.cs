namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// This utility class aims to provide convenient methods related to CommandState.
	/// </summary>
	public sealed class CommandStateUtil
	{
		/// <summary>
		/// Returns if the state is valid as an answer to CommandUI.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public static bool IsValidAnswer(CommandState state)
		{
			// The low 16 bits hold the answer, and any non-zero bit there counts as valid. For
			// example, 0x00010000 is not an answer, but 0x00010001 is.
			return ((((int)(state)) & 0xFFFF) > 0);
		}

		/// <summary>
		/// Clear answer
		/// </summary>
		/// <param name="state"></param>
		public static void ClearAnswer(ref CommandState state)
		{
			// Keeps only the high 16 bits, for example 0x00030005 becomes 0x00030000, so that
			// IsValidAnswer returns false afterwards.
			state = (CommandState)(((uint)state) & 0xFFFF0000);
		}
	}
}
