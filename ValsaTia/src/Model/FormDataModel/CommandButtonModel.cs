/*
 * Wraps one command button on a form as a CommonControlData and returns its properties as a new
 * CommandButtonModelProperties bound to the same native control.
 */
namespace ValsaTia.Model.FormDataModel
{
    public class CommandButtonModel : CommonControlData
    {
        public unsafe CommandButtonModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl) : base(pTalretecVBAHIControl)
        {
            
        }

        public unsafe CommandButtonModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId) : base(pTalretecVBAHIRoot, projectID, userFormID, controlId)
        {
        }

        public override unsafe object properties
        {
            get
            {
                // The first pointer stored at m_control is read as the control interface, and each
                // read yields a new disposable wrapper that the caller owns.
                return new CommandButtonModelProperties(*(TalretecVBAHI.ITalretecVBAHIControl**)m_control);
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
            // Both branches pass the flag to the base unchanged.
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
