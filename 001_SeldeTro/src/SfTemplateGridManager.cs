using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SeldeTro.BusinessLogic;

// The program's own template-column manager for the Syncfusion grid (named under Syncfusion's
// namespace, as ucWebsiteTab.cs calls it): a button column for each template (delete, change
// category, important) and what a row's button shows and does.
namespace Syncfusion.WinForms.DataGrid
{
    public static class TemplateGridUtils
    {
        public const string Delete = "Delete";
        public const string ChangeCategory = "ChangeCategory";
        public const string ImportantWebsite = "ImportantWebsite";
    }

    /// <summary>The pressed button; DataContext is its row's item.</summary>
    public class TemplateButtonControl
    {
        public object DataContext { get; set; }
    }

    public class QueryRowHeightEventArgs : EventArgs
    {
        public int RowIndex { get; set; }
        public int Height { get; set; }
    }

    /// <summary>One template column: what its button shows for a row item, and what a press does
    /// (true = handled).</summary>
    public class TemplateColumnMap
    {
        public Func<TemplateButtonControl, bool> OnButtonPressed { get; set; }
        public event EventHandler<QueryRowHeightEventArgs> QueryRowHeight;
        public Func<dynamic, object> ButtonProgramList { get; set; }
        public Func<dynamic, object> ButtonFlowList { get; set; }
        public Func<dynamic, object> ButtonFileSideList { get; set; }
        public Func<dynamic, object> ItemsSource { get; set; }
        public Func<dynamic, string> ButtonCaption { get; set; }
        public Func<dynamic, bool> ReadOnly { get; set; }
        public Func<dynamic, bool> EnableEvents { get; set; }
        public Func<dynamic, object> ResourceObject { get; set; }
        public Func<dynamic, object> HorizontalContentAlignment { get; set; }
        public Func<dynamic, bool> IsFlowInitial { get; set; }
        public Func<dynamic, bool> IsProgramInitial { get; set; }
        public Func<dynamic, bool> IsFileSideInitial { get; set; }
        public Func<dynamic, object> ButtonForeground { get; set; }

        internal int RowHeight(int rowIndex, int height)
        {
            var e = new QueryRowHeightEventArgs { RowIndex = rowIndex, Height = height };
            QueryRowHeight?.Invoke(this, e);
            return e.Height;
        }
    }

    public class SfTemplateGridManager
    {
        // One set of template columns per grid: every manager made for the grid shares it, so the
        // delegates set by ConfigureGrid stay when the load makes a new manager.
        private sealed class GridTemplates
        {
            public Dictionary<string, TemplateColumnMap> Maps;
            public bool Stick;
        }

        private static readonly ConditionalWeakTable<SfDataGrid, GridTemplates> Grids = new();
        private readonly GridTemplates _templates;

        public SfTemplateGridManager(SfDataGrid grid, User user)
        {
            _templates = Grids.GetValue(grid, Attach);
            TemplateColumnMaps = _templates.Maps;
            if (_templates.Stick) StickToRight(grid, _templates);
        }

        public Dictionary<string, TemplateColumnMap> TemplateColumnMaps { get; }

        /// <summary>Keeps the template columns after the data columns (at the right edge), also after
        /// each new data source.</summary>
        public bool StickTemplateColumnsToRight
        {
            get => _templates.Stick;
            set => _templates.Stick = value;
        }

        private static void StickToRight(SfDataGrid grid, GridTemplates t)
        {
            var cols = grid.Columns.Where(c => t.Maps.ContainsKey(c.MappingName)).ToList();
            if (grid.Columns.Skip(grid.Columns.Count - cols.Count).SequenceEqual(cols)) return;
            foreach (var c in cols)
            {
                grid.Columns.Remove(c);
                grid.Columns.Add(c);
            }
        }

        private static GridTemplates Attach(SfDataGrid grid)
        {
            var t = new GridTemplates
            {
                Maps = new[] { TemplateGridUtils.ChangeCategory, TemplateGridUtils.ImportantWebsite, TemplateGridUtils.Delete }
                    .ToDictionary(k => k, _ => new TemplateColumnMap())
            };
            foreach (var key in t.Maps.Keys)
                grid.Columns.Add(new GridButtonColumn { MappingName = key, HeaderText = key, AllowSorting = false });
            // A click on a template cell is its button's press, with the row's item.
            grid.CellClick += (s, e) =>
            {
                if (e.Column != null && t.Maps.TryGetValue(e.Column.MappingName, out var map) && e.DataRow?.RowData != null)
                    map.OnButtonPressed?.Invoke(new TemplateButtonControl { DataContext = e.DataRow.RowData });
            };
            grid.GridLoaded += (s, e) =>
            {
                if (t.Stick) StickToRight(grid, t);
                foreach (var m in t.Maps.Values) grid.HeaderRowHeight = m.RowHeight(0, grid.HeaderRowHeight);
            };
            return t;
        }
    }
}
