/*
 * Declares three 4-byte native value types, each with a static copy routine and a destructor that
 * forward pointers to Module1. Managed code can then copy or tear one down in place without
 * knowing its contents.
 */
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
    public static void CopyFrom(NativeValueBox* destination, NativeValueBox* source)
    {
        Module1.CopyValueBox(destination, source);
    }
    /// <summary>
    /// Native destructor; call it once per constructed value.
    /// </summary>
    [SpecialName]
    public static void Destroy(NativeValueBox* self)
    {
        Module1.DestroyValueBox(self);
    }
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct NativeValueSlot
{
    /// <summary>
    /// Same shape as NativeValueBox: CopyFrom forwards both pointers to Module1.CopyValueSlot, and
    /// Destroy below forwards to Module1.DestroyValueSlot.
    /// </summary>
    [SpecialName]
    public static void CopyFrom(NativeValueSlot* destination, NativeValueSlot* source)
    {
        Module1.CopyValueSlot(destination, source);
    }
    [SpecialName]
    public static void Destroy(NativeValueSlot* self)
    {
        Module1.DestroyValueSlot(self);
    }
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct NativeValueCell
{
    /// <summary>
    /// NativeValueCell repeats the pattern with Module1.CopyValueCell and Module1.DestroyValueCell.
    /// </summary>
    [SpecialName]
    public static void CopyFrom(NativeValueCell* destination, NativeValueCell* source)
    {
        Module1.CopyValueCell(destination, source);
    }
    [SpecialName]
    public static void Destroy(NativeValueCell* self)
    {
        Module1.DestroyValueCell(self);
    }
}
