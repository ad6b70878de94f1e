// Stand-in for DirectShow's _AMOVIESETUP_FILTER (filter registration data; strmif.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _AMOVIESETUP_FILTER
{
}
