using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HwordAppModule;

// struct CTalretecStringW
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CTalretecStringW
{
    /// <summary>
    /// Native copy of a 4-byte string handle from source into destination.
    /// </summary>
    [SpecialName]
    public static void CopyFrom(CTalretecStringW* destination, CTalretecStringW* source)
    {
        Module1.CopyStringW(destination, source);
    }
    /// <summary>
    /// Native destructor for the string handle.
    /// </summary>
    [SpecialName]
    public static void Destroy(CTalretecStringW* self)
    {
        Module1.DestroyStringW(self);
    }
}
