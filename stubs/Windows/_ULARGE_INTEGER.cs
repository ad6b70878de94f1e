// Stand-in for the Windows SDK's _ULARGE_INTEGER (ULARGE_INTEGER; winnt.h): one unsigned 64-bit
// value.
internal struct _ULARGE_INTEGER
{
	public ulong QuadPart;
}
