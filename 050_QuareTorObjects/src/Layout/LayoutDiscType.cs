namespace QuareTor.Objects.Layout
{
	public enum LayoutDiscType
	{
		/// <summary>
		/// The values are implicit, with BD_9 = 0 as the default.
		/// </summary>
		BD_9,
		BD25_50
	}
}
