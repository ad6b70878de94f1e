// Stand-ins for native functions that the Module classes of the mixed-mode parts call but do not
// declare, because they are outside this code:
// - __crt_dll_initialize and __crt_dll_terminate of the VC++ runtime (_vcclrit.h), which start and
//   stop the native C runtime of a mixed-mode DLL. Here the CLR is the runtime, so there is
//   nothing to start or stop, and both answer TRUE (1).
// - AtlThrow: ATL's AtlThrow (atlexcept.h). It throws the failing HRESULT, as AtlThrow does.
// - CAsyncFilterConstruct: the CAsyncFilter constructor of the DirectShow SDK's async reader
//   sample. A native function like the Module's other natives: declared, not rebuilt.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Module
{
	public static int __crt_dll_initialize()
	{
		return 1;
	}

	public static int __crt_dll_terminate()
	{
		return 1;
	}

	public static void AtlThrow(int hr)
	{
		Marshal.ThrowExceptionForHR(hr);
	}

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public extern unsafe static CAsyncFilter* CAsyncFilterConstruct(CAsyncFilter* p0, IUnknown* p1, int* p2);
}
