namespace QuareTor.Objects.Asset
{
	public enum Profile
	{
		//Unknown or invalid
		Reserved1 = 0,
		/// <summary>
		/// Only Advanced (3) is meaningful; 0–2 are all treated as unknown or invalid.
		/// </summary>
		Reserved2 = 1,
		Reserved3 = 2,
		Advanced = 3
	}
}
