// Stand-in for the VC++ COM support smart pointer _com_ptr_t<IClassFactory> (comip.h), named d by the
// tool that turned part 003 into C#.
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct d
{
}
