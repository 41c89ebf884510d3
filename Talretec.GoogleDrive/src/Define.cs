/*
 * Holds shared settings for the Drive code: the web root URL and root path, MIME type strings for
 * folders, Google-native and Office documents and PNG, and a settable root folder id.
 */
namespace Talretec.GoogleDrive
{
    internal class Define
    {
        // Reference
        // https://developers.google.com/apps-script/guides/services/quotas?hl=ko
        private static string innerRootFileId = null;
        private const string DefaultRootFileId = "root";
        /// <summary>
        /// CrawlingList reads this as the top of every path; it returns "root" until a non-empty id
        /// is assigned.
        /// </summary>
        internal static string RootFileId
        {
            get
            {
                if (string.IsNullOrEmpty(innerRootFileId))
                {
                    return DefaultRootFileId;
                }

                return innerRootFileId;
            }
            set
            {
                innerRootFileId = value;
            }
        }
        /// <summary>
        /// True only after RootFileId has been set to a non-empty value other than "root"; setting
        /// it back to null or empty makes this false again.
        /// </summary>
        internal static bool IsUpdatedRootFileId()
        {
            if(RootFileId.CompareTo(DefaultRootFileId) == 0)
            {
                return false;
            }

            return true;
        }

        internal const string RootURL = @"https://drive.google.com/drive";
        internal const string RootPath = "/";

        internal const string MimeType_Folder = "application/vnd.google-apps.folder";
        /// <summary>
        /// This is a prefix shared by the Google-native types listed below it, not a complete MIME
        /// type.
        /// </summary>
        internal const string MimeType_GoogleDocs = "application/vnd.google-apps.";
        internal const string MimeType_GoogleDocument = "application/vnd.google-apps.document";
        internal const string MimeType_GoogleSpreadSheet = "application/vnd.google-apps.spreadsheet";
        internal const string MimeType_GooglePresentation = "application/vnd.google-apps.presentation";
        internal const string MimeType_GoogleDrawing = "application/vnd.google-apps.drawing";

        internal const string MimeType_MS_Office_DOCX = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
        internal const string MimeType_MS_Office_XLSX = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        internal const string MimeType_MS_Office_PPTX = "application/vnd.openxmlformats-officedocument.presentationml.presentation";

        internal const string MimeType_PNG = "image/png";
    }
}
