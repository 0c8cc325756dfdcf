using Syncfusion.WinForms.DataGrid.Events;

// The compiler's cache of utilityConfigure's grid event handlers (a nested "<>c" class):
// the cached-delegate fields the files read. The lambdas that filled them are not in the tree.
namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        public static class atl
        {
            public static QueryImageCellStyleEventHandler kwo;
            public static QueryImageCellStyleEventHandler kwp;
            public static QueryImageCellStyleEventHandler kwq;
            public static CellClickEventHandler kwr;
            public static ToolTipOpeningEventHandler kws;
            public static QueryImageCellStyleEventHandler kwu;
            public static CellClickEventHandler kwv;
        }
    }
}
