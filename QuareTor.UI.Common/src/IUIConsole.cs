namespace QuareTor.UI.Common
{
	/// <summary>
	/// A console of the host window, such as the log window: a content that shows output.
	/// </summary>
	public interface IUIConsole : IUIContent
	{
	}
}
