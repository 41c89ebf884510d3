namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// Tab strip data model: its properties and its tab count.
    /// </summary>
    public class TabStripModel : CommonControlData
    {
        public unsafe TabStripModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }

        public override unsafe object properties
        {
            get { return new TabStripModelProperties(*m_control); }
        }

        public override unsafe object extraDatas
        {
            get { return new TabStripModelExtraDatas(*m_control); }
        }
    }
}
