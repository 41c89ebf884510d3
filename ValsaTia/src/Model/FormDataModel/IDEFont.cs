/*
 * Declares a disposable font wrapper that holds a native control pointer and releases resources
 * through Dispose(true) before suppressing finalization.
 */
using TalretecVBAHI;
using System;

namespace ValsaTia.Model.FormDataModel
{
    #region Font

    public partial class IDEFont : IDisposable
    {

#pragma warning disable
        /// <summary>
        /// Warning checks are switched off around this field declaration alone.
        /// </summary>
        private unsafe TalretecVBA.ControlPtr* m_controlPtr;
#pragma warning restore

        public string FontStyle
        {
            get
            {
                return "";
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

    #endregion
}
