/*
 * Exposes the property set of a command button by overriding CommonProperties getters, each
 * returning the base value unchanged, so the override list alone marks what belongs to a button.
 * The shared members cover caption, colours, font, picture, position and tab order.
 */
using CefSharp;
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class CommandButtonModelProperties : CommonProperties
    {
        /// <summary>
        /// Passes the control pointer through to the base, and no button-specific state is stored.
        /// </summary>
        public unsafe CommandButtonModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override string Accelerator
        {
            get
            {
                return base.Accelerator;
            }
        }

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
        /// Cancel, Default and TakeFocusOnClick are redeclared only in this property set.
        /// </summary>
        protected override bool Cancel
        {
            get
            {
                return base.Cancel;
            }
        }

        /// <summary>
        /// Caption and Accelerator are shared with the check box set, but unlike that set, no
        /// Alignment, ControlSource, GroupName, SpecialEffect, TextAlign or TripleState override
        /// appears here.
        /// </summary>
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

        protected override bool Default
        {
            get
            {
                return base.Default;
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
        /// Returns the base Font, which is a new disposable IDEFont built on every read.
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
        /// Geometry members are doubles, while MouseIcon and Picture are strings.
        /// </summary>
        protected override double Height { get { return base.Height; } }

        protected override int HelpContextID { get { return base.HelpContextID; } }

        protected override double Left { get { return base.Left; } }

        protected override bool Locked { get { return base.Locked; } }

        protected override string MouseIcon { get { return base.MouseIcon; } }

        protected override int MousePointer { get { return base.MousePointer; } }

        /// <summary>
        /// PicturePosition is an int read alongside the string Picture, and nothing here ties the
        /// two together.
        /// </summary>
        protected override string Picture { get { return base.Picture; } }

        protected override int PicturePosition { get { return base.PicturePosition; } }

        protected override int TabIndex { get { return base.TabIndex; } }

        protected override bool TabStop { get { return base.TabStop; } }

        protected override string Tag { get { return base.Tag; } }

        /// <summary>
        /// Like the others it is protected, so only CommonProperties and its derived types can read
        /// it.
        /// </summary>
        protected override bool TakeFocusOnClick
        {
            get
            {
                return base.TakeFocusOnClick;
            }
        }

        protected override double Top { get { return base.Top; } }

        protected override bool Visible { get { return base.Visible; } }

        protected override double Width { get { return base.Width; } }

        protected override bool WordWrap { get { return base.WordWrap; } }

        /// <summary>
        /// ID, Name and GroupID close the list here, as in the other property sets.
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
