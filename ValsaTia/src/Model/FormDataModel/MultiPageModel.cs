/*
 * Presents a multi-page control as form data with its own read-only property set. MultiPageModel
 * forwards its constructor arguments to CommonControlData. Each read of properties wraps the
 * control pointer reached through the inherited m_control in a new MultiPageModelProperties. That
 * class only overrides CommonProperties getters and returns the base values unchanged.
 * MultiPageModelExtraDatas is empty.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// No fields; construction does nothing.
    /// </summary>
    public class MultiPageModelExtraDatas
    {
        public MultiPageModelExtraDatas() { }
    }

    /// <summary>
    /// Its set covers tab layout (MultiRow, Style, TabFixedHeight, TabFixedWidth and
    /// TabOrientation) along with position, font and identity getters. It has no Caption, Picture
    /// or MouseIcon override.
    /// </summary>
    public class MultiPageModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// Hands the pointer to CommonProperties, which does all the reading.
        /// </summary>
        public unsafe MultiPageModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override String BackColor
        {
            get
            {
                return base.BackColor;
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
        /// Font is the one object-typed getter here, returning IDEFont.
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

        protected override bool MultiRow
        {
            get
            {
                return base.MultiRow;
            }
        }

        protected override int Style
        {
            get
            {
                return base.Style;
            }
        }

        /// <summary>
        /// Tab sizes are doubles like Height and Width, while TabOrientation and Style are int
        /// codes.
        /// </summary>
        protected override double TabFixedHeight
        {
            get
            {
                return base.TabFixedHeight;
            }
        }

        protected override double TabFixedWidth
        {
            get
            {
                return base.TabFixedWidth;
            }
        }

        protected override int TabIndex
        {
            get
            {
                return base.TabIndex;
            }
        }

        protected override int TabOrientation
        {
            get
            {
                return base.TabOrientation;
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

        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class MultiPageModel : CommonControlData
    {
        /// <summary>
        /// Both constructors only forward their arguments; this class adds no state.
        /// </summary>
        public unsafe MultiPageModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe MultiPageModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// A new MultiPageModelProperties is built on every read from the pointer behind m_control;
        /// the model keeps no copy.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new MultiPageModelProperties(*m_control);
            }
        }

        /// <summary>
        /// Passed through from CommonControlData without change.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// Empty try with base.Dispose in finally: any cleanup later added to the try cannot skip
        /// the base disposal, even by throwing.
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
