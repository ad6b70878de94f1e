// Stand-in for the native StatusMsg struct of the mux core's C interface (not in this code, can't
// be had), as part 022 fills it through a pointer: short type at 0, int status at 4, 512-byte
// message at 8, 512-byte file name at 520, float percentage at 1032.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1036)]
internal struct StatusMsg
{
}
