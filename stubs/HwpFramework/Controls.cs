// Stands in for the suite's UI controls (Talretec.Controls, Talretec.Foundation.UI, Talretec.Office.UI): plain
// objects that keep their state; nothing is drawn.
using System.Collections.Generic;

namespace Talretec.Controls
{
    public class Data { }
}

namespace Talretec.Foundation.Interface
{
    public interface ITalretecTextable { }
}

namespace Talretec.Controls.Views
{
    public class View
    {
        public bool IsEnabled { get; set; } = true;
        public bool IsVisible { get; set; } = true;
    }
}

namespace Talretec.Controls.Widgets
{
    public class Button : Views.View { }
    public class ColorButton : Button { public ColorInfo ColorInfo { get; set; } }
    public class ColorPicker : Views.View { public ColorInfo CurrentColor { get; set; } }
    public class Slider : Views.View { public double Cur { get; set; } }
    public class ColorScheme { }
    public class ColorEffect { }

    public class ColorInfo
    {
        public System.Windows.Media.Color Color;
        public ColorScheme Scheme;
        public ColorEffect Effect;
        public string Name;

        public ColorInfo(System.Windows.Media.Color color, ColorScheme scheme, ColorEffect effect, string name)
        {
            Color = color; Scheme = scheme; Effect = effect; Name = name;
        }
    }
}

namespace Talretec.Foundation.UI
{
    public class ComboBox : Talretec.Controls.Views.View
    {
        public readonly List<string> Items = new List<string>();
        public int SelectedIndex { get; set; } = -1;
        public bool IsDropDownOpen { get; set; }
        public int Count { get { return Items.Count; } }

        public void Clear() { Items.Clear(); SelectedIndex = -1; }
        public void RemoveAt(int index) { Items.RemoveAt(index); }
        public int GetItemIndex(string text) { return Items.IndexOf(text); }
    }
}

namespace Talretec.Office.Controls.Manager
{
    public class FontData
    {
        public string Name;
        public int LangIndex;
        public int FontType;

        public int GetLangIndexAndFontType() { return (LangIndex << 16) | FontType; }
    }
}

namespace Talretec.Office.UI
{
    public class FontComboBox : Talretec.Controls.Views.View
    {
        public readonly List<Talretec.Office.Controls.Manager.FontData> Items = new List<Talretec.Office.Controls.Manager.FontData>();
        public int SelectedIndex { get; set; } = -1;
        public bool IsDropDownOpen { get; set; }
        public int TypeIcon = -1;
        public int Count { get { return Items.Count; } }

        public Talretec.Office.Controls.Manager.FontData GetAt(int index) { return index < Items.Count ? Items[index] : null; }
        public void SetTypeIcon(int index) { TypeIcon = index; }
    }
}
