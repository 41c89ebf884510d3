namespace msclr.interop.details
{
    /// <summary>
    /// Native holder whose first 4 bytes are the address of the block it owns.
    /// </summary>
    internal struct GcHandleHolder
    {
        public int m_block;
    }
}
