namespace QuareTor.UI.Common
{
	/// <summary>
	/// An editor of the host window: a content that the AppCenter makes active (ActiveEditor).
	/// </summary>
	public interface IUIEditor : IUIContent
	{
	}
}
