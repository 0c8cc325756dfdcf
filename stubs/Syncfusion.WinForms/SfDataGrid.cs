// Stand-in for Syncfusion.WinForms.DataGrid.SfDataGrid (Syncfusion's WinForms grid, not served here): shows
// its DataSource's rows and columns through a WinForms DataGridView docked inside it, sorts on header click
// and through SortColumnDescriptions, filters through View.Filter, keeps SelectedItem(s), and raises
// QueryCellStyle / QueryImageCellStyle / CellClick / CurrentCellKeyDown / GridLoaded for the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid
{
    public partial class SfDataGrid : Control, ISupportInitialize
    {
        readonly DataGridView _dgv;
        object _dataSource;
        CollectionViewAdv _view;
        bool _filling;

        public SfDataGrid()
        {
            _dgv = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, RowHeadersVisible = false, AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None, EnableHeadersVisualStyles = false, ShowCellToolTips = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
            };
            Controls.Add(_dgv);
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (var c in Columns) c.Owner = this;
                if (!_filling) BuildColumns();
            };
            SortColumnDescriptions.CollectionChanged += (s, e) => _view?.Refresh();
            SelectionController = new RowSelectionController(this);
            CurrentCell = new CurrentCellManager();
            _dgv.CellFormatting += OnCellFormatting;
            _dgv.CellPainting += OnCellPainting;
            _dgv.SelectionChanged += (s, e) => { if (_selectionMode == GridSelectionMode.None && _dgv.SelectedRows.Count > 0) _dgv.ClearSelection(); };
            _dgv.ColumnHeaderMouseClick += OnHeaderClick;
            _dgv.CellClick += (s, e) => RaiseCellClick(e.RowIndex, e.ColumnIndex);
            _dgv.KeyDown += (s, e) =>
            {
                CurrentCellKeyDown?.Invoke(this, new CurrentCellKeyEventArgs(e));
                if (!e.Handled) OnKeyDown(e);
            };
        }

        public event QueryCellStyleEventHandler QueryCellStyle;
        public event QueryImageCellStyleEventHandler QueryImageCellStyle;
        public event CurrentCellKeyEventHandler CurrentCellKeyDown;
        public event CellClickEventHandler CellClick;
        public event ToolTipOpeningEventHandler ToolTipOpening;
        public event EventHandler GridLoaded;

        public Columns Columns { get; } = new Columns();
        public SortColumnDescriptions SortColumnDescriptions { get; } = new SortColumnDescriptions();
        public SortComparers SortComparers { get; } = new SortComparers();
        public StackedHeaderRows StackedHeaderRows { get; } = new StackedHeaderRows();
        public DataGridStyle Style { get; } = new DataGridStyle();

        public RowSelectionController SelectionController { get; }
        public CurrentCellManager CurrentCell { get; }
        public ICollectionViewAdv View => _view;

        public bool AutoGenerateColumns { get; set; } = true;
        public bool AllowEditing { get; set; } = true;
        public bool AllowSorting { get; set; } = true;
        public EditMode EditMode { get; set; }
        public bool AllowFiltering { get; set; }
        public bool AllowGrouping { get; set; }
        public bool AllowDraggingColumns { get; set; }
        public bool AllowResizingColumns { get => _dgv.AllowUserToResizeColumns; set => _dgv.AllowUserToResizeColumns = value; }
        public bool AllowResizingHiddenColumns { get; set; }
        public bool AllowDeleting { get; set; }
        public bool EnableDataVirtualization { get; set; }
        public bool ShowToolTip { get => _dgv.ShowCellToolTips; set => _dgv.ShowCellToolTips = value; }
        public ColumnSizer ColumnSizer { get => AutoSizeColumnsMode == AutoSizeColumnsMode.Fill ? ColumnSizer.Star : ColumnSizer.None; set => AutoSizeColumnsMode = value == ColumnSizer.Star ? AutoSizeColumnsMode.Fill : AutoSizeColumnsMode.None; }
        public bool AllowSelectionOnMouseDown { get; set; }
        public bool AllowTriStateSorting { get; set; }
        public bool ShowGroupDropArea { get; set; }
        public Padding DetailsViewPadding { get; set; }
        public PasteOptions PasteOption { get; set; }
        public CopyOptions CopyOption { get; set; }
        public NavigationMode NavigationMode { get; set; }
        public int PreviewRowHeight { get; set; }
        public int HeaderRowHeight { get => _dgv.ColumnHeadersHeight; set => _dgv.ColumnHeadersHeight = Math.Max(4, value); }
        public int RowHeight { get => _dgv.RowTemplate.Height; set { _dgv.RowTemplate.Height = value; foreach (DataGridViewRow r in _dgv.Rows) r.Height = value; } }

        AutoSizeColumnsMode _autoSize;
        public AutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => _autoSize;
            set
            {
                _autoSize = value;
                _dgv.AutoSizeColumnsMode = value == AutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill
                    : value == AutoSizeColumnsMode.AllCells ? DataGridViewAutoSizeColumnsMode.AllCells : DataGridViewAutoSizeColumnsMode.None;
            }
        }

        GridSelectionMode _selectionMode = GridSelectionMode.Single;
        public GridSelectionMode SelectionMode
        {
            get => _selectionMode;
            set { _selectionMode = value; _dgv.MultiSelect = value == GridSelectionMode.Extended; }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                IEnumerable list = value is IListSource ls ? ls.GetList() : value as IEnumerable;
                _view = new CollectionViewAdv(list ?? new object[0], SortColumnDescriptions, SortComparers, () => SelectedItem);
                _view.Changed += (s, e) => FillRows();
                if (AutoGenerateColumns) GenerateColumns(list);
                BuildColumns();
                _dgv.ClearSelection();
                GridLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public object ItemsSource { get => DataSource; set => DataSource = value; }

        public object SelectedItem
        {
            get => SelectedItems.FirstOrDefault();
            set
            {
                _dgv.ClearSelection();
                var row = _dgv.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Equals(((RecordEntry)r.Tag).Data, value));
                if (row == null) return;
                row.Selected = true;
                if (_dgv.Columns.Count > 0) _dgv.CurrentCell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible) ?? _dgv.CurrentCell;
            }
        }

        public ObservableCollection<object> SelectedItems =>
            new ObservableCollection<object>(_dgv.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => ((RecordEntry)r.Tag).Data));

        /// <summary>The selected rows' cell texts, tab-separated, one line a row, headers first when asked.</summary>
        public string CopySelectionToString(bool includeHeaders)
        {
            var cols = _dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var lines = _dgv.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
                .Select(r => string.Join("\t", cols.Select(c => Convert.ToString(_view.GetValue(((RecordEntry)r.Tag).Data, c.Name)))));
            if (includeHeaders) lines = new[] { string.Join("\t", cols.Select(c => c.HeaderText)) }.Concat(lines);
            return string.Join(Environment.NewLine, lines);
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal DataGridView Table => _dgv;

        void GenerateColumns(IEnumerable list)
        {
            PropertyDescriptorCollection props = null;
            if (list is ITypedList tl) props = tl.GetItemProperties(null);
            else
            {
                var t = list?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
                if (t == null || t == typeof(object)) { var first = list?.Cast<object>().FirstOrDefault(); t = first?.GetType(); }
                if (t != null) props = TypeDescriptor.GetProperties(t);
            }
            _filling = true;
            foreach (var c in Columns.Where(c => c.AutoGenerated).ToList()) Columns.Remove(c);
            if (props != null)
                foreach (PropertyDescriptor p in props)
                {
                    if (Columns.Any(c => c.MappingName == p.Name) || !p.IsBrowsable) continue;
                    GridColumn col = p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?) ? new GridCheckBoxColumn()
                        : typeof(Image).IsAssignableFrom(p.PropertyType) ? new GridImageColumn() : (GridColumn)new GridTextColumn();
                    col.MappingName = p.Name; col.HeaderText = p.DisplayName ?? p.Name; col.AutoGenerated = true;
                    Columns.Add(col);
                }
            _filling = false;
        }

        internal void ColumnChanged() { if (!_filling) BuildColumns(); }

        void BuildColumns()
        {
            _filling = true;
            _dgv.Rows.Clear();
            _dgv.Columns.Clear();
            var hs = Style.HeaderStyle;
            if (!hs.BackColor.IsEmpty) _dgv.ColumnHeadersDefaultCellStyle.BackColor = hs.BackColor;
            if (!hs.TextColor.IsEmpty) _dgv.ColumnHeadersDefaultCellStyle.ForeColor = hs.TextColor;
            _dgv.ColumnHeadersDefaultCellStyle.Font = StyledFont(Font, hs.Font);
            if (!Style.BorderColor.IsEmpty) _dgv.GridColor = Style.BorderColor;
            if (!Style.CellStyle.BackColor.IsEmpty) _dgv.DefaultCellStyle.BackColor = Style.CellStyle.BackColor;
            if (!Style.CellStyle.TextColor.IsEmpty) _dgv.DefaultCellStyle.ForeColor = Style.CellStyle.TextColor;
            foreach (var c in Columns)
            {
                DataGridViewColumn dc = c is GridImageColumn ? new DataGridViewImageColumn { DefaultCellStyle = { NullValue = null } }
                    : c is GridCheckBoxColumn ? new DataGridViewCheckBoxColumn()
                    : c is GridHyperlinkColumn ? new DataGridViewLinkColumn { LinkColor = Style.HyperlinkStyle.DefaultLinkColor.IsEmpty ? Color.Blue : Style.HyperlinkStyle.DefaultLinkColor }
                    : c is GridButtonColumn ? new DataGridViewButtonColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                dc.Name = c.MappingName;
                dc.HeaderText = c.HeaderText ?? c.MappingName;
                dc.Visible = c.Visible;
                dc.Tag = c;
                dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                if (!double.IsNaN(c.Width) && c.Width > 0) { dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; dc.Width = (int)c.Width; }
                if (c.MinimumWidth > 0) dc.MinimumWidth = (int)c.MinimumWidth;
                _dgv.Columns.Add(dc);
            }
            _filling = false;
            FillRows();
        }

        void FillRows()
        {
            // A grid without columns shows no rows (a DataGridView refuses rows without columns).
            if (_view == null || _dgv.Columns.Count == 0) return;
            _filling = true;
            var selected = new HashSet<object>(SelectedItems);
            _cellImages.Clear();
            _dgv.Rows.Clear();
            var cols = _dgv.Columns.Cast<DataGridViewColumn>().Select(c => (GridColumn)c.Tag).ToList();
            var rows = _view.Records.Select(rec =>
            {
                var row = new DataGridViewRow { Tag = rec, Height = RowHeight };
                row.CreateCells(_dgv, cols.Select(c => c is GridImageColumn ? null : _view.GetValue(rec.Data, c.MappingName)).ToArray());
                return row;
            }).ToArray();
            _dgv.Rows.AddRange(rows);
            foreach (var row in rows) if (selected.Contains(((RecordEntry)row.Tag).Data)) row.Selected = true;
            foreach (DataGridViewColumn dc in _dgv.Columns)
            {
                var d = SortColumnDescriptions.FirstOrDefault(s => s.ColumnName == dc.Name);
                dc.HeaderCell.SortGlyphDirection = d == null ? SortOrder.None
                    : d.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            }
            if (selected.Count == 0) _dgv.ClearSelection();
            _filling = false;
        }

        static Font StyledFont(Font baseFont, GridFontInfo f)
        {
            var style = (f.Bold ? FontStyle.Bold : FontStyle.Regular) | (f.Italic ? FontStyle.Italic : FontStyle.Regular);
            return new Font(baseFont.FontFamily, f.Size > 0 ? f.Size : baseFont.Size, style);
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(_dgv.Rows[e.RowIndex].Tag is RecordEntry rec)) return;
            var col = (GridColumn)_dgv.Columns[e.ColumnIndex].Tag;
            var style = new CellStyleInfo
            {
                BackColor = col.CellStyle.BackColor.IsEmpty ? Style.CellStyle.BackColor : col.CellStyle.BackColor,
                TextColor = col.CellStyle.TextColor.IsEmpty ? Style.CellStyle.TextColor : col.CellStyle.TextColor,
                Font = new GridFontInfo { Bold = Style.CellStyle.Font.Bold || col.CellStyle.Font.Bold, Italic = Style.CellStyle.Font.Italic || col.CellStyle.Font.Italic, Size = col.CellStyle.Font.Size > 0 ? col.CellStyle.Font.Size : Style.CellStyle.Font.Size },
                HorizontalAlignment = col.CellStyle.HorizontalAlignment,
            };
            string text = e.Value == null ? "" : string.IsNullOrEmpty(col.Format) ? e.Value.ToString() : string.Format("{0:" + col.Format + "}", e.Value);
            if (col is GridImageColumn)
            {
                var ie = new QueryImageCellStyleEventArgs { Column = col, Record = rec.Data, DisplayText = text, Style = style, ImageLayout = ((GridImageColumn)col).ImageLayout };
                QueryImageCellStyle?.Invoke(this, ie);
                e.Value = ie.Image;
                text = ie.DisplayText;
                if (_dgv.Columns[e.ColumnIndex] is DataGridViewImageColumn ic)
                    ic.ImageLayout = ie.ImageLayout == ImageLayout.Stretch ? DataGridViewImageCellLayout.Stretch : DataGridViewImageCellLayout.Zoom;
            }
            var qe = new QueryCellStyleEventArgs { Column = col, DataRow = new DataRowBase { RowData = rec.Data }, DisplayText = text, Style = style };
            QueryCellStyle?.Invoke(this, qe);
            if (!(col is GridImageColumn) && !(col is GridCheckBoxColumn)) { e.Value = qe.DisplayText; e.FormattingApplied = true; }
            if (ShowToolTip && col.ShowToolTip)
            {
                var te = new ToolTipOpeningEventArgs { Column = col, Record = rec.Data };
                ToolTipOpening?.Invoke(this, te);
                _dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = te.Cancel ? "" : qe.DisplayText;
            }
            if (!style.BackColor.IsEmpty) e.CellStyle.BackColor = style.BackColor;
            if (!style.TextColor.IsEmpty) e.CellStyle.ForeColor = style.TextColor;
            if (style.Font.Bold || style.Font.Italic || style.Font.Size > 0) e.CellStyle.Font = StyledFont(Font, style.Font);
            var align = (System.Windows.Forms.HorizontalAlignment)style.HorizontalAlignment;
            e.CellStyle.Padding = style.CellPadding;
            if (style.Image != null && !(col is GridImageColumn)) _cellImages[(e.RowIndex, e.ColumnIndex)] = (style.Image, style.ImageAlignment);
            else _cellImages.Remove((e.RowIndex, e.ColumnIndex));
            e.CellStyle.Alignment = align == System.Windows.Forms.HorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                : align == System.Windows.Forms.HorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
        }

        readonly Dictionary<(int, int), (Image, ImageAlignment)> _cellImages = new Dictionary<(int, int), (Image, ImageAlignment)>();

        // A style image on a text cell is drawn before the text (ImageAlignment.Left) or alone in the middle (Center).
        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || !_cellImages.TryGetValue((e.RowIndex, e.ColumnIndex), out var img)) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
            int h = Math.Min(img.Item1.Height, e.CellBounds.Height - 4), w = img.Item1.Width * h / Math.Max(1, img.Item1.Height);
            var r = new Rectangle(img.Item2 == ImageAlignment.Center ? e.CellBounds.X + (e.CellBounds.Width - w) / 2 : e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - h) / 2, w, h);
            e.Graphics.DrawImage(img.Item1, r);
            if (img.Item2 == ImageAlignment.Left)
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, new Rectangle(r.Right + 4, e.CellBounds.Y, e.CellBounds.Right - r.Right - 4, e.CellBounds.Height),
                    e.State.HasFlag(DataGridViewElementStates.Selected) ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Handled = true;
        }

        void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var col = (GridColumn)_dgv.Columns[e.ColumnIndex].Tag;
            if (!AllowSorting || !col.AllowSorting) return;
            var d = SortColumnDescriptions.FirstOrDefault(s => s.ColumnName == col.MappingName);
            var dir = d != null && d.SortDirection == System.ComponentModel.ListSortDirection.Ascending
                ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
            bool clear = AllowTriStateSorting && d != null && d.SortDirection == System.ComponentModel.ListSortDirection.Descending;
            _filling = true;
            SortColumnDescriptions.Clear();
            _filling = false;
            if (clear) _view?.Refresh();
            else SortColumnDescriptions.Add(new SortColumnDescription { ColumnName = col.MappingName, SortDirection = dir });
        }

        void RaiseCellClick(int row, int column)
        {
            if (row < 0 || column < 0) return;
            CellClick?.Invoke(this, new CellClickEventArgs { Column = (GridColumn)_dgv.Columns[column].Tag, DataRow = new DataRowBase { RowData = ((RecordEntry)_dgv.Rows[row].Tag).Data } });
        }
    }
}

namespace Syncfusion.WinForms.DataGrid.Interactivity
{
    public class RowSelectionController
    {
        readonly SfDataGrid _grid;
        internal RowSelectionController(SfDataGrid grid) { _grid = grid; }
        public void SelectAll() => _grid.Table.SelectAll();
        public void ClearSelections(bool exceptCurrentRow = false) => _grid.Table.ClearSelection();
    }

    public class CurrentCellManager
    {
        internal CurrentCellManager() { }
    }
}
