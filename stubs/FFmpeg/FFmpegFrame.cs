// Shared by the stand-ins of the native AVC frame decoder (stubs/AVCDecode) and of the DirectShow
// half of part 003's VideoDecoder (stubs/DirectShow): both hand the decode on to Debian's ffmpeg,
// which this helper runs on an elementary stream file for one frame.
using System;
using System.Diagnostics;
using System.IO;

namespace QuareTor.Library
{
	internal static class FFmpegFrame
	{
		/// <summary>Frames per second of each VideoFrameRate code (1 = 23.976 ... 8 = 60).</summary>
		internal static readonly double[] Rates = { 0, 24000 / 1001.0, 24, 25, 30000 / 1001.0, 30, 50, 60000 / 1001.0, 60 };

		/// <summary>
		/// The frame at index frame (display order, 0 = first) of the stream file as a 24-bit BMP
		/// file image, or null when ffmpeg decodes no such frame.
		/// </summary>
		internal static byte[] ReadBmp(string vesFilePath, long frame)
		{
			ProcessStartInfo info = new ProcessStartInfo("ffmpeg", string.Format(
				"-nostdin -v error -i \"{0}\" -vf \"select=eq(n\\,{1})\" -frames:v 1 -pix_fmt bgr24 -c:v bmp -f image2pipe -",
				vesFilePath.Replace("\"", "\\\""), frame));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process ffmpeg = Process.Start(info))
			using (MemoryStream bmp = new MemoryStream())
			{
				ffmpeg.StandardOutput.BaseStream.CopyTo(bmp);
				ffmpeg.WaitForExit();
				return ffmpeg.ExitCode == 0 && bmp.Length > 54 ? bmp.ToArray() : null;
			}
		}
	}
}
