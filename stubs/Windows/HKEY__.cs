// Stand-in for the Windows SDK's HKEY__ (registry key handle type; winreg.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct HKEY__
{
}
