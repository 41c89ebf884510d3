// Stand-in for the suite's sign-in component (Talretec.OAuth): only the members the Google Drive
// component calls. No sign-in service is reachable here, so RunAuthorization always refuses; the
// scopes and client it is given are kept.
using System.Collections.Generic;

namespace Talretec.OAuth
{
    public enum MessageCode
    {
        None,
        Abort,
        Error_TimeOut
    }

    public interface ITalretecOAuthClient
    {
        string GetPrimary();
        string GetSecondary();
        string GetLow();
    }

    public interface ITalretecOAuthGoogleProperty
    {
        void AddScopes(string scope);
        string GetAccessToken();
        string GetRefreshToken();
        string GetTokenType();
        long GetExpiresInSeconds();
    }

    public interface ITalretecOAuth
    {
        void SetService(string service);
        object GetGoogleProperty();
        void SetClient(ITalretecOAuthClient client);
        bool RunAuthorization();
        MessageCode GetErrorCode();
        void Abort();
    }

    public class OAuthMain : ITalretecOAuth
    {
        private class GoogleProperty : ITalretecOAuthGoogleProperty
        {
            public readonly List<string> Scopes = new List<string>();

            public void AddScopes(string scope)
            {
                Scopes.Add(scope);
            }

            public string GetAccessToken()
            {
                return null;
            }

            public string GetRefreshToken()
            {
                return null;
            }

            public string GetTokenType()
            {
                return null;
            }

            public long GetExpiresInSeconds()
            {
                return 0;
            }
        }

        private string service;
        private ITalretecOAuthClient client;
        private GoogleProperty googleProperty = new GoogleProperty();
        private MessageCode errorCode = MessageCode.None;

        public void SetService(string service)
        {
            this.service = service;
        }

        public object GetGoogleProperty()
        {
            return service == "Google" ? googleProperty : null;
        }

        public void SetClient(ITalretecOAuthClient client)
        {
            this.client = client;
        }

        public bool RunAuthorization()
        {
            return false;
        }

        public MessageCode GetErrorCode()
        {
            return errorCode;
        }

        public void Abort()
        {
            errorCode = MessageCode.Abort;
        }
    }
}
