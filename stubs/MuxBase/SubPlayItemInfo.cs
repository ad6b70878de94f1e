// Stand-in for MuxBase.SubPlayItemInfo of the mux core's base library (not in this code, can't be
// had): one sub play item: its clip, and its further clips when it has several. Only the members
// the callers read.
namespace MuxBase
{
	public class SubPlayItemInfo
	{
		public string ClipInfoFileName;
		public string[] MultiClipInfoFileNames;
	}
}
