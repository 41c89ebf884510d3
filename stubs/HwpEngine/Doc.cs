// Stands in for the word processor engine's documents (CHFrameAppDoc, CHwpFrameCompDoc) and the engine document
// they own (IHwpDocument). The native structs hold a handle to an AppDocState that keeps what it is told.
using System;
using System.Collections.Generic;

public struct IHwpDocument
{
    public int m_cRef;

    public int AddRef() { return ++m_cRef; }
    public int Release() { return --m_cRef; }
}

public unsafe class AppDocState
{
    public string PathName = "", AutoSavePath = "";
    public bool Empty = true, Modified, Batang;
    public CTalretecOleServerDoc* ServerDoc;
    public uint SaveAttr;
    public readonly List<string> Log = new List<string>();
}

public unsafe struct CHFrameAppDoc
{
    public int m_hState;
    public cli.std.basic_string<ushort> m_tstrTitle;
    public IHwpDocument* m_pHwpDoc;

    public CHFrameAppDoc()
    {
        m_hState = NativeState.Alloc(new AppDocState());
        m_tstrTitle = default(cli.std.basic_string<ushort>);
        m_pHwpDoc = NativeState.Place(new IHwpDocument { m_cRef = 1 });
    }

    public static implicit operator CHFrameAppDoc*(CHFrameAppDoc d) { return NativeState.Place(d); }

    public AppDocState State { get { return (AppDocState)NativeState.Get(m_hState); } }

    public void SetTitle(string title) { m_tstrTitle._Ptr = (uint)TalretecBaseModule.MarshalUtil.ToNative(title); }

    /// <summary>The engine document, with a reference for the caller.</summary>
    public IHwpDocument* GetHwpDoc() { m_pHwpDoc->AddRef(); return m_pHwpDoc; }

    public byte NewDocument(byte bNotifyXObject, byte bLoadBatang)
    {
        State.Empty = true; State.Modified = false; State.PathName = "";
        State.Log.Add("NewDocument notify " + bNotifyXObject);
        if (bLoadBatang == 1) LoadBatangDoc();
        return 1;
    }

    public int LoadBatangDoc() { State.Batang = true; State.Log.Add("LoadBatangDoc"); return 1; }

    /// <summary>A document without a path cannot be saved.</summary>
    public int SaveDocument(uint saveAttr)
    {
        if (State.PathName.Length == 0) return 0;
        State.SaveAttr = saveAttr; State.Modified = false;
        return 1;
    }

    public void Clear() { State.Empty = true; State.Batang = false; State.Log.Add("Clear"); }
    public int IsEmpty() { return State.Empty ? 1 : 0; }
    public int IsModified() { return State.Modified ? 1 : 0; }
    public int DeleteContents() { bool had = !State.Empty; State.Empty = true; return had ? 1 : 0; }
    public ushort* GetPathName() { return TalretecBaseModule.MarshalUtil.ToNative(State.PathName); }
    public ushort* GetAutoSaveFilePath() { return TalretecBaseModule.MarshalUtil.ToNative(State.AutoSavePath); }
    public CTalretecOleServerDoc* GetServerDocCli() { return State.ServerDoc; }
    public void NotifyDocClosingBefore() { State.Log.Add("DocClosingBefore"); }
    public void NotifyDocClosedAfter() { State.Log.Add("DocClosedAfter"); }
    public void NotifyDocChanged() { State.Modified = true; State.Empty = false; State.Log.Add("DocChanged"); }
}

/// <summary>The composite document: a CHFrameAppDoc followed by the frame it belongs to.</summary>
public unsafe struct CHwpFrameCompDoc
{
    public CHFrameAppDoc m_base;
    public CHwpMainFrame* m_pHwpFrame;

    public CHwpFrameCompDoc() { m_base = new CHFrameAppDoc(); m_pHwpFrame = null; }

    public static implicit operator CHwpFrameCompDoc*(CHwpFrameCompDoc d) { return NativeState.Place(d); }
}
