// Stand-in for MuxBase.IMuxComp of the mux core's base library (not in this code, can't be had):
// the interface that the mux core's components CDBComp (015) and CFSComp (032) name as theirs.
// Nothing calls a component through it (the engine, the stand-in CCtrl_Main, calls the classes
// themselves), so it declares no member.
namespace MuxBase
{
	public interface IMuxComp
	{
	}
}
