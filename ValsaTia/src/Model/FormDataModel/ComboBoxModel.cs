/*
 * Wraps one combo box on a form as a CommonControlData and returns its properties as a new
 * ComboBoxProperties bound to the same native control.
 */
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class ComboBoxModel : CommonControlData
    {
        public unsafe ComboBoxModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl) : base(pTalretecVBAHIControl)
        {
            
        }

        public unsafe ComboBoxModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId) : base(pTalretecVBAHIRoot, projectID, userFormID, controlId)
        {

        }

        public override unsafe object properties
        {
            get
            {
                // Dereferences m_control to get the control interface pointer, and a new
                // disposable wrapper is created on every read, so each one belongs to its caller.
                return new ComboBoxProperties(*(TalretecVBAHI.ITalretecVBAHIControl**)m_control);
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
            // Both branches forward the flag unchanged to the base.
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
