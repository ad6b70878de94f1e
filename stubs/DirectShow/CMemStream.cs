// Stand-in for CMemStream of the DirectShow SDK's async reader sample (memfile).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct CMemStream
{
}
