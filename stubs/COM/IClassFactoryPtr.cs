// Stand-in for the VC++ COM support smart pointer _com_ptr_t<IClassFactory>, IClassFactoryPtr
// (comip.h, comdef.h).
// Only a plain declaration: the code names it in native signatures and pointer casts and
// uses none of its members.
internal struct IClassFactoryPtr
{
}
