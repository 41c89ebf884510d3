/*
 * Connects native frame-control interfaces to managed widgets. The interface methods that do real
 * work read the owning frame object from the 32-bit value 4 bytes into the interface struct. They
 * then forward to a helper on that object. Each helper reaches its widget through a GCHandle
 * stored as a 32-bit value at a fixed offset of the frame object: 36, or 48 for the font combo
 * box. The slot helpers turn that stored value back into a GCHandle in order to read, free or
 * duplicate its target. Native colors are unpacked byte by byte into a System.Windows.Media.Color
 * and pushed to the widget, and the raw value is kept at offset 44. The vector helpers compute
 * growth, allocate 32-byte-aligned blocks for large requests and move pointer ranges with memmove.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Frees the GCHandle whose value sits at the start of the slot, then zeroes the slot. The slot
  /// must hold a live handle. Calling this again on a zeroed slot passes 0 to the GCHandle
  /// conversion, and that conversion throws.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Security.SecurityCritical()]
  internal static unsafe void FreeHandle(NativeHandleSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    // The slot keeps the handle as a 32-bit int, so only handle values that fit in 32 bits
    // round-trip through it.
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// Gives the destination slot a new, independent GCHandle to the source's target, so each slot
  /// can later be freed on its own without invalidating the other. Returns the destination slot so
  /// that assignments can be chained.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  internal static unsafe NativeHandleSlot* AssignHandle(NativeHandleSlot* slot, NativeHandleSlot* source)
  {
    IntPtr sourcePtr;
    IntPtr newPtr;
    GCHandle sourceHandle;
    sourcePtr = (IntPtr)(*(int*)source);
    sourceHandle = (GCHandle)sourcePtr;
    // GCHandle.Alloc with no handle type creates a Normal handle, which keeps the target alive
    // until this new handle is freed.
    newPtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
    *(int*)slot = (int)newPtr.ToPointer();
    return slot;
  }

  internal static unsafe void ClearRange(NativeVector* vector, TalretecOfficeUtil.IClipboardSite** _First, TalretecOfficeUtil.IClipboardSite** _Last)
  {
  }

  /// <summary>
  /// Computes the new element capacity for a vector of 4-byte pointers. The current capacity is the
  /// byte distance from the pointer at offset 0 to the pointer at offset 8, divided by 4. It grows
  /// that by half and keeps the larger of the result and _Newsize. Example: a 40-byte buffer gives
  /// capacity 10, half 5 and grown 15, so a request for 12 yields 15 and a request for 20 yields
  /// 20.
  /// </summary>
  internal static unsafe uint GrowCapacity(NativeVector* vector, uint _Newsize)
  {
    uint oldCapacity;
    uint half;
    uint grown;
    uint result;
    oldCapacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
    half = oldCapacity >> 1;
    // If adding half would push the count past 1073741823, growth by half is skipped and the
    // requested size is returned unchanged. That limit is the largest count whose size, at four
    // bytes per element, still fits in 32 bits.
    if (oldCapacity > 1073741823U - half)
    {
      return _Newsize;
    }

    grown = half + oldCapacity;
    if (grown >= _Newsize)
    {
      result = grown;
    }
    else
    {
      result = _Newsize;
    }

    return result;
  }

  /// <summary>
  /// Forwards to MoveElements with the vector pointer reinterpreted as its allocator, so the copy
  /// is a plain memmove of the pointer range.
  /// </summary>
  internal static unsafe void CopyElements(NativeVector* vector, TalretecOfficeUtil.IClipboardSite** _First, TalretecOfficeUtil.IClipboardSite** _Last, TalretecOfficeUtil.IClipboardSite** _Dest)
  {
    MoveElements(_First, _Last, _Dest, (NativeAllocator*)vector);
  }

  internal static unsafe TalretecOfficeUtil.IClipboardSite** AllocateElements(NativeAllocator* allocator, uint _Count)
  {
    uint bytes;
    void* memory;
    bytes = _Count << 2;
    // A count above 1073741823 would wrap when shifted left by 2, so the size saturates to
    // uint.MaxValue instead of becoming a small number.
    if (1073741823U < _Count)
    {
      bytes = uint.MaxValue;
    }

    if (bytes >= 4096)
    {
      memory = AllocateAligned(bytes);
    }
    else if (bytes != 0)
    {
      memory = @new(bytes);
    }
    else
    {
      memory = null;
    }
    return (TalretecOfficeUtil.IClipboardSite**)memory;
  }

  /// <summary>
  /// Copies the pointer range from _First up to _Last into _Dest and returns the address just past
  /// the last copied element. memmove keeps the result correct when the two ranges overlap.
  /// Example: three pointers span 12 bytes, so the result is _Dest plus 12 bytes.
  /// </summary>
  internal static unsafe TalretecOfficeUtil.IClipboardSite** MoveElements(TalretecOfficeUtil.IClipboardSite** _First, TalretecOfficeUtil.IClipboardSite** _Last, TalretecOfficeUtil.IClipboardSite** _Dest, NativeAllocator* _Al)
  {
    uint byteCount;
    byteCount = (uint)((byte*)_Last - (byte*)_First);
    memmove((void*)_Dest, (void*)_First, byteCount);
    return (TalretecOfficeUtil.IClipboardSite**)((byte*)_Dest + byteCount);
  }

  /// <summary>
  /// Performs the same byte-span memmove as MoveElements and returns the end of the written range.
  /// This overload takes no allocator argument.
  /// </summary>
  internal static unsafe TalretecOfficeUtil.IClipboardSite** MoveRange(TalretecOfficeUtil.IClipboardSite** _First, TalretecOfficeUtil.IClipboardSite** _Last, TalretecOfficeUtil.IClipboardSite** _Dest)
  {
    uint byteCount;
    byteCount = (uint)((byte*)_Last - (byte*)_First);
    memmove((void*)_Dest, (void*)_First, byteCount);
    return (TalretecOfficeUtil.IClipboardSite**)((byte*)_Dest + byteCount);
  }

  /// <summary>
  /// Allocates a block with 35 spare bytes and returns an address inside it rounded to a multiple
  /// of 32. The raw block address is stored in the 4 bytes just before the returned address, so the
  /// raw block can be found again from the aligned pointer.
  /// </summary>
  internal static unsafe void* AllocateAligned(uint _Bytes)
  {
    uint padded;
    void* raw;
    padded = _Bytes + 35;
    // If adding 35 wrapped around, the request saturates to uint.MaxValue, so @new is never asked
    // for a block smaller than _Bytes.
    if (padded <= _Bytes)
    {
      padded = uint.MaxValue;
    }
    raw = @new(padded);
    if (raw != null)
    {
      void* aligned;
      // Adding 35 and clearing the low five bits rounds down to a 32-byte boundary. That boundary
      // always lies at least 4 bytes past raw and still leaves _Bytes available inside the block.
      // Example: raw 0x1004 plus 35 is 0x1027, which masks to 0x1020, and raw is written at
      // 0x101C.
      aligned = (void*)(((uint)raw + 35) & 4294967264U);
      *(int*)((byte*)aligned - 4) = (int)raw;
      return aligned;
    }
    // A null from @new is passed to the invalid-parameter handler. The null return only happens if
    // that handler comes back.
    _invalid_parameter_noinfo_noreturn();
    return null;
  }

  /// <summary>
  /// Passes the 32-bit value at offset 4 to ExternalAddRef. Sibling methods cast that same value to
  /// CHwpFrameEmbdColorPicker*, so the reference count is kept by the frame object rather than by
  /// this interface struct.
  /// </summary>
  internal static unsafe uint AddRefEmbdPicker(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return ExternalAddRef(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe uint ReleaseEmbdPicker(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return ExternalRelease(*(int*)((byte*)pThis + 4));
  }

  /// <summary>
  /// QueryInterface is answered by the owning frame object as well, and its result is narrowed to
  /// an int status.
  /// </summary>
  internal static unsafe int QueryEmbdPickerInterface(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, _GUID* iid, void** ppvObj)
  {
    return (int)ExternalQueryInterface(*(int*)((byte*)pThis + 4), iid, ppvObj);
  }

  internal static unsafe int GetEmbdPickerReserved(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return 0;
  }

  /// <summary>
  /// Reports the enabled state of the managed color picker view through the frame object, as 1 or
  /// 0.
  /// </summary>
  internal static unsafe int GetEmbdPickerEnabled(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return GetEmbdPickerViewEnabled((CHwpFrameEmbdColorPicker*)(*(int*)((byte*)pThis + 4)));
  }

  internal static unsafe ushort* GetEmbdPickerName(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return null;
  }

  /// <summary>
  /// Only a bOn of exactly 1 enables the view; any other value, including 2, disables it. The
  /// widget is reached through the handle slot at offset 36 of the frame object.
  /// </summary>
  internal static unsafe void SetEmbdPickerEnabled(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, int bOn)
  {
    int impl;
    impl = *(int*)((byte*)pThis + 4);
    ((Talretec.Controls.Views.View)GetColorPickerObject((ColorPickerSlot*)(impl + 36))).IsEnabled = bOn == 1;
  }

  internal static unsafe void SetEmbdPickerReserved(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, int bShow)
  {
  }

  internal static unsafe void SetEmbdPickerText(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, ushort* szTitle)
  {
  }

  internal static unsafe int IsEmbdPickerReady(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return 1;
  }

  /// <summary>
  /// Both color setters forward to ApplyEmbdPickerColor, which stores the value on the frame object
  /// and updates the managed picker.
  /// </summary>
  internal static unsafe void SetEmbdPickerColor(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, CTalretecColor* color)
  {
    ApplyEmbdPickerColor((CHwpFrameEmbdColorPicker*)(*(int*)((byte*)pThis + 4)), color);
  }

  internal static unsafe void SetEmbdPickerColor(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, uint color)
  {
    ApplyEmbdPickerColor((CHwpFrameEmbdColorPicker*)(*(int*)((byte*)pThis + 4)), color);
  }

  /// <summary>
  /// Returns the address of the color field at offset 44 of the frame object, which is the field
  /// the color setters write. Callers therefore read the last stored value rather than the widget's
  /// current color.
  /// </summary>
  internal static unsafe CTalretecColor* GetEmbdPickerColorSlot(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return (CTalretecColor*)(*(int*)((byte*)pThis + 4) + 44);
  }

  internal static unsafe int ApplyEmbdPickerColorMap(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, Talretec.Shape.ColorScheme* scheme, Talretec.Shape.ColorMap* map)
  {
    return 0;
  }

  internal static unsafe Talretec.Shape.ColorScheme* GetEmbdPickerColorScheme(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return null;
  }

  internal static unsafe Talretec.Shape.ColorMap* GetEmbdPickerColorMap(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return null;
  }

  internal static unsafe int QueryEmbdPickerOption(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, int viewScheme)
  {
    return 0;
  }

  internal static unsafe int GetEmbdPickerCount(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return 0;
  }

  internal static unsafe void SetEmbdPickerOption(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, int iCount)
  {
  }

  internal static unsafe int GetEmbdPickerStatus(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis)
  {
    return 0;
  }

  internal static unsafe void SetEmbdPickerCaption(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, ushort* szCaption)
  {
  }

  internal static unsafe ushort* FormatEmbdPickerText(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  internal static unsafe void SetEmbdPickerTooltip(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, ushort* szLabel)
  {
  }

  internal static unsafe ushort* FormatEmbdPickerTooltip(CHwpFrameEmbdColorPicker.XFrameEmbdColorPicker* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  /// <summary>
  /// Applies the same offset-4 delegation as the embedded picker, here for the CHwpFrameColorPicker
  /// interface struct.
  /// </summary>
  internal static unsafe uint AddRefColorPicker(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return ExternalAddRef(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe uint ReleaseColorPicker(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return ExternalRelease(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe int QueryColorPickerInterface(CHwpFrameColorPicker.XFrameColorPicker* pThis, _GUID* iid, void** ppvObj)
  {
    return (int)ExternalQueryInterface(*(int*)((byte*)pThis + 4), iid, ppvObj);
  }

  internal static unsafe int GetColorPickerReserved(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return 0;
  }

  /// <summary>
  /// The enabled state comes from the managed color button reached through slot 36, not from a
  /// view.
  /// </summary>
  internal static unsafe int GetColorPickerEnabled(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return GetColorPickerButtonEnabled((CHwpFrameColorPicker*)(*(int*)((byte*)pThis + 4)));
  }

  internal static unsafe ushort* GetColorPickerName(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return null;
  }

  /// <summary>
  /// Uses the strict bOn == 1 test: only 1 enables the button, and every other value disables it.
  /// </summary>
  internal static unsafe void SetColorPickerEnabled(CHwpFrameColorPicker.XFrameColorPicker* pThis, int bOn)
  {
    int impl;
    impl = *(int*)((byte*)pThis + 4);
    ((Talretec.Controls.Widgets.Button)GetColorButtonObject((ColorButtonSlot*)(impl + 36))).IsEnabled = bOn == 1;
  }

  internal static unsafe void SetColorPickerReserved(CHwpFrameColorPicker.XFrameColorPicker* pThis, int bShow)
  {
  }

  internal static unsafe void SetColorPickerText(CHwpFrameColorPicker.XFrameColorPicker* pThis, ushort* szTitle)
  {
  }

  internal static unsafe void SetColorPickerColor(CHwpFrameColorPicker.XFrameColorPicker* pThis, CTalretecColor* color)
  {
    ApplyColorPickerColor((CHwpFrameColorPicker*)(*(int*)((byte*)pThis + 4)), color);
  }

  internal static unsafe void SetColorPickerColor(CHwpFrameColorPicker.XFrameColorPicker* pThis, uint color)
  {
    ApplyColorPickerColor((CHwpFrameColorPicker*)(*(int*)((byte*)pThis + 4)), color);
  }

  /// <summary>
  /// Uses the same offset-44 color field as the embedded picker, returned by address.
  /// </summary>
  internal static unsafe CTalretecColor* GetColorPickerColorSlot(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return (CTalretecColor*)(*(int*)((byte*)pThis + 4) + 44);
  }

  internal static unsafe int ApplyColorPickerColorMap(CHwpFrameColorPicker.XFrameColorPicker* pThis, Talretec.Shape.ColorScheme* scheme, Talretec.Shape.ColorMap* map)
  {
    return 0;
  }

  internal static unsafe Talretec.Shape.ColorScheme* GetColorPickerColorScheme(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return null;
  }

  internal static unsafe Talretec.Shape.ColorMap* GetColorPickerColorMap(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return null;
  }

  internal static unsafe int QueryColorPickerOption(CHwpFrameColorPicker.XFrameColorPicker* pThis, int viewScheme)
  {
    return 0;
  }

  internal static unsafe int GetColorPickerCount(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return 0;
  }

  internal static unsafe void SetColorPickerOption(CHwpFrameColorPicker.XFrameColorPicker* pThis, int iCount)
  {
  }

  internal static unsafe int GetColorPickerStatus(CHwpFrameColorPicker.XFrameColorPicker* pThis)
  {
    return 0;
  }

  internal static unsafe void SetColorPickerCaption(CHwpFrameColorPicker.XFrameColorPicker* pThis, ushort* szCaption)
  {
  }

  internal static unsafe ushort* FormatColorPickerText(CHwpFrameColorPicker.XFrameColorPicker* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  internal static unsafe void SetColorPickerTooltip(CHwpFrameColorPicker.XFrameColorPicker* pThis, ushort* szLabel)
  {
  }

  internal static unsafe ushort* FormatColorPickerTooltip(CHwpFrameColorPicker.XFrameColorPicker* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  /// <summary>
  /// Applies the offset-4 delegation to the slider's interface struct.
  /// </summary>
  internal static unsafe uint AddRefSlider(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return ExternalAddRef(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe uint ReleaseSlider(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return ExternalRelease(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe int QuerySliderInterface(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, _GUID* iid, void** ppvObj)
  {
    return (int)ExternalQueryInterface(*(int*)((byte*)pThis + 4), iid, ppvObj);
  }

  internal static unsafe int GetSliderReserved(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return 0;
  }

  internal static unsafe int GetSliderEnabled(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return IsSliderViewEnabled((CHwpFrameEmbdColorPickerSlider*)(*(int*)((byte*)pThis + 4)));
  }

  internal static unsafe ushort* GetSliderName(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return null;
  }

  internal static unsafe void SetSliderEnabled(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, int bOn)
  {
    int impl;
    impl = *(int*)((byte*)pThis + 4);
    ((Talretec.Controls.Views.View)GetSliderObject((SliderSlot*)(impl + 36))).IsEnabled = bOn == 1;
  }

  internal static unsafe void SetSliderReserved(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, int bShow)
  {
  }

  internal static unsafe void SetSliderText(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, ushort* szTitle)
  {
  }

  internal static unsafe int IsSliderReady(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return 1;
  }

  internal static unsafe void SetSliderColor(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, CTalretecColor* color)
  {
  }

  internal static unsafe void SetSliderColor(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, uint color)
  {
  }

  /// <summary>
  /// Returns the address at offset 44 of the slider frame object, following the same layout as the
  /// picker interfaces.
  /// </summary>
  internal static unsafe CTalretecColor* GetSliderColorSlot(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return (CTalretecColor*)(*(int*)((byte*)pThis + 4) + 44);
  }

  internal static unsafe int ApplySliderColorMap(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, Talretec.Shape.ColorScheme* scheme, Talretec.Shape.ColorMap* map)
  {
    return 0;
  }

  internal static unsafe Talretec.Shape.ColorScheme* GetSliderColorScheme(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return null;
  }

  internal static unsafe Talretec.Shape.ColorMap* GetSliderColorMap(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return null;
  }

  /// <summary>
  /// Writes value to the slider's Cur property unchanged and returns 1 without reading Cur back.
  /// </summary>
  internal static unsafe int SetSliderValue(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, int value)
  {
    GetSliderObject((SliderSlot*)(*(int*)((byte*)pThis + 4) + 36)).Cur = value;
    return 1;
  }

  internal static unsafe int GetSliderFlags(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return 0;
  }

  /// <summary>
  /// Visibility follows the strict bOn == 1 rule, so any other value hides the slider.
  /// </summary>
  internal static unsafe void SetSliderVisible(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, int bOn)
  {
    int impl;
    impl = *(int*)((byte*)pThis + 4);
    ((Talretec.Controls.Views.View)GetSliderObject((SliderSlot*)(impl + 36))).IsVisible = bOn == 1;
  }

  internal static unsafe int GetSliderVisible(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis)
  {
    return IsSliderViewVisible((CHwpFrameEmbdColorPickerSlider*)(*(int*)((byte*)pThis + 4)));
  }

  internal static unsafe void SetSliderCaption(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, ushort* szCaption)
  {
  }

  internal static unsafe ushort* FormatSliderText(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  internal static unsafe void SetSliderTooltip(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, ushort* szLabel)
  {
  }

  internal static unsafe ushort* FormatSliderTooltip(CHwpFrameEmbdColorPickerSlider.XFrameEmbdColorPickerSlider* pThis, ushort* buf, uint nBufLen)
  {
    return null;
  }

  /// <summary>
  /// Casts the picker widget to View in order to read IsEnabled, and maps the result to 1 or 0.
  /// </summary>
  internal static unsafe int GetEmbdPickerViewEnabled(CHwpFrameEmbdColorPicker* pThis)
  {
    return ((Talretec.Controls.Views.View)GetColorPickerObject((ColorPickerSlot*)((byte*)pThis + 36))).IsEnabled ? 1 : 0;
  }

  /// <summary>
  /// Stores GetColorValue(color) at offset 44 but decides what to display from GetColorRef(color).
  /// The stored value and the displayed color therefore come from two separate reads of the input.
  /// </summary>
  internal static unsafe void ApplyEmbdPickerColor(CHwpFrameEmbdColorPicker* pThis, CTalretecColor* color)
  {
    uint colorRef;
    colorRef = GetColorRef(color);
    SetColorValue((CTalretecColor*)((byte*)pThis + 44), GetColorValue(color));
    // 4294967295 is uint.MaxValue. Either it or 3238002687 clears the picker's CurrentColor to
    // null instead of showing a color.
    if (colorRef != 3238002687 && colorRef != 4294967295)
    {
      System.Windows.Media.Color mediaColor;
      mediaColor = default(System.Windows.Media.Color);
      mediaColor.A = 255;
      // The low byte becomes red, the next byte green and the third byte blue, while the top byte
      // is dropped and alpha is forced to opaque. Example: 0x00336699 gives R 0x99, G 0x66, B 0x33
      // and A 255.
      mediaColor.R = (byte)colorRef;
      // Casting to ushort first keeps only the low 16 bits, so the shift leaves exactly the second
      // byte.
      mediaColor.G = (byte)((ushort)colorRef >> 8);
      mediaColor.B = (byte)(colorRef >> 16);
      // ColorInfo is built with a null scheme, effect and name, so only the plain RGB value
      // reaches the widget.
      GetColorPickerObject((ColorPickerSlot*)((byte*)pThis + 36)).CurrentColor = new Talretec.Controls.Widgets.ColorInfo(mediaColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null, (string)null);
    }
    else
    {
      GetColorPickerObject((ColorPickerSlot*)((byte*)pThis + 36)).CurrentColor = null;
    }
  }

  /// <summary>
  /// Same as the CTalretecColor overload, but the raw value is both stored and tested against the two
  /// sentinels.
  /// </summary>
  internal static unsafe void ApplyEmbdPickerColor(CHwpFrameEmbdColorPicker* pThis, uint color)
  {
    SetColorValue((CTalretecColor*)((byte*)pThis + 44), color);
    if (color != 3238002687 && color != 4294967295)
    {
      System.Windows.Media.Color mediaColor;
      mediaColor = default(System.Windows.Media.Color);
      mediaColor.A = 255;
      mediaColor.R = (byte)color;
      mediaColor.G = (byte)((ushort)color >> 8);
      mediaColor.B = (byte)(color >> 16);
      GetColorPickerObject((ColorPickerSlot*)((byte*)pThis + 36)).CurrentColor = new Talretec.Controls.Widgets.ColorInfo(mediaColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null, (string)null);
    }
    else
    {
      GetColorPickerObject((ColorPickerSlot*)((byte*)pThis + 36)).CurrentColor = null;
    }
  }

  internal static unsafe int GetColorPickerButtonEnabled(CHwpFrameColorPicker* pThis)
  {
    return ((Talretec.Controls.Widgets.Button)GetColorButtonObject((ColorButtonSlot*)((byte*)pThis + 36))).IsEnabled ? 1 : 0;
  }

  /// <summary>
  /// Button counterpart of ApplyEmbdPickerColor. It uses the same offset-44 storage, the same split
  /// between value and reference, and the same sentinel test, but writes the result to the color
  /// button's ColorInfo property.
  /// </summary>
  internal static unsafe void ApplyColorPickerColor(CHwpFrameColorPicker* pThis, CTalretecColor* color)
  {
    uint colorRef;
    colorRef = GetColorRef(color);
    SetColorValue((CTalretecColor*)((byte*)pThis + 44), GetColorValue(color));
    if (colorRef != 3238002687 && colorRef != 4294967295)
    {
      System.Windows.Media.Color mediaColor;
      mediaColor = default(System.Windows.Media.Color);
      mediaColor.A = 255;
      mediaColor.R = (byte)colorRef;
      mediaColor.G = (byte)((ushort)colorRef >> 8);
      mediaColor.B = (byte)(colorRef >> 16);
      GetColorButtonObject((ColorButtonSlot*)((byte*)pThis + 36)).ColorInfo = new Talretec.Controls.Widgets.ColorInfo(mediaColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null, (string)null);
    }
    else
    {
      GetColorButtonObject((ColorButtonSlot*)((byte*)pThis + 36)).ColorInfo = null;
    }
  }

  /// <summary>
  /// Mirrors the uint overload of ApplyEmbdPickerColor: the raw value is both stored and tested,
  /// and the result goes to the button's ColorInfo.
  /// </summary>
  internal static unsafe void ApplyColorPickerColor(CHwpFrameColorPicker* pThis, uint color)
  {
    SetColorValue((CTalretecColor*)((byte*)pThis + 44), color);
    if (color != 3238002687 && color != 4294967295)
    {
      System.Windows.Media.Color mediaColor;
      mediaColor = default(System.Windows.Media.Color);
      mediaColor.A = 255;
      mediaColor.R = (byte)color;
      mediaColor.G = (byte)((ushort)color >> 8);
      mediaColor.B = (byte)(color >> 16);
      GetColorButtonObject((ColorButtonSlot*)((byte*)pThis + 36)).ColorInfo = new Talretec.Controls.Widgets.ColorInfo(mediaColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null, (string)null);
    }
    else
    {
      GetColorButtonObject((ColorButtonSlot*)((byte*)pThis + 36)).ColorInfo = null;
    }
  }

  /// <summary>
  /// Reads IsEnabled from the slider at slot 36 and returns it as 1 or 0.
  /// </summary>
  internal static unsafe int IsSliderViewEnabled(CHwpFrameEmbdColorPickerSlider* pThis)
  {
    return ((Talretec.Controls.Views.View)GetSliderObject((SliderSlot*)((byte*)pThis + 36))).IsEnabled ? 1 : 0;
  }

  /// <summary>
  /// Reads IsVisible the same way, as 1 or 0.
  /// </summary>
  internal static unsafe int IsSliderViewVisible(CHwpFrameEmbdColorPickerSlider* pThis)
  {
    return ((Talretec.Controls.Views.View)GetSliderObject((SliderSlot*)((byte*)pThis + 36))).IsVisible ? 1 : 0;
  }

  /// <summary>
  /// Turns the slot's 32-bit value back into a GCHandle and casts its target to Slider. A target of
  /// another type makes the cast throw. The handle stays allocated after the read.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe Talretec.Controls.Widgets.Slider GetSliderObject(SliderSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (Talretec.Controls.Widgets.Slider)(handle.Target);
  }

  /// <summary>
  /// Frees the handle and zeroes the slot, following the same pattern as FreeHandle but for slider
  /// slots.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Security.SecurityCritical()]
  internal static unsafe void FreeSliderSlot(SliderSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// Duplicates the source's target into a new handle in the destination, as AssignHandle does for
  /// slider slots.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  internal static unsafe SliderSlot* AssignSliderSlot(SliderSlot* slot, SliderSlot* source)
  {
    IntPtr sourcePtr;
    IntPtr newPtr;
    GCHandle sourceHandle;
    sourcePtr = (IntPtr)(*(int*)source);
    sourceHandle = (GCHandle)sourcePtr;
    newPtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
    *(int*)slot = (int)newPtr.ToPointer();
    return slot;
  }

  /// <summary>
  /// Reads the slot's target as a ColorButton, and the cast throws on any other type.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe Talretec.Controls.Widgets.ColorButton GetColorButtonObject(ColorButtonSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (Talretec.Controls.Widgets.ColorButton)(handle.Target);
  }

  /// <summary>
  /// Frees the handle and zeroes the slot for color button slots.
  /// </summary>
  [System.Security.SecurityCritical()]
  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe void FreeColorButtonSlot(ColorButtonSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// Gives the destination color button slot its own handle to the source's target.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  internal static unsafe ColorButtonSlot* AssignColorButtonSlot(ColorButtonSlot* slot, ColorButtonSlot* source)
  {
    IntPtr sourcePtr;
    IntPtr newPtr;
    GCHandle sourceHandle;
    sourcePtr = (IntPtr)(*(int*)source);
    sourceHandle = (GCHandle)sourcePtr;
    newPtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
    *(int*)slot = (int)newPtr.ToPointer();
    return slot;
  }

  /// <summary>
  /// Reads the slot's target as a ColorPicker, and the cast throws on any other type.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe Talretec.Controls.Widgets.ColorPicker GetColorPickerObject(ColorPickerSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (Talretec.Controls.Widgets.ColorPicker)(handle.Target);
  }

  /// <summary>
  /// Frees the handle and zeroes the slot for color picker slots.
  /// </summary>
  [System.Security.SecurityCritical()]
  [System.Diagnostics.DebuggerStepThrough()]
  internal static unsafe void FreeColorPickerSlot(ColorPickerSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// Gives the destination color picker slot its own handle to the source's target.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  internal static unsafe ColorPickerSlot* AssignColorPickerSlot(ColorPickerSlot* slot, ColorPickerSlot* source)
  {
    IntPtr sourcePtr;
    IntPtr newPtr;
    GCHandle sourceHandle;
    sourcePtr = (IntPtr)(*(int*)source);
    sourceHandle = (GCHandle)sourcePtr;
    newPtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
    *(int*)slot = (int)newPtr.ToPointer();
    return slot;
  }

  /// <summary>
  /// Frees the native memory whose address is stored in the holder's first 4 bytes. The holder
  /// itself is not zeroed, so it still contains that address afterward.
  /// </summary>
  internal static unsafe void ReleaseCharBuffer(msclr.interop.details.char_buffer* holder)
  {
    FreeNativeMemory(*(int*)holder);
  }

  internal static unsafe void SetFrameUIObjectState(ITalretecFrameUIObject* frameObject, uint state)
  {
  }

  /// <summary>
  /// Compares two GUIDs as four 32-bit words, which covers all 16 bytes. It returns 1 only when
  /// every word matches and 0 otherwise.
  /// </summary>
  internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
  {
    int* left = (int*)rguid1;
    int* right = (int*)rguid2;
    if (left[0] == right[0]
      && left[1] == right[1]
      && left[2] == right[2]
      && left[3] == right[3])
    {
      return 1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Applies the offset-4 delegation to the combo box interface struct.
  /// </summary>
  internal static unsafe uint AddRefComboBox(CHwpFrameComboBox.XFrameComboBox* pThis)
  {
    return ExternalAddRef(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe uint ReleaseComboBox(CHwpFrameComboBox.XFrameComboBox* pThis)
  {
    return ExternalRelease(*(int*)((byte*)pThis + 4));
  }

  internal static unsafe int QueryComboBoxInterface(CHwpFrameComboBox.XFrameComboBox* pThis, _GUID* iid, void** ppvObj)
  {
    return (int)ExternalQueryInterface(*(int*)((byte*)pThis + 4), iid, ppvObj);
  }

  internal static unsafe int GetComboBoxItemInfo(CHwpFrameComboBox.XFrameComboBox* pThis, int index, uint color)
  {
    return 0;
  }

  internal static unsafe int GetComboBoxState(CHwpFrameComboBox.XFrameComboBox* pThis, int index)
  {
    return 0;
  }

  internal static unsafe int GetComboBoxFlags(CHwpFrameComboBox.XFrameComboBox* pThis)
  {
    return 0;
  }

  internal static unsafe int FormatComboBoxItemText(CHwpFrameComboBox.XFrameComboBox* pThis, int iIndex, uint color)
  {
    return 0;
  }

  internal static unsafe int GetComboBoxStatus(CHwpFrameComboBox.XFrameComboBox* pThis)
  {
    return 0;
  }

  internal static unsafe int GetComboBoxOption(CHwpFrameComboBox.XFrameComboBox* pThis)
  {
    return 0;
  }

  internal static unsafe void SetComboBoxOption(CHwpFrameComboBox.XFrameComboBox* pThis, int bOn)
  {
  }

  internal static unsafe void NotifyComboBoxChanged(CHwpFrameComboBox* pThis, int nMouseHover)
  {
  }

  /// <summary>
  /// The combo box control is reached through the handle slot at offset 36 of the frame object.
  /// </summary>
  internal static unsafe int GetComboBoxItemCount(CHwpFrameComboBox* pThis)
  {
    return GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36)).Count;
  }

  internal static unsafe int GetComboBoxSelectedIndex(CHwpFrameComboBox* pThis)
  {
    return GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36)).SelectedIndex;
  }

  /// <summary>
  /// Returns the requested nSelect, not the control's SelectedIndex as read back after the write.
  /// </summary>
  internal static unsafe int SetComboBoxSelectedIndex(CHwpFrameComboBox* pThis, int nSelect)
  {
    GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36)).SelectedIndex = nSelect;
    return nSelect;
  }

  internal static unsafe void ClearComboBoxItems(CHwpFrameComboBox* pThis)
  {
    GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36)).Clear();
  }

  /// <summary>
  /// Removes the item at nIndex, cast to int, so values above int.MaxValue become negative. It then
  /// returns the item count read afterward. Example: with 5 items, removing index 2 returns 4.
  /// </summary>
  internal static unsafe int RemoveComboBoxItem(CHwpFrameComboBox* pThis, uint nIndex)
  {
    ComboBoxSlot* node;
    node = (ComboBoxSlot*)((byte*)pThis + 36);
    GetComboBoxControl(node).RemoveAt((int)nIndex);
    return GetComboBoxControl(node).Count;
  }

  /// <summary>
  /// Converts the native string to a managed string and asks the control for that item's index. The
  /// item is selected only when the index is nonnegative; a negative index leaves the selection
  /// unchanged and is returned as is.
  /// </summary>
  internal static unsafe int FindComboBoxItem(CHwpFrameComboBox* pThis, int nStartAfter, ushort* lpszString)
  {
    int index;
    ComboBoxSlot* node;
    node = (ComboBoxSlot*)((byte*)pThis + 36);
    index = GetComboBoxControl(node).GetItemIndex(TalretecBaseModule.MarshalUtil.ToNetString(lpszString));
    if (index >= 0)
    {
      GetComboBoxControl(node).SelectedIndex = index;
    }
    return index;
  }

  internal static unsafe uint GetComboBoxItemData(CHwpFrameComboBox* pThis, int nIndex)
  {
    return 0U;
  }

  internal static unsafe int IsComboBoxDropDownOpen(CHwpFrameComboBox* pThis)
  {
    return GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36)).IsDropDownOpen ? 1 : 0;
  }

  /// <summary>
  /// Only a bOn of exactly 1 enables the combo box.
  /// </summary>
  internal static unsafe void SetComboBoxEnabled(CHwpFrameComboBox* pThis, int bOn)
  {
    ((Talretec.Controls.Views.View)GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36))).IsEnabled = bOn == 1;
  }

  internal static unsafe int IsComboBoxEnabled(CHwpFrameComboBox* pThis)
  {
    return ((Talretec.Controls.Views.View)GetComboBoxControl((ComboBoxSlot*)((byte*)pThis + 36))).IsEnabled ? 1 : 0;
  }

  /// <summary>
  /// The font combo box keeps its control handle at offset 48 rather than 36.
  /// </summary>
  internal static unsafe int GetFontComboBoxItemCount(CHwpFrameFontComboBox* pThis)
  {
    return GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48)).Count;
  }

  internal static unsafe int GetFontComboBoxSelectedIndex(CHwpFrameFontComboBox* pThis)
  {
    return GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48)).SelectedIndex;
  }

  /// <summary>
  /// Echoes nSelect back without changing the control.
  /// </summary>
  internal static unsafe int SetFontComboBoxSelectedIndex(CHwpFrameFontComboBox* pThis, int nSelect)
  {
    return nSelect;
  }

  internal static unsafe void ClearFontComboBoxItems(CHwpFrameFontComboBox* pThis)
  {
  }

  internal static unsafe int FindFontComboBoxItem(CHwpFrameFontComboBox* pThis, ushort* lpszString)
  {
    return 0;
  }

  /// <summary>
  /// Returns nIndex itself, reinterpreted as a signed int.
  /// </summary>
  internal static unsafe int GetFontComboBoxItemData(CHwpFrameFontComboBox* pThis, uint nIndex)
  {
    return (int)nIndex;
  }

  internal static unsafe int FindFontComboBoxItemAfter(CHwpFrameFontComboBox* pThis, int nStartAfter, ushort* lpszString)
  {
    return 0;
  }

  internal static unsafe int IsFontComboBoxDropDownOpen(CHwpFrameFontComboBox* pThis)
  {
    return GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48)).IsDropDownOpen ? 1 : 0;
  }

  /// <summary>
  /// Returns the packed language index and font type that FontData reports for the item at nIndex.
  /// It returns 0xFFFFFFFF when nIndex is negative or when GetAt returns null.
  /// </summary>
  internal static unsafe uint GetFontComboBoxLangType(CHwpFrameFontComboBox* pThis, int nIndex)
  {
    if (nIndex >= 0)
    {
      Talretec.Office.Controls.Manager.FontData fontData;
      fontData = GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48)).GetAt(nIndex);
      // The cast to object makes this a reference null check, so any overloaded != operator on
      // FontData is bypassed.
      if ((object)fontData != null)
      {
        return (uint)fontData.GetLangIndexAndFontType();
      }
    }
    return 0xFFFFFFFF;
  }

  internal static unsafe void SetFontComboBoxEnabled(CHwpFrameFontComboBox* pThis, int bOn)
  {
    ((Talretec.Controls.Views.View)GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48))).IsEnabled = bOn == 1;
  }

  internal static unsafe int IsFontComboBoxEnabled(CHwpFrameFontComboBox* pThis)
  {
    return ((Talretec.Controls.Views.View)GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48))).IsEnabled ? 1 : 0;
  }

  /// <summary>
  /// Passes the image index to SetTypeIcon unchanged.
  /// </summary>
  internal static unsafe void SetFontComboBoxTypeIcon(CHwpFrameFontComboBox* pThis, int nImageIndex)
  {
    GetFontComboBoxControl((FontComboBoxSlot*)((byte*)pThis + 48)).SetTypeIcon(nImageIndex);
  }

  /// <summary>
  /// Reads the slot's target as a string, and the cast throws if the target has another type.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe string GetStringSlotValue(StringSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (string)(handle.Target);
  }

  /// <summary>
  /// Frees the handle and zeroes the slot for string slots.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Security.SecurityCritical()]
  internal static unsafe void FreeStringSlot(StringSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// The slot must hold an object implementing ITalretecTextable, or the cast throws.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe Talretec.Foundation.Interface.ITalretecTextable GetTextableObject(TextableSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (Talretec.Foundation.Interface.ITalretecTextable)(handle.Target);
  }

  /// <summary>
  /// Frees the handle and zeroes the slot for textable slots.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough()]
  [System.Security.SecurityCritical()]
  internal static unsafe void FreeTextableSlot(TextableSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    handle.Free();
    *(int*)slot = 0;
  }

  /// <summary>
  /// Reads the slot's target as Talretec.Controls.Data and leaves the handle allocated.
  /// </summary>
  [System.Security.SecuritySafeCritical()]
  internal static unsafe Talretec.Controls.Data GetDataObject(DataSlot* slot)
  {
    IntPtr handlePtr;
    GCHandle handle;
    handlePtr = (IntPtr)(*(int*)slot);
    handle = (GCHandle)handlePtr;
    return (Talretec.Controls.Data)(handle.Target);
  }
}
