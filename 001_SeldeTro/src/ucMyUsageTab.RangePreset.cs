/*
 * Adds to the ucMyUsageTab user control a private enumeration of range presets, which only this
 * control's own code can use.
 */
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using NLog;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows.Forms.DataVisualization.Charting;
using WinFormsChart = System.Windows.Forms.DataVisualization.Charting.Chart;
using WinFormsTab = System.Windows.Forms.TabControl;
using WinFormsTabPage = System.Windows.Forms.TabPage;
namespace SeldeTro
{
	public partial class ucMyUsageTab : UserControl
	{
		private enum UsageRangePreset
		{
			/// <summary>
			/// Custom comes first, so it has the value zero and is what a field of this type holds
			/// before anything assigns it.
			/// </summary>
			Custom,
			Day,
			Week,
			Month
		}
	}
}
