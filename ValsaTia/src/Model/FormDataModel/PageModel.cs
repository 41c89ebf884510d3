/*
 * Models a page control as form data. PageModel forwards its constructor arguments to
 * CommonControlData. Its properties getter dereferences the inherited m_control to build a new
 * PageModelProperties around the control pointer. PageModelProperties returns each
 * CommonProperties value unchanged, and PageModelExtraDatas is an empty type.
 */
using System;

namespace ValsaTia.Model.FormDataModel
{
    /// <summary>
    /// Empty; there is nothing to construct.
    /// </summary>
    public class PageModelExtraDatas
    {
        public PageModelExtraDatas() { }
    }

    /// <summary>
    /// Unlike the other property sets in these files, it has no Left, Top, Width, Height, TabIndex
    /// or GroupID override. Its members cover caption, picture, scrolling, transition and zoom
    /// settings, plus ID and Name.
    /// </summary>
    public class PageModelProperties : CommonProperties      // 속성
    {
        /// <summary>
        /// The pointer goes straight to the base, which supplies every value.
        /// </summary>
        public unsafe PageModelProperties(TalretecVBAHI.ITalretecVBAHIControl* controlPtr) : base(controlPtr)
        {
        }

        protected override String Accelerator
        {
            get { return base.Accelerator; }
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

        protected override int Cycle
        {
            get
            {
                return base.Cycle;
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
        /// Index is an int taken from the base without any bounds check here.
        /// </summary>
        protected override int Index
        {
            get
            {
                return base.Index;
            }
        }

        protected override int KeepScrollBarsVisible
        {
            get
            {
                return base.KeepScrollBarsVisible;
            }
        }

        protected override String Picture
        {
            get
            {
                return base.Picture;
            }
        }

        protected override int PictureAlignment
        {
            get
            {
                return base.PictureAlignment;
            }
        }

        protected override int PictureSizeMode
        {
            get
            {
                return base.PictureSizeMode;
            }
        }

        protected override bool PictureTiling
        {
            get
            {
                return base.PictureTiling;
            }
        }

        protected override int ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
        }

        /// <summary>
        /// The four scroll measures are doubles, like the sizes in the other sets, while ScrollBars
        /// and KeepScrollBarsVisible above are int codes.
        /// </summary>
        protected override double ScrollHeight
        {
            get
            {
                return base.ScrollHeight;
            }
        }

        protected override double ScrollLeft
        {
            get
            {
                return base.ScrollLeft;
            }
        }

        protected override double ScrollTop
        {
            get
            {
                return base.ScrollTop;
            }
        }

        protected override double ScrollWidth
        {
            get
            {
                return base.ScrollWidth;
            }
        }

        protected override String Tag
        {
            get
            {
                return base.Tag;
            }
        }

        /// <summary>
        /// TransitionEffect and TransitionPeriod are both int values passed through unchanged.
        /// </summary>
        protected override int TransitionEffect
        {
            get
            {
                return base.TransitionEffect;
            }
        }

        protected override int TransitionPeriod
        {
            get
            {
                return base.TransitionPeriod;
            }
        }

        protected override bool Visible
        {
            get
            {
                return base.Visible;
            }
        }

        protected override int Zoom
        {
            get
            {
                return base.Zoom;
            }
        }

        protected override string ID
        {
            get
            {
                return base.ID;
            }
        }

        /// <summary>
        /// Name is the last member; a page set ends here with no GroupID getter.
        /// </summary>
        protected override string Name
        {
            get
            {
                return base.Name;
            }
        }
    }

    public class PageModel : CommonControlData
    {
        /// <summary>
        /// Both constructors add nothing beyond the base call.
        /// </summary>
        public unsafe PageModel(TalretecVBAHI.ITalretecVBAHIControl* pTalretecVBAHIControl)
            : base(pTalretecVBAHIControl) { }
        public unsafe PageModel(TalretecVBAHI.ITalretecVBAHIRoot* pTalretecVBAHIRoot, string projectID, string userFormID, int controlId)
            : base(pTalretecVBAHIRoot, projectID, userFormID, controlId) { }

        /// <summary>
        /// Each read builds a new PageModelProperties; the model holds no reference to it
        /// afterwards.
        /// </summary>
        public override unsafe object properties
        {
            get
            {
                return new PageModelProperties(*m_control);
            }
        }

        /// <summary>
        /// Base type, unchanged.
        /// </summary>
        public override string type
        {
            get { return base.type; }
        }

        /// <summary>
        /// Nothing page-specific is released; keeping the call in finally means base.Dispose still
        /// runs if code added to the try throws.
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
