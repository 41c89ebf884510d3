/*
 * Exposes a host form control's properties as typed getters. The constructor wraps the control
 * pointer in a ControlPtr, and Host dereferences that wrapper on each use. Every getter asks the
 * host for one named key through GetString, GetInt, GetBool or GetDouble, chosen by the property's
 * C# type. Nothing is cached, so each read is a new host call that reflects the control's current
 * state. No getter may run after ReleaseUnmanagedResources.
 */
using TalretecVBAHI;

namespace ValsaTia.Model.FormDataModel
{
    public unsafe partial class CommonProperties
    {
        public CommonProperties(ITalretecVBAHIControl* controlPtr)
        {
            m_controlPtr = TalretecVBA.ControlPtr.New(controlPtr);
        }

        /// <summary>
        /// Reads the raw control pointer out of the wrapper; after release m_controlPtr is null, so
        /// this would dereference null.
        /// </summary>
        private ITalretecVBAHIControl* Host
        {
            get { return *m_controlPtr; }
        }

        /// <summary>
        /// Deletes the wrapper made in the constructor and clears the field; it pairs one-to-one
        /// with that constructor.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            TalretecVBA.ControlPtr.Delete(m_controlPtr);
            m_controlPtr = null;
        }

        /// <summary>
        /// The getters are protected virtual so a derived control model can replace any of them,
        /// and they run in alphabetical order of their keys.
        /// </summary>
        protected virtual string Accelerator { get { return Host->GetString("Accelerator"); } }
        protected virtual int Alignment { get { return Host->GetInt("Alignment"); } }
        protected virtual bool AutoSize { get { return Host->GetBool("AutoSize"); } }
        protected virtual bool AutoTab { get { return Host->GetBool("AutoTab"); } }
        protected virtual bool AutoWordSelect { get { return Host->GetBool("AutoWordSelect"); } }
        /// <summary>
        /// Colours are the only converted values. The host's int goes through
        /// ColorConvert.Int32ToHexString, so BackColor, BorderColor and ForeColor return strings
        /// although the host keeps ints.
        /// </summary>
        protected virtual string BackColor { get { return ColorConvert.Int32ToHexString(Host->GetInt("BackColor")); } }
        protected virtual int BackStyle { get { return Host->GetInt("BackStyle"); } }
        protected virtual string BorderColor { get { return ColorConvert.Int32ToHexString(Host->GetInt("BorderColor")); } }
        protected virtual int BorderStyle { get { return Host->GetInt("BorderStyle"); } }
        /// <summary>
        /// BoundColumn, ColumnCount and the other counts, indexes and style codes are plain ints
        /// passed through unchanged, with no range check here.
        /// </summary>
        protected virtual int BoundColumn { get { return Host->GetInt("BoundColumn"); } }
        protected virtual bool Cancel { get { return Host->GetBool("Cancel"); } }
        protected virtual string Caption { get { return Host->GetString("Caption"); } }
        protected virtual int ColumnCount { get { return Host->GetInt("ColumnCount"); } }
        protected virtual bool ColumnHeads { get { return Host->GetBool("ColumnHeads"); } }
        /// <summary>
        /// ColumnWidths is kept as the host's single string, not split into numbers.
        /// </summary>
        protected virtual string ColumnWidths { get { return Host->GetString("ColumnWidths"); } }
        protected virtual string ControlSource { get { return Host->GetString("ControlSource"); } }
        protected virtual string ControlTipText { get { return Host->GetString("ControlTipText"); } }
        protected virtual int Cycle { get { return Host->GetInt("Cycle"); } }
        protected virtual bool Default { get { return Host->GetBool("Default"); } }
        protected virtual int Delay { get { return Host->GetInt("Delay"); } }
        protected virtual int DragBehavior { get { return Host->GetInt("DragBehavior"); } }
        protected virtual int DropButtonStyle { get { return Host->GetInt("DropButtonStyle"); } }
        protected virtual bool Enabled { get { return Host->GetBool("Enabled"); } }
        protected virtual int EnterFieldBehavior { get { return Host->GetInt("EnterFieldBehavior"); } }
        protected virtual string ForeColor { get { return ColorConvert.Int32ToHexString(Host->GetInt("ForeColor")); } }
        protected virtual string GroupID { get { return Host->GetString("GroupID"); } }
        protected virtual string GroupName { get { return Host->GetString("GroupName"); } }
        /// <summary>
        /// Height, like Left, Top, Width and the scroll and tab sizes, is read as a double, so
        /// fractional sizes survive.
        /// </summary>
        protected virtual double Height { get { return Host->GetDouble("Height"); } }
        protected virtual int HelpContextID { get { return Host->GetInt("HelpContextID"); } }
        protected virtual bool HideSelection { get { return Host->GetBool("HideSelection"); } }
        /// <summary>
        /// ID is the one getter without a key: it calls the host's GetId and turns the result into
        /// a string with ToString.
        /// </summary>
        protected virtual string ID { get { return Host->GetId().ToString(); } }
        protected virtual int IMEMode { get { return Host->GetInt("IMEMode"); } }
        protected virtual int Index { get { return Host->GetInt("Index"); } }
        protected virtual bool IntegralHeight { get { return Host->GetBool("IntegralHeight"); } }
        protected virtual int KeepScrollBarsVisible { get { return Host->GetInt("KeepScrollBarsVisible"); } }
        protected virtual int LargeChange { get { return Host->GetInt("LargeChange"); } }
        protected virtual double Left { get { return Host->GetDouble("Left"); } }
        protected virtual int ListRows { get { return Host->GetInt("ListRows"); } }
        protected virtual int ListStyle { get { return Host->GetInt("ListStyle"); } }
        /// <summary>
        /// ListWidth is read as a string, unlike Width and Height.
        /// </summary>
        protected virtual string ListWidth { get { return Host->GetString("ListWidth"); } }
        protected virtual bool Locked { get { return Host->GetBool("Locked"); } }
        protected virtual int MatchEntry { get { return Host->GetInt("MatchEntry"); } }
        protected virtual int MatchRequired { get { return Host->GetInt("MatchRequired"); } }
        /// <summary>
        /// Max and Min are two independent host reads, so a caller comparing them compares the
        /// results of separate calls.
        /// </summary>
        protected virtual int Max { get { return Host->GetInt("Max"); } }
        protected virtual int MaxLength { get { return Host->GetInt("MaxLength"); } }
        protected virtual int Min { get { return Host->GetInt("Min"); } }
        protected virtual string MouseIcon { get { return Host->GetString("MouseIcon"); } }
        protected virtual int MousePointer { get { return Host->GetInt("MousePointer"); } }
        protected virtual bool MultiRow { get { return Host->GetBool("MultiRow"); } }
        protected virtual int MultiSelect { get { return Host->GetInt("MultiSelect"); } }
        /// <summary>
        /// Name comes from the host's "Name" key, so it reports the control's name there, not any
        /// C# name.
        /// </summary>
        protected virtual string Name { get { return Host->GetString("Name"); } }
        protected virtual int Orientation { get { return Host->GetInt("Orientation"); } }
        protected virtual string Picture { get { return Host->GetString("Picture"); } }
        protected virtual int PictureAlignment { get { return Host->GetInt("PictureAlignment"); } }
        protected virtual int PicturePosition { get { return Host->GetInt("PicturePosition"); } }
        protected virtual int PictureSizeMode { get { return Host->GetInt("PictureSizeMode"); } }
        protected virtual bool PictureTiling { get { return Host->GetBool("PictureTiling"); } }
        protected virtual bool ProportionalThumb { get { return Host->GetBool("ProportionalThumb"); } }
        protected virtual string RowSource { get { return Host->GetString("RowSource"); } }
        protected virtual int ScrollBars { get { return Host->GetInt("ScrollBars"); } }
        /// <summary>
        /// ScrollHeight, ScrollLeft, ScrollTop and ScrollWidth are four separate host calls, so
        /// together they are not one snapshot if the host changes between them.
        /// </summary>
        protected virtual double ScrollHeight { get { return Host->GetDouble("ScrollHeight"); } }
        protected virtual double ScrollLeft { get { return Host->GetDouble("ScrollLeft"); } }
        protected virtual double ScrollTop { get { return Host->GetDouble("ScrollTop"); } }
        protected virtual double ScrollWidth { get { return Host->GetDouble("ScrollWidth"); } }
        protected virtual bool SelectionMargin { get { return Host->GetBool("SelectionMargin"); } }
        protected virtual int ShowDropButtonWhen { get { return Host->GetInt("ShowDropButtonWhen"); } }
        protected virtual int SmallChange { get { return Host->GetInt("SmallChange"); } }
        protected virtual int SpecialEffect { get { return Host->GetInt("SpecialEffect"); } }
        protected virtual int Style { get { return Host->GetInt("Style"); } }
        /// <summary>
        /// TabFixedHeight and TabFixedWidth are doubles like the other sizes, while TabIndex and
        /// TabOrientation below are ints.
        /// </summary>
        protected virtual double TabFixedHeight { get { return Host->GetDouble("TabFixedHeight"); } }
        protected virtual double TabFixedWidth { get { return Host->GetDouble("TabFixedWidth"); } }
        protected virtual int TabIndex { get { return Host->GetInt("TabIndex"); } }
        protected virtual int TabOrientation { get { return Host->GetInt("TabOrientation"); } }
        protected virtual bool TabStop { get { return Host->GetBool("TabStop"); } }
        protected virtual string Tag { get { return Host->GetString("Tag"); } }
        protected virtual bool TakeFocusOnClick { get { return Host->GetBool("TakeFocusOnClick"); } }
        /// <summary>
        /// Text and Caption are distinct host keys, each fetched on its own with GetString.
        /// </summary>
        protected virtual string Text { get { return Host->GetString("Text"); } }
        protected virtual int TextAlign { get { return Host->GetInt("TextAlign"); } }
        protected virtual int TextColumn { get { return Host->GetInt("TextColumn"); } }
        protected virtual double Top { get { return Host->GetDouble("Top"); } }
        protected virtual int TopIndex { get { return Host->GetInt("TopIndex"); } }
        protected virtual int TransitionEffect { get { return Host->GetInt("TransitionEffect"); } }
        protected virtual int TransitionPeriod { get { return Host->GetInt("TransitionPeriod"); } }
        protected virtual bool TripleState { get { return Host->GetBool("TripleState"); } }
        protected virtual bool Visible { get { return Host->GetBool("Visible"); } }
        /// <summary>
        /// With Left, Top and Height, Width gives the control's box as four separate host reads.
        /// </summary>
        protected virtual double Width { get { return Host->GetDouble("Width"); } }
        protected virtual bool WordWrap { get { return Host->GetBool("WordWrap"); } }
        protected virtual int Zoom { get { return Host->GetInt("Zoom"); } }
    }
}
