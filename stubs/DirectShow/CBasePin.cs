// Stand-in for CBasePin of the DirectShow base classes (amfilter.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct CBasePin
{
}
