/*
 * Drives the macro editor end to end without a browser page. Each test builds an Ide over a
 * VbaHost and posts JSON bodies to the window's JsRequest handler the way the page would. It then
 * checks the decoded "result" and the host's model. Scripts the window pushes back to the page
 * collect in Ide.Page, and the Button subclass reaches protected mouse handlers so title buttons
 * can be tested without a real mouse. The assembly attribute runs tests one at a time, since they
 * share the clipboard and Application.OpenForms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using CefSharp;
using TalretecVBAHI;
using ValsaTia;
using ValsaTia.Model.FormDataModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValsaTia.Tests
{
    // The IDE as the suite creates it over a host holding project 1 with Module1 (2) and UserForm1 (3).
    unsafe class Ide : IDisposable
    {
        public readonly VbaHost Host = new VbaHost { Copyright = "(c) test" };
        public readonly VbaProject Project;
        public readonly TalretecVBAIDEForm Window;
        /// <summary>
        /// Scripts the window executes, in the order it runs them; a test can assert the page saw
        /// nothing until VM_DEQUEUE_MSG.
        /// </summary>
        public readonly List<string> Page = new List<string>();
        /// <summary>
        /// Ids are strings because they travel inside the JSON "args" array.
        /// </summary>
        public const string P = "1", M = "2", F = "3";

        /// <summary>
        /// The host is fully populated before the window is built, so the window sees both modules
        /// from the start.
        /// </summary>
        public Ide()
        {
            Project = Host.AddProject("VBAProject");
            Host.AddModule(P, 1);
            Host.Compile(P, M, "Sub Hello()\r\nEnd Sub\r\n");
            Host.AddModule(P, 3);
            Window = new TalretecVBAIDEForm(Host.Root);
            // Reading Handle makes WinForms create the native window without showing the form; the
            // value itself is not used.
            IntPtr handle = Window.Handle;
            // Subscribed last, so Page gets only scripts run after construction.
            Window.ExecuteScript += Page.Add;
        }

        /// <summary>
        /// Adds a control to the form under parent, where 0 is the form itself, with an empty name
        /// and fixed geometry; tests show new ids counting up from 1 in order of adding.
        /// </summary>
        public int Add(string type, int parent = 0)
        {
            return Host.AddControl(P, F, parent, type, "", 1, 2, 30, 40);
        }

        /// <summary>
        /// Id 0 gives the form root, whose Children order is the z order; a removed id gives null.
        /// </summary>
        public VbaControl Control(int id)
        {
            return Host.Control(P, F, id);
        }

        /// <summary>
        /// Returns the handler's raw reply text, so callers can assert exact formatting or the
        /// empty reply to a bad body.
        /// </summary>
        public string Post(string body)
        {
            PostData post = new PostData();
            post.AddData(body);
            return Window.JsRequest.requestProcess(new Request { PostData = post });
        }

        public object Send(MSG_ID id, string datas, params string[] args)
        {
            // datas is spliced in as raw JSON text and left out entirely when null, e.g.
            // Send(VM_CODE_GET, null, "1", "2") posts an object with only "id" and "args".
            string reply = Post("{\"id\":" + (int)id + ",\"args\":" + JsonConvert.StringType(args) + (datas == null ? "" : ",\"datas\":" + datas) + "}");
            // JavaScriptSerializer turns objects into Dictionary<string, object>, arrays into
            // object[] and whole numbers into int, which is why tests cast and compare with ints.
            return ((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(reply))["result"];
        }

        public static Dictionary<string, object> Properties(object control)
        {
            return (Dictionary<string, object>)((Dictionary<string, object>)control)["properties"];
        }

        /// <summary>
        /// Only the window is disposed; the host is simply dropped with the fixture.
        /// </summary>
        public void Dispose()
        {
            Window.Dispose();
        }
    }

    /// <summary>
    /// Exposes DoubleButton's protected mouse handlers and its tooltip to the tests.
    /// </summary>
    class Button : DoubleButton
    {
        public string Tip
        {
            // The field is looked up on RoundButton because reflection on a derived type does not
            // return private fields declared in a base class; asking that ToolTip for this
            // button's text proves ToolTipText reached the real tooltip.
            get { return ((ToolTip)typeof(RoundButton).GetField("toolTip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this)).GetToolTip(this); }
        }

        public void Mouse(string what, MouseButtons button = MouseButtons.Left, int x = 1)
        {
            // One click at (x, 1) with no wheel delta; x lets a test release the mouse outside the
            // 20-pixel button.
            MouseEventArgs e = new MouseEventArgs(button, 1, x, 1, 0);
            if (what == "enter") OnMouseEnter(e);
            if (what == "leave") OnMouseLeave(e);
            if (what == "down") OnMouseDown(e);
            if (what == "up") OnMouseUp(e);
        }
    }

    public class ValsaTiaTests
    {
        [Fact]
        public void HandshakeGivesTheEnumTables()
        {
            using (Ide ide = new Ide())
            {
                // Message id 0 with no args is the handshake; the page learns the numeric ids and
                // message-box constants from it instead of hard-coding them.
                var tables = (Dictionary<string, object>)ide.Send(0, null);
                Assert.Equal((int)MSG_ID.VM_INIT_DATA, ((Dictionary<string, object>)tables["msgID"])["VM_INIT_DATA"]);
                // These are the Win32 message-box values: YesNo 4, Question 32, OK 1.
                Assert.Equal(4, ((Dictionary<string, object>)tables["messageBoxButton"])["YesNo"]);
                Assert.Equal(32, ((Dictionary<string, object>)tables["messageBoxTypes"])["Question"]);
                Assert.Equal(1, ((Dictionary<string, object>)tables["messageBoxResult"])["OK"]);
            }
        }

        [Fact]
        public void BodyThatDoesNotParseGivesEmptyTextAndOtherIdsAnEmptyResult()
        {
            using (Ide ide = new Ide())
            {
                // Text that is not JSON, a JSON array and a request with no PostData all get an
                // empty reply with no result wrapper.
                Assert.Equal("", ide.Post("not json"));
                Assert.Equal("", ide.Post("[1,2]"));
                Assert.Equal("", ide.Window.JsRequest.requestProcess(new Request()));
                // A well-formed request for VM_RENAME still gets the wrapper, with an empty string
                // as its result.
                Assert.Equal("{ \"result\": \"\" }", ide.Post("{\"id\":" + (int)MSG_ID.VM_RENAME + "}"));
            }
        }

        [Fact]
        public void InitDataAndTitle()
        {
            using (Ide ide = new Ide())
            {
                // The first argument becomes the title prefix: after VM_UPDATE_TITLE with "Book1"
                // the window text is "Macro Editor - Book1".
                var init = (Dictionary<string, object>)ide.Send(MSG_ID.VM_INIT_DATA, null, "Macro Editor");
                var project = (Dictionary<string, object>)((object[])init["projects"])[0];
                Assert.Equal("VBAProject", project["name"]);
                Assert.Equal(new[] { "Module1", "UserForm1" }, ((object[])project["modules"]).Select(m => ((Dictionary<string, object>)m)["name"]));
                ide.Send(MSG_ID.VM_UPDATE_TITLE, null, "Book1");
                Assert.Equal("Macro Editor - Book1", ide.Window.Text);
            }
        }

        [Fact]
        public void ModulesAreAddedAndDeleted()
        {
            using (Ide ide = new Ide())
            {
                // Of the two add requests, with type arguments "2" and "class", only one yields a
                // module, so the list grows by Class1 alone.
                ide.Send(MSG_ID.VM_ADD_MODULE, null, Ide.P, "2");
                ide.Send(MSG_ID.VM_ADD_MODULE, null, Ide.P, "class");
                Assert.Equal(new[] { "Module1", "UserForm1", "Class1" }, ide.Project.Modules.Select(m => m.Name));
                // Deleting by module id "2" removes Module1 and keeps the order of the rest.
                ide.Send(MSG_ID.VM_DEL_MODULE, null, Ide.P, Ide.M);
                Assert.Equal(new[] { "UserForm1", "Class1" }, ide.Project.Modules.Select(m => m.Name));
            }
        }

        [Fact]
        public void MacrosAreListedAsTextAndRun()
        {
            using (Ide ide = new Ide())
            {
                // Posted raw so the exact reply text, including the spacing of the wrapper, is
                // checked; every field of a macro entry is a string.
                Assert.Equal("{ \"result\": [{\"projectId\":\"1\",\"moduleId\":\"2\",\"moduleName\":\"Module1\",\"name\":\"Hello\"}] }", ide.Post("{\"id\":" + (int)MSG_ID.HV_GET_MACRO_LIST + "}"));
                ide.Send(MSG_ID.VM_USE_MACRO, null, Ide.P, Ide.M, "Hello");
                // Running a macro is seen on the host as "Module name.procedure name".
                Assert.Equal(new[] { "Module1.Hello" }, ide.Host.RanMacros);
            }
        }

        [Fact]
        public void ChangedSourceIsCompiledAndItsProceduresQueuedForThePage()
        {
            using (Ide ide = new Ide())
            {
                // The new source is compiled at once, but the procedure list is only queued: Page
                // stays empty until VM_DEQUEUE_MSG.
                ide.Send(MSG_ID.VM_VBE_RENDER_WARNING, null, Ide.P, Ide.M, "Sub A()\r\nEnd Sub\r\nFunction B(x)\r\nEnd Function\r\n");
                Assert.Empty(ide.Page);
                Assert.Equal("Sub A()\r\nEnd Sub\r\nFunction B(x)\r\nEnd Function\r\n", ide.Send(MSG_ID.VM_CODE_GET, null, Ide.P, Ide.M));
                ide.Send(MSG_ID.VM_DEQUEUE_MSG, null);
                // Sub A and Function B are both listed, in source order, for project "1" and
                // module "2".
                Assert.Equal(new[] { "{\"id\":" + (int)MSG_ID.VM_SET_PROJECT_PROCEDURE + ",\"pos\":0,\"args\":[\"1\",\"2\"],\"datas\":{\"procedures\":[\"A\",\"B\"]}}" }, ide.Page);
            }
        }

        [Fact]
        public void InsertSubChecksTheIdentifier()
        {
            using (Ide ide = new Ide())
            {
                // A fresh valid identifier is accepted.
                Assert.Equal(true, ide.Send(MSG_ID.VM_VBE_INSERTSUB, null, Ide.P, "New_Sub1"));
                // Rejected: an existing procedure name, a module name, a keyword, a leading digit
                // and an embedded space.
                foreach (string name in new[] { "Hello", "Module1", "Dim", "1st", "a b" })
                    Assert.Equal(false, ide.Send(MSG_ID.VM_VBE_INSERTSUB, null, Ide.P, name));
            }
        }

        [Fact]
        public void ProjectPropertiesProtectionAndPassword()
        {
            using (Ide ide = new Ide())
            {
                // Turning protection on with an empty password is refused; with "pw" it is
                // accepted.
                Assert.Equal(false, ide.Send(MSG_ID.VM_SET_PROJECT_PROPERTY, null, Ide.P, "true", ""));
                Assert.Equal(true, ide.Send(MSG_ID.VM_SET_PROJECT_PROPERTY, null, Ide.P, "true", "pw"));
                var property = (Dictionary<string, object>)ide.Send(MSG_ID.VM_GET_PROJECT_PROPERTY, null, Ide.P);
                Assert.Equal("VBAProject", property["projectName"]);
                // protectReadOnly comes back as the string "true", not a boolean.
                Assert.Equal("true", property["protectReadOnly"]);
                // A wrong password returns 0 and leaves the project locked; the right one returns
                // 1 and unlocks it.
                Assert.Equal(0, ide.Send(MSG_ID.VM_VBE_SETCHECKPASSWORD, null, Ide.P, "no"));
                Assert.True(ide.Project.Locked && !ide.Project.Unlocked);
                Assert.Equal(1, ide.Send(MSG_ID.VM_VBE_SETCHECKPASSWORD, null, Ide.P, "pw"));
                Assert.True(ide.Project.Unlocked);
            }
        }

        [Fact]
        public void HostRequests()
        {
            using (Ide ide = new Ide())
            {
                // The reference must exist before VM_VBE_ADDREF_LIST for that request to mark it
                // Loaded.
                ide.Project.References.Add(new VbaReference { Name = "VBA" });
                Assert.Equal("(c) test", ide.Send(MSG_ID.VM_GET_COPYRIGHT, null));
                ide.Send(MSG_ID.VM_USE_HELP, null);
                ide.Send(MSG_ID.HV_SHOW_APP, null);
                ide.Send(MSG_ID.VM_VBE_ADDREF_LIST, null);
                // Help and show-app requests each reach the host exactly once.
                Assert.Equal(1, ide.Host.HelpShown);
                Assert.Equal(1, ide.Host.AppShown);
                Assert.True(ide.Project.References[0].Loaded);
            }
        }

        [Fact]
        public void ClipboardIsSetAndRead()
        {
            using (Ide ide = new Ide())
            {
                // Text set through VM_CLIP_SET comes back under "clipData" in the VM_CLIP_DATA
                // result.
                ide.Send(MSG_ID.VM_CLIP_SET, null, "Debug.Print 1");
                Assert.Equal("Debug.Print 1", ((Dictionary<string, object>)ide.Send(MSG_ID.VM_CLIP_DATA, null))["clipData"]);
            }
        }

        [Fact]
        public void MessageBoxAnswerAndClose()
        {
            using (Ide ide = new Ide())
            using (Timer user = new Timer { Interval = 200, Enabled = true })
            {
                // The timer ticks on the UI thread while the modal dialog pumps messages and
                // closes the first open form other than the IDE, so the dialog must be a Form.
                user.Tick += (sender, e) => { foreach (Form open in Application.OpenForms) if (open != ide.Window) { open.Close(); break; } };
                // A modal form closed without a result gives DialogResult.Cancel, which the
                // request returns as an int.
                Assert.Equal((int)DialogResult.Cancel, ide.Send(MSG_ID.VM_USE_MSGBOX, null, "Save?", "32", "1"));
                bool closed = false;
                ide.Window.FormClosed += (sender, e) => closed = true;
                // The window is shown so that VM_CLOSED_VBE has an open form to close and
                // FormClosed fires.
                ide.Window.Show();
                ide.Send(MSG_ID.VM_CLOSED_VBE, null);
                Assert.True(closed);
            }
        }

        [Fact]
        public void FormControlsAreAddedReadRemovedAndLoaded()
        {
            using (Ide ide = new Ide())
            {
                // The add and get requests below must release every ControlPtr they take, so Live
                // must end where it started.
                int held = TalretecVBA.ControlPtr.Live;
                // datas carries the geometry; args are project, form, name, parent 0 and type. The
                // reply describes the new control, whose id is 1.
                var label = ide.Send(MSG_ID.HV_ADD_FORM_CONTROLS, "{\"Left\":6,\"Top\":8,\"Width\":72,\"Height\":24}", Ide.P, Ide.F, "lblName", "0", "FDLabel");
                Assert.Equal("FDLabel", ((Dictionary<string, object>)label)["type"]);
                Assert.Equal(8, Ide.Properties(label)["Top"]);
                Assert.Equal("lblName", Ide.Properties(ide.Send(MSG_ID.HV_GET_FORM_CONTROLS, null, Ide.P, Ide.F, "1"))["Name"]);
                Assert.Equal(held, TalretecVBA.ControlPtr.Live);
                int frame = ide.Add("FDFrame");
                ide.Add("FDImage", frame);
                var form = (Dictionary<string, object>)ide.Send(MSG_ID.HV_LOAD_FORM, null, Ide.P, Ide.F);
                // Loading lists every control with its parent id, so the image shows up under the
                // frame, id 2.
                Assert.Equal(new[] { "0:FDLabel", "0:FDFrame", "2:FDImage" }, ((object[])form["controls"]).Cast<Dictionary<string, object>>()
                    .Select(c => c["parentId"] + ":" + ((Dictionary<string, object>)c["control"])["type"]));
                // Removing id 1 from parent 0 succeeds once, fails the second time, and afterwards
                // the control cannot be read.
                Assert.Equal(true, ide.Send(MSG_ID.HV_REMOVE_FORM_CONTROLS, null, Ide.P, Ide.F, "0", "1"));
                Assert.Equal(false, ide.Send(MSG_ID.HV_REMOVE_FORM_CONTROLS, null, Ide.P, Ide.F, "0", "1"));
                Assert.Null(ide.Send(MSG_ID.HV_GET_FORM_CONTROLS, null, Ide.P, Ide.F, "1"));
            }
        }

        [Fact]
        public void PropertiesAreSetByTypeAndRead()
        {
            using (Ide ide = new Ide())
            {
                int a = ide.Add("FDCommandButton"), b = ide.Add("FDCheckBox");
                // Ids may be strings or numbers. "#FF8000" is stored in BGR order: red FF goes to
                // the low byte and blue 00 to the high one, giving 0x0080FF.
                Assert.Equal(true, ide.Send(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\",2],\"propertyName\":\"BackColor\",\"type\":\"color\",\"value\":\"#FF8000\"}", Ide.P, Ide.F));
                Assert.Equal(0x0080FF, ide.Control(b).Props["BackColor"]);
                // A value that does not parse as the stated type fails the whole request.
                Assert.Equal(false, ide.Send(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\"],\"propertyName\":\"TabIndex\",\"type\":\"int\",\"value\":\"x\"}", Ide.P, Ide.F));
                // A request without propertyName fails, but a string property without a value
                // succeeds and sets Caption to "".
                Assert.Equal(false, ide.Send(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\"],\"type\":\"string\"}", Ide.P, Ide.F));
                Assert.Equal(true, ide.Send(MSG_ID.HV_SET_PROPERTIES, "{\"controls\":[\"1\"],\"propertyName\":\"Caption\",\"type\":\"string\"}", Ide.P, Ide.F));
                var properties = ((object[])ide.Send(MSG_ID.HV_GET_PROPERTIES, "{\"controls\":[\"1\",\"2\"]}", Ide.P, Ide.F)).Cast<Dictionary<string, object>>().ToArray();
                Assert.Equal("#FF8000", properties[1]["BackColor"]);
                Assert.Equal("", properties[0]["Caption"]);
                // Default is reported only for the command button, so each control lists just the
                // properties of its own type.
                Assert.True(properties[0].ContainsKey("Default") && !properties[1].ContainsKey("Default"));
            }
        }

        [Fact]
        public unsafe void MoveNeedsFourKeysOfNumbers()
        {
            using (Ide ide = new Ide())
            {
                int frame = ide.Add("FDFrame"), button = ide.Add("FDCommandButton");
                // Args "1" and "2" move the button, id 2, into the frame, id 1; the geometry is
                // stored as doubles.
                ide.Send(MSG_ID.HV_MOVE_FORM_CONTROLS, "{\"Left\":5,\"Top\":6,\"Width\":7,\"Height\":8}", Ide.P, Ide.F, "1", "2");
                VbaControl moved = ide.Control(button);
                Assert.Equal(new object[] { 5.0, 6.0, 7.0, 8.0, frame }, new[] { moved.Props["Left"], moved.Props["Top"], moved.Props["Width"], moved.Props["Height"], moved.Parent.Id });
                // One non-numeric value cancels the whole move, so Left keeps 5.0.
                ide.Send(MSG_ID.HV_MOVE_FORM_CONTROLS, "{\"Left\":1,\"Top\":\"x\",\"Width\":1,\"Height\":1}", Ide.P, Ide.F, "1", "2");
                Assert.Equal(5.0, moved.Props["Left"]);
                var missing = new Dictionary<string, object> { { "Left", 1 }, { "Top", 1 }, { "Width", 1 } };
                // Called directly, a dictionary without Height makes MoveFormControl throw
                // KeyNotFoundException.
                Assert.Throws<KeyNotFoundException>(() => new TalretecVBAHIInterface(ide.Host.Root).MoveFormControl(Ide.P, Ide.F, "1", "2", missing));
            }
        }

        [Fact]
        public void CopyCutAndPaste()
        {
            using (Ide ide = new Ide())
            {
                int label = ide.Add("FDLabel"), frame = ide.Add("FDFrame");
                // Copy then paste under the form gives Label2, because Label1 is still taken.
                ide.Send(MSG_ID.HV_COPY_FORM_CONTROLS, "{\"controls\":[\"1\"]}", Ide.P, Ide.F, "0");
                var pasted = (object[])((Dictionary<string, object>)ide.Send(MSG_ID.HV_PASTE_FORM_CONTROLS, null, Ide.P, Ide.F, "0"))["newIds"];
                Assert.Equal("Label2", ide.Control((int)pasted[0]).Name);
                // Cut removes the original, so pasting it into the frame gets back the free name
                // Label1 and has the frame as its parent.
                ide.Send(MSG_ID.HV_CUT_FORM_CONTROLS, "{\"controls\":[\"1\"]}", Ide.P, Ide.F, "0");
                Assert.Null(ide.Control(label));
                pasted = (object[])((Dictionary<string, object>)ide.Send(MSG_ID.HV_PASTE_FORM_CONTROLS, null, Ide.P, Ide.F, "2"))["newIds"];
                Assert.Equal("Label1", ide.Control((int)pasted[0]).Name);
                Assert.Equal(frame, ide.Control((int)pasted[0]).Parent.Id);
            }
        }

        [Fact]
        public void GroupNeedsTwoControlsOfTheParent()
        {
            using (Ide ide = new Ide())
            {
                int a = ide.Add("FDLabel"), b = ide.Add("FDLabel");
                // An unknown id, 9, makes grouping return "" and group nothing; two real controls
                // get group "1".
                Assert.Equal("", ((Dictionary<string, object>)ide.Send(MSG_ID.HV_GROUP_FORM_CONTROLS, "{\"controls\":[\"1\",\"9\"]}", Ide.P, Ide.F, "0"))["newGroupId"]);
                Assert.Equal("1", ((Dictionary<string, object>)ide.Send(MSG_ID.HV_GROUP_FORM_CONTROLS, "{\"controls\":[\"1\",\"2\"]}", Ide.P, Ide.F, "0"))["newGroupId"]);
                // GroupID is stored as the string "1"; ungrouping group "1" removes the key from
                // both controls.
                Assert.Equal("1", ide.Control(b).Props["GroupID"]);
                ide.Send(MSG_ID.HV_UNGROUP_FORM_CONTROLS, null, Ide.P, Ide.F, "0", "1");
                Assert.False(ide.Control(a).Props.ContainsKey("GroupID") || ide.Control(b).Props.ContainsKey("GroupID"));
            }
        }

        [Fact]
        public void ZOrderAndTabOrder()
        {
            using (Ide ide = new Ide())
            {
                ide.Add("FDLabel"); ide.Add("FDLabel"); ide.Add("FDLabel"); ide.Add("FDLabel");
                Func<string> order = () => string.Join(",", ide.Control(0).Children.Select(c => c.Id));
                // One step forward: 1,2,3,4 becomes 2,1,3,4.
                ide.Send(MSG_ID.HV_CHANGE_ZORDER, "{\"controls\":[\"1\"]}", Ide.P, Ide.F);
                Assert.Equal("2,1,3,4", order());
                // With 1 and 3 both chosen, 2,1,3,4 becomes 2,4,1,3, so 4 ends up behind both.
                ide.Send(MSG_ID.HV_CHANGE_ZORDER, "{\"controls\":[\"1\",\"3\"]}", Ide.P, Ide.F);
                Assert.Equal("2,4,1,3", order());
                // 2 is already at the back and 4 cannot pass the chosen 2, so nothing moves.
                ide.Send(MSG_ID.HV_SEND_BACKWARD, "{\"controls\":[\"4\",\"2\"]}", Ide.P, Ide.F);
                Assert.Equal("2,4,1,3", order());
                // 1 and 3 each pass 4 backward, giving 2,1,3,4 again.
                ide.Send(MSG_ID.HV_SEND_BACKWARD, "{\"controls\":[\"3\",\"1\"]}", Ide.P, Ide.F);
                Assert.Equal("2,1,3,4", order());
                // originIndex gives, for each new tab position, the old index of the control
                // placed there: [2,0,1] puts id 3 at 0, id 1 at 1 and id 2 at 2.
                ide.Send(MSG_ID.HV_CHANGE_TABORDER, "{\"originIndex\":[2,0,1]}", Ide.P, Ide.F, "0");
                Assert.Equal(new object[] { 1, 2, 0 }, new[] { 1, 2, 3 }.Select(id => ide.Control(id).Props["TabIndex"]));
            }
        }

        [Fact]
        public void TabStripTabsAreAddedAndDeletedByGoodIndexOnly()
        {
            using (Ide ide = new Ide())
            {
                ide.Add("FDTabStrip");
                Func<object, object> tabs = strip => ((Dictionary<string, object>)((Dictionary<string, object>)strip)["extraDatas"])["tabDataLength"];
                // A new strip reports 3 tabs after one add, so it starts with 2.
                Assert.Equal(3, tabs(ide.Send(MSG_ID.HV_ADD_CONTROL_TABSTRIP, null, Ide.P, Ide.F, "1")));
                // Deleting index 0 leaves 2 tabs; the non-numeric "x" and out-of-range "5" change
                // nothing.
                Assert.Equal(2, tabs(ide.Send(MSG_ID.HV_DEL_CONTROL_TABSTRIP, null, Ide.P, Ide.F, "1", "0")));
                Assert.Equal(2, tabs(ide.Send(MSG_ID.HV_DEL_CONTROL_TABSTRIP, null, Ide.P, Ide.F, "1", "x")));
                Assert.Equal(2, tabs(ide.Send(MSG_ID.HV_DEL_CONTROL_TABSTRIP, null, Ide.P, Ide.F, "1", "5")));
                // The first tab is gone, leaving the original second tab and the added third.
                Assert.Equal(new[] { "Tab2", "Tab3" }, ide.Control(1).Tabs);
            }
        }

        [Fact]
        public void ColorConvertReadsSystemColorsAndBgrOrder()
        {
            Color window = SystemColors.Window;
            // A value with the high bit set is read as a system colour index, here 5, checked
            // against SystemColors.Window on this machine.
            Assert.Equal("#" + window.R.ToString("X2") + window.G.ToString("X2") + window.B.ToString("X2"), ColorConvert.Int32ToHexString(unchecked((int)0x80000005)));
            Assert.Equal("#000000", ColorConvert.Int32ToHexString(unchecked((int)0x80000063)));
            // The low byte is red, so 0x000000FF is pure red.
            Assert.Equal("#FF0000", ColorConvert.Int32ToHexString(0x000000FF));
            // The top byte is ignored and the bytes are reversed: 0x7F112233 gives #332211.
            Assert.Equal("#332211", ColorConvert.Int32ToHexString(0x7F112233));
        }

        [Fact]
        public void TitleButtonsFollowTheMouseAndTheWindowState()
        {
            using (Button button = new Button { HoverBackColor = Color.Red, PushBackColor = Color.Blue, NormalBackColor = Color.White, Size = new Size(20, 20) })
            {
                button.Mouse("enter");
                Assert.Equal(Color.Red, button.BackColor);
                // A right-button press keeps the hover colour; only the left button pushes.
                button.Mouse("down", MouseButtons.Right);
                Assert.Equal(Color.Red, button.BackColor);
                button.Mouse("down");
                Assert.Equal(Color.Blue, button.BackColor);
                // Releasing at x 50, outside the 20-pixel button, returns to the normal colour
                // rather than hover.
                button.Mouse("up", MouseButtons.Left, 50);
                Assert.Equal(Color.White, button.BackColor);
                // Opacity becomes the alpha of the displayed colour.
                button.Opacity = 128;
                Assert.Equal(Color.FromArgb(128, Color.White), button.BackColor);

                Image max = new Bitmap(2, 2), restore = new Bitmap(2, 2);
                button.MaxBackgroundImage = max; button.RestoreBackgroundImage = restore;
                button.MaxToolTipText = "Maximize"; button.RestoreToolTipText = "Restore";
                // When the window is maximized the button offers Restore, with its tooltip and
                // image; back at Normal it shows the maximize image.
                button.LastWindowState = FormWindowState.Maximized;
                Assert.Equal("Restore", button.ToolTipText);
                Assert.Equal("Restore", button.Tip);
                Assert.Same(restore, button.BackgroundImage);
                button.LastWindowState = FormWindowState.Normal;
                Assert.Same(max, button.BackgroundImage);

                ((Bitmap)max).SetPixel(0, 0, Color.Black);
                // The image is rebuilt from max with the green colour once Opacity returns to 255.
                button.NormalImageColor = Color.Green;
                button.Opacity = 0;
                button.Opacity = 255;
                // The opaque black pixel is recoloured to fully opaque green.
                Assert.Equal(Color.FromArgb(255, Color.Green).ToArgb(), ((Bitmap)button.BackgroundImage).GetPixel(0, 0).ToArgb());
                // The untouched pixel of a new Bitmap is transparent and stays so.
                Assert.Equal(0, ((Bitmap)button.BackgroundImage).GetPixel(1, 1).A);
            }
        }
    }
}
