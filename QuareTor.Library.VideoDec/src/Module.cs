/*
 * Declares native Win32, COM, C runtime and DirectShow base-class routines as externs, and adds
 * small helpers that read and write native structures through raw byte offsets. The helpers cover
 * reference counting and copying of string and variant wrappers, handle and registry-key ownership
 * transfer, critical sections, a memory stream's position, a frame-buffer parameter block, a
 * growable array, and the DLL entry, registration and factory routines. No managed state is kept:
 * every helper works only on the native memory its caller passes in. Pointers are stored in 4-byte
 * int fields, so the offsets assume 32-bit pointers. Objects must be constructed before use and
 * destroyed after, for example BufferCBParamConstruct before BufferCBParamAllocate.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
[SuppressUnmanagedCodeSecurity]
internal partial class Module
{
    /// <summary>
    /// Each extern is marked Unmanaged and PreserveSig, so a native return value such as an HRESULT
    /// comes back unchanged rather than being turned into an exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void _com_issue_error(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int InterlockedIncrement(int* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void VariantInit(tagVARIANT* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static uint GetLastError();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void delete(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* LocalFree(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int FreeLibrary(HINSTANCE__* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static HINSTANCE__* LoadLibraryExW(ushort* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void BaseObjectDestroy(CBaseObject* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static byte* _mbsrchr(byte* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static uint GetACP();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static uint GetThreadLocale();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int GetVersionExA(_OSVERSIONINFOA* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, ushort* p4, int p5);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void RaiseException(uint p0, uint p1, uint p2, uint* p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static uint SysStringByteLen(ushort* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static ushort* SysAllocStringByteLen(sbyte* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void FreeNativeMemory(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void CoUninitialize();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int SetEvent(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* AllocateNativeMemory(uint p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void free(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    public extern unsafe static CAsyncReader* AsyncReaderConstruct(CAsyncReader* p0, sbyte* p1, IUnknown* p2, CAsyncStream* p3, int* p4);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int BasePinConnect(CBasePin* p0, IPin* p1, _AMMediaType* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int BaseFilterQueryInterface(CBaseFilter* p0, _GUID* p1, void** p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int GetInterface(IUnknown* p0, void** p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int memcmp(void* p0, void* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CMediaType* MediaTypeAssign(CMediaType* p0, CMediaType* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static uint timeGetTime();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void MediaTypeDestroy(CMediaType* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CMediaType* MediaTypeAssign(CMediaType* p0, _AMMediaType* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void MediaTypeSetType(CMediaType* p0, _GUID* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void MediaTypeSetSubtype(CMediaType* p0, _GUID* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    public extern unsafe static CMediaType* MediaTypeConstruct(CMediaType* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int WideCharToMultiByte(uint p0, uint p1, ushort* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int lstrlenWInternal(ushort* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int CopyMediaType(_AMMediaType* p0, _AMMediaType* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* CoTaskMemAlloc(uint p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void AsyncReaderDestroy(CAsyncReader* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* @new(uint p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static ushort* wcscpy(ushort* p0, ushort* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int lstrlenA(sbyte* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static sbyte* strcat(sbyte* p0, sbyte* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int CoInitialize(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    public extern unsafe static CUnknown* UnknownConstruct(CUnknown* p0, sbyte* p1, IUnknown* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int UnknownQueryInterface(CUnknown* p0, _GUID* p1, void** p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static uint WaitForSingleObject(void* p0, uint p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void FreeMediaType(_AMMediaType* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void InitializeNativeState();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static int AMovieDllRegisterServer2(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int DllEntryPoint(HINSTANCE__* p0, uint p1, void* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static uint SetFilePointer(void* p0, int p1, int* p2, uint p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int CloseHandle(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static uint GetFileSize(void* p0, uint* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void TerminateNativeState();
    /// <summary>
    /// Converts a failing HRESULT into a raised error: only negative values trigger
    /// _com_issue_error, so zero and positive success codes return silently.
    /// </summary>
    public static void CheckError(int hr)
    {
        if (hr < 0)
        {
            Module._com_issue_error(hr);
        }
    }
    [SpecialName]
    public unsafe static _bstr_t* BstrCopyConstruct(_bstr_t* h, _bstr_t* s)
    {
        // The wrapper's first int is a pointer to a shared data block. The copy shares that block
        // and bumps the counter at offset 8 of it instead of duplicating the string.
        int value = *(int*)s;
        *(int*)h = value;
        // A zero pointer means an empty wrapper, so there is no block to count and the copy stays
        // empty too.
        if (value != 0)
        {
            Module.InterlockedIncrement((int*)(value + 8));
        }
        return h;
    }
    public unsafe static void BstrAddRef(_bstr_t* h)
    {
        // Same counting rule as BstrCopyConstruct, applied in place: a zero data pointer is
        // skipped.
        int num = *(int*)h;
        if (num != 0)
        {
            Module.InterlockedIncrement((int*)(num + 8));
        }
    }
    public unsafe static uint BstrDataAddRef(_bstr_t.Data_t* h)
    {
        // Works on the data block directly, where the counter sits at offset 8. It returns the
        // counter as read back after the increment.
        _bstr_t.Data_t* num = (_bstr_t.Data_t*)((void*)((byte*)h + 8));
        Module.InterlockedIncrement((int*)num);
        return (uint)((*(int*)num));
    }
    [SpecialName]
    public unsafe static _variant_t* VariantCopyConstruct(_variant_t* h, _variant_t* varSrc)
    {
        // The destination is initialized first, because VariantCopy clears whatever the
        // destination holds before copying. Uninitialized memory there would be treated as a live
        // value.
        Module.VariantInit((tagVARIANT*)h);
        int num = Module.VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure this helper raises through _com_issue_error, whereas ComVariantCopyConstruct
        // records the failure inside the variant instead.
        if (num < 0)
        {
            Module._com_issue_error(num);
        }
        return h;
    }
    public static int HResultFromLastError()
    {
        // A positive last-error code keeps its low 16 bits and is ORed with a fixed high word that
        // sets the sign bit, so the result is a negative HRESULT. For example, error 5 becomes
        // 0x80070005. A zero code is returned unchanged as success.
        uint result = ((int)Module.GetLastError() > 0) ? (Module.GetLastError() & 65535u | 2147942400u) : Module.GetLastError();
        return (int)result;
    }
    [SpecialName]
    public unsafe static IClassFactoryPtr* ComPtrConstruct(IClassFactoryPtr* h)
    {
        *(int*)h = 0;
        return h;
    }
    public unsafe static IClassFactory* ComPtrDereference(IClassFactoryPtr* h)
    {
        // A zero interface pointer raises a fixed failure HRESULT instead of returning null, so
        // callers never dereference an empty pointer.
        if (*(int*)h == 0)
        {
            Module._com_issue_error(-2147467261);
        }
        return (IClassFactory*)(*(int*)h);
    }
    [SpecialName]
    public unsafe static CCritSec* CritSecConstruct(CCritSec* h)
    {
        Module.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return h;
    }
    public unsafe static void CritSecDestroy(CCritSec* h)
    {
        Module.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
    }
    public unsafe static void AutoLockRelease(CAutoLock* h)
    {
        // The lock object's first int holds the address of the critical section it entered, and
        // that section is left here.
        Module.LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(*(int*)h));
    }
    public unsafe static void UnknownDestroy(CUnknown* h)
    {
        CUnknown* baseObject;
        // The base object sits 4 bytes into the object, so the pointer is adjusted before
        // destruction. A null object stays null rather than becoming address 4.
        if (h != null)
        {
            baseObject = (CUnknown*)((byte*)h + 4);
        }
        else
        {
            baseObject = null;
        }
        Module.BaseObjectDestroy((CBaseObject*)baseObject);
    }
    public unsafe static _AMOVIESETUP_FILTER* GetSetupData(CBaseFilter* h)
    {
        // Reports no setup data, so no filter registration details come from here.
        return null;
    }
    [SpecialName]
    public unsafe static IUnknown* UnknownInterfaceConstruct(IUnknown* h)
    {
        return h;
    }
    public unsafe static sbyte* _tcsrchr(sbyte* _s1, uint _c)
    {
        // Forwards to the multibyte-aware search, casting between signed and unsigned byte
        // pointers.
        return (sbyte*)Module._mbsrchr((byte*)_s1, _c);
    }
    public unsafe static void* InterlockedExchangePointer(void** pp, void* pNew)
    {
        // The pointer is swapped as a 32-bit int, so this matches the 4-byte pointer layout used
        // throughout.
        return (void*)Module.InterlockedExchange((int*)pp, (int)pNew);
    }
    public static uint GetDefaultFlags()
    {
        return 3u;
    }
    /// <summary>
    /// Raises a structured exception with the given code and flags and no extra arguments.
    /// </summary>
    public unsafe static void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        Module.RaiseException(dwExceptionCode, dwExceptionFlags, 0u, (uint*)((void*)0));
    }
    [SpecialName]
    public unsafe static ATL.CAtlException* AtlExceptionConstruct(ATL.CAtlException* h, int hr)
    {
        *(int*)h = hr;
        return h;
    }
    public unsafe static int ComCriticalSectionInit(ATL.CComCriticalSection* h)
    {
        int result = 0;
        // Initialization may throw a structured exception. The catch turns it into an HRESULT so
        // that callers get a return code instead.
        try
        {
            Module.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)h);
        }
        catch
        {
            int num;
            // One specific exception code maps to one failure HRESULT, and any other code maps to
            // a different one. Success returns 0.
            if (-1073741801 != Marshal.GetExceptionCode())
            {
                num = -2147467259;
            }
            else
            {
                num = -2147024882;
            }
            result = num;
        }
        return result;
    }
    public unsafe static int ComCriticalSectionTerm(ATL.CComCriticalSection* h)
    {
        Module.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }
    public unsafe static HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* h)
    {
        // The instance handle is read from offset 4 of the base module structure.
        return (HINSTANCE__*)(*(int*)((byte*)h + 4));
    }
    [SpecialName]
    public unsafe static ATL.CComBSTR* ComBstrCopyConstruct(ATL.CComBSTR* h, ATL.CComBSTR* src)
    {
        int num;
        // A zero source means a null string, and the copy is null as well.
        uint num2 = (uint)(*(int*)src);
        if (num2 == 0u)
        {
            num = 0;
        }
        else
        {
            // The copy is a fresh allocation of the same byte length, so embedded zero bytes are
            // kept and the two wrappers own separate strings.
            num = (int)Module.SysAllocStringByteLen((sbyte*)(*(int*)src), Module.SysStringByteLen((ushort*)num2));
        }
        *(int*)h = num;
        // An allocation failure is detected only when the source was non-null, because a null
        // result from a null source is expected. That failure is thrown through AtlThrow.
        if (*(int*)src != 0 && num == 0)
        {
            Module.AtlThrow(-2147024882);
        }
        return h;
    }
    public unsafe static ushort* ComBstrCopy(ATL.CComBSTR* h)
    {
        // Returns a new allocation that the caller owns, or null when the wrapper holds no string.
        uint num = (uint)(*(int*)h);
        if (num == 0u)
        {
            return null;
        }
        return Module.SysAllocStringByteLen((sbyte*)(*(int*)h), Module.SysStringByteLen((ushort*)num));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool ComBstrIsEmpty(ATL.CComBSTR* h)
    {
        // Empty means only a null pointer; a non-null string of length zero counts as not empty.
        return *(int*)h == 0;
    }
    [SpecialName]
    public unsafe static ATL.CComVariant* ComVariantCopyConstruct(ATL.CComVariant* h, ATL.CComVariant* varSrc)
    {
        *(short*)h = 0;
        int num = Module.VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure the variant is not left empty: its tag is set to 10 and the failing HRESULT
        // is stored at offset 8, so the error travels with the value.
        if (num < 0)
        {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = num;
        }
        return h;
    }
    public unsafe static int ComVariantCopy(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        // Returns the HRESULT directly and leaves the destination as VariantCopy left it, unlike
        // ComVariantInternalCopy.
        return Module.VariantCopy((tagVARIANT*)h, pSrc);
    }
    public unsafe static void ComVariantInternalCopy(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        // Same failure recording as ComVariantCopyConstruct, for a variant that already exists.
        int num = Module.VariantCopy((tagVARIANT*)h, pSrc);
        if (num < 0)
        {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = num;
        }
    }
    [SpecialName]
    public unsafe static ATL.CHandle* HandleMoveConstruct(ATL.CHandle* s, ATL.CHandle* h)
    {
        *(int*)s = 0;
        // Ownership moves: the source is zeroed after its value is read, so only the destination
        // will close the handle.
        void* num = (void*)(*(int*)h);
        *(int*)h = 0;
        *(int*)s = (int)num;
        return s;
    }
    public unsafe static void HandleAttach(ATL.CHandle* s, void* h)
    {
        *(int*)s = (int)h;
    }
    public unsafe static void* HandleDetach(ATL.CHandle* h)
    {
        // Hands the handle to the caller and zeroes the field, so the wrapper no longer owns it.
        int num = *(int*)h;
        *(int*)h = 0;
        return (void*)num;
    }
    public unsafe static void WinModuleReleaseAtoms(ATL._ATL_WIN_MODULE70* h)
    {
        // Fields start at offset 32: a heap pointer, then two ints. The pointer is freed only if
        // non-zero, and all three fields are zeroed, so a second call does nothing harmful.
        ATL._ATL_WIN_MODULE70* ptr = (ATL._ATL_WIN_MODULE70*)((byte*)h + 32);
        uint num = (uint)(*(int*)ptr);
        if (num != 0u)
        {
            Module.free((void*)num);
            *(int*)ptr = 0;
        }
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)((byte*)ptr + 8) = 0;
    }
    [SpecialName]
    public unsafe static ATL.CRegKey* RegKeyMoveConstruct(ATL.CRegKey* h, ATL.CRegKey* key)
    {
        *(int*)h = 0;
        // Same ownership transfer as HandleMoveConstruct, applied to a registry key.
        HKEY__* ptr = (HKEY__*)(*(int*)key);
        *(int*)key = 0;
        *(int*)h = (int)ptr;
        return h;
    }
    public unsafe static HKEY__* RegKeyDetach(ATL.CRegKey* h)
    {
        int num = *(int*)h;
        *(int*)h = 0;
        return (HKEY__*)num;
    }
    public unsafe static void RegKeyAttach(ATL.CRegKey* h, HKEY__* hKey)
    {
        *(int*)h = (int)hKey;
    }
    public unsafe static int WinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule)
    {
        // Both a null structure and a first field other than 44 return the same failure HRESULT,
        // before any field is written.
        if (pWinModule == null)
        {
            return -2147024809;
        }
        if (*(int*)pWinModule != 44)
        {
            return -2147024809;
        }
        *(int*)((byte*)pWinModule + 28) = 0;
        return Module.ComCriticalSectionInit((ATL.CComCriticalSection*)((byte*)pWinModule + 4));
    }
    public unsafe static int AsyncReaderConnect(CAsyncReader* h, IPin* pReceivePin, _AMMediaType* pmt)
    {
        // The pin is embedded 260 bytes into the reader, so the connect call is forwarded to that
        // inner object.
        return Module.BasePinConnect((CBasePin*)((byte*)h + 260), pReceivePin, pmt);
    }
    public unsafe static int MemStreamSetPointer(CMemStream* h, long llPos)
    {
        // Valid positions run from 0 through the size at offset 32, inclusive. For a size of 100,
        // positions 0 and 100 are accepted and 101 returns 1 with the position at offset 40
        // unchanged.
        if (llPos >= 0L && llPos <= *(long*)((byte*)h + 32))
        {
            *(long*)((byte*)h + 40) = llPos;
            return 0;
        }
        return 1;
    }
    public unsafe static long MemStreamSize(CMemStream* h, long* pSizeAvailable)
    {
        *pSizeAvailable = *(long*)((byte*)h + 32);
        return *(long*)((byte*)h + 32);
    }
    public unsafe static uint MemStreamAlignment(CMemStream* h)
    {
        // An alignment of 1 means reads may start at any byte.
        return 1u;
    }
    public unsafe static void MemStreamLock(CMemStream* h)
    {
        // Lock and unlock use the critical section at offset 4 and must be called in pairs.
        Module.EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)h + 4));
    }
    public unsafe static void MemStreamUnlock(CMemStream* h)
    {
        Module.LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)h + 4));
    }
    public unsafe static int AsyncFilterSetPlayRange(CAsyncFilter* h, long startPosition, long playByteSize)
    {
        *(long*)((byte*)h + 576) = startPosition;
        *(long*)((byte*)h + 584) = playByteSize;
        return 0;
    }
    [SpecialName]
    public unsafe static IFileSourceFilter* FileSourceFilterConstruct(IFileSourceFilter* h)
    {
        return h;
    }
    public unsafe static void* BufferCBParamDelete(QuareTor.Library.VideoDec.BufferCBParam* h, uint s)
    {
        // Frees the buffer at offset 0 if present. Bit 0 of s then decides whether the parameter
        // block itself is also freed. The original pointer is returned either way.
        uint num = (uint)(*(int*)h);
        if (num != 0u)
        {
            Module.delete((void*)num);
            *(int*)h = 0;
        }
        if ((s & 1u) != 0u)
        {
            Module.delete((void*)h);
        }
        return (void*)h;
    }
    [SpecialName]
    public unsafe static ISampleGrabberCB* SampleGrabberCBConstruct(ISampleGrabberCB* h)
    {
        return h;
    }
    public unsafe static void GetBufferCBClearParam(QuareTor.Library.VideoDec.IGetBufferCB* h)
    {
        *(int*)((byte*)h + 16) = 0;
    }
    public unsafe static int GetBufferCBSampleCB(QuareTor.Library.VideoDec.IGetBufferCB* h, double SampleTime, IMediaSample* pSample)
    {
        // Every call returns the same fixed failure HRESULT, whatever the sample.
        return -2147467263;
    }
    [SpecialName]
    public unsafe static QuareTor.Library.VideoDec.BufferCBParam* BufferCBParamConstruct(QuareTor.Library.VideoDec.BufferCBParam* h)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        *(int*)((byte*)h + 16) = (int)Module.CreateEventA((_SECURITY_ATTRIBUTES*)((void*)0), 0, 0, (sbyte*)((void*)0));
        return h;
    }
    public unsafe static void BufferCBParamDestroy(QuareTor.Library.VideoDec.BufferCBParam* h)
    {
        // Releases only the buffer at offset 0 and zeroes the pointer. The event handle at offset
        // 16 is left as is.
        uint num = (uint)(*(int*)h);
        if (num != 0u)
        {
            Module.delete((void*)num);
            *(int*)h = 0;
        }
    }
    public unsafe static void BufferCBParamFreeBuffer(QuareTor.Library.VideoDec.BufferCBParam* h)
    {
        // Zeroing the pointer after freeing lets this be called repeatedly, or before
        // BufferCBParamAllocate reuses the block.
        uint num = (uint)(*(int*)h);
        if (num != 0u)
        {
            Module.delete((void*)num);
            *(int*)h = 0;
        }
    }
    public unsafe static int BufferCBParamAllocate(QuareTor.Library.VideoDec.BufferCBParam* h, int bitCount, int width, int height)
    {
        // Only 24-bit pixels are supported: three bytes per pixel. Any other depth returns -1
        // without touching the block.
        if (bitCount != 24)
        {
            return -1;
        }
        // The size is computed in int arithmetic, so width times height times 3 must fit in an
        // int. For 640 by 480, 640 * 480 * 3 = 921600 bytes. The size is stored even if the
        // allocation then fails.
        int num = width * height * 3;
        *(int*)((byte*)h + 4) = num;
        int num2 = (int)Module.AllocateNativeMemory((uint)num);
        *(int*)h = num2;
        // The result starts at -1, and ~(-1) gives 0 when memory was obtained, so 0 means success
        // and -1 means failure.
        int result = -1;
        if (num2 != 0)
        {
            result = ~result;
        }
        return result;
    }
    [SpecialName]
    public unsafe static ATL.CAtlArray* AtlArrayConstruct(ATL.CAtlArray* h)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        return h;
    }
    public unsafe static void AtlArrayDestroy(ATL.CAtlArray* h)
    {
        // Frees the data only when present and then zeroes all fields, which leaves the array
        // empty and reusable.
        uint num = (uint)(*(int*)h);
        if (num != 0u)
        {
            Module.free((void*)num);
            *(int*)h = 0;
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
    }
    public unsafe static int AtlArrayGetSize(ATL.CAtlArray* h)
    {
        return *(int*)((byte*)h + 4);
    }
    public unsafe static void AtlArrayRemoveAll(ATL.CAtlArray* h)
    {
        uint num = (uint)(*(int*)h);
        if (num != 0u)
        {
            Module.free((void*)num);
            *(int*)h = 0;
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
    }
    public unsafe static ushort* AtlArrayGetAt(ATL.CAtlArray* h, int nIndex)
    {
        // Indices from 0 to count minus 1 are valid. Each element is 2 bytes, so index 3 resolves
        // to the data pointer plus 6.
        if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 4))
        {
            return (ushort*)(nIndex * 2 + *(int*)h);
        }
        // An index out of range raises a structured exception instead of reading memory. The null
        // return is reached only if that exception is continued.
        Module.RaiseException(3221225612u, 1u, 0u, (uint*)((void*)0));
        return null;
    }
    public static int DllRegisterServer()
    {
        // Both registration entry points share one routine: argument 1 registers and 0
        // unregisters.
        return Module.AMovieDllRegisterServer2(1);
    }
    public static int DllUnregisterServer()
    {
        return Module.AMovieDllRegisterServer2(0);
    }
    public unsafe static int DllMain(void* hModule, uint dwReason, void* lpReserved)
    {
        // Forwards the entry call unchanged, casting the module handle to the instance type.
        return Module.DllEntryPoint((HINSTANCE__*)hModule, dwReason, lpReserved);
    }
    public unsafe static CUnknown* CreateInstance(IUnknown* __unnamed000, int* __unnamed001)
    {
        // 592 bytes are allocated for the filter object, which covers the fields up to offset 584
        // used by AsyncFilterSetPlayRange.
        CAsyncFilter* ptr = (CAsyncFilter*)((void*)Module.@new(592u));
        bool flag = false;
        CAsyncFilter* result;
        try
        {
            // A failed allocation leads to a null result with no construction attempted.
            if (ptr != null)
            {
                result = Module.CAsyncFilterConstruct(ptr, __unnamed000, __unnamed001);
                flag = true;
                return (CUnknown*)result;
            }
            result = null;
            flag = true;
        }
        finally
        {
            // The flag is still false only if construction threw. In that case the raw block is
            // freed so it does not leak, and the exception keeps propagating.
            if (!flag)
            {
                Module.delete((void*)ptr);
            }
        }
        return (CUnknown*)result;
    }
}
