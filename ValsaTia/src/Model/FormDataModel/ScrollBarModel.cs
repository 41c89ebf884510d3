/*
 * Describes a scroll bar control for form data. ScrollBarModel sends its constructor arguments on
 * to CommonControlData. Reading properties dereferences the inherited m_control and wraps the
 * control pointer in a new ScrollBarModelProperties, whose getters each return the
 * CommonProperties value unchanged. ScrollBarModelExtraDatas has no members beyond an empty
 * constructor.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// No state of its own.
    /// </summary>
    public class ScrollBarModelExtraDatas
    {
        public ScrollBarModelExtraDatas() { }
    }

    /// <summary>
    /// Its set covers range and stepping (Min, Max, SmallChange, LargeChange and Delay), plus
    /// Orientation and ProportionalThumb. It has no Font, Caption or Picture getter.
    /// </summary>
    public class ScrollBarModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// Only forwards the pointer; values are read by the base.
        /// </summary>
        public unsafe ScrollBarModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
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

        /// <summary>
        /// LargeChange and SmallChange are ints returned as the base gives them; no check against
        /// the Min to Max span is made here.
        /// </summary>
        protected override int LargeChange
        {
            get
            {
                return base.LargeChange;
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
        /// Max and Min are passed through separately, so nothing here enforces Min at or below Max.
        /// For Min 0 and Max 100, the set simply reports 100 and 0.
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

        protected override int Orientation
        {
            get
            {
                return base.Orientation;
            }
        }

        /// <summary>
        /// A bool straight from the base; the spin button set beside this one has no such getter.
        /// </summary>
        protected override bool ProportionalThumb
        {
            get
            {
                return base.ProportionalThumb;
            }
        }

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
        /// GroupID follows ID and Name as the last identity getter.
        /// </summary>
        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class ScrollBarModel : CommonControlData
    {
        /// <summary>
        /// Both constructors only forward to CommonControlData.
        /// </summary>
        public unsafe ScrollBarModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe ScrollBarModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// Builds a new ScrollBarModelProperties on every access, reading through the control
        /// pointer that m_control points to.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new ScrollBarModelProperties(*m_control);
            }
        }

        /// <summary>
        /// Returns base.type unchanged.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// The try is empty; base.Dispose sits in finally so it still runs if scroll-bar cleanup is
        /// added there and throws.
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
