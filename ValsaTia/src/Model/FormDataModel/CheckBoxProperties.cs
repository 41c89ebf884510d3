/*
 * Exposes the property set of a check box control by overriding CommonProperties getters, each of
 * which returns the base value unchanged, so reading any of them gives the same result as on the
 * base class. The override list records which properties belong to a check box, and members of
 * CommonProperties not listed here are still inherited.
 */
using CefSharp;
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class CheckBoxProperties : CommonProperties
    {
        /// <summary>
        /// The control pointer is passed straight to the base constructor, and no
        /// check-box-specific state is kept.
        /// </summary>
        public unsafe CheckBoxProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// All of these overrides are protected, so they are reachable only from CommonProperties
        /// and types derived from it.
        /// </summary>
        protected override string Accelerator { get { return base.Accelerator; } }

        protected override int Alignment { get { return base.Alignment; } }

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

        protected override string Caption
        {
            get
            {
                return base.Caption;
            }
        }

        protected override string ControlSource
        {
            get
            {
                return base.ControlSource;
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
        /// Comes from CommonProperties.Font, which builds a new disposable IDEFont from the value
        /// at the control pointer on every read.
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
        /// GroupName and TripleState are redeclared here and in no other property set in this
        /// namespace.
        /// </summary>
        protected override string GroupName
        {
            get
            {
                return base.GroupName;
            }
        }

        /// <summary>
        /// Position and size are doubles here, while colours, icons and pictures come back as
        /// strings.
        /// </summary>
        protected override double Height { get { return base.Height; } }

        protected override int HelpContextID { get { return base.HelpContextID; } }

        protected override double Left { get { return base.Left; } }

        protected override bool Locked { get { return base.Locked; } }

        protected override string MouseIcon { get { return base.MouseIcon; } }

        protected override int MousePointer { get { return base.MousePointer; } }

        protected override string Picture { get { return base.Picture; } }

        protected override int PicturePosition { get { return base.PicturePosition; } }

        protected override int SpecialEffect { get { return base.SpecialEffect; } }

        protected override int TabIndex { get { return base.TabIndex; } }

        protected override bool TabStop { get { return base.TabStop; } }

        protected override string Tag { get { return base.Tag; } }

        protected override int TextAlign { get { return base.TextAlign; } }

        protected override double Top { get { return base.Top; } }

        protected override bool TripleState { get { return base.TripleState; } }

        protected override bool Visible { get { return base.Visible; } }

        protected override double Width { get { return base.Width; } }

        protected override bool WordWrap { get { return base.WordWrap; } }

        /// <summary>
        /// ID, Name and GroupID close the list in every property set in this namespace.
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
