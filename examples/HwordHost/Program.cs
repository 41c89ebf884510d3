// The suite's part: creates the editor app with its sites, opens an editor frame over the engine
// stand-in, registers documents, lists file templates from a folder and drives the proxies.
using System;
using System.IO;
using HwordAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

/// <summary>
/// One object carries every site interface, so the same instance is passed for each of the six
/// constructor parameters and later to SetAppSite, SetFrameSite and each view's SetSite.
/// </summary>
class Site : IOfficeFrameworkSiteCli, IShapeEngineResSiteCli, IUIEngineResSiteCli, IEditorResSiteCli, IChartResSiteCli, IDiagramEngineResSiteCli,
    IHwordAppSiteProxy, IHwordFrameSiteProxy, IHwordAppViewSiteProxy, IHwordFrameViewSiteProxy, IHwordViewSiteProxy
{
}

static unsafe class Program
{
    static void Main(string[] args)
    {
        var site = new Site();
        var app = new HwordAppProxy(site, site, site, site, site, site);
        app.SetAppSite(site);
        // InitInstance must come before the validity check and the registration calls, which act
        // on the native app it sets up.
        app.InitInstance();
        Console.WriteLine("app valid after InitInstance: " + app.IsValidNativeInstance());
        app.RegisterClassObjects();
        app.RegisterDocObject();
        Console.WriteLine("RegisterServer: " + app.RegisterServer(true));
        app.SetEmbedded(true);
        app.ReleaseSDSManager();
        app.OnChangeSkin();
        // The engine's record is read through Module1.HwordGetApp, so the next line shows what the
        // proxy calls above did on the native side; it is kept to read ExitCount after app.Dispose
        // at the end.
        CHwordApp.Data engine = CHwordApp.Of(Module1.HwordGetApp());
        Console.WriteLine("engine: class objects context " + engine.ClassContext + ", resumed " + engine.ClassObjectsResumed + ", doc object " + engine.DocObjectRegistered
            + ", server " + engine.ServerRegistered + ", embedded " + engine.Embedded + ", SDS released " + engine.SdsReleased + ", skin changes " + engine.SkinChanges);
        // Comparing GetAppSite with site shows that SetAppSite stored the very object passed in.
        Console.WriteLine("CheckOpenFile: " + app.CheckOpenFile("a.docx") + ", app site joined: " + (app.GetAppSite() == site));

        var frame = new HwordEditorFrameProxy(app);
        // The native frame must be given with InitNative before SetFrameSite and before any frame
        // getter is called.
        frame.InitNative((CHwordFrame*)CHwordEditorFrame.Create());
        frame.SetFrameSite(site);
        Console.WriteLine("frame: " + frame.GetUIHelper().GetType().Name + ", " + frame.GetUIImageManager().GetType().Name + ", " + frame.GetTranslateManager().GetType().Name
            + ", shortcut " + frame.GetShortCutMode() + ", preview " + frame.IsPreviewFrameMode());
        // SDSInit runs before the real-time search dialog, and the result window's visibility is
        // read only after both.
        frame.SDSInit();
        frame.OnDlgRealTimeSearch();
        Console.WriteLine("result window visible: " + frame.IsResultWindowVisible());

        // The manager is shared, and documents are found by their native pointer:
        // GetDocumentProxy(nativeB) gives docB's proxy, and after RemoveDocument(docA) the lookup
        // by nativeA shows whether the mapping is gone.
        HwordDocumentManagerProxy docs = HwordDocumentManagerProxy.GetInst();
        IHwordDocument* nativeA = IHwordDocument.Create("a.docx");
        IHwordDocument* nativeB = IHwordDocument.Create("b.docx");
        HwordDocProxy docA = docs.CreateDocumentProxy(nativeA);
        HwordDocProxy docB = docs.CreateDocumentProxy(nativeB);
        Console.WriteLine("document for b: " + IHwordDocument.Of(docs.GetDocumentProxy(nativeB).GetNativeDocument()).Path);
        // An empty temporary file is given to document b as its mail merge source before
        // OpenMailMergeData; it is deleted as the last step of Main.
        string source = Path.GetTempFileName();
        IHwordDocument.Of(nativeB).MailMergeSource = source;
        Console.WriteLine("OpenMailMergeData: " + frame.OpenMailMergeData(docB));
        docs.RemoveDocument(docA);
        Console.WriteLine("document a after removal: " + (docs.GetDocumentProxy(nativeA) == null ? "none" : "found"));

        var view = new HwordViewProxy(frame, docB);
        view.InitNative(IDocumentView.Create(), CHwordFrameAppView.Create(new IntPtr(0x5a5a)));
        view.SetSite(site);
        // The ruler event goes in before RulerEvents is read, so the printed list shows the value
        // 3 forwarded to the app view.
        view.OnCoreEventAtRullerManager(3);
        Console.WriteLine("view: hwnd 0x" + view.GetWindowHandle().ToString("x") + ", scroll " + view.IsSupportScroll(1) + ", zoom " + view.GetZoomSize(100)
            + ", ruler events " + string.Join(",", CHwordFrameAppView.Of(view.GetNativeAppView()).RulerEvents));
        var appView = new HwordAppViewProxy();
        appView.SetSite(site);
        var frameView = new HwordFrameViewProxy();
        frameView.SetSite(site);

        // Entries 10, 11 and 12 of the frame's control table are set before the helper calls,
        // which use those ids; 99 is not set here and shows the result for a control the frame
        // does not have.
        CHwordFrame.Of(frame.GetNativeFrame()).Controls[10] = null;
        CHwordFrame.Of(frame.GetNativeFrame()).Controls[11] = null;
        CHwordFrame.Of(frame.GetNativeFrame()).Controls[12] = null;
        Console.WriteLine("group item: " + HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame, 10, 1, 2, false) + ", list: " + HwordFrameWidgetEventHandleHelper.OnListChange(frame, 11, 4)
            + ", spin: " + HwordFrameWidgetEventHandleHelper.OnSpinChange(frame, 12, 1.5) + ", unknown control: " + HwordFrameWidgetEventHandleHelper.OnListChange(frame, 99, 0));

        var marker = new HwordEditorMarkerProxy(view);
        var colors = new TalretecParameterSet();
        // Printing colors.IsDisposed after the conversion shows whether
        // ConvertColorInfoSetToTalretecColorSet disposed the set it was given.
        Console.WriteLine("marker: native " + (marker.GetNativeMarker() == IDocumentView.GetMarker(view.GetNativeView())) + ", colour set converted " + marker.ConvertColorInfoSetToTalretecColorSet(colors, new TalretecParameterSet(), 1)
            + " (input disposed " + colors.IsDisposed + "), scheme changed " + marker.IsChangedColorScheme(null) + ", find/replace " + (frame.GetFindReplace(marker) != null));

        // The folder comes from the first argument when there is one, else from MakeTemplates, and
        // is set before the template managers are created.
        CHwordCommonTemplateMgr.Folder = args.Length > 0 ? args[0] : MakeTemplates();
        var templates = new CHwordFileTemplateMgr();
        // The string is built left to right, so LoadDownloadContents runs before GetItemCount is
        // read and the count reflects the reload.
        Console.WriteLine("templates in " + CHwordCommonTemplateMgr.Folder + ": reload " + templates.LoadDownloadContents() + ", count " + templates.GetItemCount());
        for (int i = 0; i < templates.GetItemCount(); i++)
            Console.WriteLine("  " + i + ": " + templates.GetItemPath(i));
        var drawTemplates = new CHwordDrawTemplateMgr();
        Console.WriteLine("draw templates reload: " + drawTemplates.LoadDownloadContents());

        var engineProxy = new CHwordEditorEngineProxy();
        var engineSite = new CHwordEditorEngineSiteProxy();
        Console.WriteLine("engine proxy: action 5 enabled " + engineProxy.CheckActionEnable(5) + ", clipboard " + engineProxy.IsAvailableClipboard(1) + ", DRM " + engineSite.DRMAuthenticate("a.docx")
            + ", action manager " + (HwordActionManager.GetInstance() == HwordActionManager.GetInstance()) + ", scroll max " + new ScrollInfo().nMax);

        // Proxies that hang on the frame or view are disposed first, then document b is removed,
        // then the frame is destroyed through the app, and the app goes last.
        templates.Dispose();
        drawTemplates.Dispose();
        marker.Dispose();
        view.Dispose();
        appView.Dispose();
        frameView.Dispose();
        engineProxy.Dispose();
        engineSite.Dispose();
        docs.RemoveDocument(docB);
        app.DestroyFrame(frame);
        // Read after DestroyFrame, this shows whether the frame dropped its UI helper.
        Console.WriteLine("frame after destroy: UI helper " + (frame.GetUIHelper() == null ? "released" : "kept"));
        app.Dispose();
        Console.WriteLine("app valid after exit: " + app.IsValidNativeInstance() + ", engine exits " + engine.ExitCount);
        File.Delete(source);
    }

    static string MakeTemplates()
    {
        // CreateDirectory does nothing when the folder exists and WriteAllText overwrites, so
        // reruns give the same two empty files; other files already in the folder stay and are
        // counted too.
        string dir = Path.Combine(Path.GetTempPath(), "HwordHostTemplates");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "memo.dot"), "");
        File.WriteAllText(Path.Combine(dir, "annual-report.dotx"), "");
        return dir;
    }
}
