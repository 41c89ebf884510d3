// Stands in for the word processor engine's main frame (CHwpMainFrame) and the automation context that knows the
// active frame. The native struct holds a handle to a MainFrameState that keeps what it is told and answers from it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static unsafe class HwpAutomationAppCtx
{
    static CHwpMainFrame* s_active;

    public static CHwpMainFrame* GetActiveHwpMainFrame() { return s_active; }
    public static void SetActiveHwpMainFrame(CHwpMainFrame* frame) { s_active = frame; }
}

public class MainFrameState
{
    public IntPtr Site, AutomationSite, CurrentView;
    public bool Active, BlockMode, DefaultFormat, ChartSelected, TrackChange, DrawAll = true, InplaceItem;
    public bool ActionModule, WorkspaceModule;
    public string TempPath = "";
    public int Citations, BibStyle, TrackChangeAuthor = -1, PrintPaper = -1, IdleWork;
    public readonly List<string> Log = new List<string>();
}

public unsafe struct CHwpMainFrame
{
    public int m_hState;
    public CTalretecFrame m_TalretecFrame;

    public CHwpMainFrame(void* site, TalretecFrameAutomation.IFrameAutomationSite* automationSite)
    {
        m_hState = NativeState.Alloc(new MainFrameState { Site = (IntPtr)site, AutomationSite = (IntPtr)automationSite });
        m_TalretecFrame = default(CTalretecFrame);
    }

    public static implicit operator CHwpMainFrame*(CHwpMainFrame f) { return NativeState.Place(f); }

    public MainFrameState State { get { return (MainFrameState)NativeState.Get(m_hState); } }

    void Log(string what) { State.Log.Add(what); }

    public void SetFrameActive(bool on) { State.Active = on; }
    public void SetCurrentAppView(CHFrameAppView* view) { State.CurrentView = (IntPtr)view; }
    public void SetFocusMainView() { Log("FocusMainView " + State.CurrentView.ToString("x")); }
    public int SaveSameTime() { Log("SaveSameTime"); return State.CurrentView != IntPtr.Zero ? 1 : 0; }
    public int SaveSameTimeOnline() { Log("SaveSameTimeOnline"); return State.CurrentView != IntPtr.Zero ? 1 : 0; }
    public void AddDeleteView(CHFrameAppView* view) { Log("DeleteView " + ((IntPtr)view).ToString("x")); }
    public int CheckBlockMode() { return State.BlockMode ? 1 : 0; }
    public int CheckTempPath(CHFrameAppDoc* doc) { return State.TempPath.Length > 0 ? 1 : 0; }
    public int CheckDefaultFormat(CHFrameAppDoc* doc) { return State.DefaultFormat ? 1 : 0; }
    public bool IsChartSelected() { return State.ChartSelected; }
    public bool OnDropFiles(void* hDrop) { Log("DropFiles " + ((IntPtr)hDrop).ToString("x")); return hDrop != null; }
    public void LoadAutoSaveFiles() { Log("LoadAutoSaveFiles"); }
    public bool IsTrackChangeMode() { return State.TrackChange; }
    public int GetCitationCount() { return State.Citations; }
    public int GetCurBibStyle() { return State.BibStyle; }
    public bool OnTrackChangeAuthor(int index) { State.TrackChangeAuthor = index; return true; }
    public bool SetPrintPaper(int index) { State.PrintPaper = index; return true; }

    /// <summary>1 while idle work the frame was given is left.</summary>
    public int OnIdle() { return State.IdleWork > 0 && State.IdleWork-- > 0 ? 1 : 0; }

    public void UpdateAllWindows() { Log("UpdateAllWindows"); }
    public void SetDrawAllWindows(bool draw) { State.DrawAll = draw; }
    public bool DoAction(uint id) { Log("DoAction " + id); return true; }
    public bool DoPreviewAction(uint id) { Log("DoPreviewAction " + id); return true; }
    public void NotifyFrameCreated() { Log("FrameCreated"); }
    public void NotifyFrameDestroyed() { Log("FrameDestroyed"); }
    public void NotifyDistanceWS(IHwpViewUI* view) { Log("DistanceWS " + ((IntPtr)view).ToString("x")); }

    /// <summary>A module registers once; registering it again throws.</summary>
    public bool RegisterStartPluginActionModule()
    {
        if (State.ActionModule) throw new InvalidOperationException("action module already registered");
        return State.ActionModule = true;
    }

    public bool RegisterStartPluginWorkspaceModule()
    {
        if (State.WorkspaceModule) throw new InvalidOperationException("workspace module already registered");
        return State.WorkspaceModule = true;
    }

    public void OnLocationChanged() { Log("LocationChanged"); }
    public void OnMenuTabChanged() { Log("MenuTabChanged"); }
    public void SerializeViewState(CHFrameAppView* view, byte master) { Log("SerializeViewState " + ((IntPtr)view).ToString("x") + " " + master); }
    public void SaveState() { Log("SaveState"); }

    /// <summary>Closes the in-place item when one is open; false when there was none.</summary>
    public bool OleCloseInplaceItem()
    {
        bool open = State.InplaceItem;
        State.InplaceItem = false;
        return open;
    }
}

/// <summary>Native objects of the stand-in keep a GCHandle (as an int) to their managed state.</summary>
public static unsafe class NativeState
{
    public static int Alloc(object state) { return GCHandle.ToIntPtr(GCHandle.Alloc(state)).ToInt32(); }
    public static object Get(int handle) { return GCHandle.FromIntPtr((IntPtr)handle).Target; }

    public static T* Place<T>(T value) where T : unmanaged
    {
        T* p = (T*)TalretecFoundationModule.ModuleSupport.Ptr_new((uint)sizeof(T));
        *p = value;
        return p;
    }
}
