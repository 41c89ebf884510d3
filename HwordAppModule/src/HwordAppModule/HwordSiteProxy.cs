/*
 * Gives the native engine a site object for each host-side interface. Each Create allocates a
 * small native block through Module1.@new and leaves its first int, the engine interface slot,
 * zero. It stores a GCHandle to the managed site in the second int, so native code can find the
 * host object again. The 12-byte view sites also get a zeroed third int. The five interfaces are
 * empty markers that only type the site passed to each Create, and HwordFrameViewSiteProxy alone
 * has Site_dtor to free its handle.
 */
using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// ! @brief Host 쪽 Site 인터페이스
    public interface IHwordAppSiteProxy { }
    public interface IHwordFrameSiteProxy { }
    public interface IHwordAppViewSiteProxy { }
    public interface IHwordFrameViewSiteProxy { }
    public interface IHwordViewSiteProxy { }

    /// <summary>
    /// Native site given to the engine: +0 the engine interface slot, +4 the GCHandle of the host's
    /// managed site.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct HwordAppSiteProxy
    {
        internal int m_Vtbl, m_Site;

        public static HwordAppSiteProxy* Create(IHwordAppSiteProxy site)
        {
            return (HwordAppSiteProxy*)NewSite(site, 8u);
        }

        /// <summary>
        /// Shared allocator for all five proxies: size is 8 or 12 and decides whether the third int
        /// is cleared. For example, 12 writes p[0], p[1] and p[2].
        /// </summary>
        internal static int* NewSite(object site, uint size)
        {
            int* p = (int*)Module1.@new(size);
            p[0] = 0;
            // GCHandle.Alloc makes a normal handle, which keeps the site reachable until it is
            // freed. Its address is stored as a 32-bit int, and IntPtr.ToInt32 throws
            // OverflowException if it does not fit.
            p[1] = GCHandle.ToIntPtr(GCHandle.Alloc(site)).ToInt32();
            if (size > 8u)
            {
                p[2] = 0;
            }
            return p;
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct HwordFrameSiteProxy
    {
        internal int m_Vtbl, m_Site;

        public static HwordFrameSiteProxy* Create(IHwordFrameSiteProxy site)
        {
            return (HwordFrameSiteProxy*)HwordAppSiteProxy.NewSite(site, 8u);
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct HwordAppViewSiteProxy
    {
        internal int m_Vtbl, m_Site;

        public static HwordAppViewSiteProxy* Create(IHwordAppViewSiteProxy site)
        {
            return (HwordAppViewSiteProxy*)HwordAppSiteProxy.NewSite(site, 12u);
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct HwordFrameViewSiteProxy
    {
        internal int m_Vtbl, m_Site;

        public static HwordFrameViewSiteProxy* Create(IHwordFrameViewSiteProxy site)
        {
            return (HwordFrameViewSiteProxy*)HwordAppSiteProxy.NewSite(site, 8u);
        }

        public void Site_dtor()
        {
            // A zero m_Site marks the handle as already freed, so a second call does nothing.
            if (m_Site != 0)
            {
                GCHandle.FromIntPtr(new System.IntPtr(m_Site)).Free();
                m_Site = 0;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct HwordViewSiteProxy
    {
        internal int m_Vtbl, m_Site;

        public static HwordViewSiteProxy* Create(IHwordViewSiteProxy site)
        {
            return (HwordViewSiteProxy*)HwordAppSiteProxy.NewSite(site, 12u);
        }
    }
}
