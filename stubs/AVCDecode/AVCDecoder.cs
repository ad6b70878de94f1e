// Stand-in for QuareTor.Library.AVCDecode.AVCDecoder, the native MPEG-4 AVC frame decoder that
// VideoMPEG4AVC uses for thumbnails (not in this code, can't be had). It hands the decode on to
// Debian's ffmpeg (FFmpegFrame, stubs/FFmpeg).
using System.Drawing;
using System.IO;
using QuareTor.Library;

namespace QuareTor.Library.AVCDecode
{
	public class AVCDecoder
	{
		/// <summary>Timecode frames per second of each frame rate code, as VideoMPEG4AVC counts them.</summary>
		private static readonly int[] TimeCodeRates = { 0, 24, 24, 25, 30, 50, 50, 60, 120 };

		/// <summary>Frame rate code of the elementary stream (VideoFrameRate).</summary>
		public int FrameRate;

		/// <summary>Path of the elementary stream file.</summary>
		public string vesFilePath;

		/// <summary>
		/// Decodes the frame at timeCode (counted from the stream's start) into bitmap.m_bitmap and
		/// answers 0; answers -1 when there is no such frame or it can't be decoded.
		/// </summary>
		public int GetBitmap(TimeCode timeCode, WrapperBitmap bitmap)
		{
			long tcFrames = ((timeCode.Hours * 60L + timeCode.Minutes) * 60 + timeCode.Seconds) * TimeCodeRates[FrameRate] + timeCode.Frames;
			byte[] bmp = FFmpegFrame.ReadBmp(vesFilePath, tcFrames * (long)System.Math.Round(FFmpegFrame.Rates[FrameRate]) / TimeCodeRates[FrameRate]);
			if (bmp == null)
			{
				return -1;
			}
			using (Bitmap decoded = new Bitmap(new MemoryStream(bmp)))
			{
				bitmap.m_bitmap = new Bitmap(decoded);
			}
			return 0;
		}
	}
}
