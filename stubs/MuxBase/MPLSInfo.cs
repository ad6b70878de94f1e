// Stand-in for MuxBase.MPLSInfo of the mux core's base library (not in this code, can't be had):
// one movie play list (MPLS) as the mux core hands it to the database writer. Only the members
// the callers read.
namespace MuxBase
{
	public class MPLSInfo
	{
		public string FileName;
		public PlayListInfo PlayList;
		public PL_MarkInfo[] PlayListMark;
	}
}
