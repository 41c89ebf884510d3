// Stands in for the suite framework's native service modules (TalretecFoundationModule, TalretecBaseModule,
// TalretecOfficeModule, TalretecFrameAutomation): low-memory blocks, string marshalling, the frame automation site.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TalretecFoundationModule
{
    public static unsafe class ModuleSupport
    {
        [DllImport("libc")] static extern IntPtr mmap(IntPtr addr, UIntPtr len, int prot, int flags, int fd, IntPtr off);
        [DllImport("libc")] static extern int munmap(IntPtr addr, UIntPtr len);
        static readonly Dictionary<long, uint> s_blocks = new Dictionary<long, uint>();
        static long s_hint = 0x10000000;

        /// <summary>Zeroed block in the low 4 GB, or null when none can be had.</summary>
        public static void* Ptr_new(uint size)
        {
            if (size > 0x7FFFF000) return null;
            int flags = 0x22 | (RuntimeInformation.ProcessArchitecture == Architecture.X64 ? 0x40 : 0);
            IntPtr p = mmap((IntPtr)s_hint, (UIntPtr)(size + 1), 3, flags, -1, IntPtr.Zero);
            if (p == (IntPtr)(-1) || (ulong)p >= 0x80000000UL) {
                if (p != (IntPtr)(-1)) munmap(p, (UIntPtr)(size + 1));
                return null;
            }
            s_hint = (long)p + ((size + 4096) & ~4095L);
            lock (s_blocks) s_blocks[(long)p] = size + 1;
            return (void*)p;
        }

        public static void Ptr_free(void* p)
        {
            uint size;
            lock (s_blocks) {
                if (!s_blocks.TryGetValue((long)p, out size)) return;
                s_blocks.Remove((long)p);
            }
            munmap((IntPtr)p, (UIntPtr)size);
        }
    }
}

namespace TalretecBaseModule
{
    public static unsafe class MarshalUtil
    {
        public static string ToNetString(ushort* s)
        {
            return s == null ? null : new string((char*)s);
        }

        /// <summary>Zero-terminated UTF-16 copy in low native memory.</summary>
        public static ushort* ToNative(string s)
        {
            ushort* p = (ushort*)TalretecFoundationModule.ModuleSupport.Ptr_new((uint)(s.Length + 1) * 2);
            for (int i = 0; i < s.Length; i++) p[i] = s[i];
            return p;
        }
    }
}

namespace TalretecFrameAutomation
{
    /// <summary>Native automation site: keeps a handle to the host's managed site.</summary>
    public struct IFrameAutomationSite
    {
        public int m_hSite;

        public TalretecOfficeModule.IFrameAutomationSiteCli GetSiteCli()
        {
            return (TalretecOfficeModule.IFrameAutomationSiteCli)GCHandle.FromIntPtr((IntPtr)m_hSite).Target;
        }
    }
}

namespace TalretecOfficeModule
{
    public interface IFrameAutomationSiteCli { }

    public static unsafe class FrameAutomationSiteCreator
    {
        public static IntPtr CreateFrameAutomationSite(IFrameAutomationSiteCli site)
        {
            var p = (TalretecFrameAutomation.IFrameAutomationSite*)TalretecFoundationModule.ModuleSupport.Ptr_new(4);
            p->m_hSite = GCHandle.ToIntPtr(GCHandle.Alloc(site)).ToInt32();
            return (IntPtr)p;
        }
    }
}
