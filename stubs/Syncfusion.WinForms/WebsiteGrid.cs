// Stand-in members of Syncfusion's grid that the website tab (ucWebsiteTab.cs) sets: column autosize state,
// the switches it sets once, and the theme's paint info.
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.WinForms.DataGrid
{
    public abstract partial class GridColumnBase
    {
        public bool CanAutoSize { get; set; } = true;
        public double LastAutoSizedWidth { get; set; } = double.NaN;
        public Enums.AutoFitMode AutoFitMode { get; set; } = Enums.AutoFitMode.Auto;
    }

    public class VirtualizingCellsHost
    {
        public int CacheSize { get; set; }
    }

    public partial class SfDataGrid
    {
        public double DefaultColumnWidth { get; set; } = 150;
        public VirtualizingCellsHost VirtualizingCellsHost { get; } = new VirtualizingCellsHost();
        public bool ShowRowHeader { get => Table.RowHeadersVisible; set => Table.RowHeadersVisible = value; }
        public object GridPaintInfo { get; set; }
        public Enums.EditTrigger EditTrigger { get; set; }
        public object ColumnSelectionController { get; set; }
        public bool AllowGroupingColumns { get; set; }
        public Enums.AddNewRowPosition AddNewRowPosition { get; set; }
        public Control TableControl => Table;

        /// <summary>Fits the column to its cells once and keeps that width as its last autosized width.</summary>
        public void AutoFitColumn(GridColumn column)
        {
            var dc = Table.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            if (dc != null) column.Width = dc.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
            column.LastAutoSizedWidth = column.Width;
        }
    }
}

namespace Syncfusion.WinForms.DataGrid.Enums
{
    public enum AutoFitMode { Auto, None }
    public enum EditTrigger { OnDoubleTap, OnTap }
    public enum AddNewRowPosition { None, Top, Bottom }
    public static class AutoSizeColumnsModeOption
    {
        public const AutoSizeColumnsMode Fill = AutoSizeColumnsMode.Fill;
    }
}

namespace Syncfusion.WinForms.Controls.Styles
{
    public class MetroLightTheme
    {
        public object GridPaintInfo { get; } = new object();
    }
}
