// Stand-in for CCritSec of the DirectShow base classes (wxutil.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct CCritSec
{
}
