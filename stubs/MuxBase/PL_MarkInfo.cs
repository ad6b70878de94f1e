// Stand-in for MuxBase.PL_MarkInfo of the mux core's base library (not in this code, can't be
// had): one play list mark: the play item it points into and its time. Only the members the
// callers read.
namespace MuxBase
{
	public class PL_MarkInfo
	{
		public ushort ref_to_PlayItem_id;
		public uint mark_time_stamp;
	}
}
