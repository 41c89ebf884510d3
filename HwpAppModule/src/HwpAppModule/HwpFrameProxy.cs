/*
 * Wraps the native main frame (CHwpMainFrame) for managed callers. Most methods forward to
 * m_Native and return its result, comparing with 1 where the native call gives an integer. A few
 * methods return false or do nothing when m_Native is null: SetActive, the plugin registration
 * calls, OnLocationChanged, OnMenuTabChanged, OleCloseInplaceItem and LayoutUpdated. SetActive
 * works with the active frame stored in HwpAutomationAppCtx, so only the last activated frame is
 * marked active. Methods that take view or document proxies pass their native pointers to the
 * frame. Dispose(true) goes through Finalize and Dispose(false) calls Finalize_Native, so both
 * paths end there.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Talretec.Office.UI;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using HwpEngineWrapper;
using System.Security;
using System.Windows;
using Microsoft.Win32;


namespace HwpAppModule {
public partial class HwpFrameProxy : IHwpFrameProxy, IDisposable
{
    /// <summary>
    /// Native main frame; methods that do not check it for null require it to be set.
    /// </summary>
    unsafe private CHwpMainFrame* m_Native;
    unsafe private HwpFrameSiteProxy* m_NativeSite;

    /// <summary>
    /// Helper objects returned as they are by GetUIHelper and GetUIImageManager.
    /// </summary>
    HwpUIHelper m_UIHelper;
    HwpUIImageManager m_UIImageManager;

    private void Finalize()
    {
        Finalize_Native();
    }

    unsafe public CHwpMainFrame* GetNative()
    {
        return (m_Native);
    }

    public HwpUIHelper GetUIHelper()
    {
        return m_UIHelper;
    }

    public HwpUIImageManager GetUIImageManager()
    {
        return m_UIImageManager;
    }

    unsafe public void SetActive()
    {
        // With no native frame, activation does nothing, and the previously active frame stays
        // active.
        if (m_Native != null) {
            CHwpMainFrame* active = HwpAutomationAppCtx.GetActiveHwpMainFrame();
            // The previous frame is deactivated before this one is recorded. If this frame was
            // already active, it is first turned off and then back on.
            if (active != null) 
                active->SetFrameActive(false);

            HwpAutomationAppCtx.SetActiveHwpMainFrame(m_Native);
            m_Native->SetFrameActive(true);
        }
    }

    unsafe public void SetActiveView(IHwpAppViewCli view)
    {
        if (view != null) {
            // A null view clears the frame's current view instead of being rejected.
            m_Native->SetCurrentAppView(view.GetNative());
        }
        else {
            m_Native->SetCurrentAppView(null);
        }
    }

    unsafe public void SetFocusMainView()
    {
        m_Native->SetFocusMainView();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool SaveSameTime()
    {
        return m_Native->SaveSameTime() == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool SaveSameTimeOnline()
    {
        return m_Native->SaveSameTimeOnline() == 1;
    }

    unsafe public void AddDeleteView(IHwpAppViewCli view)
    {
        // The view must not be null, since its native pointer is read directly.
        m_Native->AddDeleteView(view.GetNative());
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool CheckBlockMode()
    {
        return m_Native->CheckBlockMode() == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool CheckTempPath(HwpAppDocProxy doc)
    {
        // The document proxy must not be null; the frame checks its native document.
        return (m_Native->CheckTempPath(doc.GetNative())) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool CheckDefaultFormat(HwpAppDocProxy doc)
    {
        return m_Native->CheckDefaultFormat(doc.GetNative()) == 1;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsChartSelected()
    {
        // The native call already yields a bool, so it is returned without the comparison with 1.
        return m_Native->IsChartSelected();
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnDropFiles(IntPtr wParam)
    {
        void* _wParam    = wParam.ToPointer();

        return m_Native->OnDropFiles(_wParam);
    }

    unsafe public void LoadAutoSaveFiles()
    {
        m_Native->LoadAutoSaveFiles();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsTrackChangeMode()
    {
        return m_Native->IsTrackChangeMode();
    }

    unsafe public int GetCitationCount()
    {
        return m_Native->GetCitationCount();
    }

    unsafe public int GetCurBibStyle()
    {
        return m_Native->GetCurBibStyle();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnTrackChangeAuthor(int index)
    {
        return m_Native->OnTrackChangeAuthor(index);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool SetPrintPaper(int index)
    {
        return m_Native->SetPrintPaper(index);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OnIdle()
    {
        return (m_Native->OnIdle()==1);
    }

    unsafe public void UpdateAllWindows()
    {
        m_Native->UpdateAllWindows() ;
    }

    unsafe public void SetDrawAllWindows([MarshalAs(UnmanagedType.U1)]bool draw)
    {
        m_Native->SetDrawAllWindows(draw);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool DoAction(Int32 aID)
    {
        // The signed ID is reinterpreted as unsigned, so -1 becomes 4294967295.
        return m_Native->DoAction((uint)aID);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool DoPreviewAction(Int32 aID)
    {
        return m_Native->DoPreviewAction((uint)aID);
    }

    unsafe public void NotifyFrameCreated()
    {
        m_Native->NotifyFrameCreated();
    }

    unsafe public void NotifyFrameDestroyed()
    {
        m_Native->NotifyFrameDestroyed();
    }

    unsafe public void NotifyDistanceWS(HwpViewProxy viewProxy)
    {
        // The engine view's native pointer is passed through the IHwpViewUI interface type that
        // the frame expects.
        m_Native->NotifyDistanceWS((IHwpViewUI*)viewProxy.GetNative());
    }



    [HandleProcessCorruptedStateExceptions]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool RegisterStartPluginActionModule()
    {         
            // A missing native frame gives false before the call; a managed exception thrown
            // during registration is also turned into false.
            if (m_Native == null)
                return false;
            try
            {
                return m_Native->RegisterStartPluginActionModule();
            }
            catch (System.Exception)
            {
                return false;
            } 
    }

    [SecurityCritical]
    [HandleProcessCorruptedStateExceptions]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool RegisterStartPluginWorkspaceModule()
    {
        // Same pattern as the action module registration: no frame or an exception gives false.
        if (m_Native == null)
            return false;
        try
        {
            return m_Native->RegisterStartPluginWorkspaceModule();
        }
        catch (System.Exception)
        {
            return false;
        }       
    }

    unsafe public void OnLocationChanged()
    {
        if (m_Native != null)
            m_Native->OnLocationChanged();
    }

    unsafe public void OnMenuTabChanged()
    {
        if (m_Native != null)
            m_Native->OnMenuTabChanged();
    }

    unsafe public void SerializeViewState(HwpAppViewProxy appViewProxy, [MarshalAs(UnmanagedType.U1)] bool bmaster)
    {
        // The master flag is passed as byte 1 or 0; the view proxy must not be null.
        m_Native->SerializeViewState(appViewProxy.GetNative(), bmaster ? (byte)1 : (byte)0);
    }

    unsafe public void SaveState()
    {
        m_Native->SaveState();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool OleCloseInplaceItem()
    {
        if (m_Native == null)
            return false;
        return m_Native->OleCloseInplaceItem();
    }

    unsafe public void LayoutUpdated()
    {
        // Forwards to the frame object embedded in the native main frame, not to the main frame
        // itself.
        if (m_Native != null)
            m_Native->m_TalretecFrame.LayoutUpdated();
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    public void OnSysColorChange()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Finalize calls Finalize_Native, so both branches release the frame the same way.
        if (disposing) {
            Finalize();
        }
        else {
            Finalize_Native();
        }
    }

    public void Dispose()
    {
    Dispose(true);
    GC.SuppressFinalize(this);
    }
}
}
