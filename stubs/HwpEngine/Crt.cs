// Stands in for the C runtime and MFC entry points the word processor's glue calls (operator new/delete, memmove,
// the invalid-parameter handler, CCmdTarget reference counting and interface lookup, GUID, std::basic_string).
using System;
using System.Runtime.InteropServices;
using TalretecFoundationModule;

public static unsafe class Crt
{
    public static void* @new(uint size) { return ModuleSupport.Ptr_new(size); }
    public static void delete(void* p) { ModuleSupport.Ptr_free(p); }
    public static void memmove(void* dest, void* src, uint count)
    {
        var bytes = new byte[count];
        Marshal.Copy((IntPtr)src, bytes, 0, (int)count);
        Marshal.Copy(bytes, 0, (IntPtr)dest, (int)count);
    }

    public static void _invalid_parameter_noinfo_noreturn()
    {
        throw new InvalidOperationException("invalid parameter");
    }
}

public struct _GUID
{
    public uint Data1;
    public ushort Data2, Data3;
    public ulong Data4;
}

/// <summary>MFC command target header: vtable slot, then the reference count.</summary>
public unsafe struct CCmdTarget
{
    public int m_vtbl;
    public int m_dwRef;

    public uint ExternalAddRef() { return (uint)++m_dwRef; }
    public uint ExternalRelease() { return (uint)--m_dwRef; }

    /// <summary>Only IUnknown is known to a bare target; it answers with the object itself.</summary>
    public uint ExternalQueryInterface(_GUID* iid, void** ppvObj)
    {
        if (iid->Data1 == 0 && iid->Data2 == 0 && iid->Data3 == 0 && iid->Data4 == 0x46000000000000C0UL) {
            fixed (CCmdTarget* self = &this) *ppvObj = self;
            ExternalAddRef();
            return 0;
        }
        *ppvObj = null;
        return 0x80004002;
    }
}

namespace cli.std
{
    public unsafe struct basic_string<T> where T : unmanaged
    {
        public uint _Ptr;

        public T* _Myptr() { return (T*)_Ptr; }
    }
}
