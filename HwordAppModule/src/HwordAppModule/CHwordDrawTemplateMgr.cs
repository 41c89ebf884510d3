/*
 * Wraps a native draw-template manager pointer. DestroyInstance hands it to
 * Module1.ReleaseTemplateMgr, frees its block with Module1.delete, and nulls the field, so a
 * second call does nothing. Dispose(true) and the finalizer both end there.
 */
using System;

namespace HwordAppModule
{
    public unsafe partial class CHwordDrawTemplateMgr : IDisposable
    {
        /// <summary>
        /// Null from the constructor onward in this class. DestroyInstance treats null as nothing
        /// to release.
        /// </summary>
        private CDrawTemplateMgr* m_Native;

        public CHwordDrawTemplateMgr()
        {
            m_Native = null;
        }

        ~CHwordDrawTemplateMgr()
        {
            Dispose(false);
        }

        unsafe private void DestroyInstance()
        {
            CDrawTemplateMgr* tmp = m_Native;
            if (tmp != null)
            {
                // The release call runs while the block is still valid, and only then is the
                // memory handed to delete.
                Module1.ReleaseTemplateMgr((CHwordCommonTemplateMgr*)tmp);
                Module1.delete(tmp, 0x13ec);
                m_Native = null;
            }
        }

        private void DisposeManaged()
        {
            DestroyInstance();
        }

        unsafe public bool LoadDownloadContents()
        {
            // Only an exact return value of 1 counts as true.
            return Module1.LoadTemplateDownloadContents((CHwordCommonTemplateMgr*)GetNative()) == 1;
        }
        #region Disponse
        /// <summary>
        /// Both branches reach DestroyInstance, the true branch by way of DisposeManaged.
        /// </summary>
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
        #endregion Dispose
    }
}
