/*
 * Models a spin button control for form data. SpinButtonModel forwards either constructor to
 * CommonControlData. Its properties getter dereferences the inherited m_control and passes the
 * control pointer to a new SpinButtonModelProperties, whose getters return CommonProperties values
 * unchanged. SpinButtonModelExtraDatas is empty.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// No fields and an empty constructor.
    /// </summary>
    public class SpinButtonModelExtraDatas
    {
        public SpinButtonModelExtraDatas() { }
    }

    /// <summary>
    /// Same members as ScrollBarModelProperties except LargeChange and ProportionalThumb, which
    /// this set does not override.
    /// </summary>
    public class SpinButtonModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// Hands the control pointer to CommonProperties and stores nothing itself.
        /// </summary>
        public unsafe SpinButtonModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override String BackColor
        {
            get
            {
                return base.BackColor;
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

        protected override int Delay
        {
            get
            {
                return base.Delay;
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
        /// ForeColor is a String like BackColor, not a numeric color value.
        /// </summary>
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

        /// <summary>
        /// Max and Min arrive from the base and are not checked against each other; no ordering
        /// between them is enforced here.
        /// </summary>
        protected override int Max
        {
            get
            {
                return base.Max;
            }
        }

        protected override int Min
        {
            get
            {
                return base.Min;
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

        /// <summary>
        /// Orientation is an int code passed through as is.
        /// </summary>
        protected override int Orientation
        {
            get
            {
                return base.Orientation;
            }
        }

        /// <summary>
        /// SmallChange is the only step size in this set; there is no LargeChange getter.
        /// </summary>
        protected override int SmallChange
        {
            get
            {
                return base.SmallChange;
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

        /// <summary>
        /// Closes the set with GroupID after ID and Name, all strings from the base.
        /// </summary>
        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class SpinButtonModel : CommonControlData
    {
        /// <summary>
        /// Wraps an existing control pointer; the overload below takes a root pointer with project,
        /// user form and control IDs.
        /// </summary>
        public unsafe SpinButtonModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe SpinButtonModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// Every read constructs a fresh SpinButtonModelProperties; two reads return two distinct
        /// objects.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new SpinButtonModelProperties(*m_control);
            }
        }

        /// <summary>
        /// Unchanged base type string.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// An empty try with base.Dispose in finally, so base disposal still happens if spin-button
        /// cleanup is added there and throws.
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
