using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalretecVBAHI;

namespace ValsaTia
{
    /// <summary>
    /// The IDE window's base: creates the host interface, the requests and the resources over the
    /// host's root, and keeps the messages for the page until it asks for them.
    /// </summary>
    public class TalretecVBAIDEBase : Form
    {
        private TalretecVBAHIInterface m_VBAHIInterface = null;
        private VBERequest m_VbeRequest = null;
        private ResourceManager m_Resource = null;
        private JavascriptRequest m_JsRequest = null;
        private Queue<string> m_MsgQueue = new Queue<string>();

        /// <summary>
        /// The browser's script runner: gets each message sent to the page, as JSON.
        /// </summary>
        public event Action<string> ExecuteScript;

        public unsafe TalretecVBAIDEBase(ITalretecVBAHIRoot* pTalretecVBAHIRoot)
        {
            m_VBAHIInterface = new TalretecVBAHIInterface(pTalretecVBAHIRoot);
            m_VbeRequest = new VBERequest(m_VBAHIInterface, pTalretecVBAHIRoot);
            m_Resource = new ResourceManager();
            m_JsRequest = new JavascriptRequest(m_Resource, m_VBAHIInterface, this as TalretecVBAIDEForm, this);
        }

        public JavascriptRequest JsRequest
        {
            get { return m_JsRequest; }
        }

        public VBERequest VbeRequest
        {
            get { return m_VbeRequest; }
        }

        public string IDEAppText { get; set; }

        public void ChangeTitle(string title)
        {
            Text = IDEAppText + " - " + title;
        }

        /// <summary>
        /// Queues { id, args, datas } for the page; VM_SET_PROJECT_PROCEDURE carries the module's
        /// procedures (args: project id, module id).
        /// </summary>
        public void SendMessage(MSG_ID id, string[] args)
        {
            Dictionary<string, object> datas = new Dictionary<string, object>();
            if (id == MSG_ID.VM_SET_PROJECT_PROCEDURE)
                datas.Add("procedures", m_VBAHIInterface.GetModuleFunctionList(args[0], args[1]));

            string message = JsonConvert.StringType(new ValsaTia.Model.Js.Message { id = (int)id, args = args, datas = datas });
            lock (m_MsgQueue)
                m_MsgQueue.Enqueue(message);
        }

        public void DequeueAllMsg()
        {
            List<string> messages;
            lock (m_MsgQueue)
            {
                messages = new List<string>(m_MsgQueue);
                m_MsgQueue.Clear();
            }
            foreach (string message in messages)
            {
                if (ExecuteScript != null)
                    ExecuteScript(message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_JsRequest.Dispose();
                m_VbeRequest.Dispose();
                m_VBAHIInterface.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
