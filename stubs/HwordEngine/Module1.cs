// Stands in for the editor engine's native entry points (Module1) and its heap (NativeModule).
// Each engine object keeps its state in the managed Data its native block points to.
using System;
using System.IO;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

public static unsafe class NativeModule
{
    public static void* New(uint size) { return LowHeap.New(size); }
    public static void Delete(void* p, uint size) { LowHeap.Delete(p); }
    public static void ThrowOutOfRange() { throw new ArgumentOutOfRangeException("index"); }
}

public struct HINSTANCE__ { }
public struct HWND__ { }

public static unsafe class Module1
{
    static CHwordApp* s_App;
    static HINSTANCE__* s_Instance;

    public static void* @new(uint size) { return LowHeap.New(size); }
    public static void delete(void* p, uint size) { LowHeap.Delete(p); }
    public static void DeleteBuffer(void* p) { LowHeap.Delete(p); }

    #region app
    public static CHwordApp* HwordGetApp()
    {
        if (s_App == null)
            s_App = LowHeap.Wrap<CHwordApp>(new CHwordApp.Data());
        return s_App;
    }

    public static HINSTANCE__* GetHwordAppInstance()
    {
        if (s_Instance == null)
            s_Instance = (HINSTANCE__*)LowHeap.New(4);
        return s_Instance;
    }

    public static void SetAppFrameworkSite(CHwordApp* app, IOfficeFrameworkSite* site) { CHwordApp.Of(app).FrameworkSite = (IntPtr)site; }

    public static int InitAppInstance(CHwordApp* app, HINSTANCE__* inst, Talretec.Shape.IShapeEngineResSite* shape, Talretec.Shape.UI.IUIEngineResSite* ui,
        Talretec.Shape.Editor.IEditorResSite* editor, Talretec.Shape.Chart.IChartResSite* chart, Talretec.Shape.Diagram.IDiagramEngineResSite* diagram)
    {
        CHwordApp.Data d = CHwordApp.Of(app);
        d.Instance = (IntPtr)inst;
        d.ResSites = new[] { (IntPtr)shape, (IntPtr)ui, (IntPtr)editor, (IntPtr)chart, (IntPtr)diagram };
        d.Initialised = inst != null && d.FrameworkSite != IntPtr.Zero && Array.IndexOf(d.ResSites, IntPtr.Zero) < 0;
        return d.Initialised ? 1 : 0;
    }

    public static void ExitAppInstance(CHwordApp* app) { CHwordApp.Data d = CHwordApp.Of(app); d.ExitCount++; d.Initialised = false; }

    public static int RegisterClassObjects(ATL.CComModule* module, uint context, uint flags)
    {
        CHwordApp.Data d = CHwordApp.Of(module);
        d.ClassContext = context;
        return d.Initialised ? 0 : unchecked((int)0x8000FFFF);
    }

    public static void ResumeAppClassObjects(CHwordApp* app, int resume) { CHwordApp.Of(app).ClassObjectsResumed = resume != 0; }
    public static void RegisterAppDocObject(CHwordApp* app) { CHwordApp.Of(app).DocObjectRegistered = true; }

    public static int RegisterAppServer(CHwordApp* app, int register)
    {
        CHwordApp.Data d = CHwordApp.Of(app);
        if (!d.Initialised)
            return 0;
        d.ServerRegistered = register != 0;
        return 1;
    }

    public static void SetAppEmbedded(CHwordApp* app, bool embedded) { CHwordApp.Of(app).Embedded = embedded; }
    public static void ReleaseAppSDSManager(CHwordApp* app) { CHwordApp.Of(app).SdsReleased = true; }
    public static void ChangeAppSkin(CHwordApp* app) { CHwordApp.Of(app).SkinChanges++; }
    #endregion

    #region sites: the GCHandle of the managed site is at +4
    static void FreeSite(void* site)
    {
        if (*((int*)site + 1) != 0)
            GCHandle.FromIntPtr(new IntPtr(*((int*)site + 1))).Free();
        *((int*)site + 1) = 0;
    }

    public static void ReleaseAppSite(void* site) { FreeSite(site); }
    public static void ReleaseFrameSite(void* site) { FreeSite(site); }
    public static void ReleaseAppViewSite(void* site) { FreeSite(site); }
    public static void ReleaseViewSite(void* site) { FreeSite(site); }
    #endregion

    #region editor frame
    public static void InitEditorFrameSDS(CHwordEditorFrame* frame) { CHwordFrame.Of(frame).SdsReady = true; }
    public static int IsEditorFrameResultWindowVisible(CHwordEditorFrame* frame) { return CHwordFrame.Of(frame).ResultWindowVisible ? 1 : 0; }
    public static void OpenEditorFrameRealTimeSearch(CHwordEditorFrame* frame) { CHwordFrame.Data d = CHwordFrame.Of(frame); d.ResultWindowVisible = d.SdsReady; }

    public static int OpenEditorFrameMailMergeData(CHwordEditorFrame* frame, IHwordDocument* doc)
    {
        string source = IHwordDocument.Of(doc).MailMergeSource;
        CHwordFrame.Of(frame).MailMergeSource = source;
        return source != null && File.Exists(source) ? 1 : 0;
    }
    #endregion

    #region app view
    public static void SendAppViewRulerEvent(CHwordFrameAppView* view, int eventId) { CHwordFrameAppView.Of(view).RulerEvents.Add(eventId); }
    public static void DestroyAppView(CHwordFrameAppView* view) { CHwordFrameAppView.Of(view).Destroyed = true; }
    public static HWND__* GetAppViewWindow(CHwordFrameAppView* view) { return (HWND__*)CHwordFrameAppView.Of(view).Hwnd; }
    #endregion

    #region templates
    public static int LoadTemplateDownloadContents(CHwordCommonTemplateMgr* mgr) { return CHwordCommonTemplateMgr.LoadDownloadContents(mgr); }
    public static void ReleaseTemplateMgr(CHwordCommonTemplateMgr* mgr) { CHwordCommonTemplateMgr.Release(mgr); }
    #endregion

    #region 4-byte handles (strings, values, movable handles) holding a GCHandle
    static void Copy(void* to, void* from)
    {
        int h = *(int*)from;
        *(int*)to = h == 0 ? 0 : GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(h)).Target)).ToInt32();
    }

    static void Destroy(void* p)
    {
        if (*(int*)p != 0)
            GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Free();
        *(int*)p = 0;
    }

    public static void CopyStringW(void* to, void* from) { Copy(to, from); }
    public static void DestroyStringW(void* p) { Destroy(p); }
    public static void CopyValueBox(void* to, void* from) { Copy(to, from); }
    public static void DestroyValueBox(void* p) { Destroy(p); }
    public static void CopyValueSlot(void* to, void* from) { Copy(to, from); }
    public static void DestroyValueSlot(void* p) { Destroy(p); }
    public static void CopyValueCell(void* to, void* from) { Copy(to, from); }
    public static void DestroyValueCell(void* p) { Destroy(p); }
    public static void ReleaseMovableHandle(void* p) { Destroy(p); }
    #endregion
}
