// Stands in for the suite's VBA host interfaces (TalretecVBAHI): native structs in the low 4 GB whose
// first int is a GCHandle to the managed VbaHost or VbaControl; their methods forward to that state.
using System;
using System.Globalization;
using System.Linq;
using TalretecVBA;

namespace TalretecVBAHI
{
    public unsafe struct ITalretecVBAHIRoot
    {
        public int m_State;

        VbaHost H { get { return (VbaHost)LowHeap.State(m_State); } }

        public string GetAppName() { return H.AppName; }
        public string GetAppVersion() { return H.Version; }
        public int GetLCID() { return H.Lcid; }
        public string GetCopyright() { return H.Copyright; }
        public void ShowHelp() { H.HelpShown++; }
        public void ShowApp() { H.AppShown++; }
        public void UpdateReferenceObjects() { H.UpdateReferenceObjects(); }

        public string[] GetProjectIds() { return H.Projects.Select(p => p.Id).ToArray(); }

        public string GetProjectProperty(string projectId, string name)
        {
            VbaProject p = H.Project(projectId);
            string v = null;
            if (p != null) p.Props.TryGetValue(name, out v);
            return v;
        }

        public bool SetProjectProperty(string projectId, string name, string value)
        {
            VbaProject p = H.Project(projectId);
            if (p == null) return false;
            p.Props[name] = value;
            return true;
        }

        public bool SetProtection(string projectId, bool locked, string password)
        {
            VbaProject p = H.Project(projectId);
            if (p == null) return false;
            p.Locked = locked;
            p.Password = password ?? "";
            p.Unlocked = false;
            return true;
        }

        public bool GetLocked(string projectId) { VbaProject p = H.Project(projectId); return p != null && p.Locked; }
        public string GetPassword(string projectId) { VbaProject p = H.Project(projectId); return p == null ? "" : p.Password; }
        public bool HasPassword(string projectId) { return GetPassword(projectId) != ""; }
        public bool IsViewProtected(string projectId) { VbaProject p = H.Project(projectId); return p != null && p.Locked && !p.Unlocked; }
        public int CheckPassword(string projectId, string password) { return H.CheckPassword(projectId, password); }
        public bool IsValidIdentifier(string projectId, string name) { return H.IsValidIdentifier(projectId, name); }
        public string[] GetReferences(string projectId) { VbaProject p = H.Project(projectId); return p == null ? new string[0] : p.References.Select(r => r.Name).ToArray(); }

        public string[] GetModuleIds(string projectId) { VbaProject p = H.Project(projectId); return p == null ? new string[0] : p.Modules.Select(m => m.Id).ToArray(); }
        public string GetModuleName(string projectId, string moduleId) { VbaModule m = H.Module(projectId, moduleId); return m == null ? null : m.Name; }
        public int GetModuleType(string projectId, string moduleId) { VbaModule m = H.Module(projectId, moduleId); return m == null ? 0 : m.Type; }
        public string AddModule(string projectId, int type) { VbaModule m = H.AddModule(projectId, type); return m == null ? null : m.Id; }
        public bool DeleteModule(string projectId, string moduleId) { return H.DeleteModule(projectId, moduleId); }
        public void Activate(string projectId, string moduleId) { H.ActiveProject = projectId; H.ActiveModule = moduleId; }
        public string GetSource(string projectId, string moduleId) { VbaModule m = H.Module(projectId, moduleId); return m == null ? null : m.Source; }
        public void Compile(string projectId, string moduleId, string source) { H.Compile(projectId, moduleId, source); }
        public string[] GetProcedures(string projectId, string moduleId) { VbaModule m = H.Module(projectId, moduleId); return m == null ? new string[0] : m.Procedures.Select(x => x.Name).ToArray(); }
        public string[] GetMacroNames(string projectId, string moduleId) { return H.MacroNames(projectId, moduleId); }
        public bool RunMacro(string projectId, string moduleId, string name) { return H.RunMacro(projectId, moduleId, name); }

        public ITalretecVBAHIControl* GetControl(string projectId, string formId, int id)
        {
            VbaControl c = H.Control(projectId, formId, id);
            return c == null ? null : c.Native;
        }

        public int[] GetControlIds(string projectId, string formId, int parentId)
        {
            VbaControl c = H.Control(projectId, formId, parentId);
            return c == null ? new int[0] : c.Children.Select(k => k.Id).ToArray();
        }

        public int AddControl(string projectId, string formId, int parentId, string type, string name, double left, double top, double width, double height) { return H.AddControl(projectId, formId, parentId, type, name, left, top, width, height); }
        public bool DeleteControl(string projectId, string formId, int id) { return H.DeleteControl(projectId, formId, id); }
        public void MoveControl(string projectId, string formId, int id, int parentId, double left, double top, double width, double height) { H.MoveControl(projectId, formId, id, parentId, left, top, width, height); }
        public void CopyControls(string projectId, string formId, int[] ids) { H.CopyControls(projectId, formId, ids); }
        public void CutControls(string projectId, string formId, int[] ids) { H.CutControls(projectId, formId, ids); }
        public int[] PasteControls(string projectId, string formId, int parentId) { return H.PasteControls(projectId, formId, parentId); }
        public int GroupControls(string projectId, string formId, int parentId, int[] ids) { return H.GroupControls(projectId, formId, parentId, ids); }
        public void UngroupControls(string projectId, string formId, string groupId) { H.UngroupControls(projectId, formId, groupId); }
        public void BringForward(string projectId, string formId, int[] ids) { H.ChangeZOrder(projectId, formId, ids, 1); }
        public void SendBackward(string projectId, string formId, int[] ids) { H.ChangeZOrder(projectId, formId, ids, -1); }
        public void ChangeTabOrder(string projectId, string formId, int id, int[] originIndex) { H.ChangeTabOrder(projectId, formId, id, originIndex); }
        public void AddTab(string projectId, string formId, int id) { H.AddTab(projectId, formId, id); }
        public void DeleteTab(string projectId, string formId, int id, int index) { H.DeleteTab(projectId, formId, id, index); }
    }

    public unsafe struct ITalretecVBAHIControl
    {
        public int m_State;

        VbaControl C { get { return (VbaControl)LowHeap.State(m_State); } }

        object Get(string name)
        {
            object v;
            return C.Props.TryGetValue(name, out v) ? v : null;
        }

        public string GetTypeName() { return C.Type; }
        public int GetId() { return C.Id; }
        public int GetTabCount() { return C.Tabs.Count; }
        public string GetString(string name) { return Convert.ToString(Get(name), CultureInfo.InvariantCulture) ?? ""; }
        public int GetInt(string name) { return Convert.ToInt32(Get(name), CultureInfo.InvariantCulture); }
        public double GetDouble(string name) { return Convert.ToDouble(Get(name), CultureInfo.InvariantCulture); }
        public bool GetBool(string name) { return Convert.ToBoolean(Get(name), CultureInfo.InvariantCulture); }
        public void SetProperty(string name, object value) { C.Props[name] = value; }
    }
}
