/*
 * Base for extra-data objects: holds a native control pointer and releases resources through
 * Dispose(true) before suppressing finalization.
 */
using TalretecVBAHI;
using System;

namespace ValsaTia.Model.FormDataModel
{
    public partial class CommonExtraDatas :IDisposable 
    {
        protected unsafe TalretecVBA.ControlPtr* m_controlPtr;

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
