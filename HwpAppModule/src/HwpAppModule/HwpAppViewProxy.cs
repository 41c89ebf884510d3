/*
 * Wraps a native CHFrameAppView pointer so managed code can drive one application view. Almost
 * every method forwards to m_Native unchanged, turning native integer results into bool by
 * comparing them with 1 and turning bool arguments into byte 1 or 0. The marker and engine view
 * fields are handed out as they are by GetMarker and GetHwpView. Dispose(true) goes through
 * Finalize and Dispose(false) calls Finalize_native, so both paths end in Finalize_native.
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
    public partial class HwpAppViewProxy : IHwpAppViewCli, IDisposable
    {
        /// <summary>
        /// The wrapped native view is dereferenced by the forwarding methods with no null check, so
        /// it must be set before any of them runs.
        /// </summary>
        unsafe CHFrameAppView* m_Native;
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
            // Both rulers are required; if either is null the native call is skipped and the
            // current rulers stay as they were.
            if (horzRulerCli != null && vertRulerCli != null)
                m_Native->SetRuler(horzRulerCli.GetNative(), vertRulerCli.GetNative());

        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsMasterPageView()
        {
            // Only a native result of exactly 1 counts as true, so a result of 2 gives false.
            return (m_Native->IsMasterPageView() == 1);
        }

        unsafe public void OnVScroll(int command, int pos)
        {
            m_Native->OnVScroll(command, pos);
        }

        unsafe public void OnHScroll(int command, int pos)
        {
            m_Native->OnHScroll(command, pos);
        }

        unsafe public void RefreshScrollBar()
        {
            m_Native->RefreshScrollBar();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ChangeMemoListView(HwpAppViewProxy newAppViewProxy)
        {
            // The other proxy must not be null, since its native pointer is read directly.
            return (m_Native->ChangeMemoListView(newAppViewProxy.GetNative()) == 1);
        }

        unsafe public virtual CHFrameAppView* GetNative()
        {
            return m_Native;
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
            // The message parameters pass through as raw pointers with the same bit values.
            return m_Native->OnContextMenu(wParam.ToPointer(), lParam.ToPointer()) == 1;
        }

        unsafe public virtual UInt32 GetViewFlag()
        {
            return m_Native->GetViewFlag();
        }


        unsafe public virtual void SetViewFlagEx(UInt32 flag, [MarshalAs(UnmanagedType.U1)] bool adjust)
        {
            // The native side takes a byte, so true becomes 1 and false becomes 0.
            m_Native->SetViewFlagEx(flag, adjust ? (byte)1 : (byte)0);
        }

        unsafe public void OnResized(int width, int height)
        {
            m_Native->OnResized(width, height);
        }

        unsafe public int RelayMessage(Int32 message, IntPtr wParam, IntPtr lParam)
        {
            void* _wParam = wParam.ToPointer();
            void* _lParam = lParam.ToPointer();
            return m_Native->RelayMessage(message, _wParam, _lParam);
        }

        unsafe public void UpdateRulerInfo()
        {
            m_Native->UpdateRulerInfo();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsEqual(System.IntPtr pNativeAppView)
        {
            // This compares addresses only: it is true just when the given pointer equals the
            // wrapped one.
            return m_Native == pNativeAppView.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Finalize itself calls Finalize_native, so both branches release the native state the
            // same way.
            if (disposing) {
                Finalize();
            }
            else {
                Finalize_native();
            }
        }
    }
}
