// Stand-in for QuareTor.Library.AVCDecode.AVCDecoder, the native MPEG-4 AVC frame decoder that
// VideoMPEG4AVC uses for thumbnails (not in this code, can't be had). It is not rebuilt: it decodes
// nothing, and GetBitmap answers -1 (no image), which its caller turns into "no thumbnail".
using QuareTor.Library;

namespace QuareTor.Library.AVCDecode
{
	public class AVCDecoder
	{
		/// <summary>Frame rate code of the elementary stream (VideoFrameRate).</summary>
		public int FrameRate;

		/// <summary>Path of the elementary stream file.</summary>
		public string vesFilePath;

		/// <summary>
		/// Would decode the frame at timeCode into bitmap.m_bitmap and answer 0; the stand-in
		/// answers -1 and leaves bitmap as it is.
		/// </summary>
		public int GetBitmap(TimeCode timeCode, WrapperBitmap bitmap)
		{
			return -1;
		}
	}
}
