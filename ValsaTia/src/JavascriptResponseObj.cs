/*
 * Captures the synchronization context of the thread that constructs it and holds two
 * SendOrPostCallback delegates that callers assign through write-only properties, one labelled for
 * the main thread and one for a background thread. Disposing drops the references to both
 * delegates.
 */
using CefSharp;
using TalretecVBAHI;
using ValsaTia.Model.Js;
using System;

namespace ValsaTia
{
    /// <summary>
    /// 바인딩 된 오브젝트는 각 쓰레드의 작업을 다르게 하기 위함!
    /// </summary>
    public class JavascriptResponseObj : IDisposable
    {
        /// <summary>
        /// Null when the constructing thread has no SynchronizationContext installed, for example a
        /// plain thread-pool thread.
        /// </summary>
        private System.Threading.SynchronizationContext m_CurrentThread;
        private System.Threading.SendOrPostCallback m_MainThreadRun = null;
        private System.Threading.SendOrPostCallback m_BackThreadRun = null;

        /// <summary>
        /// Clearing the delegate fields lets their targets be collected once this object is
        /// disposed.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            if (m_MainThreadRun != null)
                m_MainThreadRun = null;

            if (m_BackThreadRun != null)
                m_BackThreadRun = null;
        }

        public JavascriptResponseObj()
        {
            // curren Thread를 담는다.
            m_CurrentThread = System.Threading.SynchronizationContext.Current;
        }

        /// <summary>
        /// Main Thread로 동작될 Function
        /// </summary>
        public System.Threading.SendOrPostCallback MainThreadRun
        {
            set { m_MainThreadRun = value; }
        }

        public System.Threading.SendOrPostCallback BackThreadRun
        {
            set { m_BackThreadRun = value; }
        }

        public void ReceiveMessage(string msg)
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
