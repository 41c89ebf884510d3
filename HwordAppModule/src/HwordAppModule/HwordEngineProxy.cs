/*
 * Default engine and engine-site proxies whose virtual members return fixed values (false, 0, or
 * true for the action checks) or do nothing, so real behavior has to come from overrides. The
 * editor subclasses add nothing but a Dispose override that defers to the base. Dispose() and the
 * finalizer both route through Dispose(bool). The only state that changes is the site's impl
 * pointer, which the managed path clears.
 */
using TalretecOfficeModule;
using System;

namespace HwordAppModule
{
    /// <summary>
    /// A plain holder with public fields. Cf and Tymed start at 0 and Desc starts at null until a
    /// caller assigns them.
    /// </summary>
    public class ClipboardData
    {
        public unsafe ClipboardData()
        {
        }

        public unsafe  uint Cf;
        public unsafe  uint Tymed;
        public  string Desc;
    };

    public class CHwordEngineProxy : IDisposable
    {
        ~CHwordEngineProxy()
        {
            Dispose(false);
        }

        private void DisposeManaged()
        {

        }
        private void DestroyInstance()
        {
        }

        /// <summary>
        /// The query defaults here and below answer false or 0, so an engine that is not overridden
        /// reports no overwrite mode, no expired license, no usable clipboard entry and macro
        /// security 0.
        /// </summary>
        public virtual bool IsOverwriteMode()
        {
            return false;
        }
        public virtual bool IsLicenseExpired()
        {
            return false;
        }
        /// <summary>
        /// ! @brief 표 작업 이미지 전환(클라우드 전용)
        /// </summary>
        /// <returns>성공(TRUE)/실패(FALSE)</returns>
        public virtual bool SetTableSelectionImage() { return false; }
        public virtual int GetMacroSecurity()
        {
            return 0;
        }
        public virtual bool IsHwpDocument(string filepath) { return false; }
        /// <summary>
        /// The three action checks return true whatever ID or command they get, so every action
        /// counts as enabled and executable unless a subclass overrides them.
        /// </summary>
        public virtual bool CheckActionEnable(Int32 actID)
        {
            return true;
        }
        public virtual bool CheckActionExecute(String command)
        {
            return true;
        }
        public virtual bool CheckActionExecute(Int32 actID)
        {
            return true;
        }
        public virtual void SetMenuFontName(String command) { }
        /// ! @brief Clipboard 의 Format 이 사용가능한지 여부의 Wrapping 함수
        /// ! @param [in] type Format Type
        /// ! @return 사용가능 여부 값
        public virtual bool IsAvailableClipboard(uint type)
        {
            return false;
        }
        public virtual void ResetIdleOnlineAutoSave(Int32 interval) { }

        #region Dispose
        /// <summary>
        /// With disposing true this runs the empty DisposeManaged; with false it runs the empty
        /// DestroyInstance, so neither path frees anything.
        /// </summary>
        protected virtual unsafe  void Dispose(bool disposing)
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
        /// Suppressing finalization after the managed path keeps the finalizer from calling
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    };

    public class CHwordEditorEngineProxy : CHwordEngineProxy
    {

    };

    public class CHwordEngineSiteProxy : IDisposable
    {
        /// <summary>
        /// Only ever cleared in this class, on the managed dispose path. The finalizer path leaves
        /// it untouched.
        /// </summary>
        unsafe protected IHwordEngineSite* impl;

        ~CHwordEngineSiteProxy()
        {
            Dispose(false);
        }

        public virtual bool SetColorProperty(uint id, TalretecParameterSetModule.TalretecParameterSet set)
        {
            return false;
        }

        /// <summary>
        /// Always 0 for any path.
        /// </summary>
        public virtual uint DRMAuthenticate(string path)
        {
            uint ret = 0;
            return ret;
        }

        /// <summary>
        /// Both NotifyDRMMessage overloads and the document notifications report true whatever
        /// values they receive.
        /// </summary>
        public virtual bool NotifyDRMMessage(uint id, string value1, string value2)
        {
            return true;
        }

        public virtual bool NotifyDRMMessage(uint id, string value)
        {
            return true;
        }

        public virtual bool NotifyDocumentOpened(string szFilePath, IntPtr hwnd)
        {
            return true;
        }

        public virtual bool NotifyDocumentPreview(string szFilePath, IntPtr hwnd)
        {
            return true;
        }

        public virtual int GetSecurityLevel()
        {
            return 0;
        }
        public virtual void SetSecurityLevel(int secuityLevel)
        {

        }
        public virtual int GetMacroVisibility()
        {
            return 0;
        }
        public virtual void SetMacroVisibility(int visibility)
        {

        }
        /// <summary>
        /// Clears the reference only and makes no native call on it.
        /// </summary>
        unsafe private void DisposeManaged()
        {
            impl = null;
        }

        private void DestroyInstance()
        {
        }
        #region Dispose
        protected virtual unsafe void Dispose(bool disposing)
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

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    };

    public class CHwordEditorEngineSiteProxy : CHwordEngineSiteProxy
    {
        #region Dispose
        /// <summary>
        /// The try blocks are empty, so each branch behaves like calling base.Dispose with the same
        /// flag. The finally blocks keep the base call running even if code is added to the try.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                try
                {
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
                }
                finally
                {
                    // Reaches the base's empty DestroyInstance, so impl stays as it was.
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}
