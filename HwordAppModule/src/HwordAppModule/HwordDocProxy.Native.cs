namespace HwordAppModule
{
    public partial class HwordDocProxy
    {
        /// <summary>
        /// The document belongs to the engine, so only the pointer is dropped.
        /// </summary>
        private unsafe void reset_unexpected()
        {
            this.m_Native = null;
        }
    }
}
