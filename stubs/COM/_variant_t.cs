// Stand-in for the VC++ COM support class _variant_t (comutil.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct _variant_t
{
}
