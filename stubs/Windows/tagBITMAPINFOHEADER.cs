// Stand-in for the Windows SDK's tagBITMAPINFOHEADER (BITMAPINFOHEADER; wingdi.h): 40 bytes, of
// which the code reads only the width (at 4) and height (at 8).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct tagBITMAPINFOHEADER
{
	[FieldOffset(4)]
	public int biWidth;
	[FieldOffset(8)]
	public int biHeight;
}
