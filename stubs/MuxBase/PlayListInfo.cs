// Stand-in for MuxBase.PlayListInfo of the mux core's base library (not in this code, can't be
// had): the play items and sub-paths of a play list. Only the members the callers read.
namespace MuxBase
{
	public class PlayListInfo
	{
		public PlayItemInfo[] PlayItems;
		public SubPathInfo[] SubPaths;
	}
}
