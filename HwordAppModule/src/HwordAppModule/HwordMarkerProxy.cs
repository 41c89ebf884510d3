/*
 * Wraps a native marker taken from a document view and exposes it to managed code as overridable
 * queries and commands. These cover tables, shapes, previews, styles, numbering, Hangul/Hanja
 * conversion, OLE objects, mail merge and related editing state. The constructor reads the native
 * view from an HwordViewProxy, asks that view for its marker, and wraps the marker's status
 * manager in a HwordStatusManagerProxy that this object owns. Apart from the constructor,
 * GetNativeMarker and the dispose path, the members do nothing or return a fixed neutral value,
 * with one exception at the color conversion method. Derived classes supply real behavior by
 * overriding. Dispose releases only the status manager proxy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Runtime.CompilerServices;

namespace HwordAppModule
{
    /// <summary>
    /// Derived classes that hold more resources override Dispose(bool) and should call this base
    /// version, so the status manager proxy is still released.
    /// </summary>
    public class HwordMarkerProxy : IDisposable
    {
        /// <summary>
        /// Native marker taken from the active view at construction. GetNativeMarker hands it out
        /// unchanged, and nothing in this class resets it to null, disposal included.
        /// </summary>
        protected unsafe IHwordMarker* m_pNativeMarker = null;
        /// <summary>
        /// Native view the marker came from. It is kept for the lifetime of the proxy and is
        /// protected, so overrides can reach the view directly.
        /// </summary>
        protected unsafe IDocumentView* m_pActiveView = null;
        /// <summary>
        /// Owned wrapper for the marker's status manager. It is set once in the constructor and
        /// cleared to null only by disposal, so null here means this proxy has been disposed.
        /// </summary>
        protected HwordStatusManagerProxy m_StatusManagerProxy = null;

        /// <summary>
        /// Order matters here. The view pointer must be read before the marker can be requested
        /// from it, and the marker must exist before its status manager can be wrapped. A null
        /// viewProxy throws NullReferenceException on the first line, before any field is set.
        /// </summary>
        public unsafe HwordMarkerProxy(HwordViewProxy viewProxy)
        {
            m_pActiveView = viewProxy.GetNativeView();
            m_pNativeMarker = IDocumentView.GetMarker(m_pActiveView);
            // A new managed wrapper is created for each marker proxy, and this object becomes
            // responsible for disposing it.
            m_StatusManagerProxy = new HwordStatusManagerProxy(IHwordMarker.GetStatusManager(m_pNativeMarker));
        }

        /// <summary>
        /// Managed cleanup path reached from Dispose(true). The status manager proxy is the only
        /// managed resource it releases.
        /// </summary>
        private void Dispose_managed_resources()
        {
            Dispose_StatusManagerProxy();
        }

        /// <summary>
        /// Repeated calls do nothing, because the null check plus nulling the field after Dispose
        /// turns a second call from either Dispose branch into a no-op.
        /// </summary>
        private void Dispose_StatusManagerProxy()
        {
            if (m_StatusManagerProxy != null)
            {
                m_StatusManagerProxy.Dispose();
                m_StatusManagerProxy = null;
            }
        }

        /// <summary>
        /// The base versions of the bookmark commands ignore the name and change nothing. An
        /// override performs the actual insert or delete.
        /// </summary>
        virtual public void InsertBookmark(string bookmarkname)
        {
        }
        virtual public void DeleteBookmark(string bookmarkname)
        {
        }


        /// <summary>
        /// The U1 marshaling on bool returns and parameters throughout this class makes native
        /// callers see a one-byte boolean instead of the four-byte default.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CanEditTable()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CanInsertTable()
        {
            return false;
        }

        /// <summary>
        /// The default state is 0. Any other value comes only from an override.
        /// </summary>
        virtual public int GetTableSelectionState()
        {
            return 0;
        }

        /// <summary>
        /// Returns -1 and leaves countRows and countCols untouched, so the values the caller passed
        /// in come back unchanged. The requested counts are not read.
        /// </summary>
        virtual public int CanSplitCell(int reqRowCount, int reqColCount, ref int countRows, ref int countCols)
        {
            return -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsCaretInTable()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsTableFormulaFunction()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInMathRange()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsOnlyMathSelection()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsShapeHandlerMultiSelected()
        {
            return false;
        }

        /// <summary>
        /// Returns 0 as the selected chart form, while the chart and shape style getters below
        /// default to -1.
        /// </summary>
        virtual public int GetSelectedChartForm()
        {
            return 0;
        }

        /// <summary>
        /// Returns an empty string, not null, so a caller can concatenate the result directly. The
        /// style name getters further down return null instead.
        /// </summary>
        virtual public string GetCaptionLabel(string label, int numForm)
        {
            return "";
        }

        /// <summary>
        /// The preview drawing methods share one shape: a parameter set plus a target pixel size go
        /// in, and a pointer comes out. The base versions return a zero pointer, meaning no image
        /// was drawn.
        /// </summary>
        virtual public unsafe IntPtr DrawPreviewText(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return new IntPtr(0);
        }

        /// <summary>
        /// activeMargin and isDontcare are not read in the base version.
        /// </summary>
        virtual public unsafe IntPtr DrawPreviewPageMargin(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight, int activeMargin, [MarshalAs(UnmanagedType.U1)]bool isDontcare)
        {
            return new IntPtr(0);
        }
        virtual public IntPtr DrawPreviewBullet(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }
        virtual public IntPtr DrawPreviewNumbering(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }
        /// <summary>
        /// Returns an empty string for any language code, format and update flag.
        /// </summary>
        virtual public string ConvertDateTimeString(int lang, string dateFormat, [MarshalAs(UnmanagedType.U1)]bool isAutoUpdate)
        {
            return "";
        }
        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before
        /// enumerating.
        /// </summary>
        virtual public ArrayList GetChartFormIndexes()
        {
            return null;
        }
        /// <summary>
        /// Defaults to -1, a value callers can tell apart from a valid index 0.
        /// </summary>
        virtual public int GetChartStyleIndex()
        {
            return -1;
        }
        virtual public int GetShapeStyle()
        {
            return -1;
        }
        virtual public IntPtr DrawRubyTextPreview(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        virtual public IntPtr DrawPreviewParagraph(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }
        virtual public IntPtr DrawPreviewBorders(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        virtual public IntPtr DrawPreviewPageBorder(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }
        virtual public IntPtr DrawPreviewShading(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Unlike the other previews, this one is driven by a style name instead of a parameter
        /// set.
        /// </summary>
        virtual public IntPtr DrawPreviewTable(string styleName, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        virtual public IntPtr DrawPreviewAsianVertical(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        virtual public IntPtr DrawPreviewAsianCombine(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        virtual public IntPtr DrawPreviewCombineChars(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// currentLevel is not read here, so every level yields the same zero pointer.
        /// </summary>
        virtual public IntPtr DrawPreviewMultistageList(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight, int currentLevel)
        {
            return IntPtr.Zero;
        }
        virtual public IntPtr DrawPreviewColumn(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// The table draw and delete state checks both report false until overridden.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsTableDrawState()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsTableDeleteState()
        {
            return false;
        }

        //색변환
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool ConvertColorInfoSetToTalretecColorSet(TalretecParameterSetModule.TalretecParameterSet colorInfoSet, TalretecParameterSetModule.TalretecParameterSet talretecColorSet, int itemId)
        {
            // Even in the base version, colorInfoSet is disposed whenever it is non-null. The
            // caller therefore hands over ownership and must not use that set after the call.
            // talretecColorSet and itemId are left untouched, and the result is false.
            if (colorInfoSet != null)
            {
                colorInfoSet.Dispose();
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsWaterMark()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsActivatedNumbering(int type)
        {
            return false;
        }

        /// <summary>
        /// Null, not an empty array, is the default numbering library for every type.
        /// </summary>
        virtual public ValueType[] GetNumberingLibrary(int type)
        {
            return null;
        }

        /// <summary>
        /// bullet and index come back unchanged with a false result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool GetCurrentNumberingLibraryIndex(ref int bullet, ref int index)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsNumberingInSelection()
        {
            return false;
        }

        /// <summary>
        /// Returns -1, a value callers can tell apart from level 0.
        /// </summary>
        virtual public int GetNumberingLevel()
        {
            return -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsFieldExists()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsFormFieldExists()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsTOCExist()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsValidTOC()
        {
            return false;
        }
        /// <summary>
        /// The base version leaves both flags as the caller set them.
        /// </summary>
        virtual public void CheckBookmarkInTOC(ref bool isExistInvalidBookmark, ref bool isInvalidAllBookmark)
        {
        }
        /// <summary>
        /// Ignores isUpdatePageNumberOnly and changes nothing.
        /// </summary>
        virtual public void UpdateTOC([MarshalAs(UnmanagedType.U1)]bool isUpdatePageNumberOnly)
        {
        }
        virtual public void ChangePage(int pageIndex)
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInsertablePageChapterNumber(int chapterStyle)
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsComment()
        {
            return false;
        }
        /// <summary>
        /// The base class keeps no conversion state, so the Start, Get, Skip, Convert and End calls
        /// are independent here. Any session order must come from an override. Start returns -1 by
        /// default.
        /// </summary>
        virtual public int StartHangulConvertion()
        {
            return -1;
        }
        /// <summary>
        /// Returns null, not an empty string, for any hanjaType.
        /// </summary>
        virtual public string GetCurrentHangul(HanjaType hanjaType)
        {
            return null;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsCurrentHangulJamo()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool SkipCurrentHangul([MarshalAs(UnmanagedType.U1)]bool isSingleCharacter)
        {
            return false;
        }
        virtual public void ConvertCurrentHangulTo(int convertType, string text)
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool EndHangulConvertion()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool SetSingleHanjaMode([MarshalAs(UnmanagedType.U1)]bool isSingeHanjaMode)
        {
            return false;
        }
        /// <summary>
        /// None of the four options is read in the base version.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool StartHanjaConvertion([MarshalAs(UnmanagedType.U1)]bool convertHanja, int convertType, [MarshalAs(UnmanagedType.U1)]bool convertGugyeol, [MarshalAs(UnmanagedType.U1)]bool applyLastOnly)
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool FindHanjaForMultipleHangul(ref int result)
        {
            return false;
        }
        /// <summary>
        /// The 16-bit character is not stored or forwarded.
        /// </summary>
        virtual public void InformHangulForHanja(UInt16 ch)
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool ConvertHanjaToHangul()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool EndHanjaConvertion()
        {
            return false;
        }
        /// <summary>
        /// The frame, type and index are not read, so no theme is applied.
        /// </summary>
        virtual public void ApplyThemeLibrary(HwordFrameProxy frame, int type, int index)
        {
        }

        /// <summary>
        /// Returns 0.0f. A caller that divides by this width gets infinity or NaN unless an
        /// override supplies a real value.
        /// </summary>
        virtual public float GetDefaultCharWidth()
        {
            return (float)0.0;
        }
        virtual public TalretecParameterSetModule.TalretecParameterSet GetShapeList()
        {
            return null;
        }
        virtual public int GetSeletedShapeId()
        {
            return -1;
        }
        /// <summary>
        /// One of the few defaults that returns true: without an override, every color scheme set
        /// is reported as changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsChangedColorScheme(TalretecParameterSetModule.TalretecParameterSet colorSchemeSet)
        {
            return true;
        }
        /// <summary>
        /// The setter stores nothing, so GetCharShapeHighlightIndex keeps returning 0 regardless of
        /// what was set.
        /// </summary>
        virtual public void SetCharShapeHighlightIndex(int colorIndex)
        {
        }

        virtual public int GetCharShapeHighlightIndex()
        {
            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsSmartSearchPenMouseMode()
        {
            return false;
        }

        virtual public void SetMouseModeHighLight([MarshalAs(UnmanagedType.U1)]bool isColorChange)
        {
        }
        virtual public void SetMouseMode(MouseHandlerType type)
        {
        }

        /// <summary>
        /// Two overloads exist. This one also reports through isDropCap, which the base version
        /// leaves unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInFrame(ref bool isDropCap)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInFrame()
        {
            return false;
        }

        virtual public int GetGradientIndex()
        {
            return 0;
        }

        virtual public int GetCurrentStyleIndex()
        {
            return 0;
        }
        /// <summary>
        /// Null means no style list. The name-list and index-list variants below also default to
        /// null for any flag or style type.
        /// </summary>
        virtual public string[] GetStyleList()
        {
            return null;
        }

        virtual public ValueType[] GetStyleListIndex([MarshalAs(UnmanagedType.U1)]bool isAllStyle)
        {
            return null;
        }

        virtual public ValueType[] GetDisplayStyleListIndex([MarshalAs(UnmanagedType.U1)]bool isQFormat)
        {
            return null;
        }

        virtual public string[] GetNextStyleList(int styleType)
        {
            return null;
        }

        virtual public ValueType[] GetNextStyleListIndex(int styleType)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 as the type for any index, including out-of-range ones.
        /// </summary>
        virtual public int GetStyleType(int styleIndex)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsCustomStyle(int styleIndex)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsQFormatStyle(int styleIndex)
        {
            return false;
        }

        /// <summary>
        /// Returns null for any index, and isAlias is not read. The same holds for the display-name
        /// variant below.
        /// </summary>
        virtual public string GetStyleName(int styleIndex, [MarshalAs(UnmanagedType.U1)]bool isAlias)
        {
            return null;
        }

        virtual public string GetDisplayStyleName(int styleIndex, [MarshalAs(UnmanagedType.U1)]bool acceptAlternate)
        {
            return null;
        }

        /// <summary>
        /// Both default style indexes are 0.
        /// </summary>
        virtual public int GetDefaultParagraphStyleIndex()
        {
            return 0;
        }

        virtual public int GetDefaultRunStyleIndex()
        {
            return 0;
        }
        /// <summary>
        /// isPreset and presetText are not read, so the result is the same zero pointer as the
        /// other previews.
        /// </summary>
        virtual public IntPtr DrawPreviewStyle(TalretecParameterSetModule.TalretecParameterSet set, int imageWidth, int imageHeight, [MarshalAs(UnmanagedType.U1)]bool isPreset, string presetText)
        {
            return IntPtr.Zero;
        }
        virtual public string GetTrackChangeAuthorList()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 for any author, including null or unknown names.
        /// </summary>
        virtual public int GetTrackChangeAuthorColor(string author)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsCheckedAuthor(string name)
        {
            return false;
        }

        /// <summary>
        /// The check state is not stored, so IsCheckedAuthor stays false after CheckAuthor or
        /// CheckAllAuthor.
        /// </summary>
        virtual public void CheckAuthor(string name, [MarshalAs(UnmanagedType.U1)]bool check)
        {
        }

        virtual public void CheckAllAuthor([MarshalAs(UnmanagedType.U1)]bool check)
        {
        }
        /// <summary>
        /// None of the paths is read and nothing is written. The result is false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool SetCustomPaper(TalretecParameterSetModule.TalretecParameterSet set, string filePath, string fileStoragePath, string saveFilePath)
        {
            return false;
        }
        /// <summary>
        /// The set and paths are not read. The result is null, not a copy of the input set.
        /// </summary>
        virtual public TalretecParameterSetModule.TalretecParameterSet GetDefaultPaper(TalretecParameterSetModule.TalretecParameterSet set, string filePath, string fileStoragePath)
        {
            return null;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool HasTextboxInSeletedShape()
        {
            return false;
        }

        virtual public TalretecParameterSetModule.TalretecParameterSet GetSortInfo(TalretecParameterSetModule.TalretecParameterSet set)
        {
            return null;
        }

        /// <summary>
        /// The base version ignores the password, mode and flags and changes nothing.
        /// RelieveDocumentProtection below also returns false for any password.
        /// </summary>
        virtual public void SetDocumentProtection(String password, String editMode, [MarshalAs(UnmanagedType.U1)]bool isFormatting, [MarshalAs(UnmanagedType.U1)]bool enforcement)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool RelieveDocumentProtection(String password)
        {
            return false;
        }

        virtual public TalretecParameterSetModule.TalretecParameterSet GetFFDDlist()
        {
            return null;
        }
        virtual public void ChangeFFDDListItem(String item)
        {
        }
        virtual public int GetFFDataType()
        {
            return 0;
        }

        /// <summary>
        /// Defaults to true, as do HasCaret and HasSelection further down. Without an override,
        /// callers see true from all three.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsDoNotShadeFormData()
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsExtrusionShape(int shapeType)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsComposingText()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool HasCaret()
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool HasSelection()
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsShapeCropMode()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsLineShapeType()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsSelectedChartArea()
        {
            return false;
        }

        /// <summary>
        /// No shape is selected, whatever the id, and the result is false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool SelectShape(int shapeId)
        {
            return false;
        }

        virtual public int GetMacroSize()
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInlineShape()
        {
            return false;
        }
        /// <summary>
        /// This pointer-based overload takes raw OLE and image bytes with their sizes, plus
        /// StdString pointers for names and paths. The base version reads and writes no pointer and
        /// returns -1.
        /// </summary>
        virtual public unsafe int InsertOleData(sbyte* oleData, int oleDataSize, int oleProgId, sbyte* imageData, int imageDataSize, int iconWidth, int iconHeight, [MarshalAs(UnmanagedType.U1)] bool isLinked, StdString* oleName, StdString* progID, StdString* linkPath, StdString* targetFilePath,
            [MarshalAs(UnmanagedType.U1)] bool showIcon, [MarshalAs(UnmanagedType.U1)] bool isEmbedding, [MarshalAs(UnmanagedType.U1)] bool isAutomatic)
        {
            return -1;
        }

        /// <summary>
        /// This path-based overload performs the same insert and also returns -1 by default.
        /// </summary>
        virtual public unsafe int InsertOleData(StdString* olePath, int oleProgId, StdString* iconPath, int iconWidth, int iconHeight, [MarshalAs(UnmanagedType.U1)] bool isLinked, StdString* oleName, StdString* progID, StdString* linkPath, StdString* targetFilePath,
            [MarshalAs(UnmanagedType.U1)] bool showIcon, [MarshalAs(UnmanagedType.U1)] bool isEmbedding, [MarshalAs(UnmanagedType.U1)] bool isAutomatic)
        {
            return -1;
        }

        /// <summary>
        /// Byte-buffer update. The base version returns false without reading either buffer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public unsafe bool UpdateOleData(int objectID, sbyte* oleData, int oleDataSize, sbyte* imageData, int imageDataSize, int imageWidth, int imageHeight)
        {
            return false;
        }

        /// <summary>
        /// Size-only overload of the update, also false by default.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool UpdateOleData(int objectID, int imageWidth, int imageHeight)
        {
            return false;
        }

        /// <summary>
        /// Returns a null pointer, so callers must check before dereferencing.
        /// </summary>
        virtual public unsafe HNCDOC.OleObjInfo* GetSelectedOleInfo()
        {
            return null;
        }

        /// <summary>
        /// dataSize is passed by value, so it cannot report a size back. The base version returns a
        /// null pointer.
        /// </summary>
        virtual public unsafe sbyte* GetOleData(int objectID, uint dataSize)
        {
            return null;
        }
        virtual public void ChangeActivateOleStatus(int objectId, [MarshalAs(UnmanagedType.U1)]bool isActivate)
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsExistActivedOleObject()
        {
            return false;
        }

        virtual public int GetOleShapeID(int oleID)
        {
            return 0;
        }
        /// <summary>
        /// This overload and the two below write the size through out-pointers in rectangle, float
        /// or int form. The base versions write nothing, so the targets keep whatever the caller
        /// put there.
        /// </summary>
        virtual public unsafe void GetSelectedShapeSize(tagRECT* rect)
        {
        }

        virtual public unsafe void GetSelectedShapeSize(float* width, float* height)
        {
        }

        virtual public unsafe void GetSelectedShapeSize(int* width, int* height)
        {
        }
        virtual public IntPtr GetSelectedImageBitmap()
        {
            return IntPtr.Zero;
        }
        /// <summary>
        /// withoutMargin is an int flag here, not a bool. The base version leaves width and height
        /// unchanged.
        /// </summary>
        virtual public void GetCurrentPageSize(ref int width, ref int height, int withoutMargin)
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool UpdateAllOleData(int docSessionId, [MarshalAs(UnmanagedType.U1)]bool isSelected)
        {
            return false;
        }
        /// <summary>
        /// docName points to 16-bit characters and is not read here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public unsafe bool DeleteOleTempFile(UInt16* docName)
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsOleEntryExist(int docSessionId)
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CheckSupportOleObject()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsPagePortrait()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsDocumentPropertySelected()
        {
            return false;
        }
        /// <summary>
        /// This returns the stored native pointer without checking it.
        /// </summary>
        virtual public unsafe IHwordMarker* GetNativeMarker()
        {
            // This still returns the pointer after Dispose, because disposal clears only the
            // status manager proxy.
            return m_pNativeMarker;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool EnableView3D()
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsSetTextBorders()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CheckBorderStatusSet(int bordersType)
        {
            return false;
        }
        /// <summary>
        /// The base version does no layout work and starts nothing, whatever the async flag.
        /// </summary>
        virtual public void MakeContentLayout([MarshalAs(UnmanagedType.U1)] bool async)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsInDefaultSemanticInfo()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool IsRTL()
        {
            return false;
        }

        /// <summary>
        /// All three values keep what the caller passed.
        /// </summary>
        virtual public void GetTextToTableStatus(ref int row, ref int column, ref int separator)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CanExecuteOleObject(float x, float y)
        {
            return false;
        }
        /// <summary>
        /// length, storyType, start and end are not checked against text. The base version inserts
        /// nothing and returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool InsertText(string text, int length, int storyType, int start, int end)
        {
            return false;
        }

        /// <summary>
        /// startpos and endpos come back unchanged.
        /// </summary>
        virtual public void GetRange(ref int startpos, ref int endpos)
        {
        }

        /// <summary>
        /// The record count is unsigned, while the active index below is a signed int. With the
        /// defaults, both read as 0.
        /// </summary>
        virtual public uint GetMailMergeRecordCount()
        {
            return 0;
        }

        virtual public int GetMailMergeActiveRecordIndex()
        {
            return 0;
        }

        /// <summary>
        /// The index is not stored, so GetMailMergeActiveRecordIndex still returns 0 afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool SetMailMergeActiveRecordIndex(int activeRecordIndex)
        {
            return false;
        }

        virtual public string[] GetAllMailMergeColumnNames()
        {
            return null;
        }

        virtual public void SortMailMergeRecords()
        {
        }

        /// <summary>
        /// The sort column, direction and index are not stored, so SortMailMergeRecords has nothing
        /// to act on in the base version.
        /// </summary>
        virtual public void SetMailMergeOrderInfo(string sortBy, [MarshalAs(UnmanagedType.U1)]bool asc, int index)
        {
        }

        virtual public void SetMailMergeQuery(string query)
        {
        }

        virtual public void CloseMailMergeRecordDatabase()
        {
        }

        virtual public TalretecParameterSetModule.TalretecParameterSet GetMailMergeConnectionInfo()
        {
            return null;
        }

        virtual public void UpdateMailmergeFields()
        {
        }

        virtual public string[] GetAllMailMergeRealColumnNames()
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CanEditContentControl()
        {
            return false;
        }

        /// <summary>
        /// isSafe is not read. Returns image index 0 for any font name.
        /// </summary>
        virtual public int GetFontImageIndex(String fontName, [MarshalAs(UnmanagedType.U1)] bool isSafe)
        {
            return 0;
        }

        #region Dispose

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing true, cleanup goes through the managed-resource helper. With false,
            // the status manager proxy is released directly. Both branches reach the same
            // null-guarded release, so the second of any two calls does nothing.
            if (disposing)
            {
                this.Dispose_managed_resources();
            }
            else
            {
                Dispose_StatusManagerProxy();
            }
        }
        
        public void Dispose()
        {
            // Suppressing finalization after cleanup keeps the runtime from queueing this object
            // for a finalizer call. The native pointers are not touched.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
