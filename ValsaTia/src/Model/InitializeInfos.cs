/*
 * Reads every project and its modules through the native root pointer and turns the result into a
 * single JSON string, all inside the constructor. Value then only returns that stored text, so the
 * data reflects the projects at construction time. For each project, two extra model objects
 * supply the password and protection flags. A separate model supplies the appInfo entry. Dispose
 * holds nothing to release, because the only state is the string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValsaTia.Model {
    /// <summary>
    /// Holds the initial data string: { appInfo, projects: [{ id, name, hasPassword, protected,
    /// references, modules: [{ id, name, type }] }] }.
    /// </summary>
    public class InitializeInfos : IModel, IDisposable{

        /// <summary>
        /// Set once at the end of the constructor and never changed afterwards, so later edits to
        /// the native projects don't show up in Value.
        /// </summary>
        string m_InitInfo = null;

        /// <summary>
        /// The pointer is dereferenced directly, so it must point to a live root for the whole
        /// constructor. For each module, its name and type each cost one more native call.
        /// </summary>
        public unsafe InitializeInfos(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot) {
            ArrayList projects = new ArrayList();
            foreach (string projectId in pTalretecVBAHIRoot->GetProjectIds()) {
                ArrayList modules = new ArrayList();
                // Modules appear in the order that GetModuleIds returns them, and each becomes a
                // three-key dictionary.
                foreach (string moduleId in pTalretecVBAHIRoot->GetModuleIds(projectId)) {
                    modules.Add(new Dictionary<string, object> { { "id", moduleId }
                                                               , { "name", pTalretecVBAHIRoot->GetModuleName(projectId, moduleId) }
                                                               , { "type", pTalretecVBAHIRoot->GetModuleType(projectId, moduleId) } });
                }
                // The project name comes from the "Name" project property. hasPassword and
                // protected each build their own model object for this project.
                projects.Add(new Dictionary<string, object> { { "id", projectId }
                                                            , { "name", pTalretecVBAHIRoot->GetProjectProperty(projectId, "Name") }
                                                            , { "hasPassword", new ProjectVisibleStateModel(pTalretecVBAHIRoot, projectId).Value }
                                                            , { "protected", new ProjectVBEProtectionModel(pTalretecVBAHIRoot, projectId).Value }
                                                            , { "references", pTalretecVBAHIRoot->GetReferences(projectId) }
                                                            , { "modules", modules } });
            }
            // appInfo is read once per build, after all projects have been collected.
            m_InitInfo = JsonConvert.StringType(new Dictionary<string, object> { { "appInfo", new AppInfoModel(pTalretecVBAHIRoot).Value }, { "projects", projects } });
        }

        #region IDisposable 멤버

        /// <summary>
        /// Empty because the class holds only a managed string.
        /// </summary>
        private void DisposeImplement() {

        }

        protected virtual void Dispose(bool disposing) {
            if (disposing)
                DisposeImplement();
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IModel 멤버

        /// <summary>
        /// Callers such as GetInitialzeDatas cast this to string, which works because the field
        /// only ever holds serialised text.
        /// </summary>
        public virtual object Value {
            get { return m_InitInfo; }
        }

        #endregion
    }
}
