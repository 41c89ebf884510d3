// Stands in for the suite framework's native heap (TalretecOfficeUtil): blocks in the low 4 GB, and
// native objects that hold a GCHandle (as an int at +0) to their managed state.
using System;
using System.Runtime.InteropServices;

namespace TalretecOfficeUtil
{
    public struct IOfficeFrameworkSite { }

    public static unsafe class LowHeap
    {
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr len, int prot, int flags, int fd, IntPtr off);
        [DllImport("libc")]
        static extern int munmap(IntPtr addr, UIntPtr len);

        static long s_Hint = 0x10000000;

        // The block size is kept in the 8 bytes before the block.
        public static void* New(uint size)
        {
            int flags = 0x22 | (RuntimeInformation.ProcessArchitecture == Architecture.X64 ? 0x40 : 0);
            IntPtr p = mmap(new IntPtr(s_Hint), new UIntPtr(size + 8u), 3, flags, -1, IntPtr.Zero);
            if (p == new IntPtr(-1) || (ulong)p.ToInt64() + size + 8 > 0x100000000UL)
                throw new OutOfMemoryException("no native memory below 4 GB");
            s_Hint = p.ToInt64() + ((size + 8 + 4095) & ~4095);
            *(long*)p = size;
            return (byte*)p + 8;
        }

        public static void Delete(void* p)
        {
            if (p != null)
                munmap(new IntPtr((byte*)p - 8), new UIntPtr((ulong)(*((long*)p - 1) + 8)));
        }

        public static T* Wrap<T>(object state, uint size = 4) where T : unmanaged
        {
            int* p = (int*)New(size);
            *p = GCHandle.ToIntPtr(GCHandle.Alloc(state)).ToInt32();
            return (T*)p;
        }

        public static S State<S>(void* p) where S : class
        {
            return (S)GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Target;
        }

        public static void Free(void* p)
        {
            GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Free();
            Delete(p);
        }
    }
}
