// Stand-in for ATL's _ATL_WIN_MODULE70 (atlbase.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
namespace ATL
{
	internal struct _ATL_WIN_MODULE70
	{
	}
}
