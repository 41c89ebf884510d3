/*
 * Reads a host control's font settings. The constructor wraps the pointer in a ControlPtr, and
 * each getter asks the host for a "Font"-prefixed key on every read.
 */
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public unsafe partial class IDEFont
    {
        /// <summary>
        /// controlPtr is the host control's pointer as a 32-bit int.
        /// </summary>
        public IDEFont(int controlPtr)
        {
            // The int is cast straight to a pointer, so it must hold the control's full address.
            m_controlPtr = TalretecVBA.ControlPtr.New((ITalretecVBAHIControl*)controlPtr);
        }

        private ITalretecVBAHIControl* Host
        {
            get { return *m_controlPtr; }
        }

        public string Name { get { return Host->GetString("FontName"); } }
        public double Size { get { return Host->GetDouble("FontSize"); } }
        public bool Bold { get { return Host->GetBool("FontBold"); } }
        public bool Italic { get { return Host->GetBool("FontItalic"); } }
        public bool Underline { get { return Host->GetBool("FontUnderline"); } }
        /// <summary>
        /// The host key is "FontStrikethru", shorter than the property's name.
        /// </summary>
        public bool Strikethrough { get { return Host->GetBool("FontStrikethru"); } }

        private void ReleaseUnmanagedResources()
        {
            TalretecVBA.ControlPtr.Delete(m_controlPtr);
            m_controlPtr = null;
        }
    }
}
