// Stands in for the engine's managed wrapper (HwpEngineWrapper): document, bookmark manager, view, marker and
// ruler proxies over the engine stand-in's native objects.
using System;

namespace HwpEngineWrapper
{
    public class HwpBookmarkManager
    {
        public int Updates;

        public void UpdateData() { Updates++; }
    }

    /// <summary>Holds one reference to the engine document and gives it back on Dispose.</summary>
    public unsafe class HwpDocProxy : IDisposable
    {
        IHwpDocument* m_pDoc;
        HwpBookmarkManager m_Bookmarks = new HwpBookmarkManager();

        public HwpDocProxy(IHwpDocument* doc) { m_pDoc = doc; }

        public HwpBookmarkManager GetBookmarkManager() { return m_Bookmarks; }

        public void Dispose() { m_pDoc->Release(); }
    }

    public unsafe class HwpViewProxy
    {
        void* m_pView;

        public HwpViewProxy(IHwpViewUI* view) { m_pView = view; }

        public void* GetNative() { return m_pView; }
    }

    public class HwpMarker
    {
        public readonly HwpViewProxy View;

        public HwpMarker(HwpViewProxy view) { View = view; }
    }

    public unsafe class HwpRulerCli
    {
        CHwpRuler* m_pRuler;

        public HwpRulerCli(bool vertical) { m_pRuler = NativeState.Place(new CHwpRuler { m_bVertical = vertical ? 1 : 0 }); }

        public CHwpRuler* GetNative() { return m_pRuler; }
    }
}
