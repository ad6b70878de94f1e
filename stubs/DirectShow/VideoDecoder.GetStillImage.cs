// Stand-in for the DirectShow half of QuareTor.Library.VideoDec.VideoDecoder (part 003): its
// GetStillImage built a DirectShow graph with the maker's HD demuxer and video decoder filters,
// which can't be had here. It hands the decode on to Debian's ffmpeg (FFmpegFrame, stubs/FFmpeg)
// and turns the decoded frame into the bitmap through CrateBitmap, as the graph's grabbed frame was.
using System;
using QuareTor.Library;

namespace QuareTor.Library.VideoDec
{
	public unsafe partial class VideoDecoder
	{
		public int GetStillImage(InputParam inputParam, OutputParam outputParam)
		{
			long frame = (long)Math.Round(inputParam.pts * FFmpegFrame.Rates[inputParam.videoFrameRate] / 90000);
			byte[] bmp = FFmpegFrame.ReadBmp(inputParam.vesFilePath, frame);
			if (bmp == null)
			{
				return -1;
			}
			// A BMP file: a 14-byte file header (pixel data offset at 10), the info header, the rows.
			int dataOffset = BitConverter.ToInt32(bmp, 10);
			fixed (byte* file = bmp)
			{
				return CrateBitmap((tagBITMAPINFOHEADER*)(file + 14), file + dataOffset, bmp.Length - dataOffset, outputParam);
			}
		}
	}
}
