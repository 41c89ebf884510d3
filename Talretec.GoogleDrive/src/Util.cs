using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Talretec.GoogleDrive
{
    /// <summary>
    /// Connection checks, the parent window handle, and the path forms the host passes: "/a/b",
    /// Define.RootURL + "/a/b", and item ids written "?id" (a file URL reads "…/a/?id/name").
    /// </summary>
    internal static class Util
    {
        private class Win32Window : IWin32Window
        {
            public IntPtr Handle { get; set; }
        }

        private static Win32Window parentWindow = null;
        private static HttpWebRequest connectRequest = null;

        public static bool IsReadyToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public static bool CheckConnectedToGoogleDrive()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Define.RootURL);
            request.Method = "HEAD";
            request.Timeout = 10000;
            connectRequest = request;
            try
            {
                request.GetResponse().Close();
                return true;
            }
            catch (WebException e)
            {
                // 서버가 응답했으면 접속된 것으로 본다.
                return e.Response != null;
            }
            finally
            {
                connectRequest = null;
            }
        }

        public static void AbortCheckConnectedToGoogleDrive()
        {
            HttpWebRequest request = connectRequest;
            if (request != null)
            {
                request.Abort();
            }
        }

        public static bool IsGooglePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            string rest = StripRootURL(path);
            return rest.Length == 0 || rest.StartsWith(Define.RootPath) || rest.StartsWith("?");
        }

        /// <summary>
        /// The id of the last "?id" segment without its "?", or an empty string when there is none.
        /// </summary>
        public static string GetItemIdFromPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            string[] segments = StripRootURL(path).Split('/');
            for (int i = segments.Length - 1; i >= 0; i--)
            {
                if (segments[i].StartsWith("?"))
                {
                    return segments[i].Substring(1);
                }
            }
            return "";
        }

        /// <summary>
        /// "/a/b" without the root URL, "?id" segments and empty segments; a bare "?id" has no path
        /// and gives an empty string.
        /// </summary>
        public static string ConvertGooglePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            string rest = StripRootURL(path);
            if (rest.StartsWith("?") && rest.IndexOf(Define.RootPath) < 0)
            {
                return "";
            }
            List<string> names = new List<string>();
            foreach (string segment in rest.Split('/'))
            {
                if (segment.Length != 0 && segment.StartsWith("?") == false)
                {
                    names.Add(segment);
                }
            }
            return Define.RootPath + string.Join(Define.RootPath, names);
        }

        public static void SetWin32Handle(Int64 handle)
        {
            parentWindow = handle == 0 ? null : new Win32Window { Handle = new IntPtr(handle) };
        }

        public static IWin32Window GetWin32Handle()
        {
            return parentWindow;
        }

        private static string StripRootURL(string path)
        {
            if (path.StartsWith(Define.RootURL, StringComparison.OrdinalIgnoreCase))
            {
                return path.Substring(Define.RootURL.Length);
            }
            return path;
        }
    }
}
