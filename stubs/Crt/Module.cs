// Stand-in for __crt_dll_initialize and __crt_dll_terminate of the VC++ runtime (_vcclrit.h): the
// helpers a mixed-mode DLL calls to start and stop the native C runtime. The Module classes call
// them but the runtime is not in this code; here the CLR is the runtime, so there is nothing to
// start or stop, and both answer TRUE (1).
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
}
