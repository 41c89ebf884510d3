// Stands in for the word processor engine's views (CHFrameAppView, CHwpFrameCompView), their view UI interface
// (IHwpViewUI) and rulers. The native structs hold a handle to an AppViewState that keeps what it is told.
using System;
using System.Collections.Generic;

public struct IHwpViewUI
{
    public int m_hState;
}

public struct CHwpRuler
{
    public int m_bVertical;
}

public unsafe class AppViewState
{
    public IntPtr Site, Frame, Doc, HorzRuler, VertRuler, MemoListView;
    public bool MasterPage;
    public uint ContextID, ViewFlag;
    public int HPos, VPos, Width, Height, Relayed;
    public readonly List<string> Log = new List<string>();

    public void SetRuler(CHwpRuler* horz, CHwpRuler* vert) { HorzRuler = (IntPtr)horz; VertRuler = (IntPtr)vert; }
    public void OnVScroll(int command, int pos) { VPos = pos; Log.Add("VScroll " + command); }
    public void OnHScroll(int command, int pos) { HPos = pos; Log.Add("HScroll " + command); }
    public void RefreshScrollBar() { Log.Add("RefreshScrollBar"); }
    public void UpdateRulerInfo() { Log.Add("UpdateRulerInfo"); }
    public int ChangeMemoListView(CHFrameAppView* view) { MemoListView = (IntPtr)view; return view != null ? 1 : 0; }
    public int OnContextMenu(void* wParam, void* lParam) { Log.Add("ContextMenu " + ((IntPtr)lParam).ToString("x")); return ContextID != 0 ? 1 : 0; }
    public void SetViewFlagEx(uint flag, byte adjust) { ViewFlag = flag; Log.Add("ViewFlag adjust " + adjust); }
    public void OnResized(int width, int height) { Width = width; Height = height; }
    public int RelayMessage(int message, void* wParam, void* lParam) { Log.Add("Relay " + message + " " + ((IntPtr)wParam).ToString("x") + " " + ((IntPtr)lParam).ToString("x")); return ++Relayed; }
}

public unsafe struct CHFrameAppView
{
    public int m_hState;
    public IHwpViewUI* m_pViewUI;

    public CHFrameAppView(void* site, CHwpMainFrame* frame, CHFrameAppDoc* doc)
    {
        m_hState = NativeState.Alloc(new AppViewState { Site = (IntPtr)site, Frame = (IntPtr)frame, Doc = (IntPtr)doc });
        m_pViewUI = NativeState.Place(new IHwpViewUI { m_hState = m_hState });
    }

    public static implicit operator CHFrameAppView*(CHFrameAppView v) { return NativeState.Place(v); }

    public AppViewState State { get { return (AppViewState)NativeState.Get(m_hState); } }

    public IHwpViewUI* GetHwpView() { return m_pViewUI; }
    public void SetRuler(CHwpRuler* horz, CHwpRuler* vert) { State.SetRuler(horz, vert); }
    public byte IsMasterPageView() { return State.MasterPage ? (byte)1 : (byte)0; }
    public void OnVScroll(int command, int pos) { State.OnVScroll(command, pos); }
    public void OnHScroll(int command, int pos) { State.OnHScroll(command, pos); }
    public void RefreshScrollBar() { State.RefreshScrollBar(); }
    public int ChangeMemoListView(CHFrameAppView* view) { return State.ChangeMemoListView(view); }
    public uint GetContextID(int x, int y) { return State.ContextID; }
    public int OnContextMenu(void* wParam, void* lParam) { return State.OnContextMenu(wParam, lParam); }
    public uint GetViewFlag() { return State.ViewFlag; }
    public void SetViewFlagEx(uint flag, byte adjust) { State.SetViewFlagEx(flag, adjust); }
    public void OnResized(int width, int height) { State.OnResized(width, height); }
    public int RelayMessage(int message, void* wParam, void* lParam) { return State.RelayMessage(message, wParam, lParam); }
    public void UpdateRulerInfo() { State.UpdateRulerInfo(); }
}

/// <summary>The composite view: same layout as CHFrameAppView, so it can be read as one.</summary>
public unsafe struct CHwpFrameCompView
{
    public CHFrameAppView m_base;

    public CHwpFrameCompView(void* site, CHwpMainFrame* frame, CHFrameAppDoc* doc) { m_base = new CHFrameAppView(site, frame, doc); }

    public static implicit operator CHwpFrameCompView*(CHwpFrameCompView v) { return NativeState.Place(v); }

    public AppViewState State { get { return m_base.State; } }

    public IHwpViewUI* GetHwpView() { return m_base.m_pViewUI; }
    public void SetRuler(CHwpRuler* horz, CHwpRuler* vert) { State.SetRuler(horz, vert); }
    public void OnVScroll(int command, int pos) { State.OnVScroll(command, pos); }
    public void OnHScroll(int command, int pos) { State.OnHScroll(command, pos); }
    public void RefreshScrollBar() { State.RefreshScrollBar(); }
    public int ChangeMemoListView(CHFrameAppView* view) { return State.ChangeMemoListView(view); }
    public uint GetContextID(int x, int y) { return State.ContextID; }
    public int OnContextMenu(void* wParam, void* lParam) { return State.OnContextMenu(wParam, lParam); }
    public uint GetViewFlag() { return State.ViewFlag; }
    public void SetViewFlagEx(uint flag, byte adjust) { State.SetViewFlagEx(flag, adjust); }
    public void OnResized(int width, int height) { State.OnResized(width, height); }
    public void UpdateRulerInfo() { State.UpdateRulerInfo(); }
}
