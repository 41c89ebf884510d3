using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HwordAppModule;

// struct CTalretecStringW
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CTalretecStringW
{
    /// <summary>
    /// Native copy of a 4-byte string handle from a2 into a1.
    /// </summary>
    [SpecialName]
    public static void CopyFrom(CTalretecStringW* a1, CTalretecStringW* a2)
    {
        Module1.ape(a1, a2);
    }
    /// <summary>
    /// Native destructor for the string handle.
    /// </summary>
    [SpecialName]
    public static void Destroy(CTalretecStringW* self)
    {
        Module1.any(self);
    }
}
