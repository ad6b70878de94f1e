// Stand-in for MuxBase.IMuxComp of the mux core's base library (not in this code, can't be had):
// the interface the mux core's components (CDBComp, CFSComp) implement. Nothing calls a component
// through it in this code, so it declares no member.
namespace MuxBase
{
	public interface IMuxComp
	{
	}
}
