/*
 * Lazily creates and hands out one shared action manager. The private constructor leaves
 * GetInstance as the only way to get one. Disposing it forwards to an empty virtual Dispose(bool),
 * so it releases nothing.
 */
namespace HwordAppModule
{
    using System;
    using System.Security;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class HwordActionManager : TalretecParameterSetModule.IActionManagerCli, IDisposable
    {
        static HwordActionManager s_instance = null;
        private HwordActionManager() { }

        private void reset()
        {
        }

        private void reset_unexpected()
        {
        }

        /// <summary>
        /// The first call creates the instance and later calls return that same object. Disposing
        /// it does not clear s_instance, so later calls still return the disposed object.
        /// </summary>
        public static HwordActionManager GetInstance() {
            if (s_instance == null) {
                s_instance = new HwordActionManager();
            }

            return s_instance;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
