/*
 * Gives managed layouts for native UI objects and thin wrappers over the C runtime and CCmdTarget.
 * Each slot struct holds one GCHandle as an int. The explicit layouts place a CCmdTarget at offset
 * 0, an X interface part at 8 and the control's slot at 36 or 48. NewUIObject allocates such an
 * object and fills in its count, back pointer and slot. The Get...Control helpers turn a slot back
 * into its managed control.
 */
using System;
using System.Runtime.InteropServices;

internal struct NativeHandleSlot { public int handle; }
internal struct ColorPickerSlot { public int handle; }
internal struct ColorButtonSlot { public int handle; }
internal struct SliderSlot { public int handle; }
internal struct ComboBoxSlot { public int handle; }
internal struct FontComboBoxSlot { public int handle; }
internal struct StringSlot { public int handle; }
internal struct TextableSlot { public int handle; }
internal struct DataSlot { public int handle; }
internal struct NativeAllocator { }

/// <summary>
/// std::vector of 4-byte pointers: start, last and end of storage.
/// </summary>
internal struct NativeVector
{
  /// <summary>
  /// Element count is (_Mylast - _Myfirst) / 4 and capacity is (_Myend - _Myfirst) / 4. With
  /// _Myfirst 0x1000 and _Mylast 0x100C, the vector holds 3 pointers.
  /// </summary>
  public int _Myfirst;
  public int _Mylast;
  public int _Myend;
}

/// <summary>
/// UI objects the engine reaches through their X interface part at offset 8, whose outer object
/// pointer sits at offset 12; the control's handle is at offset 36 and the stored colour at 44.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct CHwpFrameEmbdColorPicker
{
  [FieldOffset(0)] public CCmdTarget m_target;
  [FieldOffset(8)] public XFrameEmbdColorPicker m_xFrameEmbdColorPicker;
  [FieldOffset(36)] public ColorPickerSlot m_picker;
  [FieldOffset(44)] public CTalretecColor m_color;

  /// <summary>
  /// m_pThis sits at offset 12 of the outer object (8 plus 4), the spot NewUIObject sets to the
  /// object's own address.
  /// </summary>
  internal struct XFrameEmbdColorPicker { public int m_vtbl; public int m_pThis; }
}

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct CHwpFrameColorPicker
{
  [FieldOffset(0)] public CCmdTarget m_target;
  [FieldOffset(8)] public XFrameColorPicker m_xFrameColorPicker;
  [FieldOffset(36)] public ColorButtonSlot m_button;
  [FieldOffset(44)] public CTalretecColor m_color;

  internal struct XFrameColorPicker { public int m_vtbl; public int m_pThis; }
}

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct CHwpFrameEmbdColorPickerSlider
{
  [FieldOffset(0)] public CCmdTarget m_target;
  [FieldOffset(8)] public XFrameEmbdColorPickerSlider m_xFrameEmbdColorPickerSlider;
  [FieldOffset(36)] public SliderSlot m_slider;
  [FieldOffset(44)] public CTalretecColor m_color;

  internal struct XFrameEmbdColorPickerSlider { public int m_vtbl; public int m_pThis; }
}

[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct CHwpFrameComboBox
{
  [FieldOffset(0)] public CCmdTarget m_target;
  [FieldOffset(8)] public XFrameComboBox m_xFrameComboBox;
  [FieldOffset(36)] public ComboBoxSlot m_comboBox;

  internal struct XFrameComboBox { public int m_vtbl; public int m_pThis; }
}

[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct CHwpFrameFontComboBox
{
  [FieldOffset(0)] public CCmdTarget m_target;
  [FieldOffset(8)] public XFrameFontComboBox m_xFrameFontComboBox;
  /// <summary>
  /// The font combo box keeps its slot at 48, making it 52 bytes; the other layouts keep theirs at
  /// 36.
  /// </summary>
  [FieldOffset(48)] public FontComboBoxSlot m_fontComboBox;

  internal struct XFrameFontComboBox { public int m_vtbl; public int m_pThis; }
}

internal partial class Module1
{
  /// <summary>
  /// Blocks from here are released with FreeNativeMemory, which hands them to Crt.delete.
  /// </summary>
  internal static unsafe void* @new(uint size)
  {
    return Crt.@new(size);
  }

  internal static unsafe void memmove(void* dest, void* src, uint count)
  {
    Crt.memmove(dest, src, count);
  }

  internal static void _invalid_parameter_noinfo_noreturn()
  {
    Crt._invalid_parameter_noinfo_noreturn();
  }

  internal static unsafe void FreeNativeMemory(int block)
  {
    Crt.delete((void*)block);
  }

  /// <summary>
  /// These three take the address of a CCmdTarget, which every layout above keeps at offset 0. They
  /// forward to its external reference counting and interface lookup.
  /// </summary>
  internal static unsafe uint ExternalAddRef(int pThis)
  {
    return ((CCmdTarget*)pThis)->ExternalAddRef();
  }

  internal static unsafe uint ExternalRelease(int pThis)
  {
    return ((CCmdTarget*)pThis)->ExternalRelease();
  }

  internal static unsafe uint ExternalQueryInterface(int pThis, _GUID* iid, void** ppvObj)
  {
    return ((CCmdTarget*)pThis)->ExternalQueryInterface(iid, ppvObj);
  }

  internal static unsafe uint GetColorRef(CTalretecColor* color)
  {
    return color->GetColorRef();
  }

  internal static unsafe uint GetColorValue(CTalretecColor* color)
  {
    return color->GetColorValue();
  }

  internal static unsafe void SetColorValue(CTalretecColor* color, uint value)
  {
    color->SetColorValue(value);
  }

  internal static unsafe Talretec.Foundation.UI.ComboBox GetComboBoxControl(ComboBoxSlot* slot)
  {
    // The slot's first int is read as a GCHandle; the cast throws InvalidCastException if the
    // handle targets another type.
    return (Talretec.Foundation.UI.ComboBox)GCHandle.FromIntPtr((IntPtr)(*(int*)slot)).Target;
  }

  internal static unsafe Talretec.Office.UI.FontComboBox GetFontComboBoxControl(FontComboBoxSlot* slot)
  {
    return (Talretec.Office.UI.FontComboBox)GCHandle.FromIntPtr((IntPtr)(*(int*)slot)).Target;
  }

  /// <summary>
  /// Creates a UI object of type T with one reference, its X part pointing back at it and a
  /// handle to the managed control at slotOffset.
  /// </summary>
  internal static unsafe T* NewUIObject<T>(object control, int slotOffset) where T : unmanaged
  {
    // Example: a CHwpFrameComboBox is 40 bytes with its slot at 36, so the handle fills the last
    // four bytes. The count starts at 1, held by the caller. Only the count, the back pointer at
    // 12 and the slot are written; the vtable slots and the colour are not set here.
    byte* p = (byte*)@new((uint)sizeof(T));
    ((CCmdTarget*)p)->m_dwRef = 1;
    *(int*)(p + 12) = (int)p;
    *(int*)(p + slotOffset) = GCHandle.ToIntPtr(GCHandle.Alloc(control)).ToInt32();
    return (T*)p;
  }
}
