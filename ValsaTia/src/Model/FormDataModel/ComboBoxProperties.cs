/*
 * Exposes the property set of a combo box by overriding CommonProperties getters. Every override
 * here just returns the base value, so the class differs from its base only in which members it
 * redeclares. Besides the shared layout and appearance members, it redeclares list and text
 * members such as row source, bound and text columns, column layout, matching and the drop button.
 */
using CefSharp;
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public class ComboBoxProperties : CommonProperties
    {
        /// <summary>
        /// The control pointer goes straight to the base constructor, and this class keeps no state
        /// of its own.
        /// </summary>
        public unsafe ComboBoxProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        /// <summary>
        /// No Caption, Accelerator, Picture or PicturePosition override appears here, unlike the
        /// check box and button sets.
        /// </summary>
        protected override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
        }

        /// <summary>
        /// AutoTab, AutoWordSelect, DragBehavior, EnterFieldBehavior, HideSelection, IMEMode,
        /// MaxLength, SelectionMargin and Text are redeclared by no other property set in this
        /// namespace.
        /// </summary>
        protected override bool AutoTab
        {
            get
            {
                return base.AutoTab;
            }
        }

        protected override bool AutoWordSelect
        {
            get
            {
                return base.AutoWordSelect;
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
        /// BorderColor is a string like the other colour members, while BorderStyle, like the other
        /// style selectors, is an int.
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

        /// <summary>
        /// BoundColumn, ColumnCount, ColumnHeads, ColumnWidths, ListRows, ListStyle, ListWidth,
        /// RowSource, TextColumn and TopIndex appear only in this property set.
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
            get { return base.ColumnCount; }
        }

        protected override bool ColumnHeads
        {
            get { return base.ColumnHeads; }
        }

        /// <summary>
        /// ColumnWidths is typed as a string, unlike the double-typed Width.
        /// </summary>
        protected override string ColumnWidths
        {
            get { return base.ColumnWidths; }
        }

        protected override string ControlSource
        {
            get { return base.ControlSource; }
        }

        protected override string ControlTipText
        {
            get { return base.ControlTipText; }
        }

        protected override int DragBehavior
        {
            get { return base.DragBehavior; }
        }

        protected override int DropButtonStyle
        {
            get { return base.DropButtonStyle; }
        }

        protected override bool Enabled
        {
            get { return base.Enabled; }
        }

        protected override int EnterFieldBehavior
        {
            get { return base.EnterFieldBehavior; }
        }

        /// <summary>
        /// Returns the base Font, which constructs a new disposable IDEFont on each read.
        /// </summary>
        protected override IDEFont Font
        {
            get { return base.Font; }
        }

        protected override string ForeColor
        {
            get { return base.ForeColor; }
        }

        /// <summary>
        /// Height, Left, Top and Width are doubles.
        /// </summary>
        protected override double Height
        {
            get { return base.Height; }
        }

        protected override int HelpContextID { get { return base.HelpContextID; } }

        protected override bool HideSelection
        {
            get { return base.HideSelection; }
        }

        protected override int IMEMode
        {
            get { return base.IMEMode; }
        }

        protected override double Left
        {
            get { return base.Left; }
        }

        protected override int ListRows
        {
            get { return base.ListRows; }
        }

        protected override int ListStyle
        {
            get { return base.ListStyle; }
        }

        /// <summary>
        /// ListWidth is a string even though Width is a double, so code that reads the two cannot
        /// treat them alike.
        /// </summary>
        protected override string ListWidth
        {
            get { return base.ListWidth; }
        }

        protected override bool Locked
        {
            get { return base.Locked; }
        }

        protected override int MatchEntry
        {
            get { return base.MatchEntry; }
        }

        /// <summary>
        /// MatchEntry and MatchRequired are separate int members, and this class neither combines
        /// nor checks them.
        /// </summary>
        protected override int MatchRequired
        {
            get { return base.MatchRequired; }
        }

        protected override int MaxLength
        {
            get { return base.MaxLength; }
        }

        protected override string MouseIcon
        {
            get { return base.MouseIcon; }
        }

        protected override int MousePointer { get { return base.MousePointer; } }

        protected override string RowSource
        {
            get { return base.RowSource; }
        }

        protected override bool SelectionMargin
        {
            get { return base.SelectionMargin; }
        }

        protected override int ShowDropButtonWhen
        {
            get { return base.ShowDropButtonWhen; }
        }

        protected override int SpecialEffect
        {
            get { return base.SpecialEffect; }
        }

        /// <summary>
        /// Style and ShowDropButtonWhen, like DropButtonStyle, return ints straight from the base.
        /// </summary>
        protected override int Style
        {
            get { return base.Style; }
        }

        protected override int TabIndex
        {
            get { return base.TabIndex; }
        }

        protected override bool TabStop
        {
            get { return base.TabStop; }
        }

        protected override string Tag
        {
            get { return base.Tag; }
        }

        protected override string Text
        {
            get { return base.Text; }
        }

        protected override int TextAlign
        { get { return base.TextAlign; } }

        protected override int TextColumn
        {
            get { return base.TextColumn; }
        }

        protected override double Top
        {
            get { return base.Top; }
        }

        protected override int TopIndex
        {
            get { return base.TopIndex; }
        }

        protected override bool Visible
        {
            get { return base.Visible; }
        }

        protected override double Width
        {
            get { return base.Width; }
        }

        /// <summary>
        /// ID, Name and GroupID end the list, as in every property set in this namespace.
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
