/*
 * Links the managed main frame to its native engine frame. HwpFrameSiteProxy stores a GCHandle to
 * the frame proxy as an int and is copied into native memory by its implicit conversion.
 * HwpFrameProxy passes that site and the automation site's frame site to a new CHwpMainFrame.
 * Finalize_Native clears the active-frame record if it names this frame, frees the native frame,
 * then the site.
 */
using System;
using System.Runtime.InteropServices;

namespace HwpAppModule {
public interface IHwpFrameProxy
{
}

public interface IHwpAppViewCli
{
    unsafe CHFrameAppView* GetNative();
}

public class HwpUIHelper
{
}

public class HwpUIImageManager
{
}

/// <summary>
/// Native site the engine's frame is given: a handle to the managed frame proxy.
/// </summary>
public unsafe struct HwpFrameSiteProxy
{
    public int m_hFrame;

    public HwpFrameSiteProxy(HwpFrameProxy frame)
    {
        m_hFrame = GCHandle.ToIntPtr(GCHandle.Alloc(frame)).ToInt32();
    }

    public static implicit operator HwpFrameSiteProxy*(HwpFrameSiteProxy site)
    {
        HwpFrameSiteProxy* p = (HwpFrameSiteProxy*)Module1.@new((uint)sizeof(HwpFrameSiteProxy));
        *p = site;
        return p;
    }

    public static void Delete(HwpFrameSiteProxy* site)
    {
        GCHandle.FromIntPtr((IntPtr)site->m_hFrame).Free();
        TalretecFoundationModule.ModuleSupport.Ptr_free(site);
    }
}

public partial class HwpFrameProxy
{
    public unsafe HwpFrameProxy(HwpFrameAutumationSiteProxy automationSite)
    {
        m_NativeSite = new HwpFrameSiteProxy(this);
        m_Native = new CHwpMainFrame(m_NativeSite, automationSite.GetFrameAutomationSite());
        m_UIHelper = new HwpUIHelper();
        m_UIImageManager = new HwpUIImageManager();
    }

    private unsafe void Finalize_Native()
    {
        if (m_Native == null)
            return;
        // Cleared before the free so HwpAutomationAppCtx is not left pointing at a freed frame.
        if (HwpAutomationAppCtx.GetActiveHwpMainFrame() == m_Native)
            HwpAutomationAppCtx.SetActiveHwpMainFrame(null);
        TalretecFoundationModule.ModuleSupport.Ptr_free(m_Native);
        m_Native = null;
        HwpFrameSiteProxy.Delete(m_NativeSite);
        m_NativeSite = null;
    }
}
}
