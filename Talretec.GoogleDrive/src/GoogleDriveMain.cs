/*
 * Exposes a COM object that connects the host application to Google Drive and hands out the
 * objects that browse and transfer files. Open reuses the token cached by AccessTokenProc, or runs
 * the interactive OAuth flow, and OpenGoogleService turns that token into a DriveService shared by
 * the current-folder, crawling-list and file-transfer objects. The service reference doubles as
 * the open flag: Close and Dispose drop it while the stored token may survive. In that state
 * IsOpen still reports true, and the next GetCurrent, GetFileTransfer or IsExist call shows
 * WaitResponseDlg before checking for a service again. Client credentials are kept encrypted and
 * are decrypted only when a flow is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Http;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using System.Threading;

using System.Security.Cryptography;
using System.Windows.Forms;
using Google.Apis.Requests;
using Talretec.OAuth;
using System.IO;

namespace Talretec.GoogleDrive
{
    [ComVisible(true)]
    [Guid("748EDED8-B961-4F1A-8F73-B35DC034FD97"), ProgId("Talretec.GoogleDrive.Main")]
    [ComSourceInterfaces(typeof(ITalretecGoogleDriveMain))]
    public sealed class GoogleDriveMain : ITalretecGoogleDriveMain, IDisposable
    {
        /// <summary>
        /// The full Drive scope plus the per-file scope. Open asks the OAuth component for the same
        /// two, and both flows below are built with this list.
        /// </summary>
        static string[] Scopes = { 
                                     DriveService.Scope.Drive,
                                     DriveService.Scope.DriveFile 
                                 };
        static string ApplicationName = "TALRETEC Google Drive .NET";

        /// <summary>
        /// Source of the encrypted client id, client secret and key text. It is shared with the
        /// OAuth component and with the two flows built here.
        /// </summary>
        private GoogleOAuthClient oauthClient = new GoogleOAuthClient();
        /// <summary>
        /// Non-null only while Open runs its authorization step, which is the only window in which
        /// Abort can cancel it.
        /// </summary>
        private ITalretecOAuth talretecOAuth;

        /// <summary>
        /// Time the service was last opened or the registry last re-read. IsOpen reloads the token
        /// at most once per 5 seconds based on it, and its default of MinValue makes the first
        /// check immediate.
        /// </summary>
        private DateTime lastUpdateStamp;
        /// <summary>
        /// Limits RunGoogleResponseDlg to one dialog per 5 seconds, counted from when the previous
        /// dialog closed.
        /// </summary>
        private DateTime lastWaitResponseStamp;

        CrawlingList crawlingList;

        // Create Drive API service.
        DriveService driveService;
        /// <summary>
        /// current, crawlingList and filetransfer all hold the same driveService, and they are
        /// recreated or cleared together with it.
        /// </summary>
        GoogleDriveCurrent current;

        AccessTokenProc accessTokenProc;
        FileTransfer filetransfer;

        /// <summary>
        /// Outcome of the last Open, reset to None at its start.
        /// </summary>
        MessageCode messageCode;

        internal static String LastErrorMessage { get; set; }

        StringManager stringManager;

        /// <summary>
        /// Loads any stored token straight away, so IsOpen can report true before the first Open.
        /// The resolve hook lets dependent assemblies load from the host's folders.
        /// </summary>
        public GoogleDriveMain()
        {
            accessTokenProc = new AccessTokenProc();
            accessTokenProc.Init();

            //
            // GoogleDriveMain에서 로드되는 DLL들의
            // 리졸브 문제를 해결하기 위해서
            //
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

            stringManager = new StringManager();
            //
            // 기본값으로 영어를 설정한다.
            //
            SetLCID(1033);
        }

        //
        // Flag: Has Dispose already been called?
        //
        bool disposed = false;

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            // Removing a new delegate for the same method and instance detaches the handler added
            // in the constructor, because delegates compare by target and method.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(MyResolveEventHandler);
            Dispose(true);
        }

        /// <summary>
        /// Drops every object tied to the current service and resets lastUpdateStamp, so the next
        /// IsOpen re-reads the registry at once. The token stays in AccessTokenProc.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;
            //
            //If you need thread safety, use a lock around these  
            //checks as well. 
            //
            if (disposing)
            {
                /*
                 * unmanaged 객체를 정리한다.
                 * 아직은 Managed만 사용한다.
                 */
                //
                // 전역 참조를 정리한다.
                //
                current = null;
                crawlingList = null;
                filetransfer = null;

                lastUpdateStamp = DateTime.MinValue;

                if (driveService != null)
                {
                    driveService.Dispose();
                    driveService = null;
                }
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
        }


        /// <summary>
        /// Returns true at once when a service already exists. Otherwise it needs an internet
        /// connection and a reachable Google Drive, and closes without deleting the token if either
        /// is missing. It then opens the service with the cached token or, when none is cached,
        /// with one obtained from a fresh authorization.
        /// </summary>
        public bool Open()
        {
            messageCode = MessageCode.None;

            if (IsOpenNoUpdate())
                return true;

            if (!Util.IsReadyToInternet())
            {
                Close(false);
                return false;
            }

            //
            // Google Drive 서비스에 접속한다.
            //
            if (Util.CheckConnectedToGoogleDrive() == false)
            {
                Close(false);
                return false;
            }

            TokenResponse tokenParam = null;

            //
            // Access Token이 유효한지 검사한다.
            //
            tokenParam = accessTokenProc.GetToken();
            if (tokenParam == null)
            {
                // A new OAuthMain is created for each attempt and is released again below, whether
                // or not authorization succeeds.
                talretecOAuth = new OAuthMain();
                talretecOAuth.SetService("Google");
                ITalretecOAuthGoogleProperty googleProperty = talretecOAuth.GetGoogleProperty() as ITalretecOAuthGoogleProperty;
                if (googleProperty != null)
                {
                    googleProperty.AddScopes(DriveService.Scope.Drive);
                    googleProperty.AddScopes(DriveService.Scope.DriveFile);

                    talretecOAuth.SetClient(oauthClient);

                    if (talretecOAuth.RunAuthorization())
                    {
                        // Built from the OAuth component's result. OpenGoogleService later saves
                        // it to the registry, because no token is cached yet.
                        tokenParam = new TokenResponse
                        {
                            AccessToken = googleProperty.GetAccessToken(),
                            RefreshToken = googleProperty.GetRefreshToken(),
                            TokenType = googleProperty.GetTokenType(),
                            ExpiresInSeconds = googleProperty.GetExpiresInSeconds()
                        };
                    }
                    else
                    {
                        // Only abort and time-out are passed on. Any other failure leaves
                        // messageCode at None while Open returns false.
                        Talretec.OAuth.MessageCode code = talretecOAuth.GetErrorCode();
                        if (code == Talretec.OAuth.MessageCode.Abort)
                        {
                            messageCode = MessageCode.Abort;
                        }
                        else if (code == Talretec.OAuth.MessageCode.Error_TimeOut)
                        {
                            messageCode = MessageCode.Error_TimeOut;
                        }
                    }
                }
                talretecOAuth = null;
            }
            // After a failed authorization tokenParam is null, so this returns false.
            return OpenGoogleService(tokenParam);
        }

        /// <summary>
        /// Signs out: drops the service and also deletes the stored token.
        /// </summary>
        public void Close()
        {
            Close(true);
        }

        /// <summary>
        /// Cancels a running connection check and, but only while Open is authorizing, the OAuth
        /// flow.
        /// </summary>
        public void Abort()
        {
            Util.AbortCheckConnectedToGoogleDrive();

            if (talretecOAuth != null)
                talretecOAuth.Abort();
        }

        /// <summary>
        /// Reports true when a service exists or when a token is cached, even if no service has
        /// been built yet.
        /// </summary>
        public bool IsOpen()
        {
            /*
             * 인터넷이 연결이 끊어진 상태이면 Close 상태로 설정한다.
             */
            if (Util.IsReadyToInternet() == false)
            {
                // Close(false) keeps the stored token, so the checks below can still return true.
                Close(false);
            }

            /*
             * 그냥 Service 가능 상태이면 리턴.
             */
            bool isOpen = IsOpenNoUpdate();
            if (isOpen)
                return true;

            /*
             * 토큰 상태가 변경되었는지 체크하여 갱신해준다.
             */
            var now = DateTime.Now;
            // Re-reads the registry at most once per 5 seconds, so a token saved or deleted by
            // another process is seen.
            if (lastUpdateStamp.AddSeconds(5.0) < now)
            {
                lastUpdateStamp = DateTime.Now;
                accessTokenProc.UpdateToken();
            }

            /*
             * 토큰이 유효한지 확인.
             */
            if (accessTokenProc.GetToken() != null)
                isOpen = true;

            return isOpen;
        }

        /// <summary>
        /// Builds the credential and DriveService from the token, refreshes the root id and account
        /// email, then creates the shared current and crawling objects. The service calls here
        /// swallow their errors, so a failed root lookup or About request does not stop the open.
        /// </summary>
        private bool OpenGoogleService(TokenResponse token)
        {
            if (token == null)
                return false;

            UserCredential credential;

            string primary = Decrypt256(oauthClient.GetPrimary(), getLow());
            string secondary = Decrypt256(oauthClient.GetSecondary(), getLow());

            // The library measures ExpiresInSeconds from Issued, so the token's expiry is counted
            // from this open.
            token.Issued = DateTime.Now;

            var initializer = new GoogleAuthorizationCodeFlow.Initializer
            {
                ClientSecrets = new ClientSecrets
                {
                    ClientId = primary,
                    ClientSecret = secondary
                },
                Scopes = Scopes,
                DataStore = new FileDataStore("Store", false),
            };

            // FileDataStore("Store", false) places its folder under the user's application-data
            // folder rather than the working directory.
            var flow = new GoogleAuthorizationCodeFlow(initializer);

            // Environment.UserName is the key under which this credential is tracked.
            credential = new UserCredential(flow, Environment.UserName, token);

            // Create Drive API service.
            driveService = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = ApplicationName
            });

            //
            // driveService 객체가 null인 상태이면 서비스가 제대로 초기화가 되지 않았으므로
            // 서비스를 사용 못하는 상태. false를 리턴한다.
            //
            if (driveService == null)
                return false;


            /*
             * 루트 파일의 ID 값이 갱신이 되지 않았으면 루트 파일의 정보를 가져온다.
             */
            if (Define.IsUpdatedRootFileId() == false)
            {
                Google.Apis.Drive.v3.Data.File file = null;
                try
                {
                    // Replaces Define.RootFileId with the id the service returns for it. A failure
                    // keeps the old value.
                    file = driveService.Files.Get(Define.RootFileId).Execute();
                    if (file != null)
                    {
                        Define.RootFileId = file.Id;
                    }
                }
                catch (Exception)
                {
                }
            }


            /*
             * 사용자 메일 정보를 가져온다.
             */
            About about = null;
            try
            {
                AboutResource.GetRequest aboutRequest = driveService.About.Get();
                // Restricts the response to the kind and user fields, which is all that is read.
                aboutRequest.Fields = "kind, user";
                about = aboutRequest.Execute();
            }
            catch (Exception)
            {
            }
            if (about != null && about.User != null)
            {
                // Set before SetToken below, so a newly saved token is stored with this address.
                accessTokenProc.SetAccountEmail(about.User.EmailAddress);
            }

            /*
             * 현재 객체를 만들고 캐슁 객체를 만든다.
             */
            current = new GoogleDriveCurrent(driveService);
            crawlingList = new CrawlingList(driveService);
            current.SetCrawlingList(crawlingList);


            //
            // 토큰을 등록한다.
            //
            if (accessTokenProc.GetToken() == null)
            {
                // Only a token that is not yet cached gets saved. A token that came from the cache
                // is not rewritten, since rewriting would change its stamp.
                accessTokenProc.SetToken(token);
            }

            //
            // 서비스가 갱신된 시간을 저장하고 정상 연결되었으므로 true를 리턴한다.
            //
            lastUpdateStamp = DateTime.Now;

            return true;
        }

        /// <summary>
        /// Resetting disposed before Dispose(true) lets Close run any number of times and leaves
        /// the object reusable. The assembly-resolve hook stays attached.
        /// </summary>
        private void Close(bool deleteToken)
        {
            if (deleteToken)
                accessTokenProc.DeleteToken();

            disposed = false;
            Dispose(true);
        }

        //
        // 서비스 객체를 갱신하는 루틴을 호출하지 않고 객체가 null인지 아닌지 체크하여
        // 서비스가 열려 있는지 확인한다.
        //
        // 주의: 이 함수는 객체가 유효한지 단순 체크한다.
        //       현재 파일 업로드 중인 경우등에 객체를 제대로 반환하지 못하는 경우가 있으므로
        //       현재 서비스에 링크해야 하는 경우(GoogleDriveMain.GetCurrent)에는 false로 되돌리면 안된다.
        //
        private bool IsOpenNoUpdate()
        {
            if (driveService == null)
                return false;
            return true;
        }


        #region 프로퍼티 계열
        /// <summary>
        /// Stores the host's window handle, which RunGoogleResponseDlg uses as the owner of its
        /// dialog.
        /// </summary>
        public void SeParentWin32Handle(Int64 handle)
        {
            //
            // 윈도 객체의 핸들을 받는다.
            //
            Util.SetWin32Handle(handle);
        }
        #endregion


        #region 환경 설정
        /// <summary>
        /// Maps a Windows LCID to a culture name for the string resources, falling back to en-US
        /// for unknown ids. For example, 1042 selects "ko-KR", while an unlisted id such as 1036
        /// selects "en-US".
        /// </summary>
        public void SetLCID(Int64 lcid)
        {
            //
            // 언어 코드에 맞게 문자열 리소스 파일을 설정한다.
            //
            string culture = "en-US";

            switch (lcid)
            {
                case 84: // Lao
                    culture = "lo";
                    break;
                case 1028: //Traditional Chinese
                    culture = "zh-TW";
                    break;
                case 1033: //english
                    culture = "en-US";
                    break;
                case 1034: //Spanish
                    culture = "es-XL";
                    break;
                case 1041: //Japanese
                    culture = "ja-JP";
                    break;
                case 1042: //Korean
                    culture = "ko-KR";
                    break;
                case 1049: //Russian
                    culture = "ru-RU";
                    break;
                case 1054: //Thai
                    culture = "th-TH";
                    break;
                case 1066: //Vietnamese
                    culture = "vi-VN";
                    break;
                case 1109: //Burmese
                    culture = "my-MM";
                    break;
                case 2052: //Simplified Chinese
                    culture = "zh-CN";
                    break;
                case 3084: //French
                    culture = "fr-CA";
                    break;
                default:
                    culture = "en-US";
                    break;
            }
            stringManager.InitCulture(culture);
        }

        public string GetAccountEMail()
        {
            return accessTokenProc.GetAccountEmail();
        }


        public MessageCode GetErrorCode()
        {
            //
            // 오류 코드를 반환한다.
            //
            return messageCode;
        }

        public string GetRootURL()
        {
            return Define.RootURL;
        }

        /// <summary>
        /// Tries, in order: the id embedded in the path, the root, the cached item for the path,
        /// and finally a name query inside the parent folder or folders. Every service error is
        /// swallowed and leads to the next step or to false.
        /// </summary>
        public bool IsExist(string path)
        {
            /*
             * 올바른 경로가 아니면 리턴.
             */
            if (!Util.IsGooglePath(path))
            {
                return false;
            }

            /*
             * 서비스가 생성되지 않았으면 생성 대화 상자 표시.
             */
            RunGoogleResponseDlg();

            /*
             * 서비스가 잘못생성되었으면 리턴.
             */
            if (!IsOpenNoUpdate())
            {
                return false;
            }

            /*
             * 경로에서 아이템의 ID를 구한다.
             */
            string itemId = Util.GetItemIdFromPath(path);

            // When this id lookup fails, the cached-item step below is skipped, because that step
            // runs only for paths without an id.
            if (!string.IsNullOrEmpty(itemId))
            {
                try
                {
                    if (driveService.Files.Get(itemId).Execute() != null)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            /*
             * 루트의 경우 같지 않아도 루트로 봐준다.
             */
            string googlePath = Util.ConvertGooglePath(path);
            // Any path that converts to "/" counts as existing without a service call.
            if (googlePath.CompareTo("/") == 0)
            {
                return true;
            }

            /*
             * 현재 객체 리스트에서 검색하여 ID를 찾아서 다시 존재하는지 확인한다.
             */
            if (current != null && string.IsNullOrEmpty(itemId))
            {
                GoogleDriveItem tmp = (GoogleDriveItem)current.GetItemFromPath(googlePath);
                if (tmp != null)
                {
                    itemId = tmp.GetRawFileId();

                    try
                    {
                        if (driveService.Files.Get(itemId).Execute() != null)
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }


            //
            // 캐슁 리스트를 제외한 개념
            //
            int lastSlash = googlePath.LastIndexOf("/");

            string parents = "";
            string strExistFileName;
            
            // For "/A/b.txt" lastSlash is 2, so the parent "/A" is resolved. For "/b.txt" it is 0,
            // so the root is used.
            if (0 < lastSlash)
            {
                List<Google.Apis.Drive.v3.Data.File> parentFolder = null;
                string parentPath = googlePath.Substring(0, lastSlash);
                parentFolder = crawlingList.SearchFolderId(parentPath, 0);
                if (parentFolder != null)
                {
                    // Several folders can share the parent path, so each match adds an OR'ed
                    // clause, giving for example "'x' in parents or 'y' in parents".
                    foreach (var file in parentFolder)
                    {
                        if (string.IsNullOrEmpty(parents) == false)
                        {
                            parents += " or ";
                        }
                        parents += string.Format("'{0}' in parents", file.Id);
                    }
                }
            }

            if (string.IsNullOrEmpty(parents))
            {
                parents = string.Format("'{0}' in parents", Define.RootFileId);
            }
            strExistFileName = googlePath.Substring(lastSlash + 1);
            // Backslashes are doubled before quotes are escaped, so the added escape characters
            // are not doubled again; a name like O'Neil is sent as O\'Neil.
            string escapedName = strExistFileName.Replace("\\", "\\\\").Replace("'", "\\'");

            try
            {
                FilesResource.ListRequest request = driveService.Files.List();
                // Trashed files are excluded, and any non-trashed match counts as existing.
                request.Q = string.Format("({0}) and name='{1}' and trashed=false", parents, escapedName);
                FileList fl = request.Execute();

                if (fl.Files.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns null while no service exists, even after the wait dialog has been shown.
        /// </summary>
        public ITalretecGoogleDriveCurrent GetCurrent()
        {
            RunGoogleResponseDlg();

            if (IsOpenNoUpdate() == false)
                return null;
            return current;
        }

        /// <summary>
        /// Creates the transfer object once per service and returns the same instance until Close
        /// or Dispose clears it.
        /// </summary>
        public ITalretecGoogleDriveFileTransfer GetFileTransfer()
        {
            RunGoogleResponseDlg();
            if (driveService == null)
            {
                return null;
            }

            //
            // 파일 다운로드/업로드 객체를 생성해준다.
            //
            if (filetransfer == null)
            {
                filetransfer = new FileTransfer(driveService, current, stringManager);
            }
            return filetransfer;
        }


        /// <summary>
        /// Acts only when a token is cached but no service exists, and at most once per 5 seconds.
        /// It shows WaitResponseDlg, given this object, modally over the stored host window when
        /// one is set. A result other than OK that the user did not abort brings up an
        /// internet-connection error.
        /// </summary>
        [ComVisible(false)]
        private void RunGoogleResponseDlg()
        {
            //
            // 서버에 응답이 있는지 체크해준다.
            //

            //
            // 서비스가 생성되지 않았으면 생성 대화 상자를 표시해 준다.
            //
            if (IsOpenNoUpdate() == false && accessTokenProc.GetToken() != null)
            {
                DateTime now = DateTime.Now;
                if (lastWaitResponseStamp.AddSeconds(5.0) < now)
                {
                    WaitResponseDlg dlg = new WaitResponseDlg(this, stringManager);
                    System.Windows.Forms.DialogResult result;
                    if (Util.GetWin32Handle() != null)
                    {
                        result = dlg.ShowDialog(Util.GetWin32Handle());
                    }
                    else
                    {
                        result = dlg.ShowDialog();
                    }
                    if (result != DialogResult.OK && dlg.IsAbort() == false)
                    {
                        System.Windows.Forms.MessageBox.Show(stringManager.GetString("IDS_Error_InternetConnection"), stringManager.GetString("IDS_ConnectionStatus"));
                    }
                    // Stamped after the dialog closes, so time spent waiting does not count toward
                    // the 5 seconds.
                    lastWaitResponseStamp = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Resolves a failed assembly load from the host's startup folder, trying the
        /// VFS\GoogleDrive subfolder first and then the folder itself. Returning null when neither
        /// load succeeds lets the runtime report the failure as usual.
        /// </summary>
        [ComVisible(false)]
        private Assembly MyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            int nameEnd = args.Name.IndexOf(",");
            // Keeps the short name before the first comma, so "Foo, Version=..., Culture=neutral"
            // becomes "Foo" and is looked up as Foo.dll.
            string assemblyShortName = nameEnd < 0 ? args.Name : args.Name.Substring(0, nameEnd);
            string startupPath;

            // Application.StartupPath is the folder of the host executable, not of this DLL.
            startupPath = System.Windows.Forms.Application.StartupPath;

            string[] paths = { "\\VFS\\GoogleDrive\\", "\\" };

            foreach(var path in paths)
            {
                string fullPath = string.Format("{0}{1}{2}.dll", startupPath, path, assemblyShortName);
                try
                {
                    // LoadFrom failures, such as a missing file, are swallowed so the next folder
                    // can be tried.
                    assembly = Assembly.LoadFrom(fullPath);
                }
                catch(Exception)
                {
                }
                if (assembly != null)
                {
                    return assembly;
                }
            }

            return assembly;
        }
        #endregion

        #region GoogleOAuthClient
        /// <summary>
        /// Hands out the stored client id, client secret and key text unchanged. Callers decrypt
        /// the first two with the key that getLow produces.
        /// </summary>
        [ComVisible(false)]
        private class GoogleOAuthClient : ITalretecOAuthClient
        {
            private const string clientId = "ENCRYPTED_CLIENT_ID_PLACEHOLDER";
            private const string clientSecret = "ENCRYPTED_CLIENT_SECRET_PLACEHOLDER";
            private const string low = "KEY_PLACEHOLDER";

            public string GetPrimary()
            {
                return clientId;
            }

            public string GetSecondary()
            {
                return clientSecret;
            }

            public string GetLow()
            {
                return low;
            }
        }

        /// <summary>
        /// Derives the password for Decrypt256 from GetLow: it drops the first character,
        /// Base64-decodes the rest as ASCII, and keeps the text after the first '.'. With no '.',
        /// IndexOf gives -1 and the whole decoded text is returned.
        /// </summary>
        [ComVisible(false)]
        private string getLow()
        {
            if (string.IsNullOrEmpty(oauthClient.GetLow()))
                return "";

            byte[] base64EncodeData = Convert.FromBase64String(oauthClient.GetLow().Substring(1));
            string strLow = Encoding.ASCII.GetString(base64EncodeData);
            int pos = strLow.IndexOf(".");

            return strLow.Substring(pos + 1);
        }

        /// <summary>
        /// Uses the same derivation and cipher as AccessTokenProc.Decrypt256, but does not restore
        /// '=' padding, so the input must be complete Base64.
        /// </summary>
        [ComVisible(false)]
        private string Decrypt256(string InputText, string key)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            Byte[] EncryptedData = Convert.FromBase64String(InputText);
            Byte[] Salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);

            // Create a decryptor from the existing SecretKey bytes.
            ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            // Create a MemoryStream that is going to hold the encrypted bytes 
            MemoryStream memoryStream = null;

            String strValue = string.Empty;

            try
            {
                memoryStream = new MemoryStream(EncryptedData);

                // Create a CryptoStream through which we are going to be processing our data. 
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read))
                {
                    memoryStream = null;

                    // Start decrypting.
                    byte[] plainText = new byte[EncryptedData.Length];
                    int DecryptedCount = cryptoStream.Read(plainText, 0, plainText.Length);

                    strValue = Encoding.Unicode.GetString(plainText, 0, DecryptedCount);
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }

            return strValue;
        }
        #endregion

        /// <summary>
        /// Exchanges a refresh token for a new token by blocking on the library's async refresh,
        /// passing the decrypted client id as the user key. Empty input or any failure returns
        /// null, and the result is neither cached nor saved here.
        /// </summary>
        public TokenResponse RefreshAuthorizationToken(string refreshToken)
        {
            if(string.IsNullOrEmpty(refreshToken))
            {
                return null;
            }

            string primary = Decrypt256(oauthClient.GetPrimary(), getLow());
            string secondary = Decrypt256(oauthClient.GetSecondary(), getLow());

            var initializer = new GoogleAuthorizationCodeFlow.Initializer
            {
                ClientSecrets = new ClientSecrets
                {
                    ClientId = primary,
                    ClientSecret = secondary
                },
                Scopes = Scopes,
                DataStore = new FileDataStore("Store", false),
            };

            var flow = new GoogleAuthorizationCodeFlow(initializer);

            TokenResponse newToken = null;
            try
            {
                var refreshTask = flow.RefreshTokenAsync(primary, refreshToken, CancellationToken.None);
                refreshTask.Wait();
                newToken = refreshTask.Result;
            }
            catch (Exception ex)
            {
                // Wait wraps failures in an AggregateException, and only that exception's message
                // reaches the console.
                Console.WriteLine(ex.Message);
            }

            return newToken;
        }
    }
}
