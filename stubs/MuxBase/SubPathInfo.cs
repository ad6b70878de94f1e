// Stand-in for MuxBase.SubPathInfo of the mux core's base library (not in this code, can't be
// had): one sub-path of a play list: its type and sub play items. Only the members the callers
// read.
namespace MuxBase
{
	public class SubPathInfo
	{
		public byte SubPathType;
		public SubPlayItemInfo[] SubPlayItems;
	}
}
