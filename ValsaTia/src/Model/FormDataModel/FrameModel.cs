/*
 * Wraps one frame on a form as a CommonControlData and returns its properties as a new
 * FrameModelProperties bound to the same native control.
 */
namespace ValsaTia.Model.FormDataModel
{
    public class FrameModel : CommonControlData
    {
        public unsafe FrameModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl) : base(pTalretecVBAHIControl)
        {
            
        }

        public unsafe FrameModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId) : base(pTalretecVBAHIRoot, projectID, userFormID, controlId)
        {
        }

        public override unsafe object properties
        {
            get
            {
                // Each read dereferences m_control for the control interface pointer and creates a
                // new disposable wrapper that the caller owns.
                return new FrameModelProperties(*(TalretecVBAHI.ITalretecVBAHIControl**)m_control);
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
            // Both branches forward the flag unchanged.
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
