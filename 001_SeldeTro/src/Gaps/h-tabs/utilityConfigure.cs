using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        // gap: needed by ucRulesBrokenTab.cs: the rules-broken grid's columns (when, program, message).
        public static void ConfigureRulesBroken(this SfDataGrid grid)
        {
            grid.AutoGenerateColumns = false;
            grid.AllowEditing = false;
            grid.AllowSorting = true;
            grid.Columns.Clear();
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.DtTimestamp), HeaderText = "Date" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.exename), HeaderText = "Application" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.RuleBreakMessage), HeaderText = "Rule broken" });
        }

    }
}
