// Stand-in for ATL's CAtlArray of wide-character elements (atlcoll.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
namespace ATL
{
	internal struct CAtlArray
	{
	}
}
