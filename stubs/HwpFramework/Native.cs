// Stands in for the suite framework's native classes the word processor's glue reads: colour, frame, OLE server
// document, clipboard site, shape colour scheme/map and the frame UI object interface.
namespace TalretecOfficeUtil
{
    public struct IClipboardSite { }
}

namespace Talretec.Shape
{
    public struct ColorScheme { }
    public struct ColorMap { }
}

public struct ITalretecFrameUIObject { }

/// <summary>A colour value; no scheme resolution, so the reference colour is the stored value.</summary>
public struct CTalretecColor
{
    public uint m_value;

    public uint GetColorRef() { return m_value; }
    public uint GetColorValue() { return m_value; }
    public void SetColorValue(uint value) { m_value = value; }
}

/// <summary>The frame part embedded in the engine's main frame; counts the layout updates it is told of.</summary>
public struct CTalretecFrame
{
    public int m_nLayoutUpdates;

    public void LayoutUpdated() { m_nLayoutUpdates++; }
}

public unsafe struct CTalretecOleServerDoc
{
    public int m_bTemplateBased;

    public CTalretecOleServerDoc(bool templateBased) { m_bTemplateBased = templateBased ? 1 : 0; }

    public int IsOleOrXmlTemplateBased() { return m_bTemplateBased; }

    public static implicit operator CTalretecOleServerDoc*(CTalretecOleServerDoc d)
    {
        var p = (CTalretecOleServerDoc*)TalretecFoundationModule.ModuleSupport.Ptr_new((uint)sizeof(CTalretecOleServerDoc));
        *p = d;
        return p;
    }
}
