/*
 * A mutable holder for scroll range, page size, position and track position; every field starts at
 * zero.
 */
namespace HwordAppModule {
    public class ScrollInfo
    {
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;

        public ScrollInfo()
        {
            this.nMin = 0;
            this.nMax = 0;
            this.nPage = 0;
            this.nPos = 0;
            this.nTrackPos = 0;
        }
    }
}
