namespace QuareTor.Objects.Layout
{
	public enum LayoutDiscType
	{
		/// <summary>
		/// The values are implicit, with BD_9 = 0 as the default.
		/// </summary>
		BD_9,
		BD25_50,
		/// <summary>
		/// Added for DLDBAccess (024): CD gives the "00"/"01" layer type; unknown is returned when
		/// there is no layout. DiscType never derives either.
		/// </summary>
		CD,
		unknown
	}
}
