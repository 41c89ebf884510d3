/*
 * Gives the editor-side request handler one method per operation. Most methods build a short-lived
 * model object around the stored native root pointer, forward their arguments, and return the
 * model's Value, a method result, or the model itself. Several methods construct a model and
 * discard it, so the model's constructor is the only code they call on it. Loosely typed arguments
 * are converted with "as" casts, which turn a wrong type into null, or with TryParse, which skips
 * the whole action when the text does not parse. The pointer is set by the constructor and cleared
 * by Dispose, and nothing in between changes it.
 */
using TalretecVBAHI;
using ValsaTia.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

namespace ValsaTia
{
    /// <summary>
    /// Thin wrapper that gives the native root pointer to a model object for each call. It does not
    /// own or release the pointer.
    /// </summary>
    public class TalretecVBAHIInterface: IDisposable
    {
        /// <summary>
        /// A raw pointer is held, so this object must not outlive the native root that was passed
        /// in.
        /// </summary>
        unsafe private ITalretecVBAHIRoot *m_pTalretecVBAHIRoot = null;

        /// <summary>
        /// The pointer is stored as given, with no null check. Every later method passes it on or
        /// dereferences it.
        /// </summary>
        unsafe public TalretecVBAHIInterface(ITalretecVBAHIRoot *pTalretecVBAHIRoot)
        {
            m_pTalretecVBAHIRoot = pTalretecVBAHIRoot;
        }

        #region IDisposable 멤버
        unsafe private void DisposeImplement()
        {
            // Only the reference is cleared. The native object is not released here.
            m_pTalretecVBAHIRoot = null;
        }

        #endregion

        /// <summary>
        /// A new InitializeInfos is built on every call, so each call walks all projects again. The
        /// string cast holds because that model's Value returns its stored JSON text.
        /// </summary>
        unsafe public string GetInitialzeDatas()
        {
            return (string)(new InitializeInfos(m_pTalretecVBAHIRoot).Value);
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the model's Value is not an AppInfo.
        /// </summary>
        unsafe public ValsaTia.Model.Js.AppInfo GetAppInfo()
        {
            return (ValsaTia.Model.Js.AppInfo)(new AppInfoModel(m_pTalretecVBAHIRoot).Value);
        }        

        /// <summary>
        /// requestProcess unboxes this result with (int), so the model's Value has to be a boxed
        /// int for that caller.
        /// </summary>
        unsafe public object CheckPassword(string projectId, string inputPassword)
        {
            return (new PasswordCheckModel(m_pTalretecVBAHIRoot, projectId, inputPassword).Value);
        }

        unsafe public void Activate(string projectId, string componentId)
        {
            // Constructing the model is the whole action, and the instance itself is not used.
            new ChangeActivate(m_pTalretecVBAHIRoot, projectId, componentId);
        }

        /// <summary>
        /// This is the only model here that takes no root pointer.
        /// </summary>
        unsafe public object GetClipboardData()
        {
            // Returns the model object itself, not a .Value, so the serialiser sees the model's
            // own members.
            return (new ClipBoardModel());
        }

        unsafe public object GetCopyright()
        {
            return (new CopyrightModel(m_pTalretecVBAHIRoot).Value);
        }

        /// <summary>
        /// The value is passed through unchanged. requestProcess casts it to string and sends it
        /// without serialising.
        /// </summary>
        unsafe public object GetMacroList()
        {
            return (new MacroListModel(m_pTalretecVBAHIRoot).Value);
        }

        unsafe public object GetModuleFunctionList(string projectId, string moduleId)
        {
            return (new ModuleFuncListModel(m_pTalretecVBAHIRoot, projectId, moduleId).Value);
        }

        /// <summary>
        /// Each call builds a new PropertyModel, so a get and a later set share no model state.
        /// </summary>
        unsafe public object GetProperty(string projectId, string projectItemId, ArrayList controls)
        {
            return (new PropertyModel(m_pTalretecVBAHIRoot, projectId, projectItemId, controls).GetProperty());
        }

        /// <summary>
        /// When called through Control.Invoke, the arguments are bound by reflection. So controls
        /// must already be an ArrayList, and propertyName and propertyType must already be strings,
        /// or the call throws before this body runs.
        /// </summary>
        unsafe public bool SetProperty(string projectId, string projectItemId, ArrayList controls, string propertyName, string propertyType, object propertyValue)
        {
            return (new PropertyModel(m_pTalretecVBAHIRoot, projectId, projectItemId, controls).SetProperty(propertyName, propertyType, propertyValue));
        }

        unsafe public object GetSourceCode(string projectId, string moduleId)
        {
            return (new SourceModel(m_pTalretecVBAHIRoot, projectId, moduleId).Value);
        }

        unsafe public object HasPassword(string projectId)
        {
            return (new ProjectVisibleStateModel(m_pTalretecVBAHIRoot, projectId).Value);
        }

        unsafe public object CheckVBEProtection(string projectId)
        {
            return (new ProjectVBEProtectionModel(m_pTalretecVBAHIRoot, projectId).Value);
        }

        unsafe public object IsValidIdentifier(string projectId, string procName)
        {
            return (new CheckedProcNameModel(m_pTalretecVBAHIRoot, projectId, procName).Value);
        }
        /// <summary>
        /// moduleType arrives already parsed as an int by requestProcess. The value is passed to
        /// the model unchecked.
        /// </summary>
        unsafe public object AddModule(string projectId, int moduleType)
        {
            return (new AddModuleModel(m_pTalretecVBAHIRoot, projectId, moduleType).Value);
        }

        /// <summary>
        /// position must be a Dictionary&lt;string, object&gt;, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        unsafe public int AddFormControl(string projectID, string projectItemID, string controlName, string parentControlID, string type, object position)
        {
            return (new UserFormActionModel(m_pTalretecVBAHIRoot, projectID, projectItemID).AddFormControl(controlName, parentControlID, type, (Dictionary<string, object>)position));
        }

        /// <summary>
        /// requestProcess calls this after adding a control or editing a tab strip, to send back
        /// the re-read control description.
        /// </summary>
        unsafe public object GetFormControl(string projectID, string projectItemID, int controlId)
        {
            return (new IDEFormControlModel(m_pTalretecVBAHIRoot, projectID, projectItemID, controlId).Value);
        }

        /// <summary>
        /// The model takes targetId first and parentId second, the reverse of this method's
        /// parameter order.
        /// </summary>
        unsafe public bool DeleteFormControl(string projectId, string userFormId, string parentId, string targetId)
        {
            return (new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).DeleteFormControl(targetId, parentId));
        }

        /// <summary>
        /// All four keys must exist. A missing key throws, and non-numeric text makes the call do
        /// nothing. Parsing uses the current culture, so "1,5" is read differently depending on the
        /// locale.
        /// </summary>
        unsafe public void MoveFormControl(string projectId, string userFormId, string parentId, string targetId, object ltwh)
        {
            // With an "as" cast, any other type gives null, and the method returns without moving
            // anything.
            Dictionary<string, object> position = ltwh as Dictionary<string, object>;
            if (position != null)
            {
                double newLeft;
                // A key whose value is null throws NullReferenceException on ToString, just as a
                // missing key throws.
                bool bLeft = double.TryParse(position["Left"].ToString(), out newLeft);
                double newTop;
                bool bTop = double.TryParse(position["Top"].ToString(), out newTop);
                double newWidth;
                bool bWidth = double.TryParse(position["Width"].ToString(), out newWidth);
                double newHeight;
                bool bHeight = double.TryParse(position["Height"].ToString(), out newHeight);
                // All four values must parse. For example, Width "abc" cancels the move even when
                // Left, Top and Height are valid.
                if (bLeft && bTop && bWidth && bHeight)
                {
                    // The target id comes first here, and the parent id is passed last.
                    new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).MoveFormControl(targetId, newLeft, newTop, newWidth, newHeight, parentId);
                }
            }
            return;
        }

        /// <summary>
        /// A non-ArrayList argument becomes null before it reaches the model.
        /// </summary>
        unsafe public void BringForwardFormControl(string projectId, string userFormId, object targetIds)
        {
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).BringForwardFormControl(targetIds as System.Collections.ArrayList);
        }

        unsafe public void SendBackwardFormControl(string projectId, string userFormId, object targetIds)
        {
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).SendBackwardFormControl(targetIds as System.Collections.ArrayList);
        }

        unsafe public void CopyFormControl(string projectId, string userFormId, string parentId, object targetIds)
        {
            // The parent id comes before the list of controls. The same order holds for cut, group
            // and paste.
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).CopyFormControl(parentId, targetIds as System.Collections.ArrayList);
        }

        unsafe public void CutFormControl(string projectId, string userFormId, string parentId, object targetIds)
        {
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).CutFormControl(parentId, targetIds as System.Collections.ArrayList);
        }

        unsafe public object PasteFormControl(string projectId, string userFormId, string parentId)
        {
            // The model's result is wrapped as { "newIds": ... }, so the editor always receives an
            // object with that key.
            object output = new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).PasteFormControl(parentId);
            Dictionary<string, object> outputResult = new Dictionary<string, object>();
            outputResult.Add("newIds", output);
            return outputResult;
        }

        /// <summary>
        /// A return of -1 means no group was created, and it is reported as an empty newGroupId.
        /// Other values are sent as decimal text, for example 42 becomes "42".
        /// </summary>
        unsafe public object GroupFormControl(string projectId, string userFormId, string parentId, object targetIds)
        {
            // A targetIds value that is not an ArrayList reaches the model as null.
            int nRet = new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).GroupFormControl(parentId, targetIds as System.Collections.ArrayList);
            Dictionary<string, object> outputResult = new Dictionary<string, object>();
            if (nRet == -1)
            {
                // The key is always added, so the editor can read newGroupId without checking
                // whether it exists.
                outputResult.Add("newGroupId", "");
            }
            else
            {
                outputResult.Add("newGroupId", nRet.ToString());
            }
            return outputResult;
        }

        unsafe public void UnGroupFormControl(string projectId, string userFormId, string parentId, string unGroupId)
        {
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).UnGroupFormControl(parentId, unGroupId);
        }

        unsafe public void AddTabStripTab(string projectId, string userFormId, string parentId)
        {
            // Here parentId names the tab strip control. requestProcess passes args[2] and later
            // re-reads the same id with GetFormControl.
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).AddTabStripTab(parentId);
        }

        /// <summary>
        /// A non-integer index causes nothing to be deleted, and no error is raised.
        /// </summary>
        unsafe public void DeleteTabStripTab(string projectId, string userFormId, string parentId, string index)
        {
            int nIndex;
            // For example, "2" deletes the tab at index 2, while "two" leaves the tab strip
            // unchanged.
            if (int.TryParse(index, out nIndex))
            {
                new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).DeleteTabStripTab(parentId, nIndex);
            }
        }    

        unsafe public void ChangeTabOrder(string projectId, string userFormId, string targetId, object originIndex)
        {
            // originIndex comes from the request's "originIndex" data entry. If it is not an
            // ArrayList, null is passed to the model.
            new UserFormActionModel(m_pTalretecVBAHIRoot, projectId, userFormId).ChangeTabOrder(targetId, originIndex as System.Collections.ArrayList);
        }

        unsafe public void RunMacro(string docId, string moduleId, string macroName)
        {
            // Only the model's constructor is called and its instance is dropped, so nothing is
            // returned to the caller.
            new RunMacroModel(m_pTalretecVBAHIRoot, docId, moduleId, macroName);
        }

        unsafe public void ChangedContents(string projectId, string moduleId, string contents)
        {
            // requestProcess calls this before asking for the procedure list, so the new contents
            // reach the native side first.
            new ComplieProjectModel(m_pTalretecVBAHIRoot, projectId, moduleId, contents);
        }

        unsafe public void OnClose()
        {
            // Returns at once and has no effect.
            return;
        }

        unsafe public void OnHelp()
        {
            new HelpModel(m_pTalretecVBAHIRoot);
        }

        unsafe public void OnShowApp()
        {
            // This is the only method that calls the root pointer directly, without a model
            // object.
            m_pTalretecVBAHIRoot->ShowApp();
        }

        /// <summary>
        /// Only the protection flag and the password are set. The other five project fields are
        /// passed as empty strings.
        /// </summary>
        unsafe public object SetProjectProperty(string projectId, string protectReadOnly, string password)
        {
            string strEmpty = "";
            // This model is constructed without the pointer, which is passed to SetProjectProperty
            // instead.
            return (new ProjectPropertyModel(projectId, strEmpty, strEmpty, strEmpty, strEmpty, strEmpty, protectReadOnly, password).SetProjectProperty(m_pTalretecVBAHIRoot));
        }

        unsafe public object GetProjectProperty(string projectId)
        {
            // Returns the model object, not its Value.
            return (new ProjectPropertyModel(m_pTalretecVBAHIRoot, projectId));
        }

        unsafe public object LoadUserForm(string projectId, string userFormId)
        {
            // The designer model's Value is serialised by requestProcess on the form's thread.
            return (new FormDesignerModel(m_pTalretecVBAHIRoot, projectId, userFormId).Value);
        }

        unsafe public void DelModule(string projectId, string moduleId)
        {
            // Like RunMacro, only the constructor is run, and the result is not reported back.
            new DelModuleModel(m_pTalretecVBAHIRoot, projectId, moduleId);
        }
        #region IDisposable 멤버

        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DisposeImplement();
        }

        /// <summary>
        /// Calling Dispose more than once is harmless, because DisposeImplement only sets the field
        /// to null.
        /// </summary>
        unsafe public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
