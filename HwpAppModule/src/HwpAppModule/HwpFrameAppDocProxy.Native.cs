/*
 * Reads native document state: the engine document proxy is created once and cached, the path
 * becomes a managed string, and the modified flag passes through unchanged.
 */
using System;
using HwpEngineWrapper;

namespace HwpAppModule {
public partial class HwpAppDocProxy
{
    unsafe public HwpDocProxy GetHwpDocument()
    {
        if (m_EngineDoc == null)
            m_EngineDoc = new HwpDocProxy(m_Native->GetHwpDoc());
        return m_EngineDoc;
    }

    unsafe public string GetPathName()
    {
        return TalretecBaseModule.MarshalUtil.ToNetString(m_Native->GetPathName());
    }

    unsafe public int IsModified()
    {
        return m_Native->IsModified();
    }
}

public partial class HwpFrameAutumationSiteProxy
{
    private void Finalize_native()
    {
    }
}
}
