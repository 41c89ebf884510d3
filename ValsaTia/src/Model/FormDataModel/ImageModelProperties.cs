/*
 * Exposes the property set of an image control by overriding CommonProperties getters, each
 * returning the base value unchanged, so only the choice of overrides sets it apart from the base.
 */
using CefSharp;
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class ImageModelProperties : CommonProperties
    {
        /// <summary>
        /// Passes the control pointer straight to the base constructor and keeps no state of its
        /// own.
        /// </summary>
        public unsafe ImageModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// Unlike the other property sets here, this one redeclares no Font, ForeColor,
        /// HelpContextID, TabIndex or TabStop, though the inherited members remain.
        /// </summary>
        protected override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
        }

        protected override string BackColor
        {
            get
            {
                return base.BackColor;
            }
        }

        protected override int BackStyle
        {
            get
            {
                return base.BackStyle;
            }
        }

        /// <summary>
        /// BorderColor is a string and BorderStyle an int, matching the frame and combo box sets.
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

        protected override string ControlTipText
        {
            get
            {
                return base.ControlTipText;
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
        /// Geometry members are doubles, while MouseIcon and Picture are strings.
        /// </summary>
        protected override double Height { get { return base.Height; } }

        protected override double Left { get { return base.Left; } }

        protected override string MouseIcon { get { return base.MouseIcon; } }

        protected override int MousePointer { get { return base.MousePointer; } }

        protected override string Picture { get { return base.Picture; } }

        /// <summary>
        /// PictureAlignment, PictureSizeMode and PictureTiling are shared only with the frame set.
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

        protected override int SpecialEffect { get { return base.SpecialEffect; } }

        protected override string Tag { get { return base.Tag; } }

        protected override double Top { get { return base.Top; } }

        protected override bool Visible { get { return base.Visible; } }

        protected override double Width { get { return base.Width; } }

        /// <summary>
        /// ID, Name and GroupID close the list, as in the other property sets.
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
