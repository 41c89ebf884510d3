/*
 * Exposes a label control's settings as a read-only property set and wraps the control itself as
 * form data. LabelModel's constructors hand either a control pointer or a root pointer plus
 * project, user form and control IDs to CommonControlData. Reading properties dereferences the
 * inherited m_control and builds a new LabelProperties around that control pointer.
 * LabelProperties only overrides CommonProperties getters, and each returns the base value
 * unchanged, so the values themselves come from the base class. LabelExtraDatas holds no state.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// Empty placeholder: it has no fields, and its constructor does nothing.
    /// </summary>
    public class LabelExtraDatas
    {
        public LabelExtraDatas() { }
    }

    /// <summary>
    /// Every getter here is protected and returns what CommonProperties returns. The class differs
    /// from its base only in which members it overrides; for a label these include caption, picture
    /// and word-wrap settings but no ControlSource.
    /// </summary>
    public class LabelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// Passes the control pointer straight to CommonProperties; this class keeps no pointer of
        /// its own.
        /// </summary>
        public unsafe LabelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override String Accelerator
        {
            get { return base.Accelerator; }
        }

        protected override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
        }

        /// <summary>
        /// Colors are typed as String here, while sizes and positions below are double and style
        /// codes are int; whatever formatting they carry comes from the base getters.
        /// </summary>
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

        protected override String BorderColor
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

        protected override String Caption
        {
            get
            {
                return base.Caption;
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
        /// Unlike its neighbours, this getter yields an IDEFont object rather than a string, number
        /// or bool.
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
        /// GroupID, ID and Name are overridden alongside the visual settings, so identity values
        /// come through the same pass-through getters.
        /// </summary>
        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class LabelModel : CommonControlData
    {
        public unsafe LabelModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe LabelModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// The getter is unsafe because it dereferences a pointer. It creates a new LabelProperties
        /// on every read, so nothing is cached, and each read gets a fresh object built from the
        /// current pointer behind m_control.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new LabelProperties(*m_control);
            }
        }

        /// <summary>
        /// Passes the base type through unchanged, unlike ImageModel, which returns a fixed
        /// literal.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// The empty try leaves room for label-specific cleanup; the finally block makes
        /// base.Dispose run even if such cleanup throws.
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
