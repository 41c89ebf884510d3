/*
 * Tests check the Hwp app document and view proxies against their native state. xUnit builds a new
 * class instance for each test, so the constructor gives every test a fresh frame and an
 * initialised document, and Dispose releases the document before its frame. Doc and each view's
 * State expose the native state that the assertions read and the setups write. The cases cover
 * bookmark refreshes, save rules, emptiness, the engine document's reference count, rulers,
 * scrolling and view queries.
 */
using System;
using HwpAppModule;
using HwpEngineWrapper;
using Xunit;

namespace HwpAppModule.Tests
{
    public unsafe class DocViewTests : IDisposable
    {
        /// <summary>
        /// The automation site wraps a HostSite, and every frame built in these tests uses it.
        /// </summary>
        readonly HwpFrameAutumationSiteProxy autoSite = new HwpFrameAutumationSiteProxy(new HostSite());
        readonly HwpFrameProxy frame;
        readonly HwpAppDocProxy doc;

        public DocViewTests()
        {
            frame = new HwpFrameProxy(autoSite);
            doc = new HwpAppDocProxy(frame);
            // InitAppDoc must run before any document call the tests make.
            doc.InitAppDoc();
        }

        public void Dispose()
        {
            doc.Dispose();
            frame.Dispose();
        }

        /// <summary>
        /// Reads the state on each access, so writes through it reach the native document used by
        /// the proxy.
        /// </summary>
        AppDocState Doc { get { return doc.GetNative()->State; } }

        [Fact]
        public void CompositeDocumentIsLinkedToItsFrame()
        {
            using (var comp = new HwpFrameCompDocCli(frame)) {
                comp.InitAppDoc();
                // A composite document's native object points at the native frame it was created
                // with.
                Assert.True(((CHwpFrameCompDoc*)comp.GetNative())->m_pHwpFrame == frame.GetNative());
            }
        }

        [Fact]
        public void LoadAndClearRefreshBookmarks()
        {
            Assert.True(doc.NewDocument(true, true));
            Assert.True(doc.LoadBatangDoc());
            doc.Clear();
            // NewDocument leaves the count at none, while loading and clearing each refresh the
            // bookmark manager once, giving 2.
            Assert.Equal(2, doc.GetHwpDocument().GetBookmarkManager().Updates);
        }

        [Fact]
        public void SaveTitleAndAutoSavePathComeFromTheEngineDocument()
        {
            doc.GetNative()->SetTitle("Report");
            Doc.AutoSavePath = "/tmp/a.asv";
            // With only an autosave path and no path name, saving fails.
            Assert.False(doc.SaveDocument(2));
            Doc.PathName = "/tmp/a.hwp";
            Assert.True(doc.SaveDocument(2));
            // Once a path name is set, saving succeeds and the native document records the 2
            // passed in as its save attribute.
            Assert.Equal(2u, Doc.SaveAttr);
            Assert.Equal("Report", doc.GetTitle());
            // Title and autosave path are read from the native document rather than kept in the
            // proxy.
            Assert.Equal("/tmp/a.asv", doc.GetAutoSaveFilePath());
        }

        [Fact]
        public void ContentsAndNotifications()
        {
            doc.NotifyDocChanged();
            Assert.False(doc.IsEmpty());
            Assert.True(doc.DeleteContents());
            // After NotifyDocChanged the document is not empty, and deleting its contents makes it
            // empty again.
            Assert.True(doc.IsEmpty());
            doc.NotifyDocClosingBefore();
            doc.NotifyDocClosedAfter();
            // Only the three notifications are logged, in call order.
            Assert.Equal(new[] { "DocChanged", "DocClosingBefore", "DocClosedAfter" }, Doc.Log);
        }

        [Fact]
        public void IsDocumentEmptyBranches()
        {
            // Trace: a new document is empty; a non-empty server document makes it not empty and
            // an empty one makes it empty again; a path name makes it not empty; with the path
            // cleared, a change notification makes it not empty.
            Assert.True(doc.IsDocumentEmpty());
            Doc.ServerDoc = new CTalretecOleServerDoc(false);
            Assert.False(doc.IsDocumentEmpty());
            Doc.ServerDoc = new CTalretecOleServerDoc(true);
            Assert.True(doc.IsDocumentEmpty());
            Doc.PathName = "/tmp/a.hwp";
            Assert.False(doc.IsDocumentEmpty());
            Doc.PathName = "";
            doc.NotifyDocChanged();
            Assert.False(doc.IsDocumentEmpty());
        }

        [Fact]
        public void DisposeReleasesTheEngineDocumentOnce()
        {
            var d = new HwpAppDocProxy(frame);
            d.InitAppDoc();
            IHwpDocument* engineDoc = d.GetNative()->m_pHwpDoc;
            d.GetHwpDocument();
            // GetHwpDocument adds a reference to the engine document, raising the count to 2.
            Assert.Equal(2, engineDoc->m_cRef);
            d.Dispose();
            d.Dispose();
            // The first Dispose releases one reference and clears the native pointer, so the
            // second releases nothing and the count stays 1.
            Assert.Equal(1, engineDoc->m_cRef);
            Assert.True(d.GetNative() == null);
        }

        [Fact]
        public void RulersAreSetOnlyAsAPair()
        {
            var horz = new HwpRulerCli(false);
            var vert = new HwpRulerCli(true);
            using (var view = new HwpAppViewProxy(frame, doc)) {
                AppViewState s = view.GetNative()->State;
                view.SetRuler(horz, null);
                // A null vertical ruler leaves the horizontal one unset as well.
                Assert.Equal(IntPtr.Zero, s.HorzRuler);
                view.SetRuler(horz, vert);
                // With both rulers given, the native view stores the native ruler objects.
                Assert.Equal((IntPtr)vert.GetNative(), s.VertRuler);
            }
        }

        [Fact]
        public void CompositeViewRefreshesRulersAfterScrolling()
        {
            using (var plain = new HwpAppViewProxy(frame, doc))
            using (var comp = new HwpFrameCompViewCli(frame, doc)) {
                plain.OnVScroll(1, 40);
                comp.OnVScroll(1, 40);
                comp.OnHScroll(2, 10);
                comp.RefreshScrollBar();
                Assert.Equal(new[] { "VScroll 1" }, plain.GetNative()->State.Log);
                AppViewState s = ((CHwpFrameCompView*)comp.GetNative())->State;
                // Only the composite view updates ruler info after each scroll; the plain view
                // logs the scroll alone.
                Assert.Equal(new[] { "VScroll 1", "UpdateRulerInfo", "HScroll 2", "UpdateRulerInfo", "RefreshScrollBar" }, s.Log);
                // The horizontal position is the 10 passed to OnHScroll.
                Assert.Equal(10, s.HPos);
            }
        }

        [Fact]
        public void ViewQueriesFlagsAndIdentity()
        {
            using (var view = new HwpAppViewProxy(frame, doc))
            using (var other = new HwpFrameCompViewCli(frame, doc)) {
                AppViewState s = view.GetNative()->State;
                s.ContextID = 0x80000000;
                s.MasterPage = true;
                // Trace: the stored 0x80000000 comes back through an int as its signed value,
                // -2147483648.
                Assert.Equal(int.MinValue, view.GetContextID(1, 2));
                Assert.True(view.OnContextMenu(IntPtr.Zero, IntPtr.Zero));
                Assert.True(view.IsMasterPageView());
                view.SetViewFlagEx(0x21, true);
                // The flags passed in, 0x21, are read back unchanged.
                Assert.Equal(0x21u, view.GetViewFlag());
                view.OnResized(800, 600);
                // The height comes from the second OnResized argument.
                Assert.Equal(600, s.Height);
                Assert.True(view.ChangeMemoListView(view));
                Assert.Equal(1, view.RelayMessage(0x200, (IntPtr)1, (IntPtr)2));
                Assert.True(view.IsEqual((IntPtr)view.GetNative()));
                // IsEqual matches only the view's own native pointer.
                Assert.False(view.IsEqual((IntPtr)other.GetNative()));
                frame.NotifyDistanceWS(view.GetHwpView());
                // The frame logs the view's native pointer in hex after the text DistanceWS.
                Assert.Equal("DistanceWS " + ((IntPtr)view.GetHwpView().GetNative()).ToString("x"), frame.GetNative()->State.Log[0]);
            }
        }
    }
}
