/*
 * Tests the Module1 glue functions against managed controls and raw blocks from Module1.@new. Each
 * test builds its own objects and checks return codes, the state of the wrapped control, and the
 * contents of native memory. The expected numbers here also set out the rules the example program
 * prints.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;
using Xunit;

namespace HwpAppModule.Tests
{
    public unsafe class Module1Tests
    {
        [Fact]
        public void ComboBoxGlueDrivesTheControl()
        {
            var combo = new Talretec.Foundation.UI.ComboBox();
            combo.Items.AddRange(new[] { "a", "b", "c" });
            CHwpFrameComboBox* cb = Module1.NewUIObject<CHwpFrameComboBox>(combo, 36);
            // Finding "b" returns its index and selects it. A miss returns -1 and leaves the
            // selection at 1.
            Assert.Equal(1, Module1.FindComboBoxItem(cb, -1, TalretecBaseModule.MarshalUtil.ToNative("b")));
            Assert.Equal(1, combo.SelectedIndex);
            Assert.Equal(-1, Module1.FindComboBoxItem(cb, -1, TalretecBaseModule.MarshalUtil.ToNative("z")));
            Assert.Equal(1, combo.SelectedIndex);
            // Removing one of three items returns 2, the number left. An index past the end throws
            // instead of being ignored.
            Assert.Equal(2, Module1.RemoveComboBoxItem(cb, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => Module1.RemoveComboBoxItem(cb, 9));
            Module1.SetComboBoxEnabled(cb, 2);
            // A bOn of 2 is expected to leave the box reported as disabled.
            Assert.Equal(0, Module1.IsComboBoxEnabled(cb));
            // The count is expected to be 2 after one AddRef, so a new UI object starts at 1.
            Assert.Equal(2u, Module1.AddRefComboBox(&cb->m_xFrameComboBox));
            Assert.Equal(1u, Module1.ReleaseComboBox(&cb->m_xFrameComboBox));
        }

        [Fact]
        public void FontComboBoxLangType()
        {
            var fonts = new Talretec.Office.UI.FontComboBox();
            fonts.Items.Add(new Talretec.Office.Controls.Manager.FontData { LangIndex = 1, FontType = 2 });
            CHwpFrameFontComboBox* fc = Module1.NewUIObject<CHwpFrameFontComboBox>(fonts, 48);
            // Here 0x10002 puts LangIndex 1 in the high 16 bits and FontType 2 in the low 16.
            // Indices -1 and 1 both fall outside the one-item list.
            Assert.Equal(0x10002u, Module1.GetFontComboBoxLangType(fc, 0));
            Assert.Equal(0xFFFFFFFFu, Module1.GetFontComboBoxLangType(fc, -1));
            Assert.Equal(0xFFFFFFFFu, Module1.GetFontComboBoxLangType(fc, 1));
        }

        [Fact]
        public void HiddenSliderIsNotVisibleAndDisabledSliderIs()
        {
            var slider = new Talretec.Controls.Widgets.Slider();
            var x = &Module1.NewUIObject<CHwpFrameEmbdColorPickerSlider>(slider, 36)->m_xFrameEmbdColorPickerSlider;
            Assert.Equal(1, Module1.SetSliderValue(x, 7));
            Assert.Equal(7.0, slider.Cur);
            Module1.SetSliderVisible(x, 0);
            Assert.Equal(0, Module1.GetSliderVisible(x));
            // Hiding the slider leaves it enabled, and disabling it later leaves it visible, so
            // the two flags don't affect each other.
            Assert.Equal(1, Module1.GetSliderEnabled(x));
            Module1.SetSliderVisible(x, 1);
            Module1.SetSliderEnabled(x, 0);
            Assert.Equal(1, Module1.GetSliderVisible(x));
            Assert.Equal(0, Module1.GetSliderEnabled(x));
        }

        [Fact]
        public void QueryInterfaceAndGuidCompare()
        {
            var picker = Module1.NewUIObject<CHwpFrameEmbdColorPicker>(new Talretec.Controls.Widgets.ColorPicker(), 36);
            // The two GUIDs differ only in Data2, so the query and the compare hinge on that one
            // field.
            _GUID unknown = new _GUID { Data4 = 0x46000000000000C0UL }, other = new _GUID { Data4 = 0x46000000000000C0UL, Data2 = 1 };
            void* obj;
            Assert.Equal(0, Module1.QueryEmbdPickerInterface(&picker->m_xFrameEmbdColorPicker, &unknown, &obj));
            // A successful query returns the outer picker object, not the inner interface field
            // that was passed.
            Assert.True(obj == picker);
            Assert.Equal(unchecked((int)0x80004002), Module1.QueryEmbdPickerInterface(&picker->m_xFrameEmbdColorPicker, &other, &obj));
            Assert.Equal(1, Module1.InlineIsEqualGUID(&unknown, &unknown));
            Assert.Equal(0, Module1.InlineIsEqualGUID(&unknown, &other));
            // The colour slot is expected to be the picker's own m_color field, so writes through
            // it change the stored colour.
            Assert.True(Module1.GetEmbdPickerColorSlot(&picker->m_xFrameEmbdColorPicker) == &picker->m_color);
        }

        [Fact]
        public void HandleSlotFreeAndAssign()
        {
            var slots = (NativeHandleSlot*)Module1.@new(8);
            object target = new object();
            slots[0].handle = GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32();
            Module1.AssignHandle(slots + 1, slots);
            // The copy gets a new GCHandle to the same target, so the two slot values differ.
            // Freeing slot 0 then leaves slot 1 usable.
            Assert.NotEqual(slots[0].handle, slots[1].handle);
            Module1.FreeHandle(slots);
            Assert.Equal(0, slots[0].handle);
            Assert.Same(target, GCHandle.FromIntPtr((IntPtr)slots[1].handle).Target);
            // The copy's handle is freed here so the test releases both handles it made.
            Module1.FreeHandle(slots + 1);
        }

        [Fact]
        public void GrowCapacityBounds()
        {
            var v = (NativeVector*)Module1.@new(12);
            v->_Myend = 40;
            // An end of 40 bytes means a capacity of 10 ints. Growing by half gives 15, which
            // covers 12, while 20 exceeds 15 and is returned as asked.
            Assert.Equal(15u, Module1.GrowCapacity(v, 12));
            Assert.Equal(20u, Module1.GrowCapacity(v, 20));
            // A huge end value is expected to make the half-again growth give way to the exact
            // request of 5.
            v->_Myend = unchecked((int)0xC0000000);
            Assert.Equal(5u, Module1.GrowCapacity(v, 5));
        }

        [Fact]
        public void AllocateElementsAndAlignedBounds()
        {
            Assert.True(Module1.AllocateElements(null, 0) == null);
            // Of these counts, 1023 is the largest that only needs to come back non-null. At 1024
            // the test also expects 32-byte alignment and a nonzero word just below the block.
            Assert.True(Module1.AllocateElements(null, 1023) != null);
            IClipboardSite** big = Module1.AllocateElements(null, 1024);
            Assert.Equal(0, (long)big % 32);
            Assert.True(*((int*)big - 1) != 0);
            // An element count this large is expected to throw rather than return a block.
            Assert.Throws<InvalidOperationException>(() => Module1.AllocateElements(null, 0x40000000));
            Assert.Throws<InvalidOperationException>(() => { Module1.AllocateAligned(0xFFFFFFF0); });
        }

        [Fact]
        public void MoveElementsOverlapping()
        {
            int* f = (int*)Module1.@new(20);
            for (int i = 0; i < 4; i++) f[i] = i + 1;
            var end = Module1.MoveElements((IClipboardSite**)f, (IClipboardSite**)(f + 4), (IClipboardSite**)(f + 1), null);
            // The source and destination overlap by three slots, and the values still arrive
            // intact, shifted up one. The returned end is the slot just past the last one written.
            Assert.Equal(new[] { 1, 1, 2, 3, 4 }, new[] { f[0], f[1], f[2], f[3], f[4] });
            Assert.True(end == (IClipboardSite**)(f + 5));
        }

        [Fact]
        public void MarshalContextReleasesItsStringHolders()
        {
            ushort* text;
            var holder = new msclr.interop.UnicodeStringHolder(&text, "kept");
            Assert.Equal("kept", new string((char*)text));
            var context = new msclr.interop.marshal_context();
            context._clean_up_list.AddLast(holder);
            // The list also holds an entry that isn't disposable, and Dispose is called twice. The
            // test passes only if neither call throws.
            context._clean_up_list.AddLast("not disposable");
            context.Dispose();
            context.Dispose();
        }
    }
}
