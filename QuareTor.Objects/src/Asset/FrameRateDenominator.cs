namespace QuareTor.Objects.Asset
{
	public enum FrameRateDenominator
	{
		/// <summary>
		/// Because Forbidden is 0, _1000 is 1 and _1001 is 2. The frame rate is n/d, e.g.
		/// 24000/1001 ≈ 23.976.
		/// </summary>
		Forbidden = 0,
		/// <summary>
		/// _1000はd=1000
		/// </summary>
		_1000,
		/// <summary>
		/// _1001はd=1001
		/// </summary>
		_1001,
		Reserved
	}
}
