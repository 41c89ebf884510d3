/*
 * Base for the per-control property sets. It holds the native control pointer and supplies
 * defaults, reporting both cursor positions as the string "0" unless a derived set overrides them.
 */
using CefSharp;
using TalretecVBAHI;
using System;
using System.Runtime.CompilerServices;

namespace ValsaTia.Model.FormDataModel
{
    public partial class CommonProperties : IDisposable
    {
        protected unsafe TalretecVBA.ControlPtr* m_controlPtr;

        protected virtual string CursorEndPosition { get { return "0"; } }

        protected virtual string CursorStartPosition { get { return "0"; } }

        protected virtual unsafe IDEFont Font
        {
            get
            {
                // Reads the first four bytes at m_controlPtr as an int and builds a new disposable
                // IDEFont from it on every read.
                return new IDEFont(*(int*)m_controlPtr);
            }
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
