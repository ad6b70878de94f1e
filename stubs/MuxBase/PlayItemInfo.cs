// Stand-in for MuxBase.PlayItemInfo of the mux core's base library (not in this code, can't be
// had): one play item: its clip, and its angle clips when it has several angles. Only the members
// the callers read.
namespace MuxBase
{
	public class PlayItemInfo
	{
		public string ClipInfoFileName;
		public MultiAngleEntry multiAngleEntry;
	}
}
