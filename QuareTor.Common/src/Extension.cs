using System;

namespace QuareTor.Common
{
	/// <summary>
	/// Extension classes.
	/// </summary>
	public class Extension
	{
		// Transport Stream
		public const string MUI_EX   = ".mui";

		// Elementary Stream
		public const string VES_EX			= ".ves";
		public const string XUI_EX			= ".xui";
		public const string MPEG2_EX		= ".m2v";
		public const string AVC_EX			= ".avc";
		public const string VC1_EX			= ".vc1";
		public const string AC3_EX			= ".ac3";
		public const string WAV_EX			= ".wav";
		public const string CPT_EX			= ".cpt";
		public const string DTS_EX			= ".dts";
		
		// Subtitle Streams
		public const string PG_EX		    = ".pes";
		public const string IG_EX		    = ".ies";
		public const string TEXTST_EX		= ".tes";


		// still image
		public const string STILL_TIFF_EX   = ".tiff";
		public const string STILL_TIF_EX   = ".tif";
		public const string STILL_PNG_EX   = ".png";

        //font file
        public const string FONT_OTF_EX     = ".otf";   //OpenType font
        public const string FONT_TTF_EX     = ".ttf";   //TrueType font

        /// <summary>
        /// Same extension as DTS_EX, so a ".dts" file cannot be told apart from DTS-HD by extension
        /// alone.
        /// </summary>
        public const string DTSHD_EX       = ".dts";
        public const string DTSHD_EX2      = ".opt";
        public const string DDPLUS_EX      = ".ec3";
        /// <summary>
        /// Shares ".ec3" with DDPLUS_EX; callers must decide the stream type by other means.
        /// </summary>
        public const string DOLBYLOSSLESS_EX = ".ec3";

        public const string BDJO_EX = ".bdjo";
        public const string JAR_EX = ".jar";

		// sound Archiving
		public const string SOUND_BDMV		= "sound.bdmv";

		// palette XML
		public const string PALETTE_XML		= ".pxml";

		// still image
		public const string BMP_EX = ".bmp";
		public const string JPG_EX = ".jpg";
		public const string JPEG_EX = ".jpeg";
		public const string GIF_EX = ".gif";

		/// <summary>
		///	Get file-extension from specified file path.
		/// include "."
		/// </summary>
		/// <param name="filePath">file path</param>
		/// <returns>file-extension name</returns>
		public static string GetExtension(string filePath)
		{
			// Returns the extension with the dot, or an empty string when there is none; a null
			// path gives null, which the ToLower call then throws on.
			string extension = System.IO.Path.GetExtension(filePath);

			// Lower-cased with the current culture so it can be compared with the lower-case
			// constants above; "A.TIFF" gives ".tiff".
			extension = extension.ToLower();
			return extension;
		}

	}
}
