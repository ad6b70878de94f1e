// Stand-in for CMediaType of the DirectShow base classes (mtype.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct CMediaType
{
}
