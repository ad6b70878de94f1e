// Shared by the stand-ins of the native AVC frame decoder (stubs/AVCDecode) and of the DirectShow
// half of part 003's VideoDecoder (stubs/DirectShow): both hand the decode on to Debian's ffmpeg,
// which this helper runs for one frame of the elementary stream files that a VES file (the stream
// analyser's index of an imported video) lists.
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
		/// The frame at index frame (display order, 0 = first) of the VES file's stream as a 24-bit
		/// BMP file image, or null when ffmpeg decodes no such frame.
		/// </summary>
		internal static byte[] ReadBmp(string vesFilePath, long frame)
		{
			// The index lists its stream files as folder\name; several play as one (ffmpeg's concat).
			string[] files;
			using (Mui.MuiXuiVesInfo ves = new Mui.MuiXuiVesInfo(vesFilePath))
			{
				files = (string[])ves.EsFilePathList.ToArray(typeof(string));
			}
			string input = (files.Length > 1 ? "concat:" : "") + string.Join("|", files).Replace('\\', Path.DirectorySeparatorChar);
			ProcessStartInfo info = new ProcessStartInfo("ffmpeg", string.Format(
				"-nostdin -v error -i \"{0}\" -vf \"select=eq(n\\,{1})\" -frames:v 1 -pix_fmt bgr24 -c:v bmp -f image2pipe -",
				input.Replace("\"", "\\\""), frame));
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
