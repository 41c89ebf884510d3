/*
 * Holds a ControlPtr wrapper around a host control pointer; ReleaseUnmanagedResources deletes that
 * wrapper and clears the field.
 */
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public unsafe partial class CommonExtraDatas
    {
        public CommonExtraDatas(ITalretecVBAHIControl* controlPtr)
        {
            m_controlPtr = TalretecVBA.ControlPtr.New(controlPtr);
        }

        private void ReleaseUnmanagedResources()
        {
            TalretecVBA.ControlPtr.Delete(m_controlPtr);
            m_controlPtr = null;
        }
    }
}
