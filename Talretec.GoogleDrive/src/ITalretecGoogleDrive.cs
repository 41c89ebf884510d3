/*
 * Declares the COM contract for a cloud drive session. The main interface opens, closes and aborts
 * it and reports the account, errors and root URL. The current interface moves through folders and
 * edits items, and the item interface describes one entry. The transfer interface uploads and
 * downloads by file id.
 */
using System;
using System.Runtime.InteropServices;
using Google.Apis.Auth.OAuth2.Responses;

namespace Talretec.GoogleDrive
{
    /// <summary>
    /// The fixed GUIDs identify these interfaces to COM clients, and member order sets their vtable
    /// layout. Both must stay as they are once clients are built against them.
    /// </summary>
    [ComVisible(true)]
    [Guid("2C0B5D4E-7F61-4B8A-9E3D-5A1C6F0B7D21")]
    public interface ITalretecGoogleDriveMain
    {
        bool Open();
        void Close();
        void Abort();
        bool IsOpen();
        void SeParentWin32Handle(Int64 handle);
        void SetLCID(Int64 lcid);
        string GetAccountEMail();
        MessageCode GetErrorCode();
        string GetRootURL();
        bool IsExist(string path);
        ITalretecGoogleDriveCurrent GetCurrent();
        ITalretecGoogleDriveFileTransfer GetFileTransfer();
        /// <summary>
        /// Returns the OAuth 2.0 token response type from the Google auth library.
        /// </summary>
        TokenResponse RefreshAuthorizationToken(string refreshToken);
    }

    [ComVisible(true)]
    [Guid("6E3A9C17-0D4B-4F25-8B6E-2F7D1A9C3E58")]
    public interface ITalretecGoogleDriveCurrent
    {
        ITalretecGoogleDriveItem SetCurrentPath(string newPath);
        string GetCurrentPath();
        bool IsCurrnetPath(string path);
        ITalretecGoogleDriveItem GetCurrentItem();
        void Refresh();
        int GetItemCount();
        ITalretecGoogleDriveItem GetItemAt(int index);
        ITalretecGoogleDriveItem GetItemFromPath(string path);
        ITalretecGoogleDriveItem GetItemFromFileId(string fileId);
        bool CreateFolder(string newFolderName);
        bool Delete(string fileId);
        bool Rename(string fileId, string newName);
        string GetID();
        /// <summary>
        /// COM has no overloading, so type library export gives this second Delete a suffixed name.
        /// </summary>
        void Delete(ITalretecGoogleDriveItem deleteItem);
    }

    [ComVisible(true)]
    [Guid("A4D82F6B-3C95-4E07-B1A8-7C5E0D2F9B34")]
    public interface ITalretecGoogleDriveItem
    {
        string GetName();
        string GetPath();
        string GetURL();
        string GetFileId();
        string GetParentFileId();
        bool IsFile();
        long GetSize();
        string GetLastModifiedTime();
        string GetRawFileId();
    }

    [ComVisible(true)]
    [Guid("D91E4B73-5A2C-4F86-A0D3-8B6F1E7C2A49")]
    public interface ITalretecGoogleDriveFileTransfer
    {
        bool Upload(string localPath, string fileId, string refToURI, bool overwrite);
        bool Download(string fileId, string localPath, bool overwrite);
        string GetLastUploadedItemUrl();
    }
}
