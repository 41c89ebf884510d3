using System.Drawing;
using System.Windows.Forms;

namespace ValsaTia
{
    /// <summary>
    /// Maximize/restore button that swaps its icon and tooltip text according to the window state
    /// assigned to LastWindowState.
    /// </summary>
    public class DoubleButton : RoundButton
	{
		#region Fields

		/// <summary>
		/// Starts as Normal, the enum default, but no icon or tooltip is applied until
		/// LastWindowState is set.
		/// </summary>
		private FormWindowState lastWindowState;
		private Image maxBackgroundImage;
		private Image restoreBackgroundImage;
		private string maxToolTipText;
		private string restoreToolTipText;

		#endregion Fields

		#region Constructors

		public DoubleButton()
		{
			// The flag only becomes true once every setup step has run. If any step throws, the
			// finally block disposes the half-built control.
			bool constructed = false;

			try
			{
				DoubleBuffered = true;
				SetStyle(ControlStyles.SupportsTransparentBackColor, true);

				constructed = true;
			}
			finally
			{
				if (!constructed) Dispose(true);
			}
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets/Sets the background image to use when the form's WindowState is normal
		/// </summary>
		public Image MaxBackgroundImage
		{
			get { return maxBackgroundImage; }
			set { maxBackgroundImage = value; }
		}

		/// <summary>
		/// Gets/Sets the background image to use when the form's WindowState is maximized
		/// </summary>
		public Image RestoreBackgroundImage
		{
			get { return restoreBackgroundImage; }
			set { restoreBackgroundImage = value; }
		}

		/// <summary>
		/// Gets/Sets the tool tip to show when the forms WindowState is normal
		/// </summary>
		public string MaxToolTipText
		{
			get { return maxToolTipText; }
			set { maxToolTipText = value; }
		}

		/// <summary>
		/// Gets/Sets the tool tip to show when the forms WindowState is maximized
		/// </summary>
		public string RestoreToolTipText
		{
			get { return restoreToolTipText; }
			set { restoreToolTipText = value; }
		}

		/// <summary>
		/// Gets/Sets the last WindowState of the form
		/// </summary>
		public FormWindowState LastWindowState
		{
			get { return lastWindowState; }
			set
			{
				lastWindowState = value;

				// Minimized and any other state keep the current icon and tooltip.
				switch (value)
				{
					case FormWindowState.Normal:
						ToolTipText = MaxToolTipText;
						// The raw image is assigned without recolouring, so the state colours only
						// appear after the next mouse event or Opacity set.
						BackgroundImage = MaxBackgroundImage;
						break;

					case FormWindowState.Maximized:
						ToolTipText = RestoreToolTipText;
						BackgroundImage = RestoreBackgroundImage;
						break;
				}

				Invalidate();
			}
		}

		#endregion Properties
	}
}
