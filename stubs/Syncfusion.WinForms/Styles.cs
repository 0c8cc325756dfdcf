// Stand-in for Syncfusion.WinForms.DataGrid.Styles (Syncfusion's grid styles, not served here): plain
// holders of the colours, fonts and borders the code sets; SfDataGrid paints its cells with them.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.DataGrid.Styles
{
    /// <summary>Cell text alignment; the files give it both as this type and as WinForms' HorizontalAlignment.</summary>
    public struct HorizontalAlignment
    {
        readonly System.Windows.Forms.HorizontalAlignment _value;
        HorizontalAlignment(System.Windows.Forms.HorizontalAlignment value) { _value = value; }
        public static readonly HorizontalAlignment Left = System.Windows.Forms.HorizontalAlignment.Left;
        public static readonly HorizontalAlignment Center = System.Windows.Forms.HorizontalAlignment.Center;
        public static readonly HorizontalAlignment Right = System.Windows.Forms.HorizontalAlignment.Right;
        public static implicit operator HorizontalAlignment(System.Windows.Forms.HorizontalAlignment value) => new HorizontalAlignment(value);
        public static implicit operator System.Windows.Forms.HorizontalAlignment(HorizontalAlignment value) => value._value;
    }
    public enum VerticalAlignment { Middle }
    public enum ImageAlignment { Left, Center }

    public class GridFontInfo
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public float Size { get; set; }
    }

    public class Pen
    {
        public Pen(Color color, float width) { Color = color; Width = width; }
        public Color Color { get; }
        public float Width { get; }
    }

    public class GridBordersInfo
    {
        public Pen Top { get; set; }
        public Pen Bottom { get; set; }
        public Pen Left { get; set; }
        public Pen Right { get; set; }
    }

    public class CellStyleInfo
    {
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public GridFontInfo Font { get; set; } = new GridFontInfo();
        public GridBordersInfo Borders { get; set; } = new GridBordersInfo();
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
        public Image Image { get; set; }
        public Cursor Cursor { get; set; }
        public Padding CellPadding { get; set; }
    }

    public class HeaderStyleInfo : CellStyleInfo { }
    public class CurrentCellStyleInfo : CellStyleInfo { }

    public class CheckBoxCellStyleInfo
    {
        public Color CheckedBackColor { get; set; }
        public Color CheckedBorderColor { get; set; }
        public Color IndeterminateBorderColor { get; set; }
    }

    public class HyperlinkCellStyleInfo
    {
        public Color DefaultLinkColor { get; set; }
    }

    public class DataGridStyle
    {
        public Color BorderColor { get; set; }
        public CellStyleInfo CellStyle { get; set; } = new CellStyleInfo();
        public HeaderStyleInfo HeaderStyle { get; set; } = new HeaderStyleInfo();
        public CurrentCellStyleInfo CurrentCellStyle { get; set; } = new CurrentCellStyleInfo();
        public CheckBoxCellStyleInfo CheckBoxStyle { get; set; } = new CheckBoxCellStyleInfo();
        public HyperlinkCellStyleInfo HyperlinkStyle { get; set; } = new HyperlinkCellStyleInfo();
    }
}
