namespace QuareTor.Objects.Asset
{
	public enum FrameRateNumerator
	{
		/// <summary>
		/// The implicit values run from _24x1000 = 1 to _72x1000 = 7. Inserting a member would
		/// shift every code after it.
		/// </summary>
		Forbidden = 0,

		/// <summary>
		/// _24x1000はn=24000
		/// </summary>
		_24x1000,
		/// <summary>
		/// _25x1000はn=25000
		/// </summary>
		_25x1000,
		/// <summary>
		/// _30x1000はn=30000
		/// </summary>
		_30x1000,
		/// <summary>
		/// _50x1000はn=50000
		/// </summary>
		_50x1000,
		/// <summary>
		/// _60x1000はn=60000
		/// </summary>
		_60x1000,
		/// <summary>
		/// _48x1000はn=48000
		/// </summary>
		_48x1000,
		/// <summary>
		/// _72x1000はn=72000
		/// </summary>
		_72x1000,

		/// <summary>
		/// Reserved is pinned to 8, directly after the last implicit value (7).
		/// </summary>
		Reserved = 8
	}
}
