// Stands in for the suite's VBA host (TalretecVBAHI): an in-memory store of projects, modules with
// their source and procedures, passwords and protection, macros, references, and user forms with
// their controls and properties. It keeps what it is given and answers from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TalretecVBA;

namespace TalretecVBAHI
{
    public class VbaProcedure
    {
        public string Name, Kind, Args;
        public bool Private;
    }

    public class VbaReference
    {
        public string Name, Path;
        public bool Loaded;
    }

    public class VbaModule
    {
        public string Id, Name;
        public int Type;
        public string Source = "";
        public List<VbaProcedure> Procedures = new List<VbaProcedure>();
        public VbaControl Form;
        public int NextControlId = 1;
    }

    public class VbaProject
    {
        public string Id, Password = "";
        public bool Locked, Unlocked;
        public Dictionary<string, string> Props = new Dictionary<string, string>();
        public List<VbaModule> Modules = new List<VbaModule>();
        public List<VbaReference> References = new List<VbaReference>();
    }

    public unsafe class VbaControl
    {
        public int Id;
        public string Type;
        public VbaControl Parent;
        public List<VbaControl> Children = new List<VbaControl>();
        public Dictionary<string, object> Props = new Dictionary<string, object>();
        public List<string> Tabs = new List<string>();
        ITalretecVBAHIControl* m_Native;

        public ITalretecVBAHIControl* Native
        {
            get
            {
                if (m_Native == null)
                    m_Native = LowHeap.Wrap<ITalretecVBAHIControl>(this);
                return m_Native;
            }
        }

        public string Name { get { object v; return Props.TryGetValue("Name", out v) ? v as string : null; } }

        public IEnumerable<VbaControl> All()
        {
            return new[] { this }.Concat(Children.SelectMany(c => c.All()));
        }

        public VbaControl Find(int id)
        {
            return All().FirstOrDefault(c => c.Id == id);
        }

        public VbaControl Clone(VbaModule m)
        {
            VbaControl c = new VbaControl { Id = m == null ? 0 : m.NextControlId++, Type = Type, Props = new Dictionary<string, object>(Props), Tabs = new List<string>(Tabs) };
            foreach (VbaControl k in Children)
            {
                VbaControl x = k.Clone(m);
                x.Parent = c;
                c.Children.Add(x);
            }
            return c;
        }
    }

    public unsafe class VbaHost
    {
        public string AppName = "Macro Editor", Version = "1.0", Copyright = "";
        public int Lcid = 1033;
        public List<VbaProject> Projects = new List<VbaProject>();
        public List<string> RanMacros = new List<string>();
        public int HelpShown, AppShown;
        public string ActiveProject, ActiveModule;
        public readonly ITalretecVBAHIRoot* Root;
        List<VbaControl> m_Clip = new List<VbaControl>();
        int m_NextId, m_NextGroup;

        static readonly Regex s_Proc = new Regex(@"^[ \t]*(?:(Public|Private|Friend)[ \t]+)?(?:Static[ \t]+)?(Sub|Function|Property[ \t]+(?:Get|Let|Set))[ \t]+([A-Za-z]\w*)[ \t]*\(([^)\r\n]*)\)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        static readonly string[] s_Keywords = { "And", "As", "Call", "Case", "Const", "Dim", "Do", "Each", "Else", "End", "Enum", "Error", "Exit", "False", "For", "Function", "Get", "GoTo", "If", "In", "Let", "Loop", "Me", "New", "Next", "Not", "Nothing", "On", "Or", "Private", "Property", "Public", "ReDim", "Resume", "Select", "Set", "Static", "Step", "Sub", "Then", "To", "True", "Type", "Wend", "While", "With" };

        public VbaHost()
        {
            Root = LowHeap.Wrap<ITalretecVBAHIRoot>(this);
        }

        public VbaProject AddProject(string name)
        {
            VbaProject p = new VbaProject { Id = (++m_NextId).ToString() };
            p.Props["Name"] = name;
            foreach (string k in new[] { "Description", "HelpFile", "ConditionalCompilation" }) p.Props[k] = "";
            p.Props["HelpContextID"] = "0";
            Projects.Add(p);
            return p;
        }

        public VbaProject Project(string id)
        {
            return Projects.FirstOrDefault(p => p.Id == id);
        }

        public VbaModule Module(string projectId, string moduleId)
        {
            VbaProject p = Project(projectId);
            return p == null ? null : p.Modules.FirstOrDefault(m => m.Id == moduleId);
        }

        public VbaModule AddModule(string projectId, int type)
        {
            VbaProject p = Project(projectId);
            if (p == null) return null;
            string prefix = type == 1 ? "Module" : type == 2 ? "Class" : type == 3 ? "UserForm" : "Document";
            int n = 1;
            while (p.Modules.Any(x => x.Name == prefix + n)) n++;
            VbaModule m = new VbaModule { Id = (++m_NextId).ToString(), Name = prefix + n, Type = type };
            if (type == 3)
            {
                m.Form = new VbaControl { Type = "UserForm" };
                m.Form.Props["Name"] = m.Form.Props["Caption"] = m.Name;
            }
            p.Modules.Add(m);
            return m;
        }

        public bool DeleteModule(string projectId, string moduleId)
        {
            VbaModule m = Module(projectId, moduleId);
            return m != null && Project(projectId).Modules.Remove(m);
        }

        // Compiling keeps the source and its procedure list.
        public void Compile(string projectId, string moduleId, string source)
        {
            VbaModule m = Module(projectId, moduleId);
            if (m == null) return;
            m.Source = source ?? "";
            m.Procedures = s_Proc.Matches(m.Source).Cast<Match>().Select(x => new VbaProcedure
            {
                Private = x.Groups[1].Value.Equals("Private", StringComparison.OrdinalIgnoreCase),
                Kind = x.Groups[2].Value,
                Name = x.Groups[3].Value,
                Args = x.Groups[4].Value.Trim()
            }).ToList();
        }

        // Macros are the public Subs without arguments of standard modules.
        public string[] MacroNames(string projectId, string moduleId)
        {
            VbaModule m = Module(projectId, moduleId);
            if (m == null || m.Type != 1) return new string[0];
            return m.Procedures.Where(x => !x.Private && x.Args == "" && x.Kind.Equals("Sub", StringComparison.OrdinalIgnoreCase)).Select(x => x.Name).ToArray();
        }

        public bool RunMacro(string projectId, string moduleId, string name)
        {
            if (!MacroNames(projectId, moduleId).Contains(name)) return false;
            RanMacros.Add(Module(projectId, moduleId).Name + "." + name);
            return true;
        }

        public int CheckPassword(string projectId, string password)
        {
            VbaProject p = Project(projectId);
            if (p == null || p.Password != password) return 0;
            p.Unlocked = true;
            return 1;
        }

        public bool IsValidIdentifier(string projectId, string name)
        {
            VbaProject p = Project(projectId);
            return p != null && name != null && Regex.IsMatch(name, @"^[A-Za-z]\w{0,254}$")
                && !s_Keywords.Contains(name, StringComparer.OrdinalIgnoreCase)
                && !p.Modules.Any(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || m.Procedures.Any(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)));
        }

        public void UpdateReferenceObjects()
        {
            foreach (VbaReference r in Projects.SelectMany(p => p.References)) r.Loaded = true;
        }

        public VbaControl Control(string projectId, string formId, int id)
        {
            VbaModule m = Module(projectId, formId);
            return m == null || m.Form == null ? null : m.Form.Find(id);
        }

        bool Taken(VbaControl form, string name, VbaControl self)
        {
            return form.All().Any(c => c != self && c.Name == name);
        }

        string NewName(VbaControl form, string type)
        {
            string b = type.StartsWith("FD") ? type.Substring(2) : type;
            int n = 1;
            while (Taken(form, b + n, null)) n++;
            return b + n;
        }

        public int AddControl(string projectId, string formId, int parentId, string type, string name, double left, double top, double width, double height)
        {
            VbaModule m = Module(projectId, formId);
            VbaControl parent = Control(projectId, formId, parentId);
            if (parent == null || string.IsNullOrEmpty(type)) return -1;
            VbaControl c = new VbaControl { Id = m.NextControlId++, Type = type, Parent = parent };
            if (string.IsNullOrEmpty(name) || Taken(m.Form, name, null)) name = NewName(m.Form, type);
            c.Props["Name"] = c.Props["Caption"] = name;
            c.Props["Left"] = left; c.Props["Top"] = top; c.Props["Width"] = width; c.Props["Height"] = height;
            c.Props["TabIndex"] = parent.Children.Count;
            c.Props["Visible"] = c.Props["Enabled"] = c.Props["TabStop"] = true;
            c.Props["BackColor"] = unchecked((int)0x8000000F);
            c.Props["ForeColor"] = unchecked((int)0x80000012);
            c.Props["FontName"] = "Tahoma";
            c.Props["FontSize"] = 9.0;
            if (type == "FDTabStrip") c.Tabs.AddRange(new[] { "Tab1", "Tab2" });
            parent.Children.Add(c);
            return c.Id;
        }

        public bool DeleteControl(string projectId, string formId, int id)
        {
            VbaControl c = Control(projectId, formId, id);
            return c != null && c.Parent != null && c.Parent.Children.Remove(c);
        }

        public void MoveControl(string projectId, string formId, int id, int parentId, double left, double top, double width, double height)
        {
            VbaControl c = Control(projectId, formId, id);
            if (c == null) return;
            VbaControl parent = Control(projectId, formId, parentId);
            if (parent != null && parent != c.Parent && c.Parent != null && c.Find(parentId) == null)
            {
                c.Parent.Children.Remove(c);
                parent.Children.Add(c);
                c.Parent = parent;
            }
            c.Props["Left"] = left; c.Props["Top"] = top; c.Props["Width"] = width; c.Props["Height"] = height;
        }

        IEnumerable<VbaControl> Controls(string projectId, string formId, int[] ids)
        {
            return ids.Select(id => Control(projectId, formId, id)).Where(c => c != null && c.Parent != null).ToList();
        }

        public void CopyControls(string projectId, string formId, int[] ids)
        {
            m_Clip = Controls(projectId, formId, ids).Select(c => c.Clone(null)).ToList();
        }

        public void CutControls(string projectId, string formId, int[] ids)
        {
            CopyControls(projectId, formId, ids);
            foreach (VbaControl c in Controls(projectId, formId, ids)) c.Parent.Children.Remove(c);
        }

        public int[] PasteControls(string projectId, string formId, int parentId)
        {
            VbaModule m = Module(projectId, formId);
            VbaControl parent = Control(projectId, formId, parentId);
            List<int> ids = new List<int>();
            if (parent == null) return ids.ToArray();
            foreach (VbaControl k in m_Clip)
            {
                VbaControl c = k.Clone(m);
                c.Parent = parent;
                parent.Children.Add(c);
                foreach (VbaControl x in c.All())
                    if (Taken(m.Form, x.Name, x)) x.Props["Name"] = NewName(m.Form, x.Type);
                ids.Add(c.Id);
            }
            return ids.ToArray();
        }

        // A group needs two or more controls of the same parent; -1 when none is made.
        public int GroupControls(string projectId, string formId, int parentId, int[] ids)
        {
            List<VbaControl> cs = Controls(projectId, formId, ids).Where(c => c.Parent.Id == parentId).ToList();
            if (cs.Count < 2) return -1;
            int g = ++m_NextGroup;
            foreach (VbaControl c in cs) c.Props["GroupID"] = g.ToString();
            return g;
        }

        public void UngroupControls(string projectId, string formId, string groupId)
        {
            VbaControl form = Control(projectId, formId, 0);
            if (form == null) return;
            foreach (VbaControl c in form.All().Where(x => x.Props.ContainsKey("GroupID") && (string)x.Props["GroupID"] == groupId).ToList())
                c.Props.Remove("GroupID");
        }

        // Selected controls move as a block: each steps past its next unselected neighbour, walking
        // from the end they move towards, so none passes another selected one.
        public void ChangeZOrder(string projectId, string formId, int[] ids, int step)
        {
            List<VbaControl> moved = Controls(projectId, formId, ids).ToList();
            foreach (List<VbaControl> list in moved.Select(c => c.Parent.Children).Distinct().ToList())
            {
                for (int k = 0; k < list.Count; k++)
                {
                    int i = step > 0 ? list.Count - 1 - k : k;
                    VbaControl c = list[i];
                    if (!moved.Contains(c) || i + step < 0 || i + step >= list.Count || moved.Contains(list[i + step])) continue;
                    list[i] = list[i + step];
                    list[i + step] = c;
                }
            }
        }

        // originIndex[k] is the old tab index of the child that now gets tab index k.
        public void ChangeTabOrder(string projectId, string formId, int id, int[] originIndex)
        {
            VbaControl c = Control(projectId, formId, id);
            if (c == null) return;
            List<VbaControl> kids = c.Children.OrderBy(k => Convert.ToInt32(k.Props["TabIndex"])).ToList();
            for (int k = 0; k < originIndex.Length; k++)
                if (originIndex[k] >= 0 && originIndex[k] < kids.Count) kids[originIndex[k]].Props["TabIndex"] = k;
        }

        public void AddTab(string projectId, string formId, int id)
        {
            VbaControl c = Control(projectId, formId, id);
            if (c != null) c.Tabs.Add("Tab" + (c.Tabs.Count + 1));
        }

        public void DeleteTab(string projectId, string formId, int id, int index)
        {
            VbaControl c = Control(projectId, formId, id);
            if (c != null && index >= 0 && index < c.Tabs.Count) c.Tabs.RemoveAt(index);
        }
    }
}
