using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public unsafe partial class CommonExtraDatas
    {
        public CommonExtraDatas(ITalretecVBAHIControl* controlPtr)
        {
            // The wrapped pointer is released in ReleaseUnmanagedResources.
            m_controlPtr = TalretecVBA.bc.New(controlPtr);
        }

        private void ReleaseUnmanagedResources()
        {
            TalretecVBA.bc.Delete(m_controlPtr);
            // The field is nulled so a later access cannot reach the deleted wrapper.
            m_controlPtr = null;
        }
    }
}
