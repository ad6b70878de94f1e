// Stand-in for the VC++ runtime's _s__ThrowInfo (the C++ exception throw descriptor; ehdata.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _s__ThrowInfo
{
}
