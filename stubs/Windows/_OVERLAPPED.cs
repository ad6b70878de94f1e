// Stand-in for the Windows SDK's _OVERLAPPED (OVERLAPPED; minwinbase.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _OVERLAPPED
{
}
