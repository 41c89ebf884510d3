/*
 * Holds an interface object and a native root pointer given at construction and forwards
 * reference-object updates to that root. Disposing neither frees nor clears the pointer, so the
 * root stays owned by whoever supplied it.
 */
using System;

namespace ValsaTia
{
    public class VBERequest : IDisposable
    {
        private ValsaTia.TalretecVBAHIInterface m_HIInterface;
        private unsafe TalretecVBAHI.ITalretecVBAHIRoot* m_pTalretecHIRoot;

        public unsafe VBERequest(ValsaTia.TalretecVBAHIInterface vbaHIInterface, TalretecVBAHI.ITalretecVBAHIRoot* pTalretecHIRoot)
        {
            m_HIInterface = vbaHIInterface;
            m_pTalretecHIRoot = pTalretecHIRoot;
        }

        /// <summary>
        /// Has the host load the objects of every project's references again.
        /// </summary>
        public unsafe void UpdateReferenceObjects()
        {
            // Dereferences the stored pointer directly, so the request needs a live, non-null root
            // for as long as it is used.
            m_pTalretecHIRoot->UpdateReferenceObjects();
        }

        private void ReleaseUnmanagedResources()
        {
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseUnmanagedResources();
            }
        }
        #endregion
    }
}
