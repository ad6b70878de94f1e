// Stand-in for the COM/OLE tagVARIANT (VARIANT; oaidl.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct tagVARIANT
{
}
