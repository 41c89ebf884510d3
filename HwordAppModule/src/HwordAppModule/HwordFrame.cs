/*
 * Managed proxies around native app, frame and app-view objects. HwordAppProxy takes the native
 * app from Module1.HwordGetApp, builds six host sites and a zeroed 12-byte block in its
 * constructor, starts the app with InitInstance and tears it down in ExitInstance. Frame proxies
 * store a native frame pointer given through InitNative, a host site with a native wrapper, and
 * helper objects. The editor frame swaps in editor helpers and forwards search and mail-merge
 * calls to native code. A lazily created document manager keeps every document proxy it makes and
 * finds them by native pointer. Most Dispose paths reach one release routine that nulls what it
 * frees, so repeat calls skip it.
 */
using System;
using System.Collections.Generic;
using TalretecOfficeModule;

namespace HwordAppModule
{
    /// <summary>
    /// 한워드 창의 래퍼런스 클래스
    /// </summary>
    public class HwordFrameProxy : IDisposable
    {
        #region Variables

        /// <summary>
        /// Only stored by InitNative and returned by GetNativeFrame. DestroyInstance does not free
        /// it. The editor subclass casts it to CHwordEditorFrame* for its native calls.
        /// </summary>
        unsafe protected CHwordFrame* m_Native = null;

        // Host의 Frame Site
        protected IHwordFrameSiteProxy m_Site = null;

        /// <summary>
        /// Native site owned by this proxy: DestroyInstance passes it to Module1.ReleaseFrameSite and then frees
        /// its 8 bytes, so it must point to a block of that size.
        /// </summary>
        unsafe protected HwordFrameSiteProxy* m_NativeSite = null;

        // Host의 Application Site를 참조함
        protected HwordAppProxy m_App = null;

        /// <summary>
        /// Made once in the constructor and shared: every GetFindReplace call retargets this same
        /// object to a new marker.
        /// </summary>
        protected HwordFindReplaceProxy m_HwordFindReplace = null;

        /// <summary>
        /// Set by the constructor, replaced by the editor subclass, and disposed and cleared in
        /// DestroyInstance.
        /// </summary>
        protected HwordUIHelper m_UIHelper = null;

        #endregion // Variables

        #region Constructor & Memory Release

        /// <summary>
        /// constructor
        /// </summary>
        unsafe public HwordFrameProxy(HwordAppProxy app)
        {
            m_App = app;

            m_HwordFindReplace = null;

            m_UIHelper = null;
            // The helper receives this frame while construction is still running, so an editor
            // subclass has not yet set its own managers at this point.
            m_UIHelper = new HwordUIHelper(this);
            m_HwordFindReplace = new HwordFindReplaceProxy();
        }

        ~HwordFrameProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// The managed path uses the same cleanup as the finalizer path.
        /// </summary>
        private void DisposeManaged()
        {
            DestroyInstance();
        }
        /// <summary>
        /// DisposeUnmanaged
        /// </summary>
        unsafe private void DestroyInstance()
        {
            // Each member is checked or simply nulled, so a second call (for example Destroy
            // followed by Dispose) does nothing more.
            m_App = null;
            m_Site = null;

            if (m_UIHelper != null)
            {
                m_UIHelper.Dispose();
                m_UIHelper = null;
            }

            if (m_NativeSite != null)
            {
                HwordFrameSiteProxy* tmp = m_NativeSite;
                // The release runs while the block is still valid, and only afterwards is the
                // block passed to delete.
                Module1.ReleaseFrameSite(tmp);
                Module1.delete(tmp, 8u);
                m_NativeSite = null;
            }
        }

        #endregion // Constructor & Memory Release

        public IHwordFrameSiteProxy GetFrameSite()
        {
            return m_Site;
        }

        unsafe public CHwordFrame* GetNativeFrame()
        {
            return m_Native;
        }

        unsafe public void InitNative(CHwordFrame* native)
        {
            m_Native = native;
        }

        /// <summary>
        /// Keeps the managed site for GetFrameSite and builds a native wrapper from it.
        /// DestroyInstance later releases and frees that wrapper.
        /// </summary>
        unsafe public void SetFrameSite(IHwordFrameSiteProxy site)
        {
            m_Site = site;
            m_NativeSite = HwordFrameSiteProxy.Create(site);
        }

        /// <summary>
        /// Same as Dispose. HwordAppProxy.DestroyFrame uses this.
        /// </summary>
        public void Destroy()
        {
            Dispose();
        }

        unsafe public virtual void SetFocusPreviewView()
        {

        }

        unsafe public virtual void LoadAutoSaveFiles()
        {
        }

        #region UIHelper
        /// <summary>
        /// After an editor frame's constructor this returns the HwordEditorUIHelper that replaced
        /// the base helper.
        /// </summary>
        public virtual HwordUIHelper GetUIHelper()
        {
            return m_UIHelper;
        }
        #endregion //UIHelper

        #region TranslateManager
        /// <summary>
        /// Base defaults are a null manager and an empty font list. HwordEditorFrameProxy overrides
        /// both managers to return the objects it creates.
        /// </summary>
        public virtual HwordUIImageManager GetUIImageManager() { return null; }

        public virtual HwordTranslateManagerProxy GetTranslateManager() { return null; }

        /// <summary>
        /// A zero pointer, not font data.
        /// </summary>
        public virtual IntPtr GetFontListInfo()
        {
            return new IntPtr(0);
        }

        public virtual HwordShortCutMode GetShortCutMode() { return HwordShortCutMode.Default; }

        public virtual string[] GetFontList()
        {
            return null;
        }
        #endregion // TranslateManager

        public virtual void UpdateToolBox(ref int nToolboxIDs, ref bool isSelectByInsert)
        {
        }

        #region Replace


        /// <summary>
        /// A null marker throws NullReferenceException before the shared proxy is touched.
        /// Otherwise the returned object is the same instance every time, pointed at the latest
        /// marker.
        /// </summary>
        unsafe public virtual HwordFindReplaceProxy GetFindReplace(HwordMarkerProxy marker)
        {
            m_HwordFindReplace.SetCurrentMarker(marker.GetNativeMarker());
            return m_HwordFindReplace;
        }
        #endregion

        #region Preview frame

        public virtual void StartPreviewFrameMode()
        {


        }

        /// <summary>
        /// The preview, OLE and SDS queries in the base answer false, and the matching start and
        /// end calls do nothing.
        /// </summary>
        public virtual bool IsPreviewFrameMode()
        {
            return false;
        }

        public virtual void OnEndPreviewFrameMode()
        { }


        #endregion //Preview frame;

        #region SDS

        /// <summary>
        /// No-op in the base. The editor frame forwards it to native SDS setup.
        /// </summary>
        public virtual void SDSInit()
        {

        }

        public virtual bool IsResultWindowVisible()
        {
            return false;
        }
        public virtual void OnDlgRealTimeSearch()
        {

        }
        #endregion SDS

        #region Preview frame

        public virtual bool IsOleviewFrameMode()
        {
            return false;
        }

        #endregion

        public virtual void StartOleInplaceMode()
        {
        }
        public virtual void EndOleInplaceMode()
        {
        }

        public virtual void StartOleServerMode()
        {
        }
        public virtual void EndOleServerMode()
        {
        }
        public virtual void CloseActiveOleObject()
        {
        }

        public virtual void SetForegroundHwordFrame()
        {

        }
        /// <summary>
        /// Returns an empty string, as does OpenVfsFile, for any input.
        /// </summary>
        public virtual string GetServerFileId() { return ""; }

        public virtual bool SaveVfsFile(HwordDocProxy doc, string filepath, string fileformat, uint saveattr) { return false; }

        public virtual void SetTaskView()
        {
        }

        public virtual void RecalcLayout() { }



        /// <summary>
        /// Null by default, so callers must test the pointer before use.
        /// </summary>
        unsafe public virtual ITalretecOleView* GetActiveOleView()
        {
            return null;
        }

        public virtual bool DoVerbOleClient(Int32 index)
        {
            return false;
        }

        public virtual string OpenVfsFile(string filePath) { return ""; }
        /// <summary>
        /// The base leaves extendInfo unchanged and reports failure.
        /// </summary>
        public virtual bool OpenMailMergeOutLook(HwordDocProxy doc, ref string extendInfo) { return false; }

        public virtual bool OpenMailMergeData(HwordDocProxy doc)
        {
            return false;
        }

        #region Macro

        public virtual void NotifyUnLicenseFont()
        {

        }

        #endregion //Macro

        #region Dispose
        /// <summary>
        /// Both branches reach DestroyInstance. Because this is virtual, the editor frame's
        /// override runs its own cleanup first and then calls this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                DisposeManaged();
            }
            else
            {
                // get rid of unmanaged resources
                DestroyInstance();
            }
        }

        /// <summary>
        /// Finalization is suppressed after cleanup so the finalizer does not run DestroyInstance a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion // Dispose

    }

    /// ! @class CHwordApp
    /// ! @brief 호스트 Application 에서 사용되는 CHwordApp 의 Script Wrapper 클래스로 CHwordApp 의 멤버함수를
    /// !        Script용으로 재정의하는 클래스
    public class HwordAppProxy : IDisposable
    {
        #region Variables
        /// <summary>
        /// Set from HwordGetApp in the constructor. Nulled when InitInstance fails and by
        /// ExitInstance, and IsValidNativeInstance reports whether it is still set.
        /// </summary>
        unsafe private CHwordApp* m_Native = null;        // 한워드 Native App 객체 포인터

        private IHwordAppSiteProxy m_Site = null;


        /// <summary>
        /// Stays null until SetAppSite. ExitInstance releases it and frees 8 bytes.
        /// </summary>
        unsafe private HwordAppSiteProxy* m_NativeSite = null;  // Native Object에 설정된 Object 설정

        /// <summary>
        /// Built in the constructor. The framework site goes to SetAppFrameworkSite, and the five
        /// resource sites below go to InitAppInstance.
        /// </summary>
        unsafe private TalretecOfficeUtil.IOfficeFrameworkSite* m_OfficeFrameworkSite = null;
        // ShapeEngineResSite
        unsafe private Talretec.Shape.IShapeEngineResSite *m_ShapeEngineResSite = null;
        unsafe private Talretec.Shape.UI.IUIEngineResSite *m_UIEngineResSite = null;
        unsafe private Talretec.Shape.Editor.IEditorResSite *m_EditorResSite = null;
        unsafe private Talretec.Shape.Chart.IChartResSite *m_ChartResSite = null;
        unsafe private Talretec.Shape.Diagram.IDiagramEngineResSite *m_DiagramResSite = null;

        /// <summary>
        /// A 12-byte block that the constructor zeroes as three 4-byte words and ExitInstance
        /// frees.
        /// </summary>
        unsafe  private std.ClipboardSiteVector* m_ClipboardSites;

        public static object mLock = new object();

        #endregion // Variables

        #region Constructor & Memory Release
        /// ! @brief Constructor
        unsafe public HwordAppProxy(
            TalretecOfficeModule.IOfficeFrameworkSiteCli OfficeFrameworkSite,
            TalretecOfficeModule.IShapeEngineResSiteCli shapeEngineResSite,
            TalretecOfficeModule.IUIEngineResSiteCli uiEngineResSite,
            TalretecOfficeModule.IEditorResSiteCli editorResSite,
            TalretecOfficeModule.IChartResSiteCli chartResSite,
            TalretecOfficeModule.IDiagramEngineResSiteCli diagramSite)
        {
            m_Native = null;
            // Each framework site must be created before SetAppFrameworkSite is called, because it
            // receives the office framework site pointer.
            m_Native = Module1.HwordGetApp();

            IntPtr tmpOfficeFrameworkSite;
            tmpOfficeFrameworkSite = SiteCreator.CreateOfficeFrameworkSite(OfficeFrameworkSite);
            m_OfficeFrameworkSite = (TalretecOfficeUtil.IOfficeFrameworkSite*)tmpOfficeFrameworkSite.ToPointer();


            IntPtr shpeEngineResSite;
            shpeEngineResSite = SiteCreator.CreateShapeEngineResSite(shapeEngineResSite);
            m_ShapeEngineResSite = (Talretec.Shape.IShapeEngineResSite *)shpeEngineResSite.ToPointer();

            IntPtr uiEngineSite;
            uiEngineSite = SiteCreator.CreateUIEngineResSite(uiEngineResSite);
            m_UIEngineResSite = (Talretec.Shape.UI.IUIEngineResSite *)uiEngineSite.ToPointer();

            IntPtr editorSite;
            editorSite = SiteCreator.CreateEditorResSite(editorResSite);
            m_EditorResSite = (Talretec.Shape.Editor.IEditorResSite *)editorSite.ToPointer();

            IntPtr chartSite;
            chartSite = SiteCreator.CreateChartResSite(chartResSite);
            m_ChartResSite = (Talretec.Shape.Chart.IChartResSite *)chartSite.ToPointer();

            IntPtr diaSite;
            diaSite = SiteCreator.CreateDiagramEngineResSite(diagramSite);
            m_DiagramResSite = (Talretec.Shape.Diagram.IDiagramEngineResSite *) diaSite.ToPointer();



            
            Module1.SetAppFrameworkSite(m_Native, m_OfficeFrameworkSite);

            /// ! clipboard의 data를 넣는 변수
            std.ClipboardSiteVector* tmp;
            // If the allocation returns null, the field stays null and ExitInstance skips freeing
            // it.
            tmp = (std.ClipboardSiteVector*)Module1.@new(12u);
            if (tmp != null)
            {
                *(int*)tmp = 0;
                *(int*)((Byte*)tmp + 4) = 0;
                *(int*)((Byte*)tmp + 8) = 0;
                m_ClipboardSites = tmp;
            }
            else
            {
                m_ClipboardSites = null;
            }
            // No native app site exists until SetAppSite is called.
            m_NativeSite = null;
        }

        ~HwordAppProxy()
        {
            Dispose(false);
        }

        private void DisposeManaged()
        {
            ExitInstance();
        }

        /// ! @brief Native Object 와 Scripting Object 둘 다 InitInstance()
        unsafe public void InitInstance()
        {
            int init;
            // The app comes from HwordGetApp, not from m_Native. A result of 0 means failure and
            // nulls m_Native, which makes IsValidNativeInstance false and makes ExitInstance skip
            // ExitAppInstance.
            init = Module1.InitAppInstance(Module1.HwordGetApp(), Module1.GetHwordAppInstance(), m_ShapeEngineResSite, m_UIEngineResSite, m_EditorResSite, m_ChartResSite, m_DiagramResSite);

            if (init == 0)
            {
                this.m_Native = null;
            }

        }

        /// ! @brief Native Object 와 Scripting Object 둘 다 ExitInstance()
        unsafe public void ExitInstance()
        {
            // The three releases are independent, and each nulls its field, so calling
            // ExitInstance again, for example through Dispose after an explicit call, does
            // nothing.
            if (m_Native != null)
            {
                Module1.ExitAppInstance(m_Native);
                m_Native = null;
            }

            if (m_NativeSite != null)
            {
                HwordAppSiteProxy* tmp = m_NativeSite;
                // The site is released while its 8-byte block is still valid, and only then freed.
                Module1.ReleaseAppSite(tmp);
                Module1.delete(tmp, 8u);
                m_NativeSite = null;
            }

            if (m_ClipboardSites != null)
            {
                Module1.delete(m_ClipboardSites, 12u);
                m_ClipboardSites = null;
            }
        }

        public void ClearMemory()
        {
        }

        /// ! @brief HwordFrame을 제거하는 함수
        /// ! @param [in] frame 제거할 HwordFrame
        public void DestroyFrame(HwordFrameProxy frame)
        {
            // A null frame is ignored. Otherwise the frame disposes its UI helper and native site.
            if (frame != null)
            {
                frame.Destroy();
            }
        }

        /// ! @brief 프로그램에서 열고자하는 파일이 있는지 체크 하는 함수
        /// ! @brief CHwordApp::CheckOpenFile 와 구분 하는 함수이다.!!!!
        /// ! @param [in] filePath 확인하고자하는 파일 이름 (fullpath)
        /// ! @return 에러가 있을 경우에는 false 반환
        public bool CheckOpenFile(string filePath)
        {
            // Returns false for any path.
            return false;
        }


        #endregion // Constructor & Memory Release


        #region DocObject
        /// ! @brief Class Factory 에 ITalretecOleView, ITalretecOleDoc의 Class 를 등록하는 함수
        unsafe public void RegisterClassObjects()
        {
            // The app pointer is passed as a COM module. Only when registration returns 0
            // (success) is ResumeAppClassObjects called with 1.
            int ret = Module1.RegisterClassObjects((ATL.CComModule*)Module1.HwordGetApp(), 4u, 0u);
            if (ret == 0)
            {
                Module1.ResumeAppClassObjects(Module1.HwordGetApp(), 1);
            }
        }



        /// ! @brief docobject의 ole server 및 inplace server의 기능을 다르게 해주어야 하는데
        /// !        이의 기능으로 사용할수 있다.
        unsafe public void RegisterDocObject()
        {
            // Like SetEmbedded and the class-object calls, this goes to HwordGetApp directly, so
            // it does not depend on m_Native.
            Module1.RegisterAppDocObject(Module1.HwordGetApp());
        }

        /// ! @brief  (Un)Register the COM server and the typelibrary
        /// ! @return true or false
        unsafe public bool RegisterServer(bool bRegister)
        {
            int result;
            // A nonzero native result becomes true. For example, RegisterAppServer(app, 1)
            // returning 5 gives true.
            if (Module1.RegisterAppServer(Module1.HwordGetApp(), bRegister ? 1 : 0) == 0)
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return result != 0;
        }

        /// ! @brief Embed 상태인지로 설정된 값을 CHwordApp에 설정
        unsafe public void SetEmbedded(bool isEmbedded)
        {
            Module1.SetAppEmbedded(Module1.HwordGetApp(), isEmbedded);
        }
        #endregion // DocObject

        /// <summary>
        /// True only while m_Native is non-null: from construction until a failed InitInstance or
        /// ExitInstance.
        /// </summary>
        unsafe public bool IsValidNativeInstance()
        {
            int result;
            if (m_Native != null)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            return result != 0;
        }

        /// ! @brief SDS 메니저를 해제 하는 함수 Optimizing Actinet 용
        unsafe public void ReleaseSDSManager()
        {
            // Does nothing once m_Native has been cleared.
            CHwordApp* tmp = m_Native;
            if (tmp != null)
            {
                Module1.ReleaseAppSDSManager(tmp);
            }
        }

        /// ! @brief free some resources
        /// ! Free current skin info in CHwordApp::CalImageManager
        unsafe public void OnChangeSkin()
        {
            Module1.ChangeAppSkin(m_Native);
        }
        public IHwordAppSiteProxy GetAppSite()
        {
            return m_Site;
        }

        /// <summary>
        /// Same pattern as the frame: the managed site is kept for GetAppSite, and its native
        /// wrapper is released in ExitInstance.
        /// </summary>
        unsafe public void SetAppSite(IHwordAppSiteProxy site)
        {
            m_Site = site;
            m_NativeSite = HwordAppSiteProxy.Create(site);
        }

        #region Dispose
        /// <summary>
        /// Both branches end in ExitInstance, the managed one by way of DisposeManaged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                DisposeManaged();
            }
            else
            {
                // get rid of unmanaged resources
                ExitInstance();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion // Dispose
    }

    /// ! @class CHwordEditorFrame
    /// ! @brief 한워드 창의 래퍼런스 클래스
    public class HwordEditorFrameProxy : HwordFrameProxy
    {
        #region Variables
        /// <summary>
        /// Created in the constructor, returned by GetUIImageManager, and disposed in
        /// DestroyInstance.
        /// </summary>
        private HwordUIImageManager m_UIImageManager = null;

        /// <summary>
        /// Created with this frame in the constructor and disposed in DestroyInstance.
        /// </summary>
        private HwordTranslateManagerProxy m_TranslateManager = null;
        #endregion // Variables

        #region Constructor & Memory Release




        /// ! @param [in] app 상위 Application 객체
        public HwordEditorFrameProxy(HwordAppProxy app) : base(app)
        {
            // If any helper constructor throws, constructed stays false and the finally block
            // disposes the base frame, so its native site is not left until the finalizer runs.
            bool constructed = false;

            try
            {
                // The base constructor has already created a plain HwordUIHelper. Disposing it
                // first keeps it from lingering once the field points at the editor helper.
                if (m_UIHelper != null)
                {
                    m_UIHelper.Dispose();
                }
                m_UIHelper = new HwordEditorUIHelper(this);
                m_UIImageManager = new HwordEditorUIImageManager(this);
                m_TranslateManager = new HwordTranslateManagerProxy(this);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeManaged()
        {
            DestroyInstance();
        }

        /// <summary>
        /// Disposes only this subclass's managers. The UI helper and native site are left to the
        /// base Dispose that follows.
        /// </summary>
        private void DestroyInstance()
        {
            if (m_UIImageManager != null)
            {
                m_UIImageManager.Dispose();
                m_UIImageManager = null;
            }
            if (m_TranslateManager != null)
            {
                m_TranslateManager.Dispose();
                m_TranslateManager = null;
            }
        }


        #endregion // Constructor & Memory Release

        #region TranslateManager
        public override HwordUIImageManager GetUIImageManager()
        {
            return m_UIImageManager;
        }
        public override HwordTranslateManagerProxy GetTranslateManager()
        {
            return m_TranslateManager;
        }

        #endregion // TranslateManager

        #region SDS

        unsafe public override void SDSInit()
        {
            // m_Native is cast to an editor frame, so InitNative must have received one. Before
            // InitNative the null pointer is passed unchanged.
            Module1.InitEditorFrameSDS((CHwordEditorFrame*)m_Native);
        }

        unsafe  public override bool IsResultWindowVisible()
        {
            // Any nonzero native result counts as visible.
            return Module1.IsEditorFrameResultWindowVisible((CHwordEditorFrame*)m_Native) != 0;
        }

        unsafe  public override void OnDlgRealTimeSearch()
        {
            Module1.OpenEditorFrameRealTimeSearch((CHwordEditorFrame*)m_Native);
        }


        #endregion SDS

        unsafe public override bool OpenMailMergeData(HwordDocProxy doc)
        {
            // A null doc throws NullReferenceException when GetNativeDocument is called on it.
            return Module1.OpenEditorFrameMailMergeData((CHwordEditorFrame*)m_Native, doc.GetNativeDocument()) != 0;
        }

        unsafe public CHwordEditorFrame* GetEditorFrame()
        {
            return (CHwordEditorFrame*)m_Native;
        }

        #region Dispose
        /// <summary>
        /// The subclass cleanup runs in try and the base call in finally, so the base releases its
        /// site and helper even if a manager's Dispose throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // get rid of unmanaged resources
                try
                {
                    DestroyInstance();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion // Dispose
    }
    unsafe public class HwordDocumentManagerProxy : IDisposable
    {
        /// <summary>
        /// Creates the single instance on the first call and returns that same object afterwards.
        /// The private constructor leaves this as the only way to get one.
        /// </summary>
        public static HwordDocumentManagerProxy GetInst()
        {
            if (m_Inst == null)
            {
                m_Inst = new HwordDocumentManagerProxy();
            }
            return m_Inst;
        }

        /// <summary>
        /// Holds every proxy made by CreateDocumentProxy until RemoveDocument takes it out. Dispose
        /// leaves the list untouched.
        /// </summary>
        private readonly List<HwordDocProxy> m_DocList = new List<HwordDocProxy>();

        /// ! @brief 생성자
        HwordDocumentManagerProxy()
        {
            
        }

        /// ! @brief destructor
        ~HwordDocumentManagerProxy()
        {
            Dispose(false);
        }


        private void DisposeManaged()
        {
        }

        private void DestroyModuleInst()
        {
        }



        /// ! @param [in] doc 한워드 문서 객체의 포인터
        /// ! @return HwordDocProxy 객체의 포인터
        /// ! @brief 인자로 받은 HDOCUMENT에 대한 Script Object를 생성하는 함수(Only Native)
        public unsafe HwordDocProxy CreateDocumentProxy(IHwordDocument* doc)
        {
            // A new proxy is added even when one already exists for the same pointer.
            // GetDocumentProxy then returns the earliest one.
            HwordEditorDocProxy proxy = new HwordEditorDocProxy(doc);
            m_DocList.Add(proxy);
            return proxy;
        }
        public void RemoveDocument(HwordDocProxy doc)
        {
            // Only the first matching entry is removed. A doc that is null or not in the list
            // leaves the list unchanged, and only a non-null doc is disposed.
            m_DocList.Remove(doc);
            
            if (doc != null)
            {
                doc.Dispose();
            }
        }

        public unsafe HwordDocProxy GetDocumentProxy( IHwordDocument* doc)
        {
            // Linear scan comparing native pointers. It returns the first match, or null when
            // nothing matches, for example after RemoveDocument.
            for (int i = 0; i < m_DocList.Count; i++) 
            {
                if (doc == m_DocList[i].GetNativeDocument())
                {
                    return m_DocList[i];
                }
            }

            return null;
        }
        /// ! @brief Dispose 과정에서 불리는 Scripting object 메모리 Release 함수
        protected virtual void Dispose(bool disposing)
        {
            // Both cleanup methods are empty, so disposing only suppresses finalization.
            if (disposing)
            {
                // get rid of managed resources
                this.DisposeManaged();
            }
            else
            {
                // get rid of unmanaged resources
                this.DestroyModuleInst();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Null until the first GetInst call, then kept for the life of the program.
        /// </summary>
        static private HwordDocumentManagerProxy m_Inst = null;
    }
    unsafe public class HwordAppViewProxy : IDisposable
    {
        #region Variables

        // Host의 Application Site

        private IHwordAppViewSiteProxy m_Site = null;

        /// <summary>
        /// Created by SetSite. DestroyInstance releases it and frees 12 bytes.
        /// </summary>
        unsafe private HwordAppViewSiteProxy* m_NativeSite = null;

        #endregion // Variables

        #region Constructor & Memory Release

        unsafe public HwordAppViewProxy()
        {
            m_NativeSite = null;
        }

        ~HwordAppViewProxy()
        {
            Dispose(false);
        }

        unsafe private void DestroyInstance()
        {
            // The null check and the reset make repeat calls harmless. The release runs before the
            // block is freed.
            if (m_NativeSite != null)
            {
                HwordAppViewSiteProxy* tmp = m_NativeSite;
                Module1.ReleaseAppViewSite(tmp);
                Module1.delete(tmp, 12u);
                m_NativeSite = null;
            }
            m_Site = null;
        }

        #endregion // Constructor & Memory Release

        /// <summary>
        /// Null before SetSite and after Dispose.
        /// </summary>
        unsafe public HwordAppViewSiteProxy* GetNativeSite()
        {
            return m_NativeSite;
        }

        public IHwordAppViewSiteProxy GetSite()
        {
            return m_Site;
        }

        unsafe public void SetSite(IHwordAppViewSiteProxy site)
        {
            m_Site = site;
            m_NativeSite = HwordAppViewSiteProxy.Create(site);
        }

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same DestroyInstance.
            if (disposing)
            {
                // get rid of managed resources
                DestroyInstance();
            }
            else
            {
                // get rid of unmanaged resources
                this.DestroyInstance();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion // Dispose
    }
}
