// The host's part for the macro IDE: builds a VBA project in the host stand-in, creates the IDE
// window as the suite does, and posts the page's JSON requests through the browser stand-in to
// JavascriptRequest.requestProcess from a browser thread, printing each reply.
using System;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using TalretecVBAHI;
using ValsaTia;

static class Program
{
    /// <summary>
    /// Builds {"id":n,"args":[...]} and adds "datas" only when it is not null; datas is inserted as
    /// is, so it must already be valid JSON, as box and the literal objects below are.
    /// </summary>
    static string Body(MSG_ID id, string datas, params string[] args)
    {
        return "{\"id\":" + (int)id + ",\"args\":" + JsonConvert.StringType(args) + (datas == null ? "" : ",\"datas\":" + datas) + "}";
    }

    /// <summary>
    /// Windows Forms needs the UI thread to run single-threaded apartment for the IDE form, its
    /// dialogs and the timer.
    /// </summary>
    [STAThread]
    static unsafe void Main()
    {
        VbaHost host = new VbaHost { Copyright = "Copyright (c) Talretec" };
        VbaProject project = host.AddProject("VBAProject");
        project.References.Add(new VbaReference { Name = "VBA", Path = "VBE7.DLL" });
        // Module kinds 1 and 3 are passed as the host takes them; m serves the code requests and f
        // the form-designer requests, whose box position keys are the ones AddFormControl reads.
        VbaModule module = host.AddModule(project.Id, 1);
        host.Compile(project.Id, module.Id, "Sub Hello()\r\nEnd Sub\r\n");
        VbaModule form = host.AddModule(project.Id, 3);
        string p = project.Id, m = module.Id, f = form.Id, box = "{\"Left\":6,\"Top\":6,\"Width\":72,\"Height\":24}";

        // The first two bodies lack args or are not JSON, to show the reply to bad input; the
        // control ids "1" to "6" in the form requests follow from the order of the add, paste and
        // group requests before them, so moving or removing one changes what the later requests
        // target.
        string[] bodies =
        {
            "{\"id\":0}",
            "not json",
            Body(MSG_ID.VM_INIT_DATA, null, "Macro Editor"),
            Body(MSG_ID.VM_UPDATE_TITLE, null, "VBAProject"),
            Body(MSG_ID.VM_ADD_MODULE, null, p, "1"),
            Body(MSG_ID.VM_DEL_MODULE, null, p, "4"),
            Body(MSG_ID.VM_VBE_RENDER_WARNING, null, p, m, "Sub Hello()\r\n  MsgBox \"Hi\"\r\nEnd Sub\r\nPrivate Function Twice(x)\r\nEnd Function\r\n"),
            Body(MSG_ID.VM_DEQUEUE_MSG, null),
            Body(MSG_ID.VM_CODE_GET, null, p, m),
            Body(MSG_ID.VM_USE_MACRO, null, p, m, "Hello"),
            Body(MSG_ID.HV_GET_MACRO_LIST, null),
            Body(MSG_ID.VM_VBE_INSERTSUB, null, p, "NewMacro"),
            Body(MSG_ID.VM_VBE_INSERTSUB, null, p, "Twice"),
            Body(MSG_ID.VM_SET_PROJECT_PROPERTY, null, p, "true", "secret"),
            Body(MSG_ID.VM_GET_PROJECT_PROPERTY, null, p),
            Body(MSG_ID.VM_VBE_SETCHECKPASSWORD, null, p, "guess"),
            Body(MSG_ID.VM_VBE_SETCHECKPASSWORD, null, p, "secret"),
            Body(MSG_ID.VM_GET_COPYRIGHT, null),
            Body(MSG_ID.VM_CLIP_SET, null, "Debug.Print 1"),
            Body(MSG_ID.VM_CLIP_DATA, null),
            Body(MSG_ID.VM_USE_HELP, null),
            Body(MSG_ID.HV_SHOW_APP, null),
            Body(MSG_ID.VM_VBE_ADDREF_LIST, null),
            Body(MSG_ID.HV_ADD_FORM_CONTROLS, box, p, f, "lblName", "0", "FDLabel"),
            Body(MSG_ID.HV_ADD_FORM_CONTROLS, box, p, f, "", "0", "FDCommandButton"),
            Body(MSG_ID.HV_ADD_FORM_CONTROLS, "{\"Left\":90,\"Top\":6,\"Width\":120,\"Height\":90}", p, f, "", "0", "FDFrame"),
            Body(MSG_ID.HV_ADD_FORM_CONTROLS, box, p, f, "", "0", "FDTabStrip"),
            Body(MSG_ID.HV_GET_FORM_CONTROLS, null, p, f, "1"),
            Body(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\"],\"propertyName\":\"BackColor\",\"type\":\"color\",\"value\":\"#FF8000\"}", p, f),
            Body(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\",\"2\"],\"propertyName\":\"Caption\",\"type\":\"string\",\"value\":\"OK\"}", p, f),
            Body(MSG_ID.HV_GET_PROPERTIES, "{\"controls\":[\"2\"]}", p, f),
            Body(MSG_ID.HV_MOVE_FORM_CONTROLS, "{\"Left\":12,\"Top\":12,\"Width\":60,\"Height\":20}", p, f, "3", "2"),
            Body(MSG_ID.HV_COPY_FORM_CONTROLS, "{\"controls\":[\"1\"]}", p, f, "0"),
            Body(MSG_ID.HV_PASTE_FORM_CONTROLS, null, p, f, "0"),
            Body(MSG_ID.HV_CUT_FORM_CONTROLS, "{\"controls\":[\"5\"]}", p, f, "0"),
            Body(MSG_ID.HV_PASTE_FORM_CONTROLS, null, p, f, "3"),
            Body(MSG_ID.HV_GROUP_FORM_CONTROLS, "{\"controls\":[\"1\",\"4\"]}", p, f, "0"),
            Body(MSG_ID.HV_UNGROUP_FORM_CONTROLS, null, p, f, "0", "1"),
            Body(MSG_ID.HV_CHANGE_ZORDER, "{\"controls\":[\"1\"]}", p, f),
            Body(MSG_ID.HV_SEND_BACKWARD, "{\"controls\":[\"4\"]}", p, f),
            Body(MSG_ID.HV_CHANGE_TABORDER, "{\"originIndex\":[2,0,1]}", p, f, "0"),
            Body(MSG_ID.HV_ADD_CONTROL_TABSTRIP, null, p, f, "4"),
            Body(MSG_ID.HV_DEL_CONTROL_TABSTRIP, null, p, f, "4", "0"),
            Body(MSG_ID.HV_REMOVE_FORM_CONTROLS, null, p, f, "3", "6"),
            Body(MSG_ID.HV_LOAD_FORM, null, p, f),
            Body(MSG_ID.VM_USE_MSGBOX, null, "Save the project?", "32", "4"),
            Body(MSG_ID.VM_CLOSED_VBE, null),
        };

        // Messages queued by SendMessage reach this handler only when DequeueAllMsg runs, each as
        // one JSON string.
        TalretecVBAIDEForm ide = new TalretecVBAIDEForm(host.Root);
        ide.ExecuteScript += script => Console.WriteLine("  page <- " + script);

        // The user closes the message box the IDE shows.
        System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
        // The tick runs on the UI thread, also while a modal dialog pumps messages, and closes one
        // form other than the IDE per tick, so a dialog opened by a request does not block the
        // request thread.
        user.Tick += (sender, e) => { foreach (Form open in Application.OpenForms) if (open != ide) { Console.WriteLine("  user closes " + open.GetType().Name + " \"" + open.Text + "\""); open.Close(); break; } };

        // Requests run in order on their own thread, each waiting for its reply, so requestProcess
        // is called off the UI thread as from a browser; IsBackground keeps the thread from
        // holding the process open.
        Thread browser = new Thread(() =>
        {
            foreach (string body in bodies)
            {
                // Each body becomes the one element of the request's post data, which
                // ResourceManager.GetString reads back as UTF-8 text.
                PostData post = new PostData();
                post.AddData(body);
                Console.WriteLine("> " + body);
                Console.WriteLine("< " + ide.JsRequest.requestProcess(new Request { PostData = post }));
            }
        }) { IsBackground = true };
        // Starting on Shown makes sure the window exists and its message loop runs before the
        // first request.
        ide.Shown += (sender, e) => browser.Start();
        Application.Run(ide);
        // Run returns only after the IDE window closes; Join then waits for the last reply before
        // the host state is printed.
        browser.Join();
        // These host fields are set by the requests above, such as the macro run, help, show-app,
        // reference list and password requests.
        Console.WriteLine("host: macros run " + string.Join(", ", host.RanMacros) + "; help shown " + host.HelpShown + "; app shown " + host.AppShown
                          + "; references loaded " + project.References[0].Loaded + "; locked " + project.Locked);
    }
}
