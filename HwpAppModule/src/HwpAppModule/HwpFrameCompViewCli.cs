/*
 * Wraps a native CHwpFrameCompView so managed code can drive a view inside a composite frame. It
 * forwards to the native view much as HwpAppViewProxy does, converting native integer results into
 * bool by comparing them with 1. Each scroll is followed here by a ruler update. GetNative upcasts
 * to CHFrameAppView*, so callers that take IHwpAppViewCli, such as the frame's view-selection
 * methods, can use this view too. Dispose(true) goes through Finalize, which calls
 * Finalize_native, and Dispose(false) calls Finalize_native directly.
 */
using System;
using Talretec.Office.UI;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using HwpEngineWrapper;

namespace HwpAppModule
{
    public partial class HwpFrameCompViewCli : IHwpAppViewCli, IDisposable
    {
        /// <summary>
        /// Held as the composite view type; GetNative upcasts it to the general view type when
        /// another component needs it.
        /// </summary>
        unsafe CHwpFrameCompView* m_Native;
        unsafe HwpAppViewSiteProxy* m_NativeSite;

        HwpAppDocProxy m_AppDoc;
        HwpFrameProxy m_Frame;
        HwpMarker m_Marker;
        HwpViewProxy m_View;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Finalize()
        {
            Finalize_native();
        }
        

        unsafe public void SetRuler(HwpRulerCli horzRulerCli, HwpRulerCli vertRulerCli)
        {
            // Both rulers must be given, or the native rulers are left as they were.
            if (horzRulerCli != null && vertRulerCli != null)
                m_Native->SetRuler(horzRulerCli.GetNative(), vertRulerCli.GetNative());
        }

        unsafe public void RefreshScrollBar()
        {
            m_Native->RefreshScrollBar();
        }

        unsafe public void OnVScroll(int command, int pos)
        {
            m_Native->OnVScroll(command, pos);
            // The ruler is refreshed after each vertical scroll so it follows the new scroll
            // position.
            m_Native->UpdateRulerInfo();
        }

        unsafe public void OnHScroll(int command, int pos)
        {
            m_Native->OnHScroll(command, pos);
            // The ruler is refreshed after each horizontal scroll, just as it is for vertical
            // scrolling.
            m_Native->UpdateRulerInfo();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ChangeMemoListView(HwpFrameCompViewCli newAppViewProxy)
        {
            // The other view's pointer arrives as CHFrameAppView* through its GetNative; a null
            // argument is not guarded.
            return (m_Native->ChangeMemoListView(newAppViewProxy.GetNative()) == 1);
        }

        unsafe public virtual CHFrameAppView* GetNative()
        {
            // Upcast to the general view type, which the frame and other general-view callers
            // expect.
            return (CHFrameAppView*)m_Native;
        }

        public virtual HwpMarker GetMarker()
        {
            return m_Marker;
        }

        public virtual HwpViewProxy GetHwpView()
        {
            return m_View;
        }

        unsafe public virtual int GetContextID(int x, int y)
        {
            return (int)m_Native->GetContextID(x, y);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public virtual bool OnContextMenu(IntPtr wParam, IntPtr lParam)
        {
            return m_Native->OnContextMenu(wParam.ToPointer(), lParam.ToPointer()) == 1;
        }

        unsafe public virtual UInt32 GetViewFlag()
        {
            return m_Native->GetViewFlag();
        }


        unsafe public virtual void SetViewFlagEx(uint flag, [MarshalAs(UnmanagedType.U1)] bool adjust)
        {
            // The native side takes a byte, so the adjust flag becomes 1 or 0.
            m_Native->SetViewFlagEx(flag, adjust ? (byte)1 : (byte)0);
        }

        unsafe public void OnResized(int width, int height)
        {
            m_Native->OnResized(width, height);
        }

        unsafe public void UpdateRulerInfo()
        {
            m_Native->UpdateRulerInfo();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Finalize calls Finalize_native, so both branches release the same native state.
            if (disposing) {
                Finalize();
            }
            else {
                Finalize_native();
            }
        }
    }
}
