/*
 * Shows a small progress dialog for one Drive transfer. The caller sets FileData, LocalPath and,
 * for uploads, ParentId and Filename, then calls ShowDialog. The first time the form becomes
 * visible, it starts a BackgroundWorker. For an upload, the worker creates or updates a file. For
 * a download, it fetches or exports the content into a memory stream, which is written to
 * LocalPath once the transfer completes. Progress callbacks from the Google client become
 * percentages against transferFileSize and reach the progress bar through ReportProgress. A
 * completion handler then sets DialogResult to OK or Abort and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Google.Apis.Download;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Upload;
using Microsoft.Win32;

namespace Talretec.GoogleDrive
{
    /// <summary>
    /// Modal progress dialog that runs one upload or download on a background worker and sets
    /// DialogResult from the outcome.
    /// </summary>
    [ComVisible(false)]
    internal class FileTransferDlg : Form
    {
        [ComVisible(false)]
        public enum TransType
        {
            Download, Upload
        }
        /// <summary>
        /// One-way latch set when the transfer starts, so later visibility changes do not start it
        /// again.
        /// </summary>
        private bool runFileTrans;
        private TransType transType;
        private DriveService driveService;
        private BackgroundWorker transferWorker;
        private StringManager stringManager;

        /// <summary>
        /// Input and output. For an upload, null means create and a record means update that id;
        /// afterwards it holds the response body from Drive, or null on failure. For a download, it
        /// is the metadata being fetched.
        /// </summary>
        public Google.Apis.Drive.v3.Data.File FileData { get; set; }
        public string LocalPath { get; set; }
        public string ParentId { get; set; }
        public string Filename { get; set; }
        /// <summary>
        /// Written on the worker thread. For downloads, an empty value is one of the success
        /// conditions.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Expected byte count and the divisor for progress. Zero means unknown: progress then only
        /// jumps to 100 on completion, and the final length check is skipped.
        /// </summary>
        private ulong transferFileSize;
        /// <summary>
        /// Shared between a download worker and the MediaDownloader callback. The Completed
        /// callback writes it to disk before the worker closes it and sets it to null.
        /// </summary>
        private MemoryStream downloadStream;
        private FilesResource.GetRequest downloadGetRequest;
        private FilesResource.ExportRequest downloadExportRequest;
        private const string DownloadSizeStateForm = "{0} / {1}";

        public FileTransferDlg(DriveService driveService, TransType transType, StringManager stringManager)
        {
            InitializeComponent();
            this.driveService = driveService;
            this.transType = transType;
            this.stringManager = stringManager;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Overrides the designer size, and the bar is docked to fill the client area.
            Width = 350;
            Height = 70;

            if (transType == TransType.Upload)
            {
                Text = stringManager.GetString("IDS_Upload");
            }
            else
            {
                Text = stringManager.GetString("IDS_Download");
            }

            progressBar.Dock = DockStyle.Fill;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Starts the transfer once, the first time the dialog becomes visible, so hiding and
            // showing it again does not restart it.
            if (Visible && !runFileTrans)
            {
                runFileTrans = true;
                // Run
                if (transType == TransType.Download)
                {
                    RunDownload();
                }
                if (transType == TransType.Upload)
                {
                    RunUpload();
                }
            }
        }

        private void RunUpload()
        {
            // A worker already exists, so a second call must not start another transfer.
            if (transferWorker != null)
            {
                // Running
                return;
            }

            transferWorker = new BackgroundWorker();
            {
                transferWorker.WorkerReportsProgress = true;
                transferWorker.WorkerSupportsCancellation = true;
                transferWorker.DoWork += new DoWorkEventHandler(RunUploadWorker);
                transferWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                transferWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerUploadCompleted);
                transferWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Reads the whole local file into memory before sending. Without FileData a new file is
        /// created under ParentId, otherwise the content of the existing file id is replaced.
        /// </summary>
        private void RunUploadWorker(object sender, DoWorkEventArgs e)
        {
            // Data
            Google.Apis.Drive.v3.Data.File uploadData = new Google.Apis.Drive.v3.Data.File();
            {
                uploadData.Name = Filename;
                uploadData.MimeType = GetMimeType(Filename);
            }

            // The whole file is held in memory for the request. If reading it throws, the
            // exception ends the worker, and the completion handler sees e.Error and aborts.
            MemoryStream uploadStream = new MemoryStream(System.IO.File.ReadAllBytes(LocalPath));
            transferFileSize = (ulong)uploadStream.Length;
            try
            {
                if (FileData == null)
                {
                    // Create
                    FileData = null;

                    // Parents
                    if(!string.IsNullOrEmpty(ParentId))
                    {
                        uploadData.Parents = new List<string>() { ParentId };
                    }

                    // Request
                    var request = driveService.Files.Create(uploadData, uploadStream, uploadData.MimeType);
                    request.ProgressChanged += new Action<IUploadProgress>(request_ProgressChanged);
                    // Runs the upload on this worker thread and reports through
                    // request_ProgressChanged. A failed upload leaves ResponseBody null, so
                    // FileData ends up null.
                    request.Resume();
                    FileData = request.ResponseBody;
                }
                else
                {
                    // Update
                    var fileId = FileData.Id;
                    // Cleared before sending, so that any failure leaves null and the completion
                    // handler aborts instead of reporting the old record as a success.
                    FileData = null;

                    var request = driveService.Files.Update(uploadData, fileId, uploadStream, uploadData.MimeType);
                    request.ProgressChanged += new Action<IUploadProgress>(request_ProgressChanged);
                    request.Resume();
                    FileData = request.ResponseBody;
                }
            }
            catch(System.Exception)
            {
                FileData = null;
            }
            uploadStream.Close();
            uploadStream = null;
        }

        private void request_ProgressChanged(IUploadProgress obj)
        {
            switch(obj.Status)
            {
                case UploadStatus.Uploading:
                    // Guards the division for an empty file, whose progress only moves on
                    // Completed.
                    if(0 != transferFileSize)
                    {
                        // Percent sent, e.g. 512 of 2048 bytes gives 25.
                        var progress = (ulong)(100 * obj.BytesSent) / transferFileSize;
                        // ReportProgress hands the value to worker_ProgressChanged on the UI
                        // thread; the bar must not be set from this thread.
                        transferWorker.ReportProgress((int)progress);
                    }
                    break;
                case UploadStatus.Completed:
                    transferWorker.ReportProgress(100);
                    break;
                // The message is only recorded here. Upload success is judged by FileData alone,
                // so this text is not checked or shown by this class.
                case UploadStatus.Failed:
                    if (obj.Exception != null)
                    {
                        ErrorMessage = obj.Exception.Message;
                    }
                    else
                    {
                        ErrorMessage = @"Upload failed due to unknown reason";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An empty upload still succeeds when Drive returns a record, because only FileData,
        /// cancellation and a worker error decide the result.
        /// </summary>
        private void worker_RunWorkerUploadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success needs a file body back from Drive and a worker that ended without an error.
            if (FileData == null || e.Cancelled || e.Error != null)
            {
                DialogResult = DialogResult.Abort;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void RunDownload()
        {
            // Same guard as in RunUpload: one worker per dialog.
            if (transferWorker != null)
            {
                // Running
                return;
            }

            // Size is absent for native Drive documents, so their progress stays at zero until
            // completion.
            if(FileData.Size.HasValue)
            {
                transferFileSize = (ulong)FileData.Size.Value;
            }

            transferWorker = new BackgroundWorker();
            {
                transferWorker.WorkerReportsProgress = true;
                transferWorker.WorkerSupportsCancellation = true;
                // Native Drive documents have no downloadable content and must be exported to
                // another format.
                if (!string.IsNullOrEmpty(FileData.MimeType) && FileData.MimeType.IndexOf(Define.MimeType_GoogleDocs) == 0)
                {
                    // Google Docs, Sheets, and Slides
                    // https://developers.google.com/drive/api/v3/ref-export-formats?hl=ko
                    transferWorker.DoWork += new DoWorkEventHandler(RunDownloadWorker_Export);
                }
                else
                {
                    // General
                    transferWorker.DoWork += new DoWorkEventHandler(RunDownloadWorker_Get);
                }
                transferWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                transferWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                transferWorker.RunWorkerAsync();
            }
        }

        private void RunDownloadWorker_Get(object sender, DoWorkEventArgs e)
        {
            // acknowledgeAbuse begins false and is only switched on after the user agrees to the
            // warning.
            bool retryDownload = false;
            bool acknowledgeAbuse = false;

            // Run
            downloadGetRequest = driveService.Files.Get(FileData.Id);
            downloadGetRequest.MediaDownloader.ProgressChanged += (MediaDownloader_ProgressChanged);
            {
                // Download
                do
                {
                    // A fresh stream each attempt, so a retried download does not append to bytes
                    // from the failed one.
                    downloadStream = new MemoryStream();
                    retryDownload = false;
                    ErrorMessage = null;
                    // Set on every attempt, so the retry carries the flag that the first request
                    // lacked.
                    downloadGetRequest.AcknowledgeAbuse = acknowledgeAbuse;

                    try
                    {
                        downloadGetRequest.Download(downloadStream);
                    }
                    catch (System.Exception exception)
                    {
                        ErrorMessage = exception.ToString();
                    }

                    downloadStream.Close();
                    downloadStream = null;

                    // If error, Try again
                    if (!string.IsNullOrEmpty(ErrorMessage))
                    {
                        if (!acknowledgeAbuse)
                        {
                            // The abuse case is found in the text of the exception: both markers
                            // must occur after position zero in its ToString output. The user is
                            // asked at most once, because after acknowledgeAbuse is set a second
                            // failure ends the loop with ErrorMessage still filled, and the
                            // completion handler then aborts.
                            int downloadErrorCode = ErrorMessage.IndexOf(@"[403]");
                            int downloadErrorCodeSub = ErrorMessage.IndexOf(@"[cannotDownloadAbusiveFile]");

                            // If error is danger file
                            if (0 < downloadErrorCode && 0 < downloadErrorCodeSub)
                            {
                                // The box is shown from the worker thread with no owner window,
                                // and it blocks the download until the user answers.
                                if (MessageBox.Show(stringManager.GetString("IDS_Warning_DownloadRisk"), stringManager.GetString("IDS_Download"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    acknowledgeAbuse = true;
                                    retryDownload = true;
                                }
                            }
                        }
                    }
                }
                while (retryDownload);
            }

            // The request is released once the loop ends, whether it succeeded or failed.
            downloadGetRequest = null;
        }

        /// <summary>
        /// Exports native documents to the matching office format and adds its extension to
        /// LocalPath; any other native type falls back to PDF with no extension added.
        /// </summary>
        private void RunDownloadWorker_Export(object sender, DoWorkEventArgs e)
        {
            // mimeType = application/pdf
            string exportMimeType = @"application/pdf";
            // Comparisons are exact. FileData.MimeType is not null here, since only the prefix
            // check in RunDownload routes to this method. The extension is appended blindly:
            // "report" becomes "report.docx", and "report.docx" would become "report.docx.docx".
            if (FileData.MimeType.CompareTo(Define.MimeType_GoogleDocument) == 0)
            {
                exportMimeType = Define.MimeType_MS_Office_DOCX;
                LocalPath = LocalPath + @".docx";
            }
            else if (FileData.MimeType.CompareTo(Define.MimeType_GoogleSpreadSheet) == 0)
            {
                exportMimeType = Define.MimeType_MS_Office_XLSX;
                LocalPath = LocalPath + @".xlsx";
            }
            else if (FileData.MimeType.CompareTo(Define.MimeType_GooglePresentation) == 0)
            {
                exportMimeType = Define.MimeType_MS_Office_PPTX;
                LocalPath = LocalPath + @".pptx";
            }
            else if (FileData.MimeType.CompareTo(Define.MimeType_GoogleDrawing) == 0)
            {
                exportMimeType = Define.MimeType_PNG;
                LocalPath = LocalPath + @".png";
            }

            ErrorMessage = null;
            downloadStream = new MemoryStream();
            // Export results carry no size, so transferFileSize stays zero and the bar only jumps
            // to 100 on completion.
            downloadExportRequest = driveService.Files.Export(FileData.Id, exportMimeType);
            downloadExportRequest.MediaDownloader.ProgressChanged += (MediaDownloader_ProgressChanged);

            try
            {
                downloadExportRequest.Download(downloadStream);
            }
            catch (System.Exception exception)
            {
                ErrorMessage = exception.ToString();
            }

            downloadStream.Close();
            downloadStream = null;
            downloadExportRequest = null;
        }

        private void MediaDownloader_ProgressChanged(Google.Apis.Download.IDownloadProgress obj)
        {
            switch (obj.Status)
            {
                // Percentages are computed against the Drive size. For example, 1024 of 4096 bytes
                // gives 25.
                case DownloadStatus.Downloading:
                    {
                        if (0 != transferFileSize)
                        {
                            var progress = (ulong)(100 * obj.BytesDownloaded) / transferFileSize;
                            transferWorker.ReportProgress((int)progress);
                        }
                    }
                    break;
                case DownloadStatus.Completed:
                    {
                        transferWorker.ReportProgress(100);

                        // Write to file
                        using (System.IO.FileStream fileStream = new System.IO.FileStream(LocalPath, FileMode.Create, FileAccess.ReadWrite))
                        {
                            downloadStream.WriteTo(fileStream);
                        }
                    }
                    break;
                // A download that fails without a Failed callback is still caught by the try
                // around Download, which fills ErrorMessage with the exception text.
                case DownloadStatus.Failed:
                    {
                        if (obj.Exception != null)
                        {
                            // ToString carries the "[403]" code and the reason that the retry looks for.
                            ErrorMessage = obj.Exception.ToString();
                        }
                        else
                        {
                            ErrorMessage = @"Download failed due to unknown reason";
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Takes the content type registered for the extension under HKEY_CLASSES_ROOT, or
        /// "application/unknown".
        /// </summary>
        private static string GetMimeType(string fileName)
        {
            // The extension is lowercased before lookup, so "Report.PDF" looks up ".pdf". A
            // missing key or value leaves the default.
            string mimeType = "application/unknown";
            string ext = Path.GetExtension(fileName).ToLower();
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(ext);
            if (regKey != null && regKey.GetValue("Content Type") != null)
                mimeType = regKey.GetValue("Content Type").ToString();
            if (regKey != null)
                regKey.Close();
            return mimeType;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts from Abort, so any failed condition below leaves the dialog aborted.
            DialogResult = DialogResult.Abort;
            // Success requires no recorded error and the written file length to equal the reported
            // Drive size. Exported files have no reported size, so any written file counts.
            if(!e.Cancelled && string.IsNullOrEmpty(ErrorMessage) && System.IO.File.Exists(LocalPath))
            {
                // Reopens the written file just to read its length. For example, a Drive size of
                // 2048 requires exactly 2048 bytes on disk.
                FileStream stream = System.IO.File.Open(LocalPath, FileMode.Open);
                if (stream != null)
                {
                    if(0 == transferFileSize || stream.Length == (long)transferFileSize)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    stream.Close();
                }
            }

            // Cleared so that the worker guards in RunUpload and RunDownload would let a new
            // transfer start.
            transferWorker = null;
            Close();
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress can pass 100 if more bytes arrive than the reported size, and the
            // ProgressBar setter throws for values above its maximum.
            progressBar.Value = Math.Min(e.ProgressPercentage, progressBar.Maximum);
        }

        /// <summary>
        /// Normally the workers have already closed and released downloadStream; this disposes it
        /// if the dialog goes away while a download still holds it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (downloadStream != null)
                {
                    downloadStream.Dispose();
                    downloadStream = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// ControlBox is off, so the title bar has no buttons. The dialog is meant to close from
        /// the completion handlers, and UseWaitCursor shows a busy cursor over the bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(334, 32);
            this.progressBar.TabIndex = 0;
            this.progressBar.UseWaitCursor = true;
            // 
            // FileTransferDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(334, 31);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileTransferDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TFO Google Drive";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
