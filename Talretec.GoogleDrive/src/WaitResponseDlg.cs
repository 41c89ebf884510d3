/*
 * Shows localised wait text while GoogleDriveMain.Open runs on a BackgroundWorker, which starts
 * once the dialog is visible. The completion handler sets the result unless Cancel has already set
 * isAbort and closed the dialog.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Talretec.GoogleDrive
{
    /// <summary>
    /// Modal dialog shown while the service is opened on a background worker: DialogResult OK when
    /// it opened, Abort when it did not, Cancel when the user cancelled (the open is aborted).
    /// </summary>
    [ComVisible(false)]
    internal class WaitResponseDlg : Form
    {
        private GoogleDriveMain googleDriveMain;
        private StringManager stringManager;
        private BackgroundWorker openWorker;
        private bool isAbort;

        public WaitResponseDlg(GoogleDriveMain googleDriveMain, StringManager stringManager)
        {
            InitializeComponent();
            this.googleDriveMain = googleDriveMain;
            this.stringManager = stringManager;
        }

        public bool IsAbort()
        {
            return isAbort;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = stringManager.GetString("IDS_ConnectionStatus");
            messageLabel.Text = stringManager.GetString("IDS_WaitResponse");
            cancelButton.Text = stringManager.GetString("IDS_Cancel");
        }

        /// <summary>
        /// The worker is created here so the open starts only after the dialog is on screen.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            openWorker = new BackgroundWorker();
            openWorker.DoWork += (sender, args) => args.Result = googleDriveMain.Open();
            // Raised on the UI thread that started the worker, so it can set DialogResult, which
            // closes the modal dialog.
            openWorker.RunWorkerCompleted += (sender, args) =>
            {
                if (isAbort == false)
                {
                    // Error is checked first because reading Result after DoWork threw raises an
                    // exception; a false return from Open also gives Abort.
                    DialogResult = (args.Error == null && (bool)args.Result) ? DialogResult.OK : DialogResult.Abort;
                }
            };
            openWorker.RunWorkerAsync();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // isAbort is set before Abort so the completion handler, whenever it runs, leaves
            // Cancel as the result.
            isAbort = true;
            googleDriveMain.Abort();
            DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code

        private Label messageLabel;
        private Button cancelButton;

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(310, 24);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(247, 42);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // WaitResponseDlg
            // 
            this.ClientSize = new System.Drawing.Size(334, 77);
            this.ControlBox = false;
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitResponseDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
