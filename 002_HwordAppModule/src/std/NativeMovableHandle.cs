using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HwordAppModule;

namespace std
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal unsafe struct NativeMovableHandle
    {
        /// <summary>
        /// Moves ownership: the pointer in a2 goes to a1 and a2 becomes null, so only a1 releases
        /// it. Any earlier value in a1 is overwritten without being released.
        /// </summary>
        [SpecialName]
        public static void MoveFrom(NativeMovableHandle* a1, NativeMovableHandle* a2)
        {
            Talretec.Shape.ColorEffect* v2;
            v2 = *(Talretec.Shape.ColorEffect**)a2;
            *(Talretec.Shape.ColorEffect**)a2 = null;
            *(Talretec.Shape.ColorEffect**)a1 = v2;
        }
        /// <summary>
        /// Native release of the held handle.
        /// </summary>
        [SpecialName]
        public static void ReleaseHandle(NativeMovableHandle* self)
        {
            Module1.zr(self);
        }
    }
}
