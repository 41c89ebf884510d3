/*
 * Tests check the Hwp main frame proxy: the active frame, the active view, notifications, engine
 * checks, idle work and plugin registration. Parallel runs are disabled for the assembly because
 * HwpAutomationAppCtx holds one active frame for the whole process. Each test gets a fresh frame
 * with a composite document, and Dispose releases the document, the frame and then the automation
 * site. State reads the native frame's state so tests can set inputs and check results.
 */
using System;
using HwpAppModule;
using HwpEngineWrapper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HwpAppModule.Tests
{
    /// <summary>
    /// A host site with no members, used only to build automation sites.
    /// </summary>
    class HostSite : TalretecOfficeModule.IFrameAutomationSiteCli { }

    public unsafe class FrameTests : IDisposable
    {
        readonly HwpFrameAutumationSiteProxy autoSite = new HwpFrameAutumationSiteProxy(new HostSite());
        readonly HwpFrameProxy frame;
        readonly HwpAppDocProxy doc;

        public FrameTests()
        {
            frame = new HwpFrameProxy(autoSite);
            doc = new HwpFrameCompDocCli(frame);
            doc.InitAppDoc();
        }

        public void Dispose()
        {
            doc.Dispose();
            frame.Dispose();
            autoSite.Dispose();
        }

        MainFrameState State { get { return frame.GetNative()->State; } }

        [Fact]
        public void AutomationSiteIsCreatedForTheHostSite()
        {
            var host = new HostSite();
            using (var site = new HwpFrameAutumationSiteProxy(host))
                Assert.Same(host, site.GetFrameAutomationSite()->GetSiteCli());
        }

        [Fact]
        public void SetActiveSwitchesThePreviousFrameOff()
        {
            using (var other = new HwpFrameProxy(autoSite)) {
                frame.SetActive();
                other.SetActive();
                // Activating the other frame switches this one off and makes the other the
                // process-wide active frame.
                Assert.False(State.Active);
                Assert.True(other.GetNative()->State.Active);
                Assert.True(HwpAutomationAppCtx.GetActiveHwpMainFrame() == other.GetNative());
                frame.SetActive();
                Assert.False(other.GetNative()->State.Active);
                // Reactivating the first frame switches the second one off again.
                Assert.True(State.Active);
            }
        }

        [Fact]
        public void SetActiveViewSetsAndNullClears()
        {
            using (var view = new HwpAppViewProxy(frame, doc)) {
                frame.SetActiveView(view);
                Assert.Equal((IntPtr)view.GetNative(), State.CurrentView);
                // SetActiveView stores the view's native pointer as the current view, and
                // SaveSameTime succeeds.
                Assert.True(frame.SaveSameTime());
                frame.SetActiveView(null);
                Assert.Equal(IntPtr.Zero, State.CurrentView);
                // A null view clears the current view, and SaveSameTimeOnline then fails.
                Assert.False(frame.SaveSameTimeOnline());
            }
        }

        [Fact]
        public void NotificationsAndActionsReachTheEngineFrame()
        {
            frame.NotifyFrameCreated();
            frame.OnLocationChanged();
            frame.OnMenuTabChanged();
            frame.LayoutUpdated();
            Assert.True(frame.DoAction(-1));
            frame.SaveState();
            // Trace: DoAction(-1) is logged as 4294967295, the same 32 bits read as unsigned.
            Assert.Equal(new[] { "FrameCreated", "LocationChanged", "MenuTabChanged", "DoAction 4294967295", "SaveState" }, State.Log);
            // LayoutUpdated is not logged but counted on the embedded frame.
            Assert.Equal(1, frame.GetNative()->m_TalretecFrame.m_nLayoutUpdates);
        }

        [Fact]
        public void ChecksAnswerFromTheEngineFrame()
        {
            State.BlockMode = true;
            State.TrackChange = true;
            State.Citations = 2;
            Assert.True(frame.CheckBlockMode());
            // Block mode, track change, citation count and print paper come from the native frame
            // state, and the temp path check fails for this document.
            Assert.False(frame.CheckTempPath(doc));
            Assert.True(frame.IsTrackChangeMode());
            Assert.Equal(2, frame.GetCitationCount());
            Assert.True(frame.SetPrintPaper(3));
            Assert.Equal(3, State.PrintPaper);
        }

        [Fact]
        public void IdleAndInplaceItemAreConsumed()
        {
            State.IdleWork = 1;
            State.InplaceItem = true;
            Assert.True(frame.OnIdle());
            // One unit of idle work is used up by the first OnIdle, so the second reports nothing
            // done.
            Assert.False(frame.OnIdle());
            Assert.True(frame.OleCloseInplaceItem());
            // The inplace item can be closed once; after that there is none.
            Assert.False(frame.OleCloseInplaceItem());
        }

        [Fact]
        public void PluginRegistrationIsFalseOnAThrowOrAMissingFrame()
        {
            Assert.True(frame.RegisterStartPluginActionModule());
            // Each registration succeeds once and fails when repeated.
            Assert.False(frame.RegisterStartPluginActionModule());
            Assert.True(frame.RegisterStartPluginWorkspaceModule());
            Assert.False(frame.RegisterStartPluginWorkspaceModule());
            var gone = new HwpFrameProxy(autoSite);
            gone.Dispose();
            Assert.False(gone.RegisterStartPluginActionModule());
            Assert.False(gone.RegisterStartPluginWorkspaceModule());
            // After Dispose the frame has no native frame, so these calls report false.
            Assert.False(gone.OleCloseInplaceItem());
        }

        [Fact]
        public void DisposingTheActiveFrameClearsTheActiveFrame()
        {
            var active = new HwpFrameProxy(autoSite);
            active.SetActive();
            active.Dispose();
            // Disposing the active frame resets the process-wide active frame to null.
            Assert.True(HwpAutomationAppCtx.GetActiveHwpMainFrame() == null);
        }
    }
}
