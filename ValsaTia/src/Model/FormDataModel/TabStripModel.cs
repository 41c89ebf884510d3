/*
 * Reads tab-strip data from a native control pointer for the form model. TabStripModelExtraDatas
 * calls the control once, in its constructor, to get the tab count and then serves that stored
 * number. TabStripModelProperties passes the same pointer to CommonProperties, and every getter it
 * overrides returns the base value unchanged. The pointer must stay valid for at least as long as
 * both constructors run.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    // 탭 다중객체에 대한 정보 추가
    public class TabStripModelExtraDatas : CommonExtraDatas
    {
        #region Fields
        /// <summary>
        /// The host control's tab count, read when constructed.
        /// </summary>
        private int m_tabCount = 0;
        #endregion

        /// <summary>
        /// The base constructor runs with controlPtr before this body does. The body then
        /// dereferences the pointer with no null check, so the caller must pass a non-null pointer
        /// to a live control.
        /// </summary>
        public unsafe TabStripModelExtraDatas(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
            // The count is taken only once. If tabs are added to or removed from the control
            // later, m_tabCount keeps the old value until a new TabStripModelExtraDatas is built.
            m_tabCount = controlPtr->GetTabCount();
        }

        #region Properties
        /// <summary>
        /// Reported to the editor as the number of tab entries.
        /// </summary>
        public int tabDataLength
        {
            // Returns the stored snapshot and does not call back into the control. For example, a
            // strip built with three tabs keeps returning 3 even after a fourth tab is added.
            get { return m_tabCount; }
        }
        #endregion
    }

    // 속성
    public class TabStripModelProperties : CommonProperties
    {
        /// <summary>
        /// Tab strip properties mirror the multi-page tab layout fields but also carry the mouse
        /// fields.
        /// </summary>
        public unsafe TabStripModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// This override and every one below it only return the base getter's value. Deleting any
        /// of them leaves the result the same, and changing what the tab strip reports means
        /// editing that property's body here.
        /// </summary>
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
        /// Font is the only override here whose type is IDEFont rather than a string, number or
        /// bool. It is still returned straight from the base getter.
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

        /// <summary>
        /// MultiRow, Style, TabOrientation and the fixed tab sizes together decide how the tab
        /// headers are laid out.
        /// </summary>
        protected override bool MultiRow
        {
            get
            {
                return base.MultiRow;
            }

        }

        /// <summary>
        /// Style, like MultiRow and TabOrientation, is passed through as the raw value from the
        /// base, with no range check or mapping in this class.
        /// </summary>
        protected override int Style
        {
            get
            {
                return base.Style;
            }

        }

        /// <summary>
        /// The fixed tab sizes are doubles, like Height, Width, Left and Top, and come from the
        /// base without any rounding here.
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

        /// <summary>
        /// ID and Name follow the same pass-through pattern as the other properties, with no
        /// default applied when the base returns null.
        /// </summary>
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
        /// GroupID is a designer field; the tab strip's own model class is not in this file.
        /// </summary>
        protected override String GroupID
        { 
            // GroupID is the last override and, like the rest, simply forwards to the base.
            get
            {
                return base.GroupID;
            }
        }
    }
}
