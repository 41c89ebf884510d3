/*
 * Wraps single calls to the host root in small model objects. Each value model makes its one root
 * call inside its constructor and keeps the result in m_Value, which callers read through Value.
 * The classes with no Value (ChangeActivate, DelModuleModel, RunMacroModel, ComplieProjectModel,
 * HelpModel) make their call while being constructed and keep nothing. None of them stores the
 * root pointer, so the pointer only has to be valid for the constructor call. ProjectPropertyModel
 * is the exception: it holds the dialog fields, filled either from the root or from given strings,
 * and writes them back later through SetProjectProperty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TalretecVBAHI;
using ValsaTia.Model.Js;

namespace ValsaTia.Model
{
    /// <summary>
    /// A model whose value is read from the host when it is constructed.
    /// </summary>
    public class ValueModel : IModel
    {
        /// <summary>
        /// Only derived constructors assign this field. A ValueModel built directly, or a derived
        /// one whose root call returns null, reports null from Value.
        /// </summary>
        protected object m_Value;

        public object Value
        {
            get { return m_Value; }
        }
    }

    public class AppInfoModel : ValueModel
    {
        public unsafe AppInfoModel(ITalretecVBAHIRoot* root)
        {
            // The three root calls run in the order written, and their results are copied into a
            // new AppInfo. That object, not the root, is what Value returns.
            m_Value = new AppInfo { name = root->GetAppName(), version = root->GetAppVersion(), lcid = root->GetLCID() };
        }
    }

    /// <summary>
    /// 1 when the password is the project's (the project is then open for viewing), otherwise 0.
    /// </summary>
    public class PasswordCheckModel : ValueModel
    {
        public unsafe PasswordCheckModel(ITalretecVBAHIRoot* root, string projectId, string inputPassword)
        {
            m_Value = root->CheckPassword(projectId, inputPassword);
        }
    }

    public class ChangeActivate
    {
        public unsafe ChangeActivate(ITalretecVBAHIRoot* root, string projectId, string componentId)
        {
            // The call is the class's whole effect. Its result is not kept, so a caller can't
            // learn from this object whether the activation worked.
            root->Activate(projectId, componentId);
        }
    }

    public class ClipBoardModel
    {
        public string clipData
        {
            // This member does not use the host root. When the clipboard holds no text it gives an
            // empty string, never null. The WinForms Clipboard calls must run on a single-threaded
            // apartment thread; on any other thread they throw.
            get { return Clipboard.ContainsText() ? Clipboard.GetText() : ""; }
        }
    }

    public class CopyrightModel : ValueModel
    {
        public unsafe CopyrightModel(ITalretecVBAHIRoot* root)
        {
            m_Value = root->GetCopyright();
        }
    }

    /// <summary>
    /// The macros of every project as JSON text: [{ projectId, moduleId, moduleName, name }].
    /// </summary>
    public class MacroListModel : ValueModel
    {
        public unsafe MacroListModel(ITalretecVBAHIRoot* root)
        {
            ArrayList macros = new ArrayList();
            // The nested loops add one entry per macro, so GetModuleName is called again for every
            // macro in the same module. For example, one project with two modules of three macros
            // each gives six entries and six name lookups.
            foreach (string projectId in root->GetProjectIds())
                foreach (string moduleId in root->GetModuleIds(projectId))
                    foreach (string name in root->GetMacroNames(projectId, moduleId))
                        macros.Add(new Dictionary<string, object> { { "projectId", projectId }, { "moduleId", moduleId }, { "moduleName", root->GetModuleName(projectId, moduleId) }, { "name", name } });
            // Value ends up holding the converted string, not the ArrayList. Readers therefore get
            // JSON text.
            m_Value = JsonConvert.StringType(macros);
        }
    }

    public class ModuleFuncListModel : ValueModel
    {
        public unsafe ModuleFuncListModel(ITalretecVBAHIRoot* root, string projectId, string moduleId)
        {
            // The procedures are copied into a new ArrayList, so later changes to that list don't
            // reach whatever collection the root returned.
            m_Value = new ArrayList(root->GetProcedures(projectId, moduleId));
        }
    }

    public class SourceModel : ValueModel
    {
        public unsafe SourceModel(ITalretecVBAHIRoot* root, string projectId, string moduleId)
        {
            m_Value = root->GetSource(projectId, moduleId);
        }
    }

    public class ProjectVisibleStateModel : ValueModel
    {
        public unsafe ProjectVisibleStateModel(ITalretecVBAHIRoot* root, string projectId)
        {
            // Value is exactly the result of HasPassword. The class name suggests otherwise, but
            // that is what the code stores.
            m_Value = root->HasPassword(projectId);
        }
    }

    /// <summary>
    /// True while the project is locked for viewing and its password has not been given.
    /// </summary>
    public class ProjectVBEProtectionModel : ValueModel
    {
        public unsafe ProjectVBEProtectionModel(ITalretecVBAHIRoot* root, string projectId)
        {
            m_Value = root->IsViewProtected(projectId);
        }
    }

    public class CheckedProcNameModel : ValueModel
    {
        public unsafe CheckedProcNameModel(ITalretecVBAHIRoot* root, string projectId, string procName)
        {
            m_Value = root->IsValidIdentifier(projectId, procName);
        }
    }

    /// <summary>
    /// The new module's id, or null when the project is not found.
    /// </summary>
    public class AddModuleModel : ValueModel
    {
        public unsafe AddModuleModel(ITalretecVBAHIRoot* root, string projectId, int moduleType)
        {
            m_Value = root->AddModule(projectId, moduleType);
        }
    }

    public class DelModuleModel
    {
        public unsafe DelModuleModel(ITalretecVBAHIRoot* root, string projectId, string moduleId)
        {
            root->DeleteModule(projectId, moduleId);
        }
    }

    public class RunMacroModel
    {
        public unsafe RunMacroModel(ITalretecVBAHIRoot* root, string docId, string moduleId, string macroName)
        {
            root->RunMacro(docId, moduleId, macroName);
        }
    }

    public class ComplieProjectModel
    {
        public unsafe ComplieProjectModel(ITalretecVBAHIRoot* root, string projectId, string moduleId, string contents)
        {
            // The contents go to the root as given. Nothing is returned or kept, so the outcome of
            // the compile can't be seen through this object.
            root->Compile(projectId, moduleId, contents);
        }
    }

    public class HelpModel
    {
        public unsafe HelpModel(ITalretecVBAHIRoot* root)
        {
            root->ShowHelp();
        }
    }

    /// <summary>
    /// The project properties dialog's fields. Empty fields are left as they are when set.
    /// </summary>
    public class ProjectPropertyModel
    {
        public string projectId { get; private set; }
        public string projectName { get; private set; }
        public string description { get; private set; }
        public string helpFile { get; private set; }
        public string helpContextId { get; private set; }
        public string conditionalCompile { get; private set; }
        /// <summary>
        /// The lock state is kept as text. The root constructor stores "true" or "false", and
        /// SetProjectProperty reads the same text back.
        /// </summary>
        public string protectReadOnly { get; private set; }
        public string password { get; private set; }

        public ProjectPropertyModel(string projectId, string projectName, string description, string helpFile, string helpContextId, string conditionalCompile, string protectReadOnly, string password)
        {
            this.projectId = projectId;
            this.projectName = projectName;
            this.description = description;
            this.helpFile = helpFile;
            this.helpContextId = helpContextId;
            this.conditionalCompile = conditionalCompile;
            this.protectReadOnly = protectReadOnly;
            this.password = password;
        }

        /// <summary>
        /// Each dialog field is read by its property name, and the root's lock state becomes the
        /// string "true" or "false". Because of this, a model read from the root and then written
        /// back keeps the lock state it had.
        /// </summary>
        public unsafe ProjectPropertyModel(ITalretecVBAHIRoot* root, string projectId)
            : this(projectId, root->GetProjectProperty(projectId, "Name"), root->GetProjectProperty(projectId, "Description")
                  , root->GetProjectProperty(projectId, "HelpFile"), root->GetProjectProperty(projectId, "HelpContextID")
                  , root->GetProjectProperty(projectId, "ConditionalCompilation"), root->GetLocked(projectId) ? "true" : "false"
                  , root->GetPassword(projectId))
        {
        }

        /// <summary>
        /// False when the project is not found, or when it is to be locked without a password.
        /// </summary>
        public unsafe bool SetProjectProperty(ITalretecVBAHIRoot* root)
        {
            // Only "true" in any letter case, or "1", means locked. Null, empty text or any other
            // value means unlocked.
            bool locked = string.Equals(protectReadOnly, "true", StringComparison.OrdinalIgnoreCase) || protectReadOnly == "1";
            // This check runs before any property is written. A refused lock therefore leaves
            // every property as it was.
            if (locked && string.IsNullOrEmpty(password))
                return false;

            string[,] fields = { { "Name", projectName }, { "Description", description }, { "HelpFile", helpFile }, { "HelpContextID", helpContextId }, { "ConditionalCompilation", conditionalCompile } };
            // The properties are written in table order. They are not undone if SetProtection
            // later returns false.
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                // Null or empty fields are skipped, so this model can't clear a property. For
                // example, a description of "" leaves the current description in place.
                if (!string.IsNullOrEmpty(fields[i, 1]))
                    root->SetProjectProperty(projectId, fields[i, 0], fields[i, 1]);
            }
            // The method's result is whatever SetProtection returns. The password is passed even
            // when the project is being unlocked.
            return root->SetProtection(projectId, locked, password);
        }
    }
}
