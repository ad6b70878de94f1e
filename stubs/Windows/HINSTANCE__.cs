// Stand-in for the Windows SDK's HINSTANCE__ (module handle type; windef.h), as the mixed-mode parts
// name it in native function signatures.
internal struct HINSTANCE__
{
	public int unused;
}
