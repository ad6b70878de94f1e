namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Values stored in StillImage.Compression for a TIFF image.
	/// </summary>
	public class WarningWidget
	{
		public class WarningPictureDecodeMethod
		{
			/// <summary>
			/// The uncompressed and LZW values are the TIFF Compression tag codes 1 and 5; every
			/// other code is stored as TIFF_OTHER.
			/// </summary>
			public const ushort TIFF_Uncompressed = 1;
			public const ushort TIFF_LZW = 5;
			public const ushort TIFF_OTHER = 0xFFFF;
		}
	}
}
