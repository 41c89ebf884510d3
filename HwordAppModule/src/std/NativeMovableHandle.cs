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
        /// Moves ownership: the pointer in source goes to destination and source becomes null, so
        /// only destination releases it. Any earlier value in destination is overwritten without
        /// being released.
        /// </summary>
        [SpecialName]
        public static void MoveFrom(NativeMovableHandle* destination, NativeMovableHandle* source)
        {
            Talretec.Shape.ColorEffect* handle = *(Talretec.Shape.ColorEffect**)source;
            *(Talretec.Shape.ColorEffect**)source = null;
            *(Talretec.Shape.ColorEffect**)destination = handle;
        }
        /// <summary>
        /// Native release of the held handle.
        /// </summary>
        [SpecialName]
        public static void ReleaseHandle(NativeMovableHandle* self)
        {
            Module1.ReleaseMovableHandle(self);
        }
    }
}
