namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Status of a TIFF read, kept as an int in TiffAsset and its reader. Normal is 0, the value
	/// the other still image readers also use for success.
	/// </summary>
	public enum TiffAssetStatus
	{
		Normal = 0,
		NotRead = 1,
		ReadError = 2,
		HeaderReadError = 3,
		NotSupport = 4,
		BufferNoAlloc = 5
	}
}
