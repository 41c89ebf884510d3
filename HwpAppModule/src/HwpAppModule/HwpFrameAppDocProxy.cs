/*
 * Wraps a native frame document for managed callers. The constructor only stores the frame. The
 * native object exists once InitAppDoc runs: the base class allocates a CHFrameAppDoc, and
 * HwpFrameCompDocCli allocates a CHwpFrameCompDoc instead and links it back to the frame's native
 * main frame. Most methods forward to m_Native. Loading the blank document and clearing also
 * refresh the engine document's bookmark manager so bookmark data follows the new contents.
 * Disposal frees the native document, then disposes the engine document proxy, and clears both
 * fields.
 */
using System;
using System.Windows;
using Talretec.Office.UI;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TalretecOfficeModule;
using HwpEngineWrapper;

namespace HwpAppModule {
public partial class HwpAppDocProxy : IDisposable
{
    /// <summary>
    /// The owning frame; subclasses read its native pointer when they create their native document.
    /// </summary>
    protected HwpFrameProxy m_Frame;
    unsafe protected CHFrameAppDoc* m_Native;
    protected HwpDocProxy m_EngineDoc;

    public HwpAppDocProxy(HwpFrameProxy frame) 
    { 
        m_Frame = frame;
        // The engine document starts unset, and Finalize_native disposes it only if it has been
        // set.
        m_EngineDoc = null;
    }

    private void Finalize()
    {
        Finalize_native();
        
    }

    private unsafe void Finalize_native()
    {
        // The native document is released before the engine document proxy is disposed; both
        // fields are then cleared so a second call does not release them again.
        TalretecFoundationModule.ModuleSupport.Ptr_free(m_Native);
        m_Native = null;

        if (m_EngineDoc != null) {
            m_EngineDoc.Dispose();
            m_EngineDoc = null;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool NewDocument([MarshalAs(UnmanagedType.U1)] bool bNotifyXObject, [MarshalAs(UnmanagedType.U1)] bool bLoadBatang)
    {
        // Each flag is passed as byte 1 or 0, and success means the native call returned exactly
        // 1.
        return m_Native->NewDocument(bNotifyXObject?(byte)1:(byte)0, bLoadBatang ? (byte)1 : (byte)0) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool LoadBatangDoc()
    {
        // The result is kept first because the bookmark refresh below runs whether or not the load
        // succeeded.
        bool bRes = m_Native->LoadBatangDoc() == 1;

        HwpDocProxy doc = GetHwpDocument();

        // A document may have no bookmark manager; in that case the refresh is skipped.
        if (doc.GetBookmarkManager() != null) {
            doc.GetBookmarkManager().UpdateData();
        }

        return bRes;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool SaveDocument(UInt32 saveAttr)
    {
        return m_Native->SaveDocument(saveAttr) == 1;
    }

    unsafe public void Clear()
    {
        // The native contents are cleared before the bookmarks are refreshed, so the bookmark data
        // matches the emptied document.
        m_Native->Clear();
        HwpDocProxy doc = GetHwpDocument();
        if (doc.GetBookmarkManager() != null) {
            doc.GetBookmarkManager().UpdateData();
        }        
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsEmpty()
    {
        return m_Native->IsEmpty() == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool DeleteContents()
    {
        return m_Native->DeleteContents() == 1;
    }

    unsafe public string GetTitle()
    {
        // Reads the native title string's internal UTF-16 buffer in place and converts it to a
        // managed string.
        cli.std.basic_string<ushort>* pTitle = &m_Native->m_tstrTitle;        
        ushort* tTitle = pTitle->_Myptr();

        return TalretecBaseModule.MarshalUtil.ToNetString(tTitle);
    }

    unsafe public string GetAutoSaveFilePath()
    {
        return TalretecBaseModule.MarshalUtil.ToNetString(m_Native->GetAutoSaveFilePath());
    }

     [return: MarshalAs(UnmanagedType.U1)]
    public bool IsCommunicating()
    {
        // Always reports false, and SetCommLockDocument and ExitCommunicating below do nothing.
        return (false);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsCommLockDocument()
    {
        return (false);
    }
    public void SetCommLockDocument([MarshalAs(UnmanagedType.U1)] bool bLock)
    {
    }
    unsafe public void NotifyDocClosingBefore()
    {
        m_Native->NotifyDocClosingBefore();
    }

    unsafe public void NotifyDocClosedAfter()
    {
        m_Native->NotifyDocClosedAfter();
    }

    unsafe public void NotifyDocChanged()
    {
        m_Native->NotifyDocChanged();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsDocumentEmpty()
    {
        // The document counts as empty only when it is empty or unmodified, has no path, and has
        // either no server document or a template-based one. For example, an unmodified untitled
        // document whose server document is not template-based gives false.
        string strDocPath = GetPathName();

        if (m_Native->IsEmpty() == 1 || IsModified() == 0) 
        {
            if (strDocPath.Length == 0) {
                CTalretecOleServerDoc* serverDoc = m_Native->GetServerDocCli();
                if (serverDoc == null)
                    return (true);
                else if (serverDoc->IsOleOrXmlTemplateBased() == 1)
                    return (true);
            }
        }
        return (false);
    }   

    public void ExitCommunicating()
    {
    }


 

    unsafe public CHFrameAppDoc* GetNative()
    {
        return (m_Native); 
    }
    
    /// <summary>
    /// Allocates the native document, which this proxy then owns and releases through Ptr_free in
    /// Finalize_native; an override replaces this allocation.
    /// </summary>
    public unsafe virtual void InitAppDoc()
    {
        CHFrameAppDoc* doc = new CHFrameAppDoc();
        m_Native = doc;       
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing) {
            Finalize();
        }
        else {
            Finalize_native();
        }
    }

    public void Dispose()
    {
    Dispose(true);
    GC.SuppressFinalize(this);
    }
}


public class HwpFrameCompDocCli : HwpAppDocProxy
{
    public HwpFrameCompDocCli(HwpFrameProxy frame) : base(frame)
    {
        
    }

	public unsafe override void InitAppDoc() 
	{ 			
        // The composite document is stored through its base pointer so the inherited forwarding
        // methods work on it unchanged.
        CHwpFrameCompDoc* doc = new CHwpFrameCompDoc();
        m_Native = (CHFrameAppDoc*)doc;

		// This needs m_Frame to be non-null, and its native frame to exist already.
		doc->m_pHwpFrame = m_Frame.GetNative();        
	} 

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches forward the same flag, so disposal behaves exactly as in the base class.
        if (disposing) {
            base.Dispose(true);
        }
        else {
            base.Dispose(false);
        }
    }
}
}
