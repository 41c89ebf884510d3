using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;

namespace ValsaTia
{
    /// <summary>
    /// Rounded title-bar button whose background, border and icon colours follow a three-state
    /// mouse status: 0 normal, 1 hover, 2 pressed. Colour changes only take effect on the next
    /// mouse event or Opacity set, since the plain colour setters do not repaint.
    /// </summary>
    public class RoundButton : Control
    {

        #region "Fields"
        private int opacity;
        /// <summary>
        /// Holds 0 for normal, 1 for hovering and 2 for pressed; the Opacity setter, OnPaint and
        /// the mouse handlers all branch on these three values.
        /// </summary>
        private int mouseStatus;
        private ToolTip toolTip;
        private float borderThickness;
        private Color borderHoverColor;
        private Color borderPushColor;
        private int cornerRadius;
        private Color normalBackColor;
        private Color hoverBackColor;
        private Color pushBackColor;
        private Color normalImageColor;
        private Color hoverImageColor;
        private Color pushImageColor;
        private string toolTipText;
        private Color toolTipColor;

        #endregion "Fields"

        #region "Properties"
        /// <summary>
        /// Gets/Sets the border thickness
        /// </summary>
        public float BorderThickness
        {
            get { return this.borderThickness; }
            set { this.borderThickness = value; }
        }

        /// <summary>
        /// Gets/Sets the color of the border when the mouse pointer is hovering over the button
        /// </summary>
        public Color BorderHoverColor
        {
            get { return this.borderHoverColor; }
            set { this.borderHoverColor = value; }
        }

        /// <summary>
        /// Gets/sets the border color when the button is pressed.
        /// </summary>
        public Color BorderPushColor
        {
            get { return this.borderPushColor; }
            set { this.borderPushColor = value; }
        }

        /// <summary>
        /// Gets/Sets the corner radius of the button
        /// </summary>
        public int CornerRadius
        {
            get { return this.cornerRadius; }
            set { this.cornerRadius = value; }
        }

        /// <summary>
        /// Gets/Sets the background color of the button, if not hovering
        /// </summary>
        public Color NormalBackColor
        {
            get { return this.normalBackColor; }
            set { this.normalBackColor = value; }
        }

        /// <summary>
        /// Gets/Sets the background color of the button when it's hovering
        /// </summary>
        public Color HoverBackColor
        {
            get { return this.hoverBackColor; }
            set { this.hoverBackColor = value; }
        }

        /// <summary>
        /// Gets/Sets the background color of the button when pressed.
        /// The button is pressed if the left mouse button is pressed down on the button.
        /// </summary>
        public Color PushBackColor
        {
            get { return this.pushBackColor; }
            set { this.pushBackColor = value; }
        }

        /// <summary>
        /// Gets/Sets the normal image color.
        /// </summary>
        public Color NormalImageColor
        {
            get { return this.normalImageColor; }
            set { this.normalImageColor = value; }
        }

        /// <summary>
        /// Gets/Sets the image color when the mouse is hovering over the button
        /// </summary>
        public Color HoverImageColor
        {
            get { return this.hoverImageColor; }
            set { this.hoverImageColor = value; }
        }

        /// <summary>
        /// Gets/Sets the image color when the button is pressed
        /// </summary>
        public Color PushImageColor
        {
            get { return this.pushImageColor; }
            set { this.pushImageColor = value; }
        }

        /// <summary>
        /// Gets/Sets the tooltip of the button.
        /// </summary>
        public string ToolTipText
        {
            get { return this.toolTipText; }
            set { this.toolTipText = value; this.toolTip.SetToolTip(this, value); }
        }

        /// <summary>
        /// Gets/sets the tooltip color
        /// </summary>
        public Color ToolTipColor
        {
            get { return this.toolTipColor; }
            set { this.toolTipColor = value; }
        }

        /// <summary>
        /// Gets/sets the border and background colors opacity
        /// </summary>
        public int Opacity
        {
            // Opacity is fed straight to Color.FromArgb, so values outside 0..255 throw
            // ArgumentException. The default of 0 makes every colour fully transparent until
            // Opacity is set.
            get { return this.opacity; }
            set
            {
                this.opacity = value;

                // The stored colours are overwritten with the new alpha, so setting Opacity
                // permanently replaces their alpha channel. Colours assigned after Opacity keep
                // their own alpha until Opacity is set again.
                this.BorderHoverColor = Color.FromArgb(this.opacity, this.BorderHoverColor);
                this.BorderPushColor = Color.FromArgb(this.opacity, this.BorderPushColor);
                this.NormalBackColor = Color.FromArgb(this.opacity, this.NormalBackColor);
                this.HoverBackColor = Color.FromArgb(this.opacity, this.HoverBackColor);
                this.PushBackColor = Color.FromArgb(this.opacity, this.PushBackColor);
                this.NormalImageColor = Color.FromArgb(this.opacity, this.NormalImageColor);
                this.HoverImageColor = Color.FromArgb(this.opacity, this.HoverImageColor);
                this.PushImageColor = Color.FromArgb(this.opacity, this.PushImageColor);

                // Reapplies the colours for the current mouse state so the change shows
                // immediately instead of waiting for the next mouse event.
                switch (this.mouseStatus)
                {
                    case 0:
                        BackColor = Color.FromArgb(this.opacity, this.NormalBackColor);
                        // ColorReplaceImage recolours the current BackgroundImage, so every
                        // non-transparent pixel of the icon ends up in the single state colour.
                        BackgroundImage = ColorReplaceImage(this.NormalImageColor);
                        break;
                    case 1:
                        BackColor = Color.FromArgb(this.opacity, this.HoverBackColor);
                        BackgroundImage = ColorReplaceImage(this.HoverImageColor);
                        break;
                    case 2:
                        BackColor = Color.FromArgb(this.opacity, this.PushBackColor);
                        BackgroundImage = ColorReplaceImage(this.PushImageColor);
                        break;
                }

                this.Invalidate();
            }
        }
        #endregion

        #region "Construction"
        // 생성자
        public RoundButton()
        {
            this.opacity = 0;
            this.mouseStatus = 0;
            this.toolTip = new ToolTip();

            // The flag only becomes true once every setup step has run. If any step throws, the
            // finally block disposes the half-built control, including the tooltip already
            // created.
            bool constructed = false;

            try
            {
                DoubleBuffered = true;
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                // Owner drawing lets OnToolTipDraw paint the tooltip background in ToolTipColor
                // instead of the system colour.
                this.toolTip.OwnerDraw = true;
                this.toolTip.Draw += new DrawToolTipEventHandler(OnToolTipDraw);

                constructed = true;
            }
            finally
            {
                if (!constructed)
                    this.Dispose(true);
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Paint event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw background
            int x, y;
            Rectangle rect = this.ClientRectangle;

            // A radius of 0 or less leaves Region untouched, so the control keeps its rectangular
            // shape or any region set earlier.
            switch (this.CornerRadius > 0)
            {
                case true:
                    using (var path = new GraphicsPath())
                    {
                        // CornerRadius is passed as the arc's bounding width and height, so it
                        // acts as the corner diameter. For example, a value of 10 gives corners
                        // with a 5-pixel radius.
                        path.AddArc(rect.X, rect.Y, this.CornerRadius, this.CornerRadius, 180, 90);
                        x = rect.X - this.CornerRadius;
                        path.AddArc(rect.Width + x, rect.Y, this.CornerRadius, this.CornerRadius, 270, 90);
                        y = rect.Y - this.CornerRadius;
                        x = rect.X - this.CornerRadius;
                        // The bottom and right arcs are pulled in by one pixel so the shape ends
                        // inside the last pixel row and column. For a 30x30 control with
                        // CornerRadius 10, the bottom-right arc box starts at (19, 19).
                        path.AddArc(x + rect.Width - 1, rect.Height + y, this.CornerRadius, this.CornerRadius, 0, 90);
                        y = rect.Y - this.CornerRadius;
                        path.AddArc(rect.X, y + rect.Height - 1, this.CornerRadius, this.CornerRadius, 90, 90);
                        path.CloseAllFigures();
                        // Clipping the control to the path is what makes the corners transparent
                        // to clicks and painting. A new Region is assigned on every paint.
                        Region = new Region(path);
                    }

                    break;
                default:
                    break;
            }

            //draw border
            switch (this.BorderThickness > 0.0f)
            {
                case true:
                    switch (this.mouseStatus)
                    {
                        // The border is drawn only while hovering or pressed. In the normal state
                        // there is no border even when BorderThickness is positive.
                        case 0:
                            break;

                        default:
                            // Any status other than 1 is treated as pressed and uses
                            // BorderPushColor.
                            var pen = new Pen(this.mouseStatus == 1 ? this.BorderHoverColor : this.BorderPushColor, this.BorderThickness);
                            var path = new GraphicsPath();
                            path.AddArc(rect.X, rect.Y, this.CornerRadius, this.CornerRadius, 180, 90);
                            x = rect.X - this.CornerRadius;
                            path.AddArc(x + rect.Width - 1, rect.Y, this.CornerRadius, this.CornerRadius, 270, 90);
                            y = rect.Y - this.CornerRadius;
                            x = rect.X - this.CornerRadius;
                            path.AddArc(x + rect.Width - 1, y + rect.Height - 1, this.CornerRadius, this.CornerRadius, 0, 90);
                            y = rect.Y - this.CornerRadius;
                            path.AddArc(rect.X, y + rect.Height - 1, this.CornerRadius, this.CornerRadius, 90, 90);
                            path.CloseAllFigures();
                            e.Graphics.DrawPath(pen, path);
                            path.Dispose();
                            pen.Dispose();
                            break;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.OnMouseEnter event.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            this.mouseStatus = 1;
            this.BackColor = this.HoverBackColor;
            this.BackgroundImage = ColorReplaceImage(this.HoverImageColor);
            this.Invalidate();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.OnMouseLeave event.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.mouseStatus = 0;
            this.BackColor = this.NormalBackColor;
            this.BackgroundImage = ColorReplaceImage(this.NormalImageColor);
            this.Invalidate();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.OnMouseDown event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e) // MouseEventArgs
        {
            // Only the left button changes the pressed look. Other buttons return before
            // base.OnMouseDown, so the MouseDown event is not raised for them either.
            if (e.Button != MouseButtons.Left)
                return;

            base.OnMouseDown(e);
            this.mouseStatus = 2;
            this.BackColor = this.PushBackColor;
            this.BackgroundImage = ColorReplaceImage(this.PushImageColor);
            this.Invalidate();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.OnMouseUp event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e) // MouseEventArgs
        {
            if (e.Button != MouseButtons.Left)
                return;

            base.OnMouseUp(e);

            // Releasing over the button returns it to the hover look. Releasing after dragging off
            // it returns it to normal, because the mouse capture delivers MouseUp even outside the
            // client area.
            if (ClientRectangle.Contains(e.Location))
            {
                this.mouseStatus = 1;
                this.BackColor = this.HoverBackColor;
                this.BackgroundImage = ColorReplaceImage(this.HoverImageColor);
            }
            else
            {
                this.mouseStatus = 0;
                this.BackColor = this.NormalBackColor;
                this.BackgroundImage = ColorReplaceImage(this.NormalImageColor);
            }

            this.Invalidate();
        }

        private void OnToolTipDraw(object sender, DrawToolTipEventArgs e)
        {
            // Drawing the tooltip's background, border and text is done entirely here, so tooltips
            // render only while OwnerDraw stays true.
            if (!this.toolTip.OwnerDraw)
                return;

            this.toolTip.BackColor = this.ToolTipColor;
            e.DrawBackground();
            e.DrawBorder();
            e.DrawText();
        }

        /// <summary>
        /// Replaces the image colors with the input color and returns the new modified image
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private Image ColorReplaceImage(Color color)
        {
            // Returns null when there is no BackgroundImage. Callers assign the result back to
            // BackgroundImage, so a button without an icon stays without one.
            Bitmap image = null;

            if (BackgroundImage != null)
            {
                // Working on a copy of the current image means each state change recolours the
                // previous result. This is lossless because only the alpha test decides which
                // pixels get repainted, and a repainted pixel keeps an alpha of at least 1.
                image = new Bitmap(this.BackgroundImage);

                for (int x = 0, u = image.Width; x < u; x++)
                {
                    for (int y = 0, v = image.Height; y < v; y++)
                    {
                        Color pixel = image.GetPixel(x, y);
                        // Every pixel with any alpha is set to the flat colour, including its
                        // alpha, so anti-aliased edges lose their partial transparency. The loop
                        // costs one GetPixel per pixel, which adds up on large images.
                        if (pixel.A != 0)
                            image.SetPixel(x, y, Color.FromArgb(Math.Max((int)color.A, 1), color));
                    }
                }
            }

            return image;
        }

        #endregion "Methods"
    }
}
