namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Reserved button id references of an IG page. Both lie above the range of button ids, so
	/// they never name a button.
	/// </summary>
	public class ButtonDefine
	{
		/// <summary>No button is activated by default.</summary>
		public const ushort NoSelectableIDRef = 0xFFFE;
		/// <summary>The default button is not specified.</summary>
		public const ushort ButtonIDRefNotDefined = 0xFFFF;
	}
}
