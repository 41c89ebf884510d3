/*
 * Links a managed frame proxy and document proxy with a native document view, a native app view
 * and a native view site. The constructor records the two proxies. InitNative later supplies the
 * native view pointers and SetSite builds the native site from a managed site. Until those calls,
 * GetWindowHandle yields a zero handle and GetViewSite yields null. Destroy frees the app view and
 * the site and nulls their fields, so calling it again does nothing.
 */
namespace HwordAppModule
{
    using System;
    using System.Security;
    using System.Security.Permissions;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class HwordViewProxy : IDisposable {
        protected unsafe IDocumentView* m_NativeView;
        protected HwordFrameProxy m_FrameProxy;
        protected unsafe CHwordFrameAppView* m_NativeAppView;
        protected HwordDocProxy m_DocProxy;
        /// <summary>
        /// Managed site given to SetSite. m_NativeSite is the native wrapper built from it, and
        /// Destroy frees only that wrapper.
        /// </summary>
        protected IHwordViewSiteProxy m_Site;
        protected unsafe HwordViewSiteProxy* m_NativeSite;

        public unsafe HwordViewProxy(HwordFrameProxy frame,HwordDocProxy doc) {
            this.m_NativeView = null;
            this.m_FrameProxy = frame;
            this.m_NativeAppView = null;
            this.m_DocProxy = doc;
        }

        /// <summary>
        /// Explicit disposal also drops the frame link, so GetNativeFrame returns null afterwards.
        /// The finalizer path keeps the frame link.
        /// </summary>
        private void reset() {
            this.m_FrameProxy = null;
            this.Destroy();
        }

        private void reset_unexpected() {
            this.Destroy();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsSupportScroll(int bar) {
            return false;
        }

        /// <summary>
        /// Each pointer is nulled right after it is released, which keeps a second Destroy, or
        /// Dispose after Destroy, from releasing it twice.
        /// </summary>
        public virtual unsafe void Destroy() {
            CHwordFrameAppView* appView = this.m_NativeAppView;
            if (appView != null)
            {
                Module1.DestroyAppView(appView);
                this.m_NativeAppView = null;
            }
            HwordViewSiteProxy* siteProxy = this.m_NativeSite;
            if (siteProxy != null)
            {
                // The site is first torn down through Module1.ReleaseViewSite and then its 12-byte block is
                // freed with a sized delete.
                Module1.ReleaseViewSite(siteProxy);
                Module1.delete(siteProxy, 12);
                this.m_NativeSite = null;
            }
        }

        /// <summary>
        /// Stores both pointers as given. The app view set here is what Destroy later hands to
        /// DestroyAppView.
        /// </summary>
        public unsafe void InitNative(IDocumentView* view, CHwordFrameAppView* appView) {
            this.m_NativeView = view;
            this.m_NativeAppView = appView;
        }

        /// <summary>
        /// Creates a new native wrapper for the site each time it is called. Destroy later releases
        /// it.
        /// </summary>
        public unsafe void SetSite(IHwordViewSiteProxy site) {
            this.m_Site = site;
            this.m_NativeSite = HwordViewSiteProxy.Create(site);
        }

        public HwordFrameProxy GetFrameProxy() {
            return this.m_FrameProxy;
        }
        public unsafe IDocumentView* GetNativeView() {
            return this.m_NativeView;
        }
        /// <summary>
        /// Goes through the frame proxy rather than holding its own pointer, so after reset clears
        /// m_FrameProxy this returns null.
        /// </summary>
        public unsafe CHwordFrame* GetNativeFrame() {
            HwordFrameProxy frameProxy = this.m_FrameProxy;
            if (frameProxy != null)
            {
                return frameProxy.GetNativeFrame();
            }
            return null;
        }

        public virtual void SetFocus()
        {
        }


        public virtual void Serialize([MarshalAs(UnmanagedType.U1)] bool isSave)
        {
        }

        /// <summary>
        /// Returns IntPtr.Zero when no app view is set, for example before InitNative or after
        /// Destroy. Otherwise it wraps the window the native app view reports.
        /// </summary>
        public virtual unsafe IntPtr GetWindowHandle() {
            CHwordFrameAppView* appView = this.m_NativeAppView;
            if (appView == null)
            {
                return IntPtr.Zero;
            }
            HWND__* hwnd = Module1.GetAppViewWindow(appView);
            return new IntPtr(hwnd);
        }
        /// <summary>
        /// Ignores zoom and always returns 0.
        /// </summary>
        public int GetZoomSize(int zoom) {
            return 0;
        }

        public unsafe void OnCoreEventAtRullerManager(int eventid) {
            Module1.SendAppViewRulerEvent(this.m_NativeAppView, eventid);
        }

        /// <summary>
        /// Reinterprets the native site wrapper as the IHwordViewSite interface pointer. It is null
        /// when SetSite has not run or Destroy has freed the site.
        /// </summary>
        public unsafe IHwordViewSite* GetViewSite() {
            return (IHwordViewSite*)this.m_NativeSite;
        }
        public virtual unsafe CHwordFrameAppView* GetNativeAppView() {
            return this.m_NativeAppView;
        }

        public virtual void UpdateResetPage() { }

        /// <summary>
        /// A true value comes from Dispose() and routes to reset, which also drops the frame link.
        /// False routes to reset_unexpected, which only calls Destroy.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing)
            {
                this.reset();
            }
            else
            {
                this.reset_unexpected();
            }
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
