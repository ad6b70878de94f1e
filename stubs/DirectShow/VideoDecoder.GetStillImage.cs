// Stand-in for the DirectShow half of QuareTor.Library.VideoDec.VideoDecoder (part 003): its
// GetStillImage built a DirectShow graph with the maker's HD demuxer and video decoder filters,
// which can't be had here. It is not rebuilt: it decodes nothing and answers -1 (no image), which
// its caller (VideoVC1) turns into "no thumbnail".
namespace QuareTor.Library.VideoDec
{
	public unsafe partial class VideoDecoder
	{
		public int GetStillImage(InputParam inputParam, OutputParam outputParam)
		{
			return -1;
		}
	}
}
