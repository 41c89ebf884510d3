using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalretecVBAHI;
using ValsaTia.Model.FormDataModel;

namespace ValsaTia.Model
{
    /// <summary>
    /// The edits of one user form's controls. Ids come as text or numbers; the form itself is 0.
    /// </summary>
    public class UserFormActionModel
    {
        private unsafe ITalretecVBAHIRoot* m_pRoot;
        private string m_ProjectId;
        private string m_UserFormId;

        public unsafe UserFormActionModel(ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectId, string userFormId)
        {
            m_pRoot = pTalretecVBAHIRoot;
            m_ProjectId = projectId;
            m_UserFormId = userFormId;
        }

        internal static int Id(object value)
        {
            int id;
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out id) ? id : -1;
        }

        internal static int[] Ids(ArrayList values)
        {
            return values == null ? new int[0] : values.Cast<object>().Select(Id).ToArray();
        }

        private static double Position(Dictionary<string, object> position, string key)
        {
            object value;
            double number;
            return position != null && position.TryGetValue(key, out value) && value != null && double.TryParse(value.ToString(), out number) ? number : 0;
        }

        /// <summary>
        /// The new control's id, or -1 when the parent is not found.
        /// </summary>
        public unsafe int AddFormControl(string controlName, string parentControlID, string type, Dictionary<string, object> position)
        {
            return m_pRoot->AddControl(m_ProjectId, m_UserFormId, Id(parentControlID), type, controlName
                                     , Position(position, "Left"), Position(position, "Top"), Position(position, "Width"), Position(position, "Height"));
        }

        public unsafe bool DeleteFormControl(string targetId, string parentId)
        {
            return m_pRoot->DeleteControl(m_ProjectId, m_UserFormId, Id(targetId));
        }

        /// <summary>
        /// Places the control, under parentId when that is another container.
        /// </summary>
        public unsafe void MoveFormControl(string targetId, double left, double top, double width, double height, string parentId)
        {
            m_pRoot->MoveControl(m_ProjectId, m_UserFormId, Id(targetId), Id(parentId), left, top, width, height);
        }

        public unsafe void BringForwardFormControl(ArrayList targetIds)
        {
            m_pRoot->BringForward(m_ProjectId, m_UserFormId, Ids(targetIds));
        }

        public unsafe void SendBackwardFormControl(ArrayList targetIds)
        {
            m_pRoot->SendBackward(m_ProjectId, m_UserFormId, Ids(targetIds));
        }

        public unsafe void CopyFormControl(string parentId, ArrayList targetIds)
        {
            m_pRoot->CopyControls(m_ProjectId, m_UserFormId, Ids(targetIds));
        }

        public unsafe void CutFormControl(string parentId, ArrayList targetIds)
        {
            m_pRoot->CutControls(m_ProjectId, m_UserFormId, Ids(targetIds));
        }

        /// <summary>
        /// The ids of the pasted controls.
        /// </summary>
        public unsafe object PasteFormControl(string parentId)
        {
            return new ArrayList(m_pRoot->PasteControls(m_ProjectId, m_UserFormId, Id(parentId)));
        }

        /// <summary>
        /// The new group's id, or -1 when fewer than two controls of parentId are given.
        /// </summary>
        public unsafe int GroupFormControl(string parentId, ArrayList targetIds)
        {
            return m_pRoot->GroupControls(m_ProjectId, m_UserFormId, Id(parentId), Ids(targetIds));
        }

        public unsafe void UnGroupFormControl(string parentId, string unGroupId)
        {
            m_pRoot->UngroupControls(m_ProjectId, m_UserFormId, unGroupId);
        }

        public unsafe void AddTabStripTab(string parentId)
        {
            m_pRoot->AddTab(m_ProjectId, m_UserFormId, Id(parentId));
        }

        /// <summary>
        /// An index outside the tabs deletes nothing.
        /// </summary>
        public unsafe void DeleteTabStripTab(string parentId, int index)
        {
            m_pRoot->DeleteTab(m_ProjectId, m_UserFormId, Id(parentId), index);
        }

        /// <summary>
        /// originIndex[k] is the old tab index of the child of targetId that gets tab index k.
        /// </summary>
        public unsafe void ChangeTabOrder(string targetId, ArrayList originIndex)
        {
            m_pRoot->ChangeTabOrder(m_ProjectId, m_UserFormId, Id(targetId), Ids(originIndex));
        }
    }

    /// <summary>
    /// One control of a user form, as its model; null when it is not found.
    /// </summary>
    public class IDEFormControlModel : ValueModel
    {
        public unsafe IDEFormControlModel(ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string projectItemID, int controlId)
        {
            m_Value = CommonControlData.Create(pTalretecVBAHIRoot->GetControl(projectID, projectItemID, controlId));
        }
    }

    /// <summary>
    /// A user form for the designer: { id, name, controls: [{ parentId, control }] } with the
    /// controls in z-order, each parent before its children.
    /// </summary>
    public class FormDesignerModel : ValueModel
    {
        public unsafe FormDesignerModel(ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectId, string userFormId)
        {
            ArrayList controls = new ArrayList();
            AddControls(pTalretecVBAHIRoot, projectId, userFormId, 0, controls);
            m_Value = new Dictionary<string, object> { { "id", userFormId }, { "name", pTalretecVBAHIRoot->GetModuleName(projectId, userFormId) }, { "controls", controls } };
        }

        private static unsafe void AddControls(ITalretecVBAHIRoot* root, string projectId, string userFormId, int parentId, ArrayList controls)
        {
            foreach (int id in root->GetControlIds(projectId, userFormId, parentId))
            {
                controls.Add(new Dictionary<string, object> { { "parentId", parentId.ToString() }, { "control", CommonControlData.Create(root->GetControl(projectId, userFormId, id)) } });
                AddControls(root, projectId, userFormId, id, controls);
            }
        }
    }

    /// <summary>
    /// The properties of the selected controls of a user form.
    /// </summary>
    public class PropertyModel
    {
        private unsafe ITalretecVBAHIRoot* m_pRoot;
        private string m_ProjectId;
        private string m_UserFormId;
        private ArrayList m_Controls;

        public unsafe PropertyModel(ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectId, string projectItemId, ArrayList controls)
        {
            m_pRoot = pTalretecVBAHIRoot;
            m_ProjectId = projectId;
            m_UserFormId = projectItemId;
            m_Controls = controls;
        }

        /// <summary>
        /// One property set per control found, in the order given.
        /// </summary>
        public unsafe object GetProperty()
        {
            ArrayList properties = new ArrayList();
            foreach (int id in UserFormActionModel.Ids(m_Controls))
            {
                CommonControlData control = CommonControlData.Create(m_pRoot->GetControl(m_ProjectId, m_UserFormId, id));
                if (control == null)
                    continue;
                properties.Add(control.properties);
                control.Dispose();
            }
            return properties;
        }

        /// <summary>
        /// Sets the property on every control. propertyType is bool, int, double, color ("#RRGGBB",
        /// kept as 0x00BBGGRR) or text. False when the value does not fit its type or a control is
        /// not found.
        /// </summary>
        public unsafe bool SetProperty(string propertyName, string propertyType, object propertyValue)
        {
            string text = Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
            object value = text;
            bool flag;
            int number;
            double real;
            switch (propertyType)
            {
                case "bool":
                    if (!bool.TryParse(text, out flag)) return false;
                    value = flag;
                    break;
                case "int":
                    if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return false;
                    value = number;
                    break;
                case "double":
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) return false;
                    value = real;
                    break;
                case "color":
                    if (text.Length != 7 || text[0] != '#' || !int.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number)) return false;
                    value = ((number & 0xFF) << 16) | (number & 0xFF00) | ((number >> 16) & 0xFF);
                    break;
            }

            int[] ids = UserFormActionModel.Ids(m_Controls);
            if (ids.Length == 0)
                return false;
            foreach (int id in ids)
            {
                ITalretecVBAHIControl* control = m_pRoot->GetControl(m_ProjectId, m_UserFormId, id);
                if (control == null)
                    return false;
                control->SetProperty(propertyName, value);
            }
            return true;
        }
    }
}
