// Stand-in for MuxBase.CLPI of the mux core's base library (not in this code, can't be had): the
// description of one clip that a mux run hands to its components. The callers only pass it on.
namespace MuxBase
{
	public class CLPI
	{
	}
}
