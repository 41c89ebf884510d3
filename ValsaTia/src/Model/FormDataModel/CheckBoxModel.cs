/*
 * Wraps one check box on a form as a CommonControlData and hands out its properties as a new
 * CheckBoxProperties bound to the same native control.
 */
namespace ValsaTia.Model.FormDataModel
{
    public class CheckBoxModel : CommonControlData
    {
        public unsafe CheckBoxModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl) : base(pTalretecVBAHIControl)
        {
        }

        public unsafe CheckBoxModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId) : base(pTalretecVBAHIRoot, projectID, userFormID, controlId)
        {
        }

        public override unsafe object properties
        {
            get
            {
                // Reads the first pointer stored at m_control as the control interface, and each
                // read builds a fresh disposable wrapper that the caller owns.
                return new CheckBoxProperties(*(TalretecVBAHI.ITalretecVBAHIControl**)m_control);
            }
        }

        public override string type
        {
            get
            {
                return base.type;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Either way the flag reaches the base, which releases resources only when it is true.
            if (disposing)
            {
                base.Dispose(disposing);
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }
}
