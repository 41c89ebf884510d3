/*
 * Builds a borderless IDE window that draws its own title bar, with a title label and close and
 * maximize/restore buttons. The close action and the message box are public delegates, so other
 * code can replace them. The buttons and the title follow the form's state through its Resize and
 * TextChanged events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalretecVBAHI;

namespace ValsaTia
{
    /// <summary>
    /// The IDE window: a title bar with its close and maximize/restore buttons over the page.
    /// </summary>
    public class TalretecVBAIDEForm : TalretecVBAIDEBase
    {
        /// <summary>
        /// The close button calls this field when it is clicked, not the method it first held.
        /// Replacing the delegate therefore changes what the button does.
        /// </summary>
        public Action UseCloseIDE;

        /// <summary>
        /// (text, MessageBoxTypes, MessageBoxButton) to the DialogResult's number.
        /// </summary>
        public Func<string, int, int, int> UseMessageBox;

        private Label m_Title = new Label();
        private RoundButton m_CloseButton = new RoundButton();
        private DoubleButton m_MaxButton = new DoubleButton();

        public unsafe TalretecVBAIDEForm(ITalretecVBAHIRoot* pTalretecVBAHIRoot) : base(pTalretecVBAHIRoot)
        {
            UseCloseIDE = Close;
            // The integers are cast straight to MessageBoxButtons and MessageBoxIcon, and the
            // DialogResult is cast back to int. Callers must pass the enums' numeric values.
            UseMessageBox = (text, type, button) => (int)MessageBox.Show(this, text, IDEAppText, (MessageBoxButtons)button, (MessageBoxIcon)type);

            // With no border the system caption is gone, so the panel built below is the only
            // title bar.
            FormBorderStyle = FormBorderStyle.None;
            Panel titleBar = new Panel { Dock = DockStyle.Top, Height = 30 };
            m_Title.Dock = DockStyle.Fill;
            titleBar.Controls.Add(m_Title);
            // WinForms docks from the last-added control back. The close button ends up rightmost,
            // the max button to its left, and the title, added first, fills what is left.
            foreach (RoundButton button in new RoundButton[] { m_MaxButton, m_CloseButton })
            {
                button.Dock = DockStyle.Right;
                button.Width = 30;
                button.CornerRadius = 6;
                button.BorderThickness = 1;
                button.NormalBackColor = SystemColors.Control;
                button.HoverBackColor = Color.LightGray;
                button.PushBackColor = Color.DarkGray;
                button.BorderHoverColor = Color.Gray;
                button.BorderPushColor = Color.DimGray;
                button.Opacity = 255;
                titleBar.Controls.Add(button);
            }
            m_CloseButton.ToolTipText = "Close";
            m_MaxButton.MaxToolTipText = "Maximize";
            m_MaxButton.RestoreToolTipText = "Restore";
            m_MaxButton.LastWindowState = WindowState;
            Controls.Add(titleBar);

            m_CloseButton.Click += (sender, e) => UseCloseIDE();
            m_MaxButton.Click += (sender, e) => WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            // This keeps LastWindowState current after every size change, including the change
            // made by the max button itself.
            Resize += (sender, e) => m_MaxButton.LastWindowState = WindowState;
            TextChanged += (sender, e) => m_Title.Text = Text;
        }
    }
}
