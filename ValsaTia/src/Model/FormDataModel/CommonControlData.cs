/*
 * Base for the per-control models. It holds the native control pointer, offers properties and
 * extraDatas that return null unless overridden, and releases resources through the standard
 * Dispose pattern.
 */
using CefSharp;
using TalretecVBAHI;
using System;

namespace ValsaTia.Model.FormDataModel
{
    public partial class CommonControlData :IDisposable
    {
        /// <summary>
        /// Derived models read its first pointer-sized slot as the control interface.
        /// </summary>
        protected unsafe TalretecVBA.ControlPtr* m_control;

        public virtual object properties { get { return null; } }
        public virtual object extraDatas { get { return null; } }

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
