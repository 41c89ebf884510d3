using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HwordAppModule;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct NativeValueBox
{
    /// <summary>
    /// Native copy routine for this 4-byte native value.
    /// </summary>
    [SpecialName]
    public static void CopyFrom(NativeValueBox* a1, NativeValueBox* a2)
    {
        Module1.ye(a1, a2);
    }
    /// <summary>
    /// Native destructor; call it once per constructed value.
    /// </summary>
    [SpecialName]
    public static void Destroy(NativeValueBox* self)
    {
        Module1.yd(self);
    }
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct NativeValueSlot
{
    [SpecialName]
    public static void CopyFrom(NativeValueSlot* a1, NativeValueSlot* a2)
    {
        Module1.zk(a1, a2);
    }
    [SpecialName]
    public static void Destroy(NativeValueSlot* self)
    {
        Module1.zj(self);
    }
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct NativeValueCell
{
    [SpecialName]
    public static void CopyFrom(NativeValueCell* a1, NativeValueCell* a2)
    {
        Module1.zi(a1, a2);
    }
    [SpecialName]
    public static void Destroy(NativeValueCell* self)
    {
        Module1.zh(self);
    }
}
