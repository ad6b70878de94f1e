// Stand-in for the Windows SDK's _OSVERSIONINFOA (winnt.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _OSVERSIONINFOA
{
}
