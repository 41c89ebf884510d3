/*
 * Wraps a native document pointer given at construction and hands it back unchanged through
 * GetNativeDocument. Its save, conversion, tracking, DRM and mail-merge members are virtual
 * defaults that do no native work. The bool ones report false, getters return fixed values and
 * setters store nothing. Disposal sends both the explicit and the finalizer path through
 * reset_unexpected.
 */
namespace HwordAppModule
{
    using System;
    using System.Security;
    using System.Security.Permissions;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class HwordDocProxy : IDisposable
    {
        /// <summary>
        /// Stored exactly as passed to the constructor, with no null check, and returned as-is by
        /// GetNativeDocument.
        /// </summary>
        protected unsafe IHwordDocument* m_Native;

        public unsafe HwordDocProxy(IHwordDocument* pDocument)
        {
            this.m_Native = pDocument;
        }

        /// <summary>
        /// Explicit disposal forwards to reset_unexpected, so both Dispose paths end in the same
        /// cleanup.
        /// </summary>
        private void reset()
        {
            this.reset_unexpected();
        }

        public unsafe IHwordDocument* GetNativeDocument()
        {
            return this.m_Native;
        }

        /// <summary>
        /// MarshalAs U1 makes the bool cross to native code as a single byte. The default
        /// implementation reports failure without touching m_Native.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Save(string filepath, string fileformat, uint saveattr)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SavePdf(string filepath)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SaveAsPdf(string filepath)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SaveHtml(string filepath, int startPageIndex, int endPageIndex, [MarshalAs(UnmanagedType.U1)] bool isSavePerPage)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ConvertBetweenFileAndJson(string filePath)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsTracking()
        {
            return false;
        }

        /// <summary>
        /// The setter stores nothing, so GetDRMAuthority keeps returning 1 whatever value is set
        /// here.
        /// </summary>
        public virtual void SetDRMAuthority(uint authority) { }

        public virtual int GetDRMAuthority() { return 1; }

        public virtual void SetMailMergeDoNotOpenDatabase([MarshalAs(UnmanagedType.U1)] bool doNotOpenDatabase) { }

        /// <summary>
        /// Mail-merge defaults: string getters return an empty string, GetMailMergeType returns 0,
        /// and every setter discards its argument.
        /// </summary>
        public virtual string GetMailMergeQuery() { return ""; }

        public virtual string GetMailMergePath() { return ""; }

        public virtual void SetMailMergePath(string filePath) { }

        public virtual string GetMailMergeTable() { return ""; }

        public virtual void SetMailMergeTable(string mailMergeTable) { }

        public virtual string GetMailMergeSelectedInfo() { return ""; }

        public virtual void SetMailMergeSelectedInfo(string selectedInfo) { }

        public virtual int GetMailMergeType() { return 0; }

        public virtual void SetMailMergeType(int type) { }


        /// <summary>
        /// A true value means Dispose() was called and routes to reset; false routes to
        /// reset_unexpected.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.reset();
            }
            else
            {
                this.reset_unexpected();
            }
        }

        public void Dispose()
        {
            // Cleanup runs first, then the finalizer is suppressed so it cannot run a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
