/*
 * Moves single files between the local disk and Drive through a modal FileTransferDlg. Upload and
 * Download each check their arguments and read Drive metadata, then give the dialog the file
 * record, the local path and the target, show it over the window handle from Util when there is
 * one, and turn the dialog result into a bool. Upload first copies a local file that cannot be
 * opened for reading to a numbered sibling, uploads the copy and deletes it afterwards. A file
 * record returned by the dialog is passed to current, and the URL of the item it yields is kept
 * for GetLastUploadedItemUrl.
 */
using Google.Apis.Drive.v3;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Talretec.GoogleDrive
{
    /// <summary>
    /// COM-facing entry point that checks arguments, runs a transfer dialog and updates the current
    /// folder listing after an upload.
    /// </summary>
    [ComVisible(false)]
    [ComSourceInterfaces(typeof(ITalretecGoogleDriveFileTransfer))]
    internal class FileTransfer : ITalretecGoogleDriveFileTransfer
    {
        private DriveService driveService;
        private GoogleDriveCurrent current;
        /// <summary>
        /// Set only after a successful upload whose returned record current.AddItem turns into an
        /// item; otherwise the earlier value stays, or null on a fresh instance.
        /// </summary>
        private string lastUploadedItemUrl;
        private StringManager stringManager;

        /// <summary>
        /// The dependencies are stored as given; a null driveService is not rejected here, but it
        /// makes Upload and Download return false.
        /// </summary>
        public FileTransfer(DriveService driveService, GoogleDriveCurrent current, StringManager stringManager)
        {
            this.driveService = driveService;
            this.current = current;
            this.stringManager = stringManager;
        }

        /// <summary>
        /// A fileId naming a folder makes the upload go into that folder; naming a file with
        /// overwrite set replaces that file's content.
        /// </summary>
        public bool Upload(string localPath, string fileId, string refToURI, bool overwrite)
        {
            // Check
            if (string.IsNullOrEmpty(localPath))
            {
                return false;
            }

            if (driveService == null)
            {
                return false;
            }

            if (false == File.Exists(localPath))
            {
                return false;
            }

            // Filled only when overwrite is requested. While it stays null, the dialog creates a
            // new file instead of updating one.
            Google.Apis.Drive.v3.Data.File overwriteFileData = null;

            // Converting to file-id
            fileId = Util.GetItemIdFromPath(fileId);

            // If there is overwrite file, Init for update
            if (overwrite && false == string.IsNullOrEmpty(fileId))
            {
                try
                {
                    // Any failure, such as an unknown id, ends the upload with false before any
                    // copy is made or any dialog is shown.
                    var request = driveService.Files.Get(fileId);
                    request.Fields = @"id, capabilities, mimeType, parents";
                    overwriteFileData = request.Execute();
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            // Others
            string parentId = null;
            // Only reached when overwrite is true, so without overwrite fileId is never looked up
            // and parentId stays null. A folder id becomes the parent, and the record is dropped
            // so that the dialog creates a new file inside that folder rather than updating the
            // folder itself.
            if (overwriteFileData != null && false == string.IsNullOrEmpty(overwriteFileData.MimeType) && overwriteFileData.MimeType.CompareTo(Define.MimeType_Folder) == 0)
            {
                parentId = overwriteFileData.Id;
                overwriteFileData = null;
            }

            // If local file cannot be opened, Process copy
            FileInfo localFileInfo = null;
            {
                // Check
                bool bDupeLocal = false;
                // A read-only open with default sharing fails, for example, while another process
                // holds the file open for writing. That failure is the signal to upload a copy
                // instead.
                try
                {
                    FileStream localFileStream = null;
                    localFileStream = new FileStream(localPath, FileMode.Open, FileAccess.Read);
                    if (localFileStream != null)
                    {
                        localFileStream.Close();
                        localFileStream = null;
                    }
                }
                catch (Exception)
                {
                    bDupeLocal = true;
                }

                // If dupe-local, Process copy
                if (bDupeLocal)
                {
                    // Picks the first free name by appending "_(n)". With "C:\a.txt_(1)" already
                    // present, count reaches 2 and the copy becomes "C:\a.txt_(2)". The Drive name
                    // comes from refToURI, so this suffix never reaches Drive.
                    int count = 1;
                    string localPathCopy;
                    while (true)
                    {
                        localPathCopy = string.Format("{0}_({1})", localPath, count);
                        if (!File.Exists(localPathCopy))
                        {
                            // Exit if new-name is not exist
                            break;
                        }

                        count++;
                    }

                    FileInfo sourceInfo = new FileInfo(localPath);
                    try
                    {
                        // If the copy cannot read the source either, the upload returns false. On
                        // success, localPath is switched so that the dialog reads the copy.
                        localFileInfo = sourceInfo.CopyTo(localPathCopy, true);
                        localPath = localPathCopy;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            FileTransferDlg dlg = new FileTransferDlg(driveService, FileTransferDlg.TransType.Upload, stringManager);
            {
                dlg.FileData = overwriteFileData;
                dlg.LocalPath = localPath;
                dlg.ParentId = parentId;
                // The uploaded name is the text after the last "/" in refToURI, or the whole
                // string if it has none.
                int index = refToURI.LastIndexOf(Define.RootPath);
                // For "/Docs/report.xlsx" the index is 5, giving "report.xlsx". With no slash the
                // index is -1 and Substring(0) keeps the whole string. This name also decides the
                // MIME type the dialog sends.
                dlg.Filename = refToURI.Substring(index + 1);
            }

            // Run Modal-Dialog
            DialogResult dialogResult;
            // When a handle exists, the dialog is shown owned by it, so it stays above that
            // window. Otherwise it is shown with no explicit owner.
            if (Util.GetWin32Handle() != null)
            {
                dialogResult = dlg.ShowDialog(Util.GetWin32Handle());
            }
            else
            {
                dialogResult = dlg.ShowDialog();
            }

            dlg.Dispose();

            // The temporary copy is deleted whatever the dialog result.
            if (localFileInfo != null)
            {
                // Delete duplicated local file
                localFileInfo.Delete();
            }

            // Check each result
            if (dialogResult != DialogResult.OK)
            {
                return false;
            }

            // Add to List
            if (dlg.FileData != null && dlg.FileData != overwriteFileData)
            {
                GoogleDriveItem item = current.AddItem(dlg.FileData);
                if (item != null)
                {
                    lastUploadedItemUrl = item.GetURL();
                }
            }

            return true;
        }

        public bool Download(string fileId, string localPath, bool overwrite)
        {
            // Converting to file-id
            fileId = Util.GetItemIdFromPath(fileId);

            // Check
            if (string.IsNullOrEmpty(fileId) || string.IsNullOrEmpty(localPath))
            {
                return false;
            }

            // Check
            if (driveService == null)
            {
                return false;
            }

            // For native Drive documents, the export appends an extension to localPath, so this
            // check looks at the path without it and can pass even though the exported file
            // already exists.
            if (File.Exists(localPath) && overwrite == false)
            {
                return false;
            }

            // Data
            Google.Apis.Drive.v3.Data.File fileData = null;
            // Errors while reading metadata are swallowed. They show up as a null record, which
            // returns false below.
            try
            {
                var request = driveService.Files.Get(fileId);
                request.Fields = @"id, name, kind, mimeType, size, capabilities";
                fileData = request.Execute();
            }
            catch (System.Exception)
            {
            }

            if (fileData == null)
            {
                return false;
            }

            // Missing capabilities, or a CanDownload that is not set, count as downloadable. Only
            // an explicit false stops the download.
            if (fileData.Capabilities != null)
            {
                // If canDownload is false, Exit
                if (false == fileData.Capabilities.CanDownload)
                {
                    return false;
                }
            }

            // Check path
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localPath)));

            // Show Progress
            FileTransferDlg dlg = new FileTransferDlg(driveService, FileTransferDlg.TransType.Download, stringManager);
            {
                dlg.LocalPath = localPath;
                dlg.FileData = fileData;
            }

            // Run Modal-Dialog
            DialogResult dialogResult;
            if (Util.GetWin32Handle() != null)
            {
                dialogResult = dlg.ShowDialog(Util.GetWin32Handle());
            }
            else
            {
                dialogResult = dlg.ShowDialog();
            }
            dlg.Dispose();

            // Check each result
            if (dialogResult != DialogResult.OK)
            {
                return false;
            }

            // OK is set by the dialog only after it has found the written file and checked its
            // length.
            return true;
        }

        /// <summary>
        /// Returns the URL from the most recent upload made through this instance, or null if there
        /// has been none.
        /// </summary>
        public string GetLastUploadedItemUrl()
        {
            return lastUploadedItemUrl;
        }
    }
}
