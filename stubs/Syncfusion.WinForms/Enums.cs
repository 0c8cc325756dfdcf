// Stand-in for Syncfusion.WinForms.DataGrid.Enums (Syncfusion's grid switches, not served here).
namespace Syncfusion.WinForms.DataGrid.Enums
{
    public enum AutoSizeColumnsMode { None, AllCells, Fill }
    public enum GridSelectionMode { None, Single, Extended }
    public enum NavigationMode { Cell }
    public enum PasteOptions { None, Values }
    public enum CopyOptions { None, CopyData, CopyDataOnly }
    public enum EditMode { SingleClick }
    public enum ColumnSizer { None, Star }
    public enum RowType { DefaultRow, HeaderRow }
}
