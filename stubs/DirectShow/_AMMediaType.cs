// Stand-in for DirectShow's _AMMediaType (AM_MEDIA_TYPE; strmif.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _AMMediaType
{
}
