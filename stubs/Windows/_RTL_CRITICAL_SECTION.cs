// Stand-in for the Windows SDK's _RTL_CRITICAL_SECTION (CRITICAL_SECTION; winnt.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _RTL_CRITICAL_SECTION
{
}
