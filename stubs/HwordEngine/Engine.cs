// Stands in for the editor engine's native classes and interfaces (CHwordApp, CHwordFrame, views,
// documents, markers, template managers, ...). A native block holds at +0 the GCHandle of its Data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

public struct CHwordApp
{
    public class Data
    {
        public IntPtr FrameworkSite, Instance;
        public IntPtr[] ResSites;
        public bool Initialised, ClassObjectsResumed, DocObjectRegistered, ServerRegistered, Embedded, SdsReleased;
        public uint ClassContext;
        public int ExitCount, SkinChanges;
    }

    public static unsafe Data Of(void* app) { return LowHeap.State<Data>(app); }
}

public struct CHwordFrame
{
    public class Data
    {
        public bool SdsReady, ResultWindowVisible;
        public string MailMergeSource;
        public readonly Dictionary<int, object> Controls = new Dictionary<int, object>();
    }

    public static unsafe CHwordFrame* Create() { return LowHeap.Wrap<CHwordFrame>(new Data()); }
    public static unsafe Data Of(void* frame) { return LowHeap.State<Data>(frame); }
}

public struct CHwordEditorFrame
{
    public static unsafe CHwordEditorFrame* Create() { return (CHwordEditorFrame*)CHwordFrame.Create(); }
}

public struct CHwordFrameAppView
{
    public class Data
    {
        public IntPtr Hwnd;
        public bool Destroyed;
        public readonly List<int> RulerEvents = new List<int>();
    }

    public static unsafe CHwordFrameAppView* Create(IntPtr hwnd) { return LowHeap.Wrap<CHwordFrameAppView>(new Data { Hwnd = hwnd }); }
    public static unsafe Data Of(void* view) { return LowHeap.State<Data>(view); }
}

public struct IHwordDocument
{
    public class Data
    {
        public string Path, MailMergeSource;
    }

    public static unsafe IHwordDocument* Create(string path) { return LowHeap.Wrap<IHwordDocument>(new Data { Path = path }); }
    public static unsafe Data Of(void* doc) { return LowHeap.State<Data>(doc); }
}

public struct IDocumentView
{
    // A view owns its marker, and the marker its status manager.
    public static unsafe IDocumentView* Create()
    {
        IHwordStatusManager* status = LowHeap.Wrap<IHwordStatusManager>(new object());
        return LowHeap.Wrap<IDocumentView>((IntPtr)LowHeap.Wrap<IHwordMarker>((IntPtr)status));
    }

    public static unsafe IHwordMarker* GetMarker(IDocumentView* view) { return (IHwordMarker*)(IntPtr)LowHeap.State<object>(view); }
}

public struct IHwordMarker
{
    public static unsafe IHwordStatusManager* GetStatusManager(IHwordMarker* marker) { return (IHwordStatusManager*)(IntPtr)LowHeap.State<object>(marker); }
}

public struct IHwordStatusManager { }
public struct IHwordEngineSite { }
public struct IHwordViewSite { }
public struct CHwordUIImageManager { }
public struct IHwordDocPropertiesSetHandler { }
public struct IHwordDrawShapeHandler { }
public struct IHwordCharShapeHandler { }
public struct IHwordParaShapeHandler { }
public struct ITalretecOleView { }
public struct StdString { }
public struct tagRECT { }
public enum MouseHandlerType { }
public enum HanjaType { }
namespace HNCDOC { public struct OleObjInfo { } }
namespace ATL { public struct CComModule { } }

public static unsafe class CProcessMsgIMpl
{
    // A control the frame was given takes the new value; others are not handled.
    static int Apply(CHwordFrame* frame, int ctrlId, object value)
    {
        CHwordFrame.Data d = CHwordFrame.Of(frame);
        if (!d.Controls.ContainsKey(ctrlId))
            return 0;
        if (value != null)
            d.Controls[ctrlId] = value;
        return 1;
    }

    public static int PMI_OnGroupItemSelected(CHwordFrame* frame, uint ctrlId, int groupIndex, int itemIndex, int preview)
    {
        return Apply(frame, (int)ctrlId, preview != 0 ? null : (object)new KeyValuePair<int, int>(groupIndex, itemIndex));
    }

    public static int PMI_OnListChange(CHwordFrame* frame, int ctrlId, int itemIndex) { return Apply(frame, ctrlId, itemIndex); }
    public static bool PMI_OnSpinChange(CHwordFrame* frame, int ctrlId, double value) { return Apply(frame, ctrlId, value) == 1; }
}

// Template managers: at +0 the GCHandle of the folder they were pointed at, at +5032 a vector
// (begin, end, end of storage) of 24-byte records: a path of under 8 characters inline at +0, a
// longer one through the pointer at +0; length at +16, capacity at +20.
public struct CHwordCommonTemplateMgr
{
    public static string Folder;

    public static unsafe CHwordCommonTemplateMgr* Construct(void* mgr)
    {
        *(int*)mgr = GCHandle.ToIntPtr(GCHandle.Alloc(Folder)).ToInt32();
        LoadDownloadContents((CHwordCommonTemplateMgr*)mgr);
        return (CHwordCommonTemplateMgr*)mgr;
    }

    public static unsafe int LoadDownloadContents(CHwordCommonTemplateMgr* mgr)
    {
        string folder = LowHeap.State<string>(mgr);
        FreeRecords(mgr);
        if (folder == null || !Directory.Exists(folder))
            return 0;
        string[] files = Directory.GetFiles(folder);
        Array.Sort(files, StringComparer.Ordinal);
        int* vec = (int*)((byte*)mgr + 5032);
        byte* recs = files.Length == 0 ? null : (byte*)LowHeap.New((uint)(files.Length * 24));
        for (int i = 0; i < files.Length; i++)
        {
            string path = files[i];
            byte* rec = recs + i * 24;
            char* text = (char*)rec;
            if (path.Length >= 8)
            {
                text = (char*)LowHeap.New((uint)(path.Length + 1) * 2);
                *(int*)rec = (int)text;
            }
            for (int c = 0; c < path.Length; c++)
                text[c] = path[c];
            text[path.Length] = '\0';
            *(int*)(rec + 16) = path.Length;
            *(int*)(rec + 20) = path.Length >= 8 ? path.Length : 7;
        }
        vec[0] = (int)recs;
        vec[1] = vec[2] = (int)(recs + files.Length * 24);
        return 1;
    }

    static unsafe void FreeRecords(CHwordCommonTemplateMgr* mgr)
    {
        int* vec = (int*)((byte*)mgr + 5032);
        for (int r = vec[0]; r < vec[1]; r += 24)
            if (*(int*)(r + 20) >= 8)
                LowHeap.Delete((void*)*(int*)r);
        LowHeap.Delete((void*)vec[0]);
        vec[0] = vec[1] = vec[2] = 0;
    }

    public static unsafe void Release(CHwordCommonTemplateMgr* mgr)
    {
        FreeRecords(mgr);
        GCHandle.FromIntPtr(new IntPtr(*(int*)mgr)).Free();
    }
}

public struct CFileTemplateMgr
{
    public static unsafe CFileTemplateMgr* CFileTemplateMgr_ctor(CFileTemplateMgr* mgr) { return (CFileTemplateMgr*)CHwordCommonTemplateMgr.Construct(mgr); }
}

public struct CDrawTemplateMgr
{
    public static unsafe CDrawTemplateMgr* CDrawTemplateMgr_ctor(CDrawTemplateMgr* mgr) { return (CDrawTemplateMgr*)CHwordCommonTemplateMgr.Construct(mgr); }
}
