// Stand-in for CBaseObject of the DirectShow base classes (combase.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct CBaseObject
{
}
