/*
 * Wraps a native frame automation site built around a managed IFrameAutomationSiteCli. The
 * constructor has FrameAutomationSiteCreator produce the native object and keeps its raw pointer.
 * GetFrameAutomationSite hands that pointer to native callers, and Dispose releases it through
 * Finalize_native.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TalretecOfficeModule;

namespace HwpAppModule {
public partial class HwpFrameAutumationSiteProxy : IDisposable
{
    private unsafe TalretecFrameAutomation.IFrameAutomationSite* m_FrameAutomationSite;

    public unsafe HwpFrameAutumationSiteProxy(IFrameAutomationSiteCli frameAutomationSite)
    { 
        IntPtr site = TalretecOfficeModule.FrameAutomationSiteCreator.CreateFrameAutomationSite(frameAutomationSite);

        // The returned handle is kept as a typed pointer and is not checked for zero.
        m_FrameAutomationSite = (TalretecFrameAutomation.IFrameAutomationSite*)site.ToPointer();
    }

    public void Dispose()
    {
    Dispose(true);
    GC.SuppressFinalize(this);
    }

    unsafe public TalretecFrameAutomation.IFrameAutomationSite* GetFrameAutomationSite()
    {
        return m_FrameAutomationSite;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches run the same release, so disposing and finalizing behave alike.
        if (disposing) {
        Finalize_native();
        }
        else {
        Finalize_native();
        }
    }
}
}
