/*
 * Exposes native-callable helpers over the shared managed controller. GetStatus asks
 * ManagedObjects.pMain for a status record and flattens it into a caller-supplied native buffer at
 * fixed byte offsets. It uses Str2Char to turn each managed string into a bounded ANSI C string.
 * When no controller is set, GetStatus writes fixed default values instead. The class also binds C
 * runtime and kernel functions through P/Invoke, and Str2Char relies on strlen and strncpy from
 * these.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

unsafe partial class Module {
    /// <summary>
    /// Every binding here suppresses the runtime's unmanaged-code security check on each call.
    /// </summary>
    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int _DllMainCRTStartup(void* p0, uint p1, void* p2);
    [DllImport("KERNEL32", CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern void Sleep(uint p0);
    [DllImport("KERNEL32", CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int InterlockedExchange(int* p0, int p1);
    [DllImport("KERNEL32", CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern uint GetCurrentThreadId();
    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    [DllImport("MSVCRT", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern uint strlen(sbyte* p0);
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxQueryExceptionSize();
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxDetectRethrow(void* p0);
    [DllImport("MSVCR80", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// Copies strSrc as ANSI into pchDst, which holds iMaxLen bytes. It returns the bytes written
    /// including the terminator, the size needed when pchDst is null, 0 when the text was
    /// truncated, or -1 if an exception is thrown.
    /// </summary>
    public static int Str2Char(string strSrc, sbyte* pchDst, int iMaxLen) {
        IntPtr UnmanagedString;
        sbyte* pchSrc;
        int iLen;
        sbyte* pch;
        sbyte* pch1;
        sbyte ch;
        int iResult;
        try {
            // A null string becomes an empty C string and reports 0.
            if (strSrc == null) {
                *pchDst = 0;
                return 0;
            }
            UnmanagedString = Marshal.StringToHGlobalAnsi(strSrc);
            pchSrc = (sbyte*)UnmanagedString.ToPointer();
            iLen = (int)strlen(pchSrc);
            if (pchDst != null) {
                // Text plus terminator fits: for "abc" with iMaxLen 4, all 4 bytes are copied and
                // 4 is returned.
                if (iMaxLen > iLen) {
                    pch1 = pchSrc;
                    pch = pchDst;
                    do {
                        ch = *pch1;
                        *pch = ch;
                        pch1++;
                        pch++;
                    } while (ch != 0);
                    iResult = iLen + 1;
                } else {
                    // Too small: for "abc" with iMaxLen 3, strncpy writes "abc" with no
                    // terminator, so the last slot is overwritten, leaving "ab", and 0 signals
                    // truncation.
                    strncpy(pchDst, pchSrc, (uint)iMaxLen);
                    pchDst[iMaxLen - 1] = 0;
                    iResult = 0;
                }
            } else {
                iResult = iLen + 1;
            }
            // Releases the HGlobal block allocated by StringToHGlobalAnsi on every non-exception
            // path.
            Marshal.FreeHGlobal(new IntPtr((void*)pchSrc));
            return iResult;
        } catch (Exception) {
            return -1;
        }
    }
    /// <summary>
    /// Reports success for every reason without doing any work.
    /// </summary>
    public static int DllMain(HINSTANCE__* hInstance, uint dwReason, void* lpReserved) {
        return 1;
    }
    /// <summary>
    /// Layout of the record at pSts: short type at byte 0, int number at 4, 512-byte message at 8,
    /// 512-byte file name at 520, float percent at 1032. It returns pSts itself.
    /// </summary>
    public static StatusMsg* GetStatus(StatusMsg* pSts) {
        Ctrl.StatusMsg Status = new Ctrl.StatusMsg();
        if ((ManagedObjects.pMain != null)) {
            ManagedObjects.pMain.GetStatus(ref Status);
            *( short*)pSts = (short)Status.MsgType;
            *(int*)(((byte*)(pSts)) + 4) = (int)Status.StatusNum;
            *(float*)(((byte*)(pSts)) + 1032) = Status.Perc;
            Str2Char(Status.pMsgStr, ((sbyte*)(((byte*)(pSts)) + 8)), 512);
            Str2Char(Status.pFileName, ((sbyte*)(((byte*)(pSts)) + 520)), 512);
        } else {
            *( short*)pSts = 1;
            *(int*)(((byte*)(pSts)) + 4) = 110;
            *((sbyte*)(((byte*)(pSts)) + 520)) = 0;
            *((sbyte*)(((byte*)(pSts)) + 8)) = 0;
            *(float*)(((byte*)(pSts)) + 1032) = -1;
        }
        return pSts;
    }
    
    public static void DllEnsureInit() {
        __crt_dll_initialize();
    }
    public static void DllForceTerm() {
        __crt_dll_terminate();
    }
}
