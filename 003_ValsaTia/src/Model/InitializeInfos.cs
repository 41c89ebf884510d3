using System;

namespace ValsaTia.Model {
    /// <summary>
    /// Holds the initial data string. Nothing shown ever sets it, so Value stays null.
    /// </summary>
    public class InitializeInfos : IModel, IDisposable{

        string m_InitInfo = null;

        #region IDisposable 멤버

        private void DisposeImplement() {

        }

        protected virtual void Dispose(bool disposing) {
            if (disposing)
                DisposeImplement();
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IModel 멤버

        public virtual object Value {
            get { return m_InitInfo; }
        }

        #endregion
    }
}
