using System.Runtime.InteropServices;

namespace HwordAppModule
{
    /// <summary>
    /// The engine's std::vector header of template records: begin, end, end of storage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct TemplateItemVector
    {
    }

    /// <summary>
    /// One 24-byte record: text inline or through the pointer at +0, length at +16, capacity at +20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct TemplateItemRecord
    {
    }

    public partial class CHwordFileTemplateMgr
    {
        private unsafe void ReleaseNative()
        {
            CFileTemplateMgr* tmp = m_Native;
            if (tmp != null)
            {
                Module1.ReleaseTemplateMgr((CHwordCommonTemplateMgr*)tmp);
                NativeModule.Delete(tmp, 5204u);
                m_Native = null;
            }
        }
    }

    public unsafe partial class CHwordDrawTemplateMgr
    {
        private CDrawTemplateMgr* GetNative()
        {
            if (m_Native == null)
            {
                CDrawTemplateMgr* ptr = (CDrawTemplateMgr*)NativeModule.New(0x13ec);
                bool bok = false;
                try
                {
                    m_Native = ptr != null ? CDrawTemplateMgr.CDrawTemplateMgr_ctor(ptr) : null;
                    bok = true;
                }
                finally
                {
                    if (!bok)
                    {
                        NativeModule.Delete(ptr, 0x13ec);
                    }
                }
            }
            return m_Native;
        }
    }
}
