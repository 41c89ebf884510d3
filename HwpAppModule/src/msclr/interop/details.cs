namespace msclr.interop.details
{
    /// <summary>
    /// Native holder whose first 4 bytes are the address of the block it owns.
    /// </summary>
    internal struct char_buffer
    {
        public int m_block;
    }
}
