// Stand-in for the DirectShow interface IFileSourceFilter (strmif.h), as native code holds it.
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct IFileSourceFilter
{
}
