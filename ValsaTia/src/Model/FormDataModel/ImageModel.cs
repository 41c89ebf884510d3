/*
 * Wraps an image control as form data. Both constructors forward a control pointer, or a root
 * pointer with project, user form and control IDs, to CommonControlData. properties builds a fresh
 * ImageModelProperties on each read.
 */
namespace ValsaTia.Model.FormDataModel
{
    public class ImageModel : CommonControlData
    {
        public unsafe ImageModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe ImageModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }
        public override unsafe object properties
        {
            get
            {
                return new ImageModelProperties(*m_control);
            }
        }

        public override string type
        {
            // A fixed literal, where the sibling models in this namespace return base.type
            // instead.
            get { return "FDImage"; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
