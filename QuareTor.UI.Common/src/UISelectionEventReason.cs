/*
 * Selection change reasons; Added through ItemChanged implicitly take 1 to 3, and no member has
 * the value 4.
 */
namespace QuareTor.UI.Common
{
	/// <summary>
	/// SelectEvent‚ª„ˆÚ‚µ‚½ƒjƒ…[ƒXˆ—‚Ì§Œä‚É—p‚¢‚·‚é
	/// </summary>
	public enum UISelectionEventReason
	{
		None = 0,
		Added,
		Removed,
		ItemChanged,
		Cleared = 5,
		CurrentItemChanged = 10,
		Changed = 100,		// ‚Ü‚Æ‚ß‚ÄXV‚³‚ê‚½ó‘Ô
	}
}
