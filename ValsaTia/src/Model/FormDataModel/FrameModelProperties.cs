/*
 * Exposes the property set of a frame by overriding CommonProperties getters, each returning the
 * base value unchanged, so the set of overrides alone distinguishes it from the base. Alongside
 * the shared members it redeclares scrolling, picture layout, zoom and cycle members.
 */
using CefSharp;
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class FrameModelProperties : CommonProperties
    {
        /// <summary>
        /// The control pointer is handed to the base constructor, and no frame-specific state is
        /// kept.
        /// </summary>
        public unsafe FrameModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// No AutoSize, BackStyle, Locked or WordWrap override appears here, unlike the check box
        /// and button sets.
        /// </summary>
        protected override string BackColor
        {
            get
            {
                return base.BackColor;
            }
        }

        /// <summary>
        /// BorderColor is a string like BackColor and ForeColor, while BorderStyle is an int.
        /// </summary>
        protected override string BorderColor
        {
            get
            {
                return base.BorderColor;
            }
        }

        protected override int BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
        }

        protected override string Caption
        {
            get
            {
                return base.Caption;
            }
        }

        protected override string ControlTipText
        {
            get
            {
                return base.ControlTipText;
            }
        }

        /// <summary>
        /// Cycle, KeepScrollBarsVisible, ScrollBars, the four Scroll position and size members, and
        /// Zoom are redeclared only in this property set.
        /// </summary>
        protected override int Cycle
        {
            get
            {
                return base.Cycle;
            }
        }

        protected override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
        }

        /// <summary>
        /// Returns the base Font, a new disposable IDEFont built on every read.
        /// </summary>
        protected override IDEFont Font
        {
            get
            {
                return base.Font;
            }
        }

        protected override string ForeColor
        {
            get
            {
                return base.ForeColor;
            }
        }

        /// <summary>
        /// Height, Left, Top and Width are doubles, matching ScrollHeight, ScrollLeft, ScrollTop
        /// and ScrollWidth.
        /// </summary>
        protected override double Height { get { return base.Height; } }

        protected override int HelpContextID { get { return base.HelpContextID; } }

        protected override int KeepScrollBarsVisible
        {
            get
            {
                return base.KeepScrollBarsVisible;
            }
        }

        protected override double Left { get { return base.Left; } }

        protected override string MouseIcon { get { return base.MouseIcon; } }

        protected override int MousePointer { get { return base.MousePointer; } }

        protected override string Picture { get { return base.Picture; } }

        /// <summary>
        /// PictureAlignment, PictureSizeMode and PictureTiling are shared with the image set, and
        /// frames and images are the only sets that redeclare them.
        /// </summary>
        protected override int PictureAlignment
        {
            get
            {
                return base.PictureAlignment;
            }
        }

        protected override int PictureSizeMode
        {
            get
            {
                return base.PictureSizeMode;
            }
        }

        protected override bool PictureTiling
        {
            get
            {
                return base.PictureTiling;
            }
        }

        protected override int ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
        }

        /// <summary>
        /// The Scroll members are doubles like the other geometry values, not ints like ScrollBars.
        /// </summary>
        protected override double ScrollHeight
        {
            get
            {
                return base.ScrollHeight;
            }
        }

        protected override double ScrollLeft
        {
            get
            {
                return base.ScrollLeft;
            }
        }

        protected override double ScrollTop
        {
            get
            {
                return base.ScrollTop;
            }
        }

        protected override double ScrollWidth
        {
            get
            {
                return base.ScrollWidth;
            }
        }

        protected override int SpecialEffect { get { return base.SpecialEffect; } }

        protected override int TabIndex { get { return base.TabIndex; } }

        protected override bool TabStop { get { return base.TabStop; } }

        protected override string Tag { get { return base.Tag; } }

        protected override double Top { get { return base.Top; } }

        protected override bool Visible { get { return base.Visible; } }

        protected override double Width { get { return base.Width; } }

        /// <summary>
        /// Zoom is an int returned straight from the base.
        /// </summary>
        protected override int Zoom { get { return base.Zoom; } }

        /// <summary>
        /// ID, Name and GroupID end the list, as in the other property sets.
        /// </summary>
        protected override string ID
        {
            get { return base.ID; }
        }

        protected override string Name
        {
            get { return base.Name; }
        }

        protected override string GroupID
        {
            get { return base.GroupID; }
        }
    }
}
