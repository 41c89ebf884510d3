/*
 * Builds managed models of host form controls. Each instance holds a ControlPtr wrapper over the
 * host control, and Create picks the model class from the control's type name.
 */
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public unsafe partial class CommonControlData
    {
        public CommonControlData(ITalretecVBAHIControl* pTalretecVBAHIControl)
        {
            m_control = TalretecVBA.ControlPtr.New(pTalretecVBAHIControl);
        }

        /// <summary>
        /// Looks the control up on the host root by project, user form and control id, then wraps
        /// it like the other constructor.
        /// </summary>
        public CommonControlData(ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : this(pTalretecVBAHIRoot->GetControl(projectID, userFormID, controlId))
        {
        }

        public virtual string type
        {
            get { return m_control->p->GetTypeName(); }
        }

        private void ReleaseUnmanagedResources()
        {
            // type reads through m_control, so it must not be used after this clears the field.
            TalretecVBA.ControlPtr.Delete(m_control);
            m_control = null;
        }

        /// <summary>
        /// The model of a host control, by its type; null when there is no control.
        /// </summary>
        internal static CommonControlData Create(ITalretecVBAHIControl* control)
        {
            if (control == null) return null;
            // Exact, case-sensitive match on the host's type name. For example, "FDListBox" gives
            // a ListModel, while any name not listed gives a plain CommonControlData.
            switch (control->GetTypeName())
            {
                case "FDLabel": return new LabelModel(control);
                case "FDCommandButton": return new CommandButtonModel(control);
                case "FDCheckBox": return new CheckBoxModel(control);
                case "FDComboBox": return new ComboBoxModel(control);
                case "FDListBox": return new ListModel(control);
                case "FDOptionButton": return new OptionButtonModel(control);
                case "FDFrame": return new FrameModel(control);
                case "FDImage": return new ImageModel(control);
                case "FDMultiPage": return new MultiPageModel(control);
                case "FDPage": return new PageModel(control);
                case "FDScrollBar": return new ScrollBarModel(control);
                case "FDSpinButton": return new SpinButtonModel(control);
                case "FDTabStrip": return new TabStripModel(control);
                default: return new CommonControlData(control);
            }
        }
    }
}
