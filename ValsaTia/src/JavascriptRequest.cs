/*
 * Answers messages posted from a CefSharp browser page. requestProcess decodes a request's post
 * data into a message and dispatches on its numeric id to the host interface, the IDE base object
 * or the IDE form. It wraps any text result as { "result": ... }. Id 0 is handled separately: it
 * returns name-to-number tables for MSG_ID, MessageBoxTypes, MessageBoxButton and DialogResult,
 * built once in the constructor, so the page and this code use the same numbers. Many calls go
 * through the form's Invoke, which runs them on the form's thread and waits for their return.
 * After Dispose the collaborator references are null, so requestProcess must not be called again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CefSharp;
using System.Windows.Forms;
using System.Collections;
using ValsaTia.Model.Js;
using System.Runtime.Remoting.Messaging;

namespace ValsaTia
{
    /// <summary>
    /// Owns no browser objects itself; it only holds references to the collaborators passed to the
    /// constructor and the enum tables built there, and clears them in DisposeImplement.
    /// </summary>
    public class JavascriptRequest : IDisposable
    {
        /// <summary>
        /// Maps the keys "msgID", "messageBoxTypes", "messageBoxButton" and "messageBoxResult" to
        /// dictionaries from enum member name to its integer value; it is serialized whole as the
        /// reply to a message with id 0.
        /// </summary>
        private Dictionary<string, object> m_MsgInfo = null;
        private Dictionary<int, Action> m_MsgAction = null;
        /// <summary>
        /// Turns the request's post data into the text that JsonConvert.ParseMessage reads, and is
        /// exposed through the Resource property.
        /// </summary>
        private ResourceManager m_Resource = null;
        /// <summary>
        /// Receives most of the editing calls: modules, macros, passwords, project properties,
        /// source code, clipboard data and user form controls.
        /// </summary>
        private TalretecVBAHIInterface m_VBAHIInterface = null;
        /// <summary>
        /// Used as the Invoke target for calls that must run on the form's thread, and supplies the
        /// UseCloseIDE and UseMessageBox members called through it.
        /// </summary>
        private TalretecVBAIDEForm m_IdeForm = null;
        /// <summary>
        /// Receives the application text from VM_INIT_DATA and handles title changes, queued
        /// message flushing, reference list updates and the follow-up message sent after
        /// VM_VBE_RENDER_WARNING.
        /// </summary>
        private TalretecVBAIDEBase m_vbaIDEBase = null;

        /// <summary>
        /// Stores the four collaborators as given, without null checks, and fills m_MsgInfo so that
        /// it is ready before the first request. A null argument only fails later, when a message
        /// that uses it arrives.
        /// </summary>
        public JavascriptRequest(ResourceManager resource, TalretecVBAHIInterface vbaHIInterface, TalretecVBAIDEForm ideForm, TalretecVBAIDEBase ideBase)
        {
            m_Resource = resource;
            m_VBAHIInterface = vbaHIInterface;
            m_IdeForm = ideForm;
            m_vbaIDEBase = ideBase;

            // Enum
            m_MsgInfo = new Dictionary<string, object>();
            // Each table maps an enum member name to its number, for example msgId["VM_INIT_DATA"]
            // holds (int)MSG_ID.VM_INIT_DATA. The page reads these names and sends back the
            // numbers.
            Dictionary<String, int> msgId = new Dictionary<string, int>();
            Dictionary<String, int> msgBoxTypes = new Dictionary<string, int>();
            Dictionary<String, int> msgBoxButton = new Dictionary<string, int>();
            Dictionary<String, int> msgBoxResult = new Dictionary<string, int>();

            // Enum.GetValues lists one entry per declared member. If two members shared a value,
            // both entries would format to the same name and Dictionary.Add would throw
            // ArgumentException on the second, which would abort construction.
            foreach (MSG_ID iter in Enum.GetValues(typeof(MSG_ID)))
            {
                msgId.Add(iter.ToString(), (int)iter);
            }
            m_MsgInfo.Add("msgID", msgId);

            foreach (MessageBoxTypes iter in Enum.GetValues(typeof(MessageBoxTypes)))
            {
                msgBoxTypes.Add(iter.ToString(), (int)iter);
            }
            m_MsgInfo.Add("messageBoxTypes", msgBoxTypes);

            foreach (MessageBoxButton iter in Enum.GetValues(typeof(MessageBoxButton)))
            {
                msgBoxButton.Add(iter.ToString(), (int)iter);
            }
            m_MsgInfo.Add("messageBoxButton", msgBoxButton);

            // DialogResult is the Windows Forms enum, so the page learns the numbers that can come
            // back from the message box call in VM_USE_MSGBOX.
            foreach (DialogResult iter in Enum.GetValues(typeof(DialogResult)))
            {
                msgBoxResult.Add(iter.ToString(), (int)iter);
            }
            m_MsgInfo.Add("messageBoxResult", msgBoxResult);
        }

        #region IDisposable 멤버

        /// <summary>
        /// Runs only from Dispose(true). Calling it a second time is harmless: the reference check
        /// skips the first block and the assignments just store null again.
        /// </summary>
        private void DisposeImplement()
        {
            if (!object.ReferenceEquals(m_MsgInfo, null))
            {
                IDisposable disposableObj = m_MsgInfo as IDisposable;
                if (disposableObj != null) disposableObj.Dispose();
            }
            // Clearing the references lets the form, the interface and the IDE base be collected
            // even while this object is still referenced. It also means any later requestProcess
            // call fails with NullReferenceException at m_Resource.
            m_MsgInfo = null;
            m_Resource = null;
            m_VBAHIInterface = null;
            m_IdeForm = null;
            m_vbaIDEBase = null;
        }

        #endregion

        /// <summary>
        /// Returns the converter given to the constructor, or null once the object has been
        /// disposed.
        /// </summary>
        public ResourceManager Resource
        {
            get
            {
                return m_Resource;
            }
        }

        /// <summary>
        /// Called with a CefSharp request whose post data carries one message. It returns either an
        /// empty string, when the message cannot be parsed, or a JSON object whose "result" member
        /// is the text built by the matching case. Message ids with no case, or with an empty
        /// block, leave output empty and give { "result": "" }. Cases that index message.args or
        /// message.datas throw when the page sends fewer arguments or omits a key, and that
        /// exception leaves this method.
        /// </summary>
        public string requestProcess(IRequest request)
        {
            ValsaTia.Model.Js.Message message = null;
            string output = string.Empty;

            // The post data is turned into text by m_Resource and parsed by
            // JsonConvert.ParseMessage. A null result is the only case where the caller gets a
            // bare empty string rather than the wrapped object.
            message = JsonConvert.ParseMessage(m_Resource.GetString(request.PostData));
            if (message == null)
            {
                return "";
            }

            // Id 0 is a handshake that sends the four enum tables. The page can then send every
            // later request with a number from the "msgID" table.
            if (message.id == 0)
            {
                output = JsonConvert.StringType(m_MsgInfo);
            }
            else
            {
                // Casting does not check the number, so an id that matches no case just falls
                // through the switch with an empty output.
                switch ((MSG_ID)message.id)
                {
                // args[0] is stored on the IDE base before the initial data is fetched. The
                // returned string is placed in the reply as is, so it must already be valid JSON
                // text.
                case MSG_ID.VM_INIT_DATA              : { m_vbaIDEBase.IDEAppText = message.args[0];
                                                          output = m_VBAHIInterface.GetInitialzeDatas();
                                                        }; break;
                // Invoke runs the form's UseCloseIDE on the form's thread and blocks until it
                // returns. No result text is produced.
                case MSG_ID.VM_CLOSED_VBE             : { m_IdeForm.Invoke(m_IdeForm.UseCloseIDE); }; break;
                // args[1] must be integer text, for example "2" gives retType 2. Any other text
                // skips the call entirely, so nothing is added and the reply is { "result": "" }.
                // The object that AddModule returns is not used.
                case MSG_ID.VM_ADD_MODULE             : { int retType = -1;
                                                          if( int.TryParse( message.args[1],  out retType ) )
                                                          {
                                                            m_IdeForm.Invoke(new Func<string, int, object>(m_VBAHIInterface.AddModule)
                                                                                        , new object[] { message.args[0]
                                                                                                       , retType });
                                                          }
                                                        }; break;
                // args[0], args[1] and args[2] are passed in that order to RunMacro on the form's
                // thread. The reply carries no result.
                case MSG_ID.VM_USE_MACRO                  : { m_IdeForm.Invoke(new Action<string,string,string>(m_VBAHIInterface.RunMacro), 
                                                                new object[] { message.args[0], message.args[1], message.args[2] }); }; break;
                // CheckPassword runs on the calling thread. Its result is cast to int and written
                // as decimal text, so a value of 1 gives { "result": 1 }, a JSON number.
                case MSG_ID.VM_VBE_SETCHECKPASSWORD   : { int checkResult = (int)m_VBAHIInterface.CheckPassword(message.args[0], message.args[1]);
                                                          output = checkResult.ToString();
                                                        }; break;
                // The result of IsValidIdentifier for the two arguments is serialized by
                // JsonConvert.StringType, so the page receives it as JSON.
                case MSG_ID.VM_VBE_INSERTSUB          : { output = JsonConvert.StringType(m_VBAHIInterface.IsValidIdentifier(message.args[0], message.args[1])); }; break;
                case MSG_ID.VM_ADD_CONTROL            : {  }; break;
                case MSG_ID.VM_VBE_PREDEFINED_FUNCTION: {  }; break;
                // The changed contents are handed to the interface first. Only after that is
                // VM_SET_PROJECT_PROCEDURE sent through the IDE base with the first two arguments,
                // so that message goes out after the update has been made.
                case MSG_ID.VM_VBE_RENDER_WARNING     : {
                                                          m_VBAHIInterface.ChangedContents(message.args[0], message.args[1], message.args[2]);
                                                          m_vbaIDEBase.SendMessage(MSG_ID.VM_SET_PROJECT_PROCEDURE
                                                                                    , new string[] { message.args[0]
                                                                                                   , message.args[1] });
                                                        }; break;
                case MSG_ID.VM_VBE_MAX_LINE_COL       : {  }; break;
                // Called directly rather than through Invoke, with no arguments taken from the
                // message.
                case MSG_ID.HV_SHOW_APP               : { m_VBAHIInterface.OnShowApp(); }; break;
                // args[0] to args[2] go to SetProjectProperty on the calling thread, and its
                // return value is serialized into the reply.
                case MSG_ID.VM_SET_PROJECT_PROPERTY   : { output = JsonConvert.StringType(m_VBAHIInterface.SetProjectProperty(message.args[0], message.args[1], message.args[2])); }; break;
                case MSG_ID.VM_GET_PROJECT_PROPERTY   : { output = JsonConvert.StringType(m_VBAHIInterface.GetProjectProperty(message.args[0])); }; break;
                // The module is removed on the form's thread. The reply carries no result.
                case MSG_ID.VM_DEL_MODULE             : { m_IdeForm.Invoke(new Action<string, string>(m_VBAHIInterface.DelModule)
                                                                                , new object[] { message.args[0]
                                                                                                , message.args[1] }); }; break;
                // Called on the calling thread, with no arguments taken from the message.
                case MSG_ID.VM_DEQUEUE_MSG            : { m_vbaIDEBase.DequeueAllMsg(); }; break;
                case MSG_ID.VM_RENAME                 : {  }; break;
                case MSG_ID.VM_SHOW_SAVE         : {  }; break;
                case MSG_ID.VM_CODE_INSERT       : {  }; break;
                case MSG_ID.VM_CODE_DELETE       : {  }; break;
                case MSG_ID.VM_VBE_SHOW_AUTO     : {  }; break;
                case MSG_ID.VM_CODE_UPDATE       : {  }; break;
                case MSG_ID.VM_VBE_COMPILE       : {  }; break;
                case MSG_ID.VM_VBE_CODE_RESULT   : {  }; break;
                case MSG_ID.VM_VBE_CODE_SETCHECK : {  }; break;
                case MSG_ID.VM_VBE_CODE_SETERROR : {  }; break;
                case MSG_ID.VM_VBE_RENDER_LAYOUT : {  }; break;
                case MSG_ID.VM_GET_PROPERTYTYPE  : {  }; break;
                case MSG_ID.VM_VBE_ADDREF_LIST   : {
                                                        // Runs on the calling thread through the IDE base's
                                                        // VbeRequest object. The reply carries no result.
                                                        m_vbaIDEBase.VbeRequest.UpdateReferenceObjects();
                    }; break;
                // Both this case and the next call the interface directly on the calling thread
                // and serialize what it returns.
                case MSG_ID.VM_GET_COPYRIGHT     : { output = JsonConvert.StringType(m_VBAHIInterface.GetCopyright()); }; break;
                case MSG_ID.VM_CODE_GET          : { output = JsonConvert.StringType(m_VBAHIInterface.GetSourceCode(message.args[0], message.args[1])); }; break;
                // The clipboard is read and written on the form's thread, through Invoke.
                case MSG_ID.VM_CLIP_DATA         : { output = (string)m_IdeForm.Invoke(new Func<object, string>(JsonConvert.StringType), new object[] { m_VBAHIInterface.GetClipboardData() }); }; break;
                // Clipboard.SetText runs on the form's thread through Invoke. It throws
                // ArgumentNullException when args[0] is null or empty, and that exception comes
                // back through Invoke to this method.
                case MSG_ID.VM_CLIP_SET          : { m_IdeForm.Invoke(new Action<string>(Clipboard.SetText), new object[] { message.args[0] }); }; break;
                // Called directly, with no arguments taken from the message.
                case MSG_ID.VM_USE_HELP          : { m_VBAHIInterface.OnHelp(); }; break;
                case MSG_ID.VM_ADD_WIDGET        : {  }; break;
                case MSG_ID.VM_DELETE_WIDGET     : {  }; break;
                case MSG_ID.VM_USE_MSGBOX        : {
                    // args[1] and args[2] are converted with Convert.ToInt32. Text that is not a
                    // number throws FormatException, and a null argument becomes 0. The object
                    // that UseMessageBox returns is turned into text by its own ToString and
                    // inserted into the reply unchanged.
                    output = m_IdeForm.Invoke(m_IdeForm.UseMessageBox
                                            , new object[] { message.args[0]
                                                           , System.Convert.ToInt32(message.args[1])
                                                           , System.Convert.ToInt32(message.args[2]) }).ToString();
                }; break;

                case MSG_ID.VM_UPDATE_TITLE      : {
                                                      // The title text in args[0] is applied by the IDE
                                                      // base on the form's thread.
                                                      m_IdeForm.Invoke(new Action<string>(m_vbaIDEBase.ChangeTitle), new object[] { message.args[0] });
                    }; break;

                case MSG_ID.HV_GET_PROPERTIES       : {
                                                        // datas["controls"] must exist and be an ArrayList.
                                                        // A missing key throws KeyNotFoundException and
                                                        // another type throws InvalidCastException before
                                                        // anything is invoked. The property value comes back
                                                        // from Invoke as object and is serialized on the
                                                        // calling thread.
                                                        output = JsonConvert.StringType(m_IdeForm.Invoke(new Func<string, string, ArrayList, object>(m_VBAHIInterface.GetProperty)
                                                                                            , new object[] { message.args[0]
                                                                                                                , message.args[1]
                                                                                                                , (ArrayList)message.datas["controls"] }));
                    }; break;
                case MSG_ID.HV_SET_PROPERTIES       : {
                                                        // TryGetValue leaves a key's variable null when that
                                                        // key is absent from the data, for example a message
                                                        // whose data only holds "controls" and
                                                        // "propertyName".
                                                        Dictionary<string, Object> csparamdatas = message.datas;
                                                        Object paramControls = null;
                                                        Object paramPropertyName = null;
                                                        Object paramType = null;
                                                        Object paramValue = null;

                                                        csparamdatas.TryGetValue("controls", out paramControls);
                                                        csparamdatas.TryGetValue("propertyName", out paramPropertyName);
                                                        csparamdatas.TryGetValue("type", out paramType);
                                                        csparamdatas.TryGetValue("value", out paramValue);

                                                        // A missing "value" is replaced by an empty string,
                                                        // so only "controls", "propertyName" and "type"
                                                        // decide whether the update is attempted.
                                                        if (paramValue == null)
                                                        {
                                                            paramValue = "";
                                                        }

                                                        // When one of the required entries is missing, the
                                                        // reply is { "result": false }.
                                                        if ((paramControls != null) && (paramPropertyName != null) && (paramType != null) && (paramValue != null))
                                                        {
                                                            // Invoke binds the object arguments to the
                                                            // delegate's parameter types. A "controls" entry
                                                            // that is not an ArrayList, or non-string name or
                                                            // type entries, make the binding throw
                                                            // ArgumentException. The boolean result becomes the
                                                            // JSON literal true or false.
                                                            output = ((bool)m_IdeForm.Invoke(new Func<string, string, ArrayList, string, string, object, bool>(m_VBAHIInterface.SetProperty)
                                                                                            , new object[] { message.args[0]
                                                                                                            , message.args[1]
                                                                                                            , paramControls
                                                                                                            , paramPropertyName
                                                                                                            , paramType
                                                                                                            , paramValue
                                                                                                            })) ? "true" : "false";
                                                        }
                                                        else
                                                        {
                                                            // Written as the bare word false so that it appears
                                                            // in the reply as a JSON boolean, the same as the
                                                            // invoked case.
                                                            output = "false";
                                                        }


                                                    }; break;
                case MSG_ID.HV_INIT_FORM            : {  }; break;

                case MSG_ID.HV_LOAD_FORM            : {
                                                                // LoadUserForm is evaluated as an argument while the
                                                                // argument array is being built, so it runs on the
                                                                // calling thread. Only JsonConvert.StringType runs
                                                                // on the form's thread, and its string comes back as
                                                                // object before ToString.
                                                                output = m_IdeForm.Invoke(new Func<object, string>(JsonConvert.StringType)
                                                                                        , new object[] { 
                                                                                           m_VBAHIInterface.LoadUserForm(message.args[0],message.args[1] ) 
                                                                }).ToString();
                        }; break;

                case MSG_ID.HV_ADD_FORM_PROPERTIES  : {  }; break;
                case MSG_ID.HV_SET_FORM_PROPERTIES  : {  }; break;

                // AddFormControl runs on the form's thread and receives args[0] to args[4] and the
                // whole datas dictionary. Its int return comes back boxed, and ToString turns it
                // into text.
                case MSG_ID.HV_ADD_FORM_CONTROLS    : {  string returncontrolId = m_IdeForm.Invoke(new Func<string, string, string, string, string, object, int>(m_VBAHIInterface.AddFormControl)
                                                                                                    , new object[] { 
                                                                                                                      message.args[0]
                                                                                                                    , message.args[1]
                                                                                                                    , message.args[2]
                                                                                                                    , message.args[3]
                                                                                                                    , message.args[4]
                                                                                                                    , message.datas
                                                                                    }).ToString();

                                                            int nControlId = -1;
                                                            // The text always parses because it came from an
                                                            // int. For example a new control id of 7 becomes "7"
                                                            // and then 7 again, which is passed to
                                                            // GetFormControl. The reply then describes the
                                                            // control that was just added, not only its id.
                                                            if (int.TryParse(returncontrolId, out nControlId))
                                                            {
                                                                output = m_IdeForm.Invoke(new Func<object, string>(JsonConvert.StringType)
                                                                                        , new object[] { 
                                                                                           m_VBAHIInterface.GetFormControl( message.args[0], message.args[1], nControlId ) 
                                                                }).ToString();
                                                            }
                                                          }; break;
                // DeleteFormControl is called directly on the calling thread, not through Invoke.
                // Its four string arguments come from args[0] to args[3], and the return value is
                // serialized.
                case MSG_ID.HV_REMOVE_FORM_CONTROLS : { output = JsonConvert.StringType(m_VBAHIInterface.DeleteFormControl(message.args[0]
                                                                                                , message.args[1]
                                                                                                , message.args[2]
                                                                                                , message.args[3]));
                                                      }; break;
                case MSG_ID.HV_GET_FORM_CONTROLS    : { int nControlId = -1;
                                                        // args[2] is the control id. Text that is not a
                                                        // number, for example "abc", leaves output empty and
                                                        // gives { "result": "" }.
                                                        if (int.TryParse(message.args[2], out nControlId))
                                                        {
                                                            output = m_IdeForm.Invoke(new Func<object, string>(JsonConvert.StringType)
                                                                                    , new object[] { 
                                                                                       m_VBAHIInterface.GetFormControl(message.args[0], message.args[1], nControlId ) 
                                                            }).ToString();
                                                        }
                                                      }; break;

                // The whole datas dictionary is passed on as the fifth argument. Invoke waits for
                // the move to finish, but the reply carries no result.
                case MSG_ID.HV_MOVE_FORM_CONTROLS   : { m_IdeForm.Invoke(new Action<string, string, string, string, object>(m_VBAHIInterface.MoveFormControl)
                                                                                , new object[] { message.args[0]
                                                                                                , message.args[1]
                                                                                                , message.args[2]
                                                                                                , message.args[3]
                                                                                                , message.datas
                                                                                                }); }; break;
                // This case and the next pass datas["controls"] through uncast. A missing key
                // throws KeyNotFoundException before the call reaches the form's thread.
                case MSG_ID.HV_COPY_FORM_CONTROLS   : {
                                                        m_IdeForm.Invoke(new Action<string, string, string, object>(m_VBAHIInterface.CopyFormControl)
                                                                                            , new object[] { message.args[0]
                                                                                                            , message.args[1]
                                                                                                            , message.args[2]
                                                                                                            , message.datas["controls"]  }); 
                                                      }; break;
                case MSG_ID.HV_CUT_FORM_CONTROLS    : {
                    m_IdeForm.Invoke(new Action<string, string, string, object>(m_VBAHIInterface.CutFormControl)
                                                                                , new object[] { message.args[0]
                                                                                                , message.args[1]
                                                                                                , message.args[2]
                                                                                                , message.datas["controls"]  }); 
                                                      }; break;
                // The object returned by PasteFormControl comes back from Invoke and is serialized
                // on the calling thread.
                case MSG_ID.HV_PASTE_FORM_CONTROLS  : output = JsonConvert.StringType( m_IdeForm.Invoke( new Func<string, string, string, object>(m_VBAHIInterface.PasteFormControl)
                                                                                                , new object[] { message.args[0]
                                                                                                                , message.args[1]
                                                                                                , message.args[2]
                                                                                                }) ); break;
                // Grouping takes the same three string arguments as paste, plus datas["controls"].
                // Its result is serialized as the reply.
                case MSG_ID.HV_GROUP_FORM_CONTROLS  : output = JsonConvert.StringType( m_IdeForm.Invoke( new Func<string, string, string, object, object >(m_VBAHIInterface.GroupFormControl)
                                                                                                        , new object[] { message.args[0]
                                                                                                                        , message.args[1]
                                                                                                                        , message.args[2]
                                                                                                                        , message.datas["controls"]   } ) ); break;
                // Four string arguments are passed through and the call runs on the form's thread.
                // The reply carries no result.
                case MSG_ID.HV_UNGROUP_FORM_CONTROLS: { m_IdeForm.Invoke( new Action<string, string, string, string >(m_VBAHIInterface.UnGroupFormControl)
                                                                        , new object[] { message.args[0]
                                                                                        , message.args[1]
                                                                                        , message.args[2]
                                                                                        , message.args[3]    } ); }; break;
                // The tab is added first on the form's thread. After that, args[2] is read again
                // as the id of the control whose current state is sent back.
                case MSG_ID.HV_ADD_CONTROL_TABSTRIP : { m_IdeForm.Invoke( new Action<string, string, string >(m_VBAHIInterface.AddTabStripTab)
                                                                        , new object[] { message.args[0]
                                                                                        , message.args[1]
                                                                                        , message.args[2]  } );

                                                        int nControlId = -1;
                                                        // Because the control is fetched after
                                                        // AddTabStripTab has returned, the serialized
                                                        // control already includes the new tab. A
                                                        // non-numeric args[2] leaves the reply empty even
                                                        // though the tab was added.
                                                        if (int.TryParse(message.args[2], out nControlId))
                                                        {
                                                            output = ( m_IdeForm.Invoke( new Func<object, string>(JsonConvert.StringType)
                                                                                , new object[] { m_VBAHIInterface.GetFormControl( message.args[0]
                                                                                                                                , message.args[1]
                                                                                                                                , nControlId    ) } ) ).ToString();
                                                        }
                                                      }; break;
                case MSG_ID.HV_DEL_CONTROL_TABSTRIP : {
                                                        // The tab is removed with the same four arguments
                                                        // that the page sent, before the control is read
                                                        // back.
                                                        m_IdeForm.Invoke(new Action<string, string, string, string>(m_VBAHIInterface.DeleteTabStripTab)
                                                                                            , new object[] { message.args[0]
                                                                                                            , message.args[1]
                                                                                                            , message.args[2]
                                                                                                            , message.args[3] });
                                                      
                                                        // The control is fetched only after
                                                        // DeleteTabStripTab has returned, so the reply shows
                                                        // the tab strip without the removed tab. A
                                                        // non-numeric args[2] gives { "result": "" }.
                                                        int nControlId = -1;
                                                        if (int.TryParse(message.args[2], out nControlId))
                                                        {
                                                            output = m_IdeForm.Invoke(new Func<object, string>(JsonConvert.StringType)
                                                                               , new object[] { m_VBAHIInterface.GetFormControl( message.args[0]
                                                                                                                               , message.args[1]
                                                                                                                               , nControlId   ) } ).ToString();
                                                        }
                                                      }; break;
                case MSG_ID.HV_SWITCH_TABSTRIP      : {  }; break;

                case MSG_ID.HV_NOTIFY_MOVE          : {  }; break;
                case MSG_ID.HV_NOTIFY_TAB_MOVE      : {  }; break;
                // 이거 유저폼하고 직직접 인터페이스.
                case MSG_ID.HV_CHANGE_TABORDER      : { m_IdeForm.Invoke(new Action<string, string, string, object >(m_VBAHIInterface.ChangeTabOrder)
                                                                                , new object[] { message.args[0]
                                                                                                , message.args[1]
                                                                                                , message.args[2]
                                                                                                , message.datas["originIndex"] }); }; break;

                // HV_CHANGE_ZORDER maps to BringForwardFormControl, and HV_SEND_BACKWARD below
                // maps to SendBackwardFormControl. Both pass datas["controls"] uncast, and neither
                // returns a result.
                case MSG_ID.HV_CHANGE_ZORDER: { m_IdeForm.Invoke(new Action<string, string, object>(m_VBAHIInterface.BringForwardFormControl)
                                                                                , new object[] { message.args[0],
                                                                                                message.args[1],
                                                                                                message.datas["controls"]
                                                                }); }; break;

                case MSG_ID.HV_SEND_BACKWARD        : { m_IdeForm.Invoke(new Action<string, string, object>(m_VBAHIInterface.SendBackwardFormControl)
                                                                                , new object[] { message.args[0],
                                                                                                message.args[1],
                                                                                                message.datas["controls"]
                                                                }); }; break;
                case MSG_ID.HV_NOTIFY_CHANGEITEM    : {  }; break;

                case MSG_ID.HV_USE_TOOLS            : {  }; break;
                case MSG_ID.HV_USE_DEBUG            : {  }; break;
                case MSG_ID.HV_EXIT_PROCESS         : {  }; break;

                case MSG_ID.HV_USE_TOOLBOX                      : {  }; break;

                case MSG_ID.HV_ADD_MODULE_FUNC_NAME_LIST        : {  }; break;
                case MSG_ID.HV_ADD_MODULE_FUNC_INFO        : {  }; break;
                case MSG_ID.HV_ADD_MODULE_PIC              : {  }; break;
                // The return value is cast to string. Any other type throws InvalidCastException,
                // and null leads to the empty-string reply. The text is inserted into the reply as
                // is.
                case MSG_ID.HV_GET_MACRO_LIST              : { output = (string)m_VBAHIInterface.GetMacroList(); }; break;
                case MSG_ID.HV_GET_ARGS_LIST               : {  }; break;
                case MSG_ID.HV_POST_RENDER_LAYOUT          : {  }; break;
                case MSG_ID.HV_USE_VISIBLE                 : {  }; break;
                case MSG_ID.HV_USE_UPDATE                  : {  }; break;
                case MSG_ID.HV_GET_MODULE_FUNC_NAME_LIST : {  }; break;
                case MSG_ID.HV_GET_MODULE_FUNC_INFO : {  }; break;
                case MSG_ID.HV_POST_RELOAD_POPUP : {  }; break;

                case MSG_ID.HV_MODULE_ACTIVATE      : {  }; break;
                case MSG_ID.HV_MODULE_RELOAD        : {  }; break;
                case MSG_ID.HV_CLICK_CUT            : {   }; break;
                case MSG_ID.HV_CLICK_COPY           : {   }; break;
                case MSG_ID.HV_CLICK_PATE           : {   }; break;
                case MSG_ID.HV_CLICK_SELECTALL      : {   }; break;
                case MSG_ID.HV_CLICK_ACTIONBAR      : {   }; break;
                case MSG_ID.HV_CLICK_ACTIONBAR_CLOSE: {   }; break;

                case MSG_ID.HV_CLICK_FORMSHAPE      : {   }; break;
                case MSG_ID.HV_EXIT_ACTIVEX         : {   }; break;
                }
            }

            // Example: output "3" gives { "result": 3 }, while an empty output gives { "result":
            // "" }. Output text is never quoted here, so each case has to produce valid JSON text
            // itself.
            string outputStr = "";
            if (string.IsNullOrEmpty(output))
                outputStr = "\"\"";
            else
                outputStr = output;

                return string.Format("{{ \"result\": {0} }}", outputStr);
                // IE가 아닌 CefSharp와의 인터페이스에서는 xmlParser대신에  String을 생성하도록.
        }
        string initializeInfo()
        {
            return null;
        }

        /// <summary>
        /// A false argument does nothing, because this class holds only managed references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DisposeImplement();
        }

        /// <summary>
        /// Dispose(true) clears the references, and SuppressFinalize then stops the runtime from
        /// calling a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
