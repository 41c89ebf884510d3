// Stands in for the suite's VBA host (TalretecVBA): its native heap in the low 4 GB and its smart
// pointer ControlPtr, whose first field is the ITalretecVBAHIControl* it holds.
using System;
using System.Runtime.InteropServices;
using TalretecVBAHI;

namespace TalretecVBA
{
    public unsafe struct ControlPtr
    {
        public ITalretecVBAHIControl* p;

        // The smart pointers made and not yet deleted.
        public static int Live;

        public static implicit operator ITalretecVBAHIControl*(ControlPtr v)
        {
            return v.p;
        }

        public static ControlPtr* New(ITalretecVBAHIControl* p)
        {
            ControlPtr* b = (ControlPtr*)LowHeap.New(8);
            b->p = p;
            Live++;
            return b;
        }

        public static void Delete(ControlPtr* b)
        {
            if (b != null) Live--;
            LowHeap.Delete(b);
        }
    }

    public static unsafe class LowHeap
    {
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr len, int prot, int flags, int fd, IntPtr off);
        [DllImport("libc")]
        static extern int munmap(IntPtr addr, UIntPtr len);

        static long s_Hint = 0x20000000;

        // The block size is kept in the 8 bytes before the block.
        public static void* New(uint size)
        {
            int flags = 0x22 | (RuntimeInformation.ProcessArchitecture == Architecture.X64 ? 0x40 : 0);
            IntPtr p = mmap(new IntPtr(s_Hint), new UIntPtr(size + 8u), 3, flags, -1, IntPtr.Zero);
            if (p == new IntPtr(-1) || (ulong)p.ToInt64() + size + 8 > 0x80000000UL)
                throw new OutOfMemoryException("no native memory below 2 GB");
            s_Hint = p.ToInt64() + ((size + 8 + 4095) & ~4095);
            *(long*)p = size;
            return (byte*)p + 8;
        }

        public static void Delete(void* p)
        {
            if (p != null)
                munmap(new IntPtr((byte*)p - 8), new UIntPtr((ulong)(*((long*)p - 1) + 8)));
        }

        // A native struct whose first int is a GCHandle to its managed state.
        public static T* Wrap<T>(object state) where T : unmanaged
        {
            int* p = (int*)New(4);
            *p = GCHandle.ToIntPtr(GCHandle.Alloc(state)).ToInt32();
            return (T*)p;
        }

        public static object State(int handle)
        {
            return GCHandle.FromIntPtr(new IntPtr(handle)).Target;
        }
    }
}
