/*
 * Describes a list control for form data. ListModel wraps the native control, and
 * ListModelProperties lists the getters that make up its property set. Either ListModel
 * constructor forwards to CommonControlData. properties then dereferences the inherited m_control
 * and builds a new ListModelProperties around the resulting control pointer, which
 * CommonProperties reads from. Every getter in ListModelProperties returns the base value
 * unchanged, and ListModelExtraDatas carries no data.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// Holds nothing; its only member is an empty constructor.
    /// </summary>
    public class ListModelExtraDatas
    {
        public ListModelExtraDatas() { }
    }

    /// <summary>
    /// Compared with LabelProperties, it adds list-data members such as BoundColumn, ColumnCount,
    /// RowSource, MultiSelect and TopIndex, and leaves out Caption and Picture. Each value still
    /// comes from CommonProperties.
    /// </summary>
    public class ListModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// All reads go through the base, which receives this control pointer.
        /// </summary>
        public unsafe ListModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override String BackColor
        {
            get
            {
                return base.BackColor;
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

        /// <summary>
        /// BoundColumn, ColumnCount and the other column settings come straight from the base as
        /// int, bool or String. ColumnWidths stays a single String rather than being split here.
        /// </summary>
        protected override int BoundColumn
        {
            get
            {
                return base.BoundColumn;
            }
        }

        protected override int ColumnCount
        {
            get
            {
                return base.ColumnCount;
            }
        }

        protected override bool ColumnHeads
        {
            get
            {
                return base.ColumnHeads;
            }
        }

        protected override String ColumnWidths
        {
            get
            {
                return base.ColumnWidths;
            }
        }

        /// <summary>
        /// Source references are strings, ControlSource here and RowSource further down, and both
        /// are returned exactly as the base gives them.
        /// </summary>
        protected override string ControlSource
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
        /// The one getter of a non-primitive type: it returns an IDEFont object.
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

        protected override int IMEMode
        {
            get
            {
                return base.IMEMode;
            }
        }

        protected override bool IntegralHeight
        {
            get
            {
                return base.IntegralHeight;
            }
        }

        protected override double Left
        {
            get
            {
                return base.Left;
            }
        }

        protected override int ListStyle
        {
            get
            {
                return base.ListStyle;
            }
        }

        protected override bool Locked
        {
            get
            {
                return base.Locked;
            }
        }

        protected override int MatchEntry
        {
            get
            {
                return base.MatchEntry;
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
        /// Typed as int rather than bool, so callers get a numeric code.
        /// </summary>
        protected override int MultiSelect
        {
            get
            {
                return base.MultiSelect;
            }
        }

        protected override string RowSource
        {
            get
            {
                return base.RowSource;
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

        protected override string Text
        {
            get
            {
                return base.Text;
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
        /// TopIndex is an int taken as is; no range check against ColumnCount or the list length
        /// happens here.
        /// </summary>
        protected override int TopIndex
        {
            get
            {
                return base.TopIndex;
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
        /// GroupID closes the set after ID and Name, as in the other property classes here apart
        /// from PageModelProperties.
        /// </summary>
        protected override String GroupID
        {
            get
            {
                return base.GroupID;
            }
        }
    }

    public class ListModel : CommonControlData
    {
        /// <summary>
        /// Wraps an existing control pointer; the other constructor passes a root pointer with
        /// project, user form and control IDs instead.
        /// </summary>
        public unsafe ListModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe ListModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// Builds a fresh ListModelProperties each time it is read; nothing is stored on the model.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new ListModelProperties(*m_control);
            }
        }

        /// <summary>
        /// Returns base.type unchanged; among these models only ImageModel sets its own literal.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// Nothing list-specific is released here; the try/finally makes base.Dispose run even if
        /// code added inside the try throws.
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
