/*
 * Models an option button for form data. OptionButtonModel passes either a control pointer or a
 * root pointer with project, user form and control IDs to CommonControlData. Its properties getter
 * dereferences the inherited m_control and wraps that control pointer in a new
 * OptionButtonModelProperties. Each getter in that class returns the CommonProperties value
 * unchanged, so the class only decides which members are overridden. OptionButtonModelExtraDatas
 * has no state.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// Carries no data; only a do-nothing constructor.
    /// </summary>
    public class OptionButtonModelExtraDatas
    {
        public OptionButtonModelExtraDatas() { }
    }

    /// <summary>
    /// Mixes label-like members such as Caption, Picture and WordWrap with input members such as
    /// ControlSource, GroupName, Locked and TripleState.
    /// </summary>
    public class OptionButtonModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// Forwards the pointer to CommonProperties; every getter below reads through the base.
        /// </summary>
        public unsafe OptionButtonModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// Written on one line, but it behaves like the others: a straight return of the base
        /// value.
        /// </summary>
        protected override String Accelerator
        {
            get { return base.Accelerator; }
        }

        protected override int Alignment
        {
            get
            {
                return base.Alignment;
            }
        }

        protected override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
        }

        protected override String BackColor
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

        protected override String Caption
        {
            get
            {
                return base.Caption;
            }
        }

        protected override String ControlSource
        {
            get
            {
                return base.ControlSource;
            }
        }

        protected override String ControlTipText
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
        /// IDEFont is the only getter type here that is an object rather than a string, number or
        /// bool.
        /// </summary>
        protected override IDEFont Font
        {
            get
            {
                return base.Font;
            }
        }

        protected override String ForeColor
        {
            get
            {
                return base.ForeColor;
            }
        }

        /// <summary>
        /// GroupName and GroupID are separate getters, each passed through on its own; this class
        /// does not relate one to the other.
        /// </summary>
        protected override String GroupName
        {
            get
            {
                return base.GroupName;
            }
        }

        protected override double Height
        {
            get
            {
                return base.Height;
            }
        }

        protected override int HelpContextID
        {
            get
            {
                return base.HelpContextID;
            }
        }

        protected override double Left
        {
            get
            {
                return base.Left;
            }
        }

        protected override bool Locked
        {
            get
            {
                return base.Locked;
            }
        }

        protected override String MouseIcon
        {
            get
            {
                return base.MouseIcon;
            }
        }

        protected override int MousePointer
        {
            get
            {
                return base.MousePointer;
            }
        }

        protected override String Picture
        {
            get
            {
                return base.Picture;
            }
        }

        protected override int PicturePosition
        {
            get
            {
                return base.PicturePosition;
            }
        }

        protected override int SpecialEffect
        {
            get
            {
                return base.SpecialEffect;
            }
        }

        protected override int TabIndex
        {
            get
            {
                return base.TabIndex;
            }
        }

        protected override bool TabStop
        {
            get
            {
                return base.TabStop;
            }
        }

        protected override String Tag
        {
            get
            {
                return base.Tag;
            }
        }

        protected override int TextAlign
        {
            get
            {
                return base.TextAlign;
            }
        }

        protected override double Top
        {
            get
            {
                return base.Top;
            }
        }

        /// <summary>
        /// A bool passed through as is; this option-button set is the only one in these files that
        /// overrides it.
        /// </summary>
        protected override bool TripleState
        {
            get
            {
                return base.TripleState;
            }
        }

        protected override bool Visible
        {
            get
            {
                return base.Visible;
            }
        }

        protected override double Width
        {
            get
            {
                return base.Width;
            }
        }

        protected override bool WordWrap
        {
            get
            {
                return base.WordWrap;
            }
        }
        
        protected override string ID
        {
            get
            {
                return base.ID;
            }
        }

        protected override string Name
        {
            get
            {
                return base.Name;
            }
        }

        /// <summary>
        /// Last of the identity getters after ID and Name, and like them a string straight from the
        /// base.
        /// </summary>
        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class OptionButtonModel : CommonControlData
    {
        /// <summary>
        /// Wraps a control pointer already in hand; the overload below takes a root pointer plus
        /// project, user form and control IDs instead.
        /// </summary>
        public unsafe OptionButtonModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
              : base(pTalretecVBAHIControl) { }
        public unsafe OptionButtonModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
              : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// Every read allocates a new OptionButtonModelProperties over the current control pointer,
        /// so callers should not expect the same instance twice.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new OptionButtonModelProperties(*m_control);
            }
        }

        /// <summary>
        /// The type string is the base one, unchanged.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// Cleanup specific to option buttons would go in the empty try; the finally makes
        /// base.Dispose run even if that cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {

            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
