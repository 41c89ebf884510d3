// Stands in for the suite's shape engine native site interfaces (Talretec.Shape and its UI, Editor,
// Chart and Diagram parts).
namespace Talretec.Shape
{
    public struct IShapeEngineResSite { }
    public struct ColorEffect { }
}
namespace Talretec.Shape.UI { public struct IUIEngineResSite { } }
namespace Talretec.Shape.Editor { public struct IEditorResSite { } }
namespace Talretec.Shape.Chart { public struct IChartResSite { } }
namespace Talretec.Shape.Diagram { public struct IDiagramEngineResSite { } }
