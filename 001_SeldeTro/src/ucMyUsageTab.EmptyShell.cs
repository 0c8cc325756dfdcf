using SautinSoft;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
    }
}
