// Stands in for the suite framework's site module (TalretecOfficeModule): the six managed sites the host
// gives, and SiteCreator, which wraps each one in a native site block.
using System;
using TalretecOfficeUtil;

namespace TalretecOfficeModule
{
    public interface IOfficeFrameworkSiteCli { }
    public interface IShapeEngineResSiteCli { }
    public interface IUIEngineResSiteCli { }
    public interface IEditorResSiteCli { }
    public interface IChartResSiteCli { }
    public interface IDiagramEngineResSiteCli { }

    public static unsafe class SiteCreator
    {
        static IntPtr Create(object cli)
        {
            return cli == null ? IntPtr.Zero : new IntPtr(LowHeap.Wrap<int>(cli));
        }

        public static IntPtr CreateOfficeFrameworkSite(IOfficeFrameworkSiteCli site) { return Create(site); }
        public static IntPtr CreateShapeEngineResSite(IShapeEngineResSiteCli site) { return Create(site); }
        public static IntPtr CreateUIEngineResSite(IUIEngineResSiteCli site) { return Create(site); }
        public static IntPtr CreateEditorResSite(IEditorResSiteCli site) { return Create(site); }
        public static IntPtr CreateChartResSite(IChartResSiteCli site) { return Create(site); }
        public static IntPtr CreateDiagramEngineResSite(IDiagramEngineResSiteCli site) { return Create(site); }

        // The managed site a native site block was made from.
        public static object GetSite(void* site)
        {
            return site == null ? null : LowHeap.State<object>(site);
        }
    }
}
