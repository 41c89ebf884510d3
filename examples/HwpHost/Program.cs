// Does the suite's part for the word processor's frame glue: creates two frames, a document and views over the
// engine stand-in, drives each job that runs without WPF and prints what comes back.
using System;
using System.Runtime.InteropServices;
using HwpAppModule;
using HwpEngineWrapper;

/// <summary>
/// An empty implementation is enough here. The object is only handed to the automation proxy and
/// then compared by reference.
/// </summary>
class HostSite : TalretecOfficeModule.IFrameAutomationSiteCli { }

unsafe class Program
{
    /// <summary>
    /// Every check prints one line of the form "job: result", so a run can be compared line by
    /// line.
    /// </summary>
    static void Show(string job, object result) { Console.WriteLine(job + ": " + result); }

    static void Main()
    {
        var hostSite = new HostSite();
        var autoSite = new HwpFrameAutumationSiteProxy(hostSite);
        // This checks that the site reached through the proxy's native site is the same host
        // object passed in.
        Show("automation site keeps host site", autoSite.GetFrameAutomationSite()->GetSiteCli() == hostSite);

        var frame1 = new HwpFrameProxy(autoSite);
        var frame2 = new HwpFrameProxy(autoSite);
        // Each frame's State is taken once, before the calls. Later lines read it to see the
        // effect of each call, and also write to it to set up checks.
        MainFrameState f1 = frame1.GetNative()->State, f2 = frame2.GetNative()->State;
        frame1.SetActive();
        frame2.SetActive();
        // Both flags are printed after frame2 was activated second, so the output shows whether
        // activating it changed frame1.
        Show("SetActive frame1/frame2 active", f1.Active + "/" + f2.Active);

        var doc = new HwpFrameCompDocCli(frame1);
        doc.InitAppDoc();
        AppDocState ds = doc.GetNative()->State;
        var view = new HwpAppViewProxy(frame1, doc);
        var comp = new HwpFrameCompViewCli(frame1, doc);
        frame1.SetActiveView(view);
        // The active view is recorded as a native pointer, so it is compared with the view's
        // native address.
        Show("SetActiveView", f1.CurrentView == (IntPtr)view.GetNative());
        Show("SaveSameTime / Online", frame1.SaveSameTime() + " / " + frame1.SaveSameTimeOnline());
        // Setting null must leave the pointer at zero. After that, the composite view is made
        // active so SetFocusMainView works on it.
        frame1.SetActiveView(null);
        Show("SetActiveView(null) clears", f1.CurrentView == IntPtr.Zero);
        frame1.SetActiveView(comp);
        frame1.SetFocusMainView();

        frame1.NotifyFrameCreated();
        frame1.NotifyDistanceWS(view.GetHwpView());
        frame1.OnLocationChanged();
        frame1.OnMenuTabChanged();
        frame1.LayoutUpdated();
        frame1.LayoutUpdated();
        // LayoutUpdated was called twice just before this, so the printed count shows how many
        // calls were recorded.
        Show("layout updates", frame1.GetNative()->m_TalretecFrame.m_nLayoutUpdates);
        Show("DoAction(7) / DoPreviewAction(-1)", frame1.DoAction(7) + " / " + frame1.DoPreviewAction(-1));

        // These flags are set directly on the state before the checks so that each check has a
        // known value to report.
        f1.BlockMode = true; f1.TempPath = "/tmp"; f1.ChartSelected = true; f1.TrackChange = true;
        Show("checks block/temp/format/chart/track", frame1.CheckBlockMode() + " " + frame1.CheckTempPath(doc) + " "
            + frame1.CheckDefaultFormat(doc) + " " + frame1.IsChartSelected() + " " + frame1.IsTrackChangeMode());
        Show("OnDropFiles", frame1.OnDropFiles((IntPtr)0x1234));
        frame1.LoadAutoSaveFiles();
        f1.Citations = 3; f1.BibStyle = 2;
        Show("citations / bib style", frame1.GetCitationCount() + " / " + frame1.GetCurBibStyle());
        // The call's result and the author field it should have set are printed side by side. The
        // print-paper check works the same way.
        Show("track-change author 1", frame1.OnTrackChangeAuthor(1) + " -> " + f1.TrackChangeAuthor);
        Show("print paper 4", frame1.SetPrintPaper(4) + " -> " + f1.PrintPaper);
        f1.IdleWork = 1;
        // The frame is given one unit of idle work, and the two OnIdle results are printed
        // together, so any difference between the first and second call shows.
        Show("OnIdle x2", frame1.OnIdle() + " " + frame1.OnIdle());
        frame1.UpdateAllWindows();
        frame1.SetDrawAllWindows(false);
        Show("draw all windows", f1.DrawAll);
        frame1.SerializeViewState(view, true);
        frame1.SaveState();
        f1.InplaceItem = true;
        // OleCloseInplaceItem and the plugin registration are each called twice, so the output
        // shows what a repeated call returns.
        Show("OleCloseInplaceItem x2", frame1.OleCloseInplaceItem() + " " + frame1.OleCloseInplaceItem());
        Show("plugin action module x2", frame1.RegisterStartPluginActionModule() + " " + frame1.RegisterStartPluginActionModule());
        Show("plugin workspace module", frame1.RegisterStartPluginWorkspaceModule());

        // The title and auto-save path are set before the document jobs, so GetTitle and
        // GetAutoSaveFilePath have known values to report later.
        doc.GetNative()->SetTitle("Report");
        ds.AutoSavePath = "/tmp/Report.asv";
        Show("NewDocument", doc.NewDocument(true, false) + ", empty " + doc.IsEmpty());
        Show("IsDocumentEmpty (new)", doc.IsDocumentEmpty());
        Show("LoadBatangDoc", doc.LoadBatangDoc() + ", bookmark updates " + doc.GetHwpDocument().GetBookmarkManager().Updates);
        doc.NotifyDocChanged();
        Show("IsDocumentEmpty (changed)", doc.IsDocumentEmpty());
        // This save runs before PathName is set, so it exercises the case with no path. The next
        // save runs with a path and also prints SaveAttr.
        Show("SaveDocument without path", doc.SaveDocument(1));
        ds.PathName = "/tmp/Report.hwp";
        Show("SaveDocument", doc.SaveDocument(1) + ", attr " + ds.SaveAttr);
        doc.Clear();
        Show("Clear, bookmark updates", doc.GetHwpDocument().GetBookmarkManager().Updates);
        doc.NotifyDocChanged();
        // NotifyDocChanged runs first, so DeleteContents acts on a changed document.
        Show("DeleteContents / IsEmpty", doc.DeleteContents() + " / " + doc.IsEmpty());
        Show("GetTitle", doc.GetTitle());
        Show("GetAutoSaveFilePath", doc.GetAutoSaveFilePath());
        doc.NotifyDocClosingBefore();
        doc.NotifyDocClosedAfter();
        // The log collects the document notifications, ending with the two close notifications
        // just sent.
        Show("doc notifications", string.Join(", ", ds.Log));

        var horz = new HwpRulerCli(false);
        var vert = new HwpRulerCli(true);
        // The composite view's native pointer is cast to CHwpFrameCompView* to reach its own
        // State.
        AppViewState vs = view.GetNative()->State, cs = ((CHwpFrameCompView*)comp.GetNative())->State;
        view.SetRuler(horz, null);
        // With only the horizontal ruler given, this prints whether HorzRuler stayed at zero.
        Show("SetRuler(horz, null)", vs.HorzRuler == IntPtr.Zero);
        view.SetRuler(horz, vert);
        comp.SetRuler(horz, vert);
        Show("SetRuler pair", (vs.HorzRuler == (IntPtr)horz.GetNative()) + " " + (cs.VertRuler == (IntPtr)vert.GetNative()));
        view.OnVScroll(1, 40);
        view.OnHScroll(1, 10);
        comp.OnVScroll(5, 80);
        comp.OnHScroll(5, 20);
        view.RefreshScrollBar();
        comp.RefreshScrollBar();
        view.UpdateRulerInfo();
        // Each view was scrolled vertically and then horizontally and refreshed, and only the
        // plain view had UpdateRulerInfo called. The positions and logs show the outcome for each
        // view.
        Show("view scroll", vs.HPos + "," + vs.VPos + " " + string.Join(", ", vs.Log));
        Show("composite scroll", cs.HPos + "," + cs.VPos + " " + string.Join(", ", cs.Log));
        Show("ChangeMemoListView", view.ChangeMemoListView(view) + " " + comp.ChangeMemoListView(comp));
        vs.ContextID = 0x80000001;
        // The lParam has 3 in its low word and 4 in its high word, the same point passed to
        // GetContextID.
        Show("GetContextID", view.GetContextID(3, 4) + " / OnContextMenu " + view.OnContextMenu(IntPtr.Zero, (IntPtr)0x00040003));
        view.SetViewFlagEx(0x21, true);
        comp.SetViewFlagEx(0x4, false);
        Show("view flags", view.GetViewFlag() + " " + comp.GetViewFlag());
        view.OnResized(800, 600);
        comp.OnResized(400, 300);
        Show("resize", vs.Width + "x" + vs.Height + " " + cs.Width + "x" + cs.Height);
        Show("RelayMessage", view.RelayMessage(0x200, (IntPtr)1, (IntPtr)0x10001));
        vs.MasterPage = true;
        Show("IsMasterPageView", view.IsMasterPageView());
        // A view is checked against its own native address and against the composite view's, so
        // one comparison should be equal and the other not.
        Show("IsEqual", view.IsEqual((IntPtr)view.GetNative()) + " " + view.IsEqual((IntPtr)comp.GetNative()));

        // The composite view is handed to the frame before it is disposed. The plain view is
        // disposed next, then the document.
        frame1.AddDeleteView(comp);
        comp.Dispose();
        view.Dispose();
        // The engine document pointer is read before Dispose, so its reference count can still be
        // printed after the document is disposed twice.
        IHwpDocument* engineDoc = doc.GetNative()->m_pHwpDoc;
        doc.Dispose();
        doc.Dispose();
        Show("engine document references after two Dispose", engineDoc->m_cRef);
        frame1.NotifyFrameDestroyed();
        Show("frame1 log", string.Join(", ", f1.Log));
        frame1.Dispose();
        // Registration is called again after the frame is disposed to show what a disposed frame
        // returns.
        Show("after Dispose: plugin registration", frame1.RegisterStartPluginActionModule());
        frame2.Dispose();
        // This reads the app-wide active frame after both frames are gone. The automation site is
        // disposed last because both frames were built over it.
        Show("active frame after both Dispose", (IntPtr)HwpAutomationAppCtx.GetActiveHwpMainFrame());
        autoSite.Dispose();

        Module1Jobs();
    }

    static void Module1Jobs()
    {
        var combo = new Talretec.Foundation.UI.ComboBox();
        combo.Items.AddRange(new[] { "Batang", "Dotum", "Gulim" });
        CHwpFrameComboBox* cb = Module1.NewUIObject<CHwpFrameComboBox>(combo, 36);
        // C# evaluates operands left to right, so AddRef runs before Release and both counts are
        // printed in that order.
        Show("combo AddRef/Release", Module1.AddRefComboBox(&cb->m_xFrameComboBox) + " " + Module1.ReleaseComboBox(&cb->m_xFrameComboBox));
        _GUID unknown = new _GUID { Data4 = 0x46000000000000C0UL }, other = new _GUID { Data1 = 1 };
        void* obj;
        Show("combo QueryInterface IUnknown/other", Module1.QueryComboBoxInterface(&cb->m_xFrameComboBox, &unknown, &obj).ToString("x")
            + " " + Module1.QueryComboBoxInterface(&cb->m_xFrameComboBox, &other, &obj).ToString("x"));
        ushort* dotum = TalretecBaseModule.MarshalUtil.ToNative("Dotum");
        // The selected index is read after the find, so it shows the selection the find left
        // behind.
        Show("combo find Dotum", Module1.FindComboBoxItem(cb, -1, dotum) + ", selected " + Module1.GetComboBoxSelectedIndex(cb));
        // Removing item 0 takes out Batang and leaves Dotum and Gulim. Index 1 now names Gulim.
        Show("combo remove 0", Module1.RemoveComboBoxItem(cb, 0) + " left, set index " + Module1.SetComboBoxSelectedIndex(cb, 1));
        Module1.SetComboBoxEnabled(cb, 2);
        Show("combo enabled after bOn=2", Module1.IsComboBoxEnabled(cb) + ", dropdown " + Module1.IsComboBoxDropDownOpen(cb));
        Module1.ClearComboBoxItems(cb);
        Show("combo cleared", Module1.GetComboBoxItemCount(cb));

        var fonts = new Talretec.Office.UI.FontComboBox();
        fonts.Items.Add(new Talretec.Office.Controls.Manager.FontData { Name = "Batang", LangIndex = 1, FontType = 2 });
        CHwpFrameFontComboBox* fc = Module1.NewUIObject<CHwpFrameFontComboBox>(fonts, 48);
        // With one font holding LangIndex 1 and FontType 2, the tests expect index 0 to give 10002
        // (index in the high half, type in the low half) and ffffffff for any index outside the
        // list, such as 5.
        Show("font combo count/lang type/out of range", Module1.GetFontComboBoxItemCount(fc) + " " + Module1.GetFontComboBoxLangType(fc, 0).ToString("x")
            + " " + Module1.GetFontComboBoxLangType(fc, 5).ToString("x"));
        Module1.SetFontComboBoxTypeIcon(fc, 7);
        Module1.SetFontComboBoxEnabled(fc, 0);
        Show("font combo icon/enabled", fonts.TypeIcon + " " + Module1.IsFontComboBoxEnabled(fc));

        var slider = new Talretec.Controls.Widgets.Slider();
        var sl = Module1.NewUIObject<CHwpFrameEmbdColorPickerSlider>(slider, 36);
        var x = &sl->m_xFrameEmbdColorPickerSlider;
        Module1.SetSliderValue(x, 42);
        Module1.SetSliderVisible(x, 0);
        // The slider is hidden but never disabled here. The tests expect the visible and enabled
        // flags to be independent.
        Show("slider value/visible/enabled", slider.Cur + " " + Module1.GetSliderVisible(x) + " " + Module1.GetSliderEnabled(x));
        Module1.SetSliderVisible(x, 1);
        Module1.SetSliderEnabled(x, 0);
        Show("slider disabled: visible/enabled", Module1.GetSliderVisible(x) + " " + Module1.GetSliderEnabled(x));

        var button = new Talretec.Controls.Widgets.ColorButton();
        var cp = Module1.NewUIObject<CHwpFrameColorPicker>(button, 36);
        Module1.SetColorPickerEnabled(&cp->m_xFrameColorPicker, 0);
        // The colour is written through the picker's colour slot, and m_color is read back
        // directly, so only the stored value is printed.
        Module1.GetColorPickerColorSlot(&cp->m_xFrameColorPicker)->SetColorValue(0x336699);
        Show("colour picker enabled/stored colour (shown colour needs WPF)", Module1.GetColorPickerEnabled(&cp->m_xFrameColorPicker) + " " + cp->m_color.m_value.ToString("x"));

        // The 8-byte block holds two 4-byte handle slots. Slot 0 takes a GCHandle to "kept".
        var slot = (NativeHandleSlot*)Module1.@new(8);
        slot[0].handle = GCHandle.ToIntPtr(GCHandle.Alloc("kept")).ToInt32();
        Module1.AssignHandle(slot + 1, slot);
        Module1.FreeHandle(slot);
        // After the copy, freeing slot 0 zeroes it, while slot 1 still reaches "kept" through its
        // own handle.
        Show("handle slots: freed/copy", slot[0].handle + " " + GCHandle.FromIntPtr((IntPtr)slot[1].handle).Target);

        var vec = (NativeVector*)Module1.@new(12);
        var first = Module1.AllocateElements((NativeAllocator*)vec, 10);
        int* f = (int*)first;
        // Pointing first and last at f and end at f + 10 gives an empty vector with a capacity of
        // 10 ints.
        vec->_Myfirst = (int)f; vec->_Mylast = (int)f; vec->_Myend = (int)(f + 10);
        // The tests expect growth by half of the current size when that covers the request, and
        // the request itself when it doesn't. Capacity 10 asked for 12 gives 15, and asked for 20
        // gives 20.
        Show("GrowCapacity 10->12 / 10->20", Module1.GrowCapacity(vec, 12) + " / " + Module1.GrowCapacity(vec, 20));
        var big = Module1.AllocateElements((NativeAllocator*)vec, 2000);
        Show("AllocateElements 0 / 2000 aligned", (Module1.AllocateElements((NativeAllocator*)vec, 0) == null) + " / " + ((long)big % 32 == 0));
        for (int i = 0; i < 4; i++) f[i] = i + 1;
        var end = Module1.MoveElements(first, (TalretecOfficeUtil.IClipboardSite**)(f + 4), (TalretecOfficeUtil.IClipboardSite**)(f + 1), (NativeAllocator*)vec);
        // The four values move up one slot, so the block reads 1,1,2,3,4, and f[0], f[1] and f[4]
        // print 1, 1 and 4. The returned end is f + 5, which is 20 bytes past f.
        Show("MoveElements 1..4 one up", f[0] + "," + f[1] + "," + f[4] + " end at +" + ((byte*)end - (byte*)f));
        // Per the label, this size plus alignment would pass the 4 GB range. The call is expected
        // to throw InvalidOperationException, and the message is printed.
        try { Module1.AllocateAligned(0xFFFFFFF0); }
        catch (InvalidOperationException e) { Show("AllocateAligned past 4 GB", e.Message); }

        // The holder writes a native copy of "marshalled" into dotum, replacing the pointer used
        // earlier. The context then releases the holder when it is disposed.
        var holder = new msclr.interop.UnicodeStringHolder(&dotum, "marshalled");
        var context = new msclr.interop.marshal_context();
        context._clean_up_list.AddLast(holder);
        Show("marshal_context string", new string((char*)dotum));
        context.Dispose();
        Show("marshal_context disposed", "ok");
    }
}
