// Stand-in for Syncfusion.WinForms.DataGrid.Events (Syncfusion's grid event arguments, not served here).
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid.Events
{
    public class DataRowBase
    {
        public object RowData { get; internal set; }
    }

    public class QueryCellStyleEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public DataRowBase DataRow { get; internal set; }
        public string DisplayText { get; set; }
        public CellStyleInfo Style { get; internal set; }
    }
    public delegate void QueryCellStyleEventHandler(object sender, QueryCellStyleEventArgs e);

    public class QueryImageCellStyleEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public object Record { get; internal set; }
        public string DisplayText { get; set; }
        public Image Image { get; set; }
        public ImageLayout ImageLayout { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public CellStyleInfo Style { get; internal set; }
    }
    public delegate void QueryImageCellStyleEventHandler(object sender, QueryImageCellStyleEventArgs e);

    public class CurrentCellKeyEventArgs : EventArgs
    {
        public CurrentCellKeyEventArgs(KeyEventArgs keyEventArgs) { KeyEventArgs = keyEventArgs; }
        public KeyEventArgs KeyEventArgs { get; }
    }
    public delegate void CurrentCellKeyEventHandler(object sender, CurrentCellKeyEventArgs e);

    public class DataGridCellClickEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public DataRowBase DataRow { get; internal set; }
    }
    public class CellClickEventArgs : DataGridCellClickEventArgs { }
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public class ToolTipOpeningEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public object Record { get; internal set; }
        public bool Cancel { get; set; }
    }
    /// <summary>A row-style query as ucWebsiteTab's highlight handler reads it (row, row type, cell colours).</summary>
    public class QueryCellStyleInfoEventArgs : EventArgs
    {
        public DataRowBase DataRow { get; internal set; }
        public Enums.RowType RowType { get; internal set; }
        public GridStyleInfo Style { get; } = new GridStyleInfo();
    }
    public class GridStyleInfo
    {
        public GridCellColors CellStyle { get; } = new GridCellColors();
    }
    public class GridCellColors
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public delegate void ToolTipOpeningEventHandler(object sender, ToolTipOpeningEventArgs e);
}
