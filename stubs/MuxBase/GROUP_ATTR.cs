// Stand-in for MuxBase.GROUP_ATTR of the mux core's base library (not in this code, can't be had):
// the attribute of a group of files in the disc layout. Only the attributes callers name; the
// values are the stand-in's own (callers store them in a byte).
namespace MuxBase
{
	public enum GROUP_ATTR : byte
	{
		ST_DEFAULT,
		ST_BS,
		ST_SEAMLESS_CON_UNIT,
		ST_NOT_SEAMLESS_CON_UNIT,
	}
}
