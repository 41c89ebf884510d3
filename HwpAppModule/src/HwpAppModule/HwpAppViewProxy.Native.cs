/*
 * Connects managed view proxies to their native engine views. HwpAppViewSiteProxy holds a GCHandle
 * to the managed view as an int. Its implicit conversion copies that value into a block from
 * Module1.@new, and Delete frees the handle, then the block. Both view classes build a site from
 * themselves and create the native view with it and the frame's and document's native objects.
 * They then wrap the native view's engine view and a marker, and Finalize_native undoes this.
 */
using System;
using System.Runtime.InteropServices;
using HwpEngineWrapper;

namespace HwpAppModule
{
    /// <summary>
    /// Native site the engine's view is given: a handle to the managed view proxy.
    /// </summary>
    public unsafe struct HwpAppViewSiteProxy
    {
        public int m_hView;

        public HwpAppViewSiteProxy(IHwpAppViewCli view)
        {
            // The normal handle keeps the managed view reachable until Delete frees it.
            m_hView = GCHandle.ToIntPtr(GCHandle.Alloc(view)).ToInt32();
        }

        public static implicit operator HwpAppViewSiteProxy*(HwpAppViewSiteProxy site)
        {
            HwpAppViewSiteProxy* p = (HwpAppViewSiteProxy*)Module1.@new((uint)sizeof(HwpAppViewSiteProxy));
            *p = site;
            return p;
        }

        public static void Delete(HwpAppViewSiteProxy* site)
        {
            GCHandle.FromIntPtr((IntPtr)site->m_hView).Free();
            TalretecFoundationModule.ModuleSupport.Ptr_free(site);
        }
    }

    public partial class HwpAppViewProxy
    {
        public unsafe HwpAppViewProxy(HwpFrameProxy frame, HwpAppDocProxy doc)
        {
            m_Frame = frame;
            m_AppDoc = doc;
            // m_NativeSite is a pointer, so this assignment goes through the implicit conversion
            // and allocates the native copy.
            m_NativeSite = new HwpAppViewSiteProxy(this);
            m_Native = new CHFrameAppView(m_NativeSite, frame.GetNative(), doc.GetNative());
            m_View = new HwpViewProxy(m_Native->GetHwpView());
            m_Marker = new HwpMarker(m_View);
        }

        private unsafe void Finalize_native()
        {
            // Returning when m_Native is null makes a second call do nothing; the native view is
            // freed before the site it was created with.
            if (m_Native == null)
                return;
            TalretecFoundationModule.ModuleSupport.Ptr_free(m_Native);
            m_Native = null;
            HwpAppViewSiteProxy.Delete(m_NativeSite);
            m_NativeSite = null;
        }
    }

    public partial class HwpFrameCompViewCli
    {
        public unsafe HwpFrameCompViewCli(HwpFrameProxy frame, HwpAppDocProxy doc)
        {
            m_Frame = frame;
            m_AppDoc = doc;
            // Same steps and order as HwpAppViewProxy, with CHwpFrameCompView as the native
            // object.
            m_NativeSite = new HwpAppViewSiteProxy(this);
            m_Native = new CHwpFrameCompView(m_NativeSite, frame.GetNative(), doc.GetNative());
            m_View = new HwpViewProxy(m_Native->GetHwpView());
            m_Marker = new HwpMarker(m_View);
        }

        private unsafe void Finalize_native()
        {
            if (m_Native == null)
                return;
            TalretecFoundationModule.ModuleSupport.Ptr_free(m_Native);
            m_Native = null;
            HwpAppViewSiteProxy.Delete(m_NativeSite);
            m_NativeSite = null;
        }
    }
}
