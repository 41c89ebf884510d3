/*
 * Tests check the managed Hword proxies over the native engine: the app lifecycle, editor and base
 * frames, views and sites, widget events, markers, the document manager, file templates, native
 * value helpers and the marshal context. One Site object implements every site interface and is
 * passed wherever a site is asked for. NewApp, NewFrame and NewView build an app, a frame over it
 * and a view over that frame, so each needs the one before it. Engine reads the native app
 * returned by Module1.HwordGetApp, so a test can see what a proxy did to it. Counters such as
 * ExitCount build up across tests, so the tests compare them with a value captured first. Parallel
 * runs are disabled for the assembly because that app state, the singletons and the current
 * directory are shared by the whole process.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using HwordAppModule;
using msclr.interop;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HwordAppModule.Tests
{
    /// <summary>
    /// Declares no members of its own, so the one static instance can be handed to any of the
    /// eleven site parameters.
    /// </summary>
    class Site : IOfficeFrameworkSiteCli, IShapeEngineResSiteCli, IUIEngineResSiteCli, IEditorResSiteCli, IChartResSiteCli, IDiagramEngineResSiteCli,
        IHwordAppSiteProxy, IHwordFrameSiteProxy, IHwordAppViewSiteProxy, IHwordFrameViewSiteProxy, IHwordViewSiteProxy
    {
    }

    /// <summary>
    /// Counts its Dispose calls so the marshal context test can see whether every context dispose
    /// reaches it.
    /// </summary>
    class Node : IDisposable
    {
        public int Disposed;
        public void Dispose() { Disposed++; }
    }

    /// <summary>
    /// Counts calls to GetNativeMarker, letting the find-replace test see which markers the frame
    /// actually queried.
    /// </summary>
    unsafe class AskedMarker : HwordEditorMarkerProxy
    {
        public int Asked;
        public AskedMarker(HwordViewProxy view) : base(view) { }
        public override IHwordMarker* GetNativeMarker() { Asked++; return base.GetNativeMarker(); }
    }

    public unsafe class HwordAppModuleTests
    {
        static readonly Site site = new Site();
        /// <summary>
        /// Re-reads the native app on each access, so assertions see its state after the calls that
        /// came before.
        /// </summary>
        static CHwordApp.Data Engine { get { return CHwordApp.Of(Module1.HwordGetApp()); } }

        static HwordAppProxy NewApp()
        {
            // All six site arguments are the same object, and InitInstance must run before the app
            // is used.
            var app = new HwordAppProxy(site, site, site, site, site, site);
            app.InitInstance();
            return app;
        }

        static HwordEditorFrameProxy NewFrame(HwordAppProxy app)
        {
            var frame = new HwordEditorFrameProxy(app);
            // The native editor frame is created first and then attached to the proxy through its
            // base frame type.
            frame.InitNative((CHwordFrame*)CHwordEditorFrame.Create());
            return frame;
        }

        static HwordViewProxy NewView(HwordFrameProxy frame)
        {
            var view = new HwordViewProxy(frame, null);
            // The 0x77 handle given to the native app view is the value the views test later
            // expects from GetWindowHandle.
            view.InitNative(IDocumentView.Create(), CHwordFrameAppView.Create(new IntPtr(0x77)));
            return view;
        }

        [Fact]
        public void AppRegistersAndExits()
        {
            using (var app = NewApp())
            {
                app.SetAppSite(site);
                Assert.True(app.IsValidNativeInstance());
                app.RegisterClassObjects();
                app.RegisterDocObject();
                Assert.True(app.RegisterServer(true));
                app.SetEmbedded(true);
                app.ReleaseSDSManager();
                app.OnChangeSkin();
                Assert.False(app.CheckOpenFile("a.docx"));
                // After RegisterClassObjects the native app reports a class context of 4.
                Assert.Equal(4u, Engine.ClassContext);
                Assert.True(Engine.ClassObjectsResumed && Engine.DocObjectRegistered && Engine.ServerRegistered && Engine.Embedded && Engine.SdsReleased);
                var frame = NewFrame(app);
                app.DestroyFrame(frame);
                // After DestroyFrame the frame gives up its UI helper.
                Assert.Null(frame.GetUIHelper());
            }
        }

        [Fact]
        public void InitInstanceFailureLeavesAppInvalid()
        {
            // A null third site makes InitInstance fail, which the next assertions depend on.
            using (var app = new HwordAppProxy(site, site, null, site, site, site))
            {
                app.InitInstance();
                Assert.False(app.IsValidNativeInstance());
                // A failed instance cannot register the server.
                Assert.False(app.RegisterServer(true));
                int exits = Engine.ExitCount;
                app.ExitInstance();
                // ExitInstance on an invalid app must not reach the engine, so the exit count
                // stays where it was.
                Assert.Equal(exits, Engine.ExitCount);
            }
        }

        [Fact]
        public void ExitInstanceShutsTheEngineDownOnce()
        {
            var app = NewApp();
            int exits = Engine.ExitCount;
            // Only the first of the two ExitInstance calls and the Dispose may shut the engine
            // down, so the count rises by exactly one.
            app.ExitInstance();
            app.ExitInstance();
            app.Dispose();
            Assert.Equal(exits + 1, Engine.ExitCount);
            Assert.False(app.IsValidNativeInstance());
        }

        [Fact]
        public void EditorFrameRunsItsJobs()
        {
            using (var app = NewApp())
            {
                var frame = NewFrame(app);
                frame.SetFrameSite(site);
                // Once its site is set, an editor frame hands out the editor-specific helper and
                // image manager types.
                Assert.IsType<HwordEditorUIHelper>(frame.GetUIHelper());
                Assert.IsType<HwordEditorUIImageManager>(frame.GetUIImageManager());
                Assert.NotNull(frame.GetTranslateManager());
                Assert.Equal(HwordShortCutMode.Default, frame.GetShortCutMode());
                Assert.False(frame.IsResultWindowVisible());
                frame.SDSInit();
                frame.OnDlgRealTimeSearch();
                // The result window is hidden at first and only reports visible after SDSInit
                // followed by OnDlgRealTimeSearch.
                Assert.True(frame.IsResultWindowVisible());
                IHwordDocument* native = IHwordDocument.Create("m.docx");
                var doc = new HwordEditorDocProxy(native);
                // Without a mail merge source on the document, opening mail merge data fails.
                Assert.False(frame.OpenMailMergeData(doc));
                string source = Path.GetTempFileName();
                IHwordDocument.Of(native).MailMergeSource = source;
                // GetTempFileName creates a real file, and once the document's source names that
                // existing file the open succeeds.
                Assert.True(frame.OpenMailMergeData(doc));
                File.Delete(source);
                // Disposing the frame inside the app's using block drops its helper, image manager
                // and site; the next three assertions check each one.
                frame.Dispose();
                Assert.Null(frame.GetUIHelper());
                Assert.Null(frame.GetUIImageManager());
                Assert.Null(frame.GetFrameSite());
            }
        }

        [Fact]
        public void BaseFrameKeepsItsDefaults()
        {
            using (var app = NewApp())
            using (var frame = new HwordFrameProxy(app))
            {
                // A base frame keeps the plain helper and answers null, false or an empty string
                // for the editor-only features.
                Assert.IsType<HwordUIHelper>(frame.GetUIHelper());
                Assert.Null(frame.GetUIImageManager());
                Assert.Null(frame.GetTranslateManager());
                Assert.False(frame.IsResultWindowVisible() || frame.OpenMailMergeData(null) || frame.IsPreviewFrameMode());
                Assert.True(frame.GetActiveOleView() == null);
                Assert.Equal("", frame.GetServerFileId());
            }
        }

        [Fact]
        public void DocumentManagerFindsAndRemovesDocuments()
        {
            HwordDocumentManagerProxy docs = HwordDocumentManagerProxy.GetInst();
            // GetInst returns one shared manager, so documents created here stay in it until
            // removed.
            Assert.Same(docs, HwordDocumentManagerProxy.GetInst());
            IHwordDocument* a = IHwordDocument.Create("a.docx");
            IHwordDocument* b = IHwordDocument.Create("b.docx");
            HwordDocProxy docA = docs.CreateDocumentProxy(a);
            HwordDocProxy docB = docs.CreateDocumentProxy(b);
            // The manager wraps a native document in the editor document proxy type.
            Assert.IsType<HwordEditorDocProxy>(docA);
            Assert.Same(docB, docs.GetDocumentProxy(b));
            // A native document that was never registered gives null, not a new proxy.
            Assert.Null(docs.GetDocumentProxy(IHwordDocument.Create("c.docx")));
            docs.RemoveDocument(docA);
            // Removing a document drops its lookup and detaches the proxy from its native
            // document.
            Assert.Null(docs.GetDocumentProxy(a));
            Assert.True(docA.GetNativeDocument() == null);
            // A null document is accepted, and removing docB leaves the shared manager holding
            // none of this test's documents.
            docs.RemoveDocument(null);
            docs.RemoveDocument(docB);
        }

        [Fact]
        public void ViewsAndSitesRunAndRelease()
        {
            using (var app = NewApp())
            using (var frame = NewFrame(app))
            {
                var view = NewView(frame);
                view.SetSite(site);
                Assert.Equal(new IntPtr(0x77), view.GetWindowHandle());
                Assert.False(view.IsSupportScroll(0));
                Assert.Equal(0, view.GetZoomSize(100));
                // A view shares its frame's native frame.
                Assert.True(view.GetNativeFrame() == frame.GetNativeFrame());
                Assert.True(view.GetViewSite() != null);
                view.OnCoreEventAtRullerManager(5);
                CHwordFrameAppView.Data native = CHwordFrameAppView.Of(view.GetNativeAppView());
                // OnCoreEventAtRullerManager passes its argument to the native app view, which
                // records 5 as a ruler event.
                Assert.Equal(new[] { 5 }, native.RulerEvents);
                view.Dispose();
                // Disposing the view destroys the native app view and clears its site, frame and
                // window handle.
                Assert.True(native.Destroyed);
                Assert.True(view.GetViewSite() == null && view.GetNativeFrame() == null);
                Assert.Equal(IntPtr.Zero, view.GetWindowHandle());

                var appView = new HwordAppViewProxy();
                appView.SetSite(site);
                appView.Dispose();
                // Disposing an app view drops both its native site and its managed site.
                Assert.True(appView.GetNativeSite() == null && appView.GetSite() == null);
                var frameView = new HwordFrameViewProxy();
                frameView.SetSite(site);
                HwordFrameViewSiteProxy* frameSite = frameView.GetFrameNativeSite();
                Assert.True(frameSite != null);
                frameView.Dispose();
                // A second Dispose on the frame view must be harmless, and the native site stays
                // cleared.
                frameView.Dispose();
                Assert.True(frameView.GetFrameNativeSite() == null);
            }
        }

        [Fact]
        public void WidgetEventsReachOnlyTheFramesControls()
        {
            using (var app = NewApp())
            using (var frame = NewFrame(app))
            {
                CHwordFrame.Data native = CHwordFrame.Of(frame.GetNativeFrame());
                // Controls 1 and 2 are cleared first, so any value found there afterwards was
                // written by the helper.
                native.Controls[1] = null;
                native.Controls[2] = null;
                Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame, 1, 3, 4, true));
                // Selecting with the last argument true reports success but leaves control 1
                // unset.
                Assert.Null(native.Controls[1]);
                Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame, 1, 3, 4, false));
                // The same selection with false writes control 1.
                Assert.NotNull(native.Controls[1]);
                Assert.True(HwordFrameWidgetEventHandleHelper.OnListChange(frame, 2, 6));
                // A list change stores the new value 6 in control 2.
                Assert.Equal(6, native.Controls[2]);
                // A spin change on control 3 is reported as unhandled.
                Assert.False(HwordFrameWidgetEventHandleHelper.OnSpinChange(frame, 3, 1.5));
            }
        }

        [Fact]
        public void MarkerConvertsColoursAndOwnsItsStatusManager()
        {
            using (var app = NewApp())
            using (var frame = NewFrame(app))
            using (var view = NewView(frame))
            {
                var marker = new HwordEditorMarkerProxy(view);
                // The marker proxy wraps the marker of the view's native document view.
                Assert.True(marker.GetNativeMarker() == IDocumentView.GetMarker(view.GetNativeView()));
                var colors = new TalretecParameterSet();
                Assert.False(marker.ConvertColorInfoSetToTalretecColorSet(colors, new TalretecParameterSet(), 0));
                // The conversion fails for an empty set and still disposes the colour set it was
                // given.
                Assert.True(colors.IsDisposed);
                Assert.True(marker.IsChangedColorScheme(null));
                // The status manager lives in a private field of the base marker proxy, so
                // reflection is the only way to observe it.
                FieldInfo status = typeof(HwordMarkerProxy).GetField("m_StatusManagerProxy", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.NotNull(status.GetValue(marker));
                marker.Dispose();
                Assert.Null(status.GetValue(marker));
                // Disposing again after the field is null must not throw.
                marker.Dispose();
            }
        }

        [Fact]
        public void GetFindReplaceRepointsTheSharedObject()
        {
            using (var app = NewApp())
            using (var frame = NewFrame(app))
            using (var first = NewView(frame))
            using (var second = NewView(frame))
            {
                var m1 = new AskedMarker(first);
                var m2 = new AskedMarker(second);
                // Trace: the first call queries m1 once, the call with m2 queries m2 once, and the
                // repeat with m1 queries m1 again, giving counts of 2 and 1 while the same object
                // comes back each time.
                HwordFindReplaceProxy found = frame.GetFindReplace(m1);
                Assert.Same(found, frame.GetFindReplace(m2));
                Assert.Same(found, frame.GetFindReplace(m1));
                Assert.Equal(2, m1.Asked);
                Assert.Equal(1, m2.Asked);
                // A null marker gives a NullReferenceException rather than a null result.
                Assert.Throws<NullReferenceException>(() => frame.GetFindReplace(null));
            }
        }

        [Fact]
        public void HelpersAndManagersAnswerTheirDefaults()
        {
            // Each handler is built with a null owner and must still dispose without throwing.
            var handlers = new IDisposable[] { new HwordStatusManagerProxy(null), new HwordDrawShapeHandlerProxy(null), new HwordCharShapeHandlerProxy(null),
                new HwordParaShapeHandlerProxy(null), new HwordDocPropertiesSetHandlerProxy(null), new HwordFindReplaceProxy() };
            foreach (IDisposable h in handlers)
                h.Dispose();

            var helper = new HwordEditorUIHelper(null);
            // With no owner the helper answers -1 for an item count, an empty form index list and
            // no underline.
            Assert.Equal(-1, helper.GetItemCount(1, 0));
            Assert.Empty(helper.GetChartFormsIndex());
            Assert.Equal(UnderLineType.NONE, helper.GetCurrentUnderlineIndex());
            helper.Dispose();
            var images = new HwordEditorUIImageManager(null);
            Assert.Equal(IntPtr.Zero, images.GetDrawItem(1, 0, 0, 16, 16, 1));
            images.Dispose();
            var translate = new HwordTranslateManagerProxy(null);
            translate.OnTranslateStop();
            translate.Dispose();
            // Pinning the strings keeps the pointers valid while TranslateData copies the text
            // into its own string fields.
            fixed (char* src = "원문", dst = "text")
            {
                var data = new TranslateData(2, -1, (ushort*)src, (ushort*)dst);
                Assert.Equal("원문", data.strText);
                Assert.Equal("text", data.strTranslatedText);
            }
        }

        [Fact]
        public void FileTemplatesComeFromTheFolder()
        {
            // A relative folder of one letter keeps "t/a.dot" short enough to sit inline in its record.
            string cwd = Directory.GetCurrentDirectory(), root = Path.Combine(Path.GetTempPath(), "HwordTemplatesTest");
            // Removing anything left over from an earlier run makes the counts below start at
            // exactly two files.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(Path.Combine(root, "t"));
            // The template folder is relative, so it resolves against this working directory.
            Directory.SetCurrentDirectory(root);
            File.WriteAllText(Path.Combine("t", "a.dot"), "");
            File.WriteAllText(Path.Combine("t", "business-letter.dotx"), "");
            // The folder is static, so every template manager built after this line reads t.
            CHwordCommonTemplateMgr.Folder = "t";
            using (var templates = new CHwordFileTemplateMgr())
            {
                Assert.Equal(2, templates.GetItemCount());
                Assert.Equal(Path.Combine("t", "a.dot"), templates.GetItemPath(0));
                Assert.Equal(Path.Combine("t", "business-letter.dotx"), templates.GetItemPath(1));
                // An index past the last item gives null.
                Assert.Null(templates.GetItemPath(2));
                File.WriteAllText(Path.Combine("t", "c.dot"), "");
                // Reloading scans the folder again and picks up c.dot, raising the count from 2 to
                // 3.
                Assert.True(templates.LoadDownloadContents());
                Assert.Equal(3, templates.GetItemCount());
                Directory.Delete("t", true);
                // Once the folder is gone, a reload reports failure and leaves no items.
                Assert.False(templates.LoadDownloadContents());
                Assert.Equal(0, templates.GetItemCount());
            }
            // The working directory is restored before the draw template manager is built, and
            // that manager has nothing to load.
            Directory.SetCurrentDirectory(cwd);
            using (var draw = new CHwordDrawTemplateMgr())
            {
                Assert.False(draw.LoadDownloadContents());
            }
        }

        [Fact]
        public void EngineProxiesAnswerTheirDefaults()
        {
            using (var engine = new CHwordEditorEngineProxy())
            using (var engineSite = new CHwordEditorEngineSiteProxy())
            {
                // The engine proxy allows every action and reports no clipboard and no overwrite
                // mode.
                Assert.True(engine.CheckActionEnable(1) && engine.CheckActionExecute("x"));
                Assert.False(engine.IsAvailableClipboard(1) || engine.IsOverwriteMode());
                Assert.Equal(0u, engineSite.DRMAuthenticate("a.docx"));
                Assert.True(engineSite.NotifyDocumentOpened("a.docx", IntPtr.Zero));
            }
            HwordActionManager manager = HwordActionManager.GetInstance();
            manager.Dispose();
            // Disposing the action manager does not replace the instance GetInstance returns.
            Assert.Same(manager, HwordActionManager.GetInstance());
            Assert.Equal(0, new ScrollInfo().nPos);
        }

        /// <summary>
        /// Returns a new GCHandle for the object as an int, the shape these native value types use
        /// for their storage.
        /// </summary>
        static int Handle(object o) { return GCHandle.ToIntPtr(GCHandle.Alloc(o)).ToInt32(); }
        /// <summary>
        /// Resolves such an int handle back to the object it points to.
        /// </summary>
        static object Target(int h) { return GCHandle.FromIntPtr(new IntPtr(h)).Target; }

        [Fact]
        public void NativeValuesCopyMoveAndRelease()
        {
            int from = Handle("value"), to = 0;
            // CopyFrom gives to a new handle to the same string, so the target matches while the
            // two handles differ.
            CTalretecStringW.CopyFrom((CTalretecStringW*)&to, (CTalretecStringW*)&from);
            Assert.Equal("value", Target(to));
            Assert.NotEqual(from, to);
            CTalretecStringW.Destroy((CTalretecStringW*)&to);
            // Destroy frees the handle and zeroes the slot.
            Assert.Equal(0, to);
            NativeValueBox.CopyFrom((NativeValueBox*)&to, (NativeValueBox*)&from);
            NativeValueBox.Destroy((NativeValueBox*)&to);
            NativeValueSlot.CopyFrom((NativeValueSlot*)&to, (NativeValueSlot*)&from);
            NativeValueSlot.Destroy((NativeValueSlot*)&to);
            NativeValueCell.CopyFrom((NativeValueCell*)&to, (NativeValueCell*)&from);
            Assert.Equal("value", Target(to));
            NativeValueCell.Destroy((NativeValueCell*)&to);
            // MoveFrom hands the handle over and zeroes the source, so from is 0 and to still
            // resolves to the string.
            std.NativeMovableHandle.MoveFrom((std.NativeMovableHandle*)&to, (std.NativeMovableHandle*)&from);
            Assert.Equal(0, from);
            Assert.Equal("value", Target(to));
            std.NativeMovableHandle.ReleaseHandle((std.NativeMovableHandle*)&to);
            // ReleaseHandle frees the moved handle and zeroes it.
            Assert.Equal(0, to);
        }

        [Fact]
        public void MarshalContextDisposesItsNodesOnEveryDispose()
        {
            var node = new Node();
            ushort* text;
            // The marshaler stores in text a pointer to a native copy of the string, which the
            // next line reads back.
            var marshaler = new UnicodeStringMarshaler(&text, "경로");
            Assert.Equal("경로", new string((char*)text));
            var context = new marshal_context();
            context._clean_up_list.AddLast(node);
            context._clean_up_list.AddLast(marshaler);
            // The clean-up list holds two disposable entries and one that is not, and the last
            // must be skipped without failing.
            context._clean_up_list.AddLast("not disposable");
            context.Dispose();
            context.Dispose();
            // The node counts 2, so each of the two context disposes reached it.
            Assert.Equal(2, node.Disposed);
            // A default native memory handle must dispose without failing.
            new NativeMemoryHandle().Dispose();
        }
    }
}
