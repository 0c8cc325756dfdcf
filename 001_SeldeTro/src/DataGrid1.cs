using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;

namespace SeldeTro
{
    public partial class DataGrid1 : Form
    {
        private IContainer components = null;
        private SfDataGrid sfDataGrid;
        /// <summary>
        /// Each table holds raw function addresses rather than delegates. Callers pick an entry by
        /// its position, so the order inside each array is part of the contract. Inserting,
        /// removing or reordering an entry shifts every later index.
        /// </summary>
        private static nint[] ConstructorCalls;
        private static nint[] CellStyleCalls;
        private static nint[] ImageCellStyleCalls;
        private static nint[] DisposeCalls;
        private static nint[] InitializeComponentCalls;

        /// <summary>
        /// The static constructor runs before any instance member or static method of the form is
        /// used. So every table is filled before the first constructor call reads ConstructorCalls.
        /// The fills are independent, so their order here does not matter.
        /// </summary>
        static DataGrid1()
        {
            FillInitializeComponentCalls();
            FillDisposeCalls();
            FillImageCellStyleCalls();
            FillCellStyleCalls();
            FillConstructorCalls();
        }

        private static void CallInitializeComponent(DataGrid1 a) => a.InitializeComponent();
        private static List<Employee1> NewEmployeeList() => new List<Employee1>();
        private static Employee1 NewEmployee() => new Employee1();
        private static void SetEmployeeName(Employee1 a, string b) => a.Name = b;
        /// <summary>
        /// The date comes back boxed as object, so the caller must unbox it to DateTime before
        /// passing it to SetDateOfJoining. An out-of-range year, month or day throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static object NewDate(int a, int b, int c) => new DateTime(a, b, c);
        private static void SetDateOfJoining(Employee1 a, DateTime b) => a.DateOfJoining = b;
        private static void AddEmployee(List<Employee1> a, Employee1 b) => a.Add(b);
        private static GridTextColumn NewTextColumn() => new GridTextColumn();
        /// <summary>
        /// These setters take GridColumnBase, so one signature serves every column kind. They stay
        /// separate so each keeps its own slot in the table.
        /// </summary>
        private static void SetTextColumnMappingName(GridColumnBase a, string b) => a.MappingName = b;
        private static void SetTextColumnHeaderText(GridColumnBase a, string b) => a.HeaderText = b;
        private static void SetTextColumnAllowSorting(GridColumnBase a, bool b) => a.AllowSorting = b;
        private static GridCheckBoxColumn NewCheckBoxColumn() => new GridCheckBoxColumn();
        private static void SetCheckBoxColumnMappingName(GridColumnBase a, string b) => a.MappingName = b;
        private static void SetCheckBoxColumnAllowEditing(GridColumnBase a, bool b) => a.AllowEditing = b;
        private static GridHyperlinkColumn NewHyperlinkColumn() => new GridHyperlinkColumn();
        private static void SetHyperlinkColumnMappingName(GridColumnBase a, string b) => a.MappingName = b;
        private static GridButtonColumn NewButtonColumn() => new GridButtonColumn();
        private static void SetButtonColumnMappingName(GridColumnBase a, string b) => a.MappingName = b;
        private static GridComboBoxColumn NewComboBoxColumn() => new GridComboBoxColumn();
        private static List<string> NewStringList() => new List<string>();
        private static void AddString(List<string> a, string b) => a.Add(b);
        private static void SetComboBoxDataSource(GridComboBoxColumn a, object b) => a.DataSource = b;
        private static void SetComboBoxDropDownStyle(GridComboBoxColumn a, Syncfusion.WinForms.ListView.Enums.DropDownStyle b) => a.DropDownStyle = b;
        private static void SetComboBoxHeaderText(GridColumnBase a, string b) => a.HeaderText = b;
        private static void SetComboBoxMappingName(GridColumnBase a, string b) => a.MappingName = b;
        private static SfDataGrid GetGrid(DataGrid1 a) => a.sfDataGrid;
        private static Columns GetColumns(SfDataGrid a) => a.Columns;
        /// <summary>
        /// The five Add*Column helpers do the same thing. Each keeps its own index so callers can
        /// reference them by slot.
        /// </summary>
        private static void AddTextColumn(Collection<GridColumn> a, GridColumn b) => a.Add(b);
        private static void AddCheckBoxColumn(Collection<GridColumn> a, GridColumn b) => a.Add(b);
        private static void AddHyperlinkColumn(Collection<GridColumn> a, GridColumn b) => a.Add(b);
        private static void AddButtonColumn(Collection<GridColumn> a, GridColumn b) => a.Add(b);
        private static void AddComboBoxColumn(Collection<GridColumn> a, GridColumn b) => a.Add(b);
        private static Syncfusion.Data.SortComparers GetSortComparers(SfDataGrid a) => a.SortComparers;
        private static Syncfusion.Data.SortComparer NewSortComparer() => new Syncfusion.Data.SortComparer();
        private static void SetSortPropertyName(Syncfusion.Data.SortComparer a, string b) => a.PropertyName = b;
        private static DateOfJoiningComparer NewDateOfJoiningComparer() => new DateOfJoiningComparer();
        /// <summary>
        /// The comparer is typed as IComparer&lt;object&gt;. DateOfJoiningComparer must implement
        /// that interface for this assignment to compile.
        /// </summary>
        private static void SetSortComparer(Syncfusion.Data.SortComparer a, IComparer<object> b) => a.Comparer = b;
        private static void AddSortComparer(Collection<Syncfusion.Data.SortComparer> a, Syncfusion.Data.SortComparer b) => a.Add(b);
        private static void SetGridDataSource(SfDataGrid a, object b) => a.DataSource = b;
        private static void SetGridAllowEditing(SfDataGrid a, bool b) => a.AllowEditing = b;
        private static void SetGridSelectionMode(SfDataGrid a, Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode b) => a.SelectionMode = b;

        private static unsafe void FillConstructorCalls()
        {
            // Each cast to delegate* must state the target's exact parameter and return types. A
            // caller that invokes an entry through a different signature gets undefined behaviour,
            // not a compile error.
            ConstructorCalls = new nint[]
            {
                (nint)(delegate*<Form, void>)(&TTTListDirectory),
                (nint)(delegate*<DataGrid1, void>)(&CallInitializeComponent),
                (nint)(delegate*<List<Employee1>>)(&NewEmployeeList),
                (nint)(delegate*<Employee1>)(&NewEmployee),
                (nint)(delegate*<Employee1, string, void>)(&SetEmployeeName),
                (nint)(delegate*<int, int, int, object>)(&NewDate),
                (nint)(delegate*<Employee1, DateTime, void>)(&SetDateOfJoining),
                (nint)(delegate*<List<Employee1>, Employee1, void>)(&AddEmployee),
                (nint)(delegate*<GridTextColumn>)(&NewTextColumn),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnMappingName),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnHeaderText),
                (nint)(delegate*<GridColumnBase, bool, void>)(&SetTextColumnAllowSorting),
                (nint)(delegate*<GridCheckBoxColumn>)(&NewCheckBoxColumn),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetCheckBoxColumnMappingName),
                (nint)(delegate*<GridColumnBase, bool, void>)(&SetCheckBoxColumnAllowEditing),
                (nint)(delegate*<GridHyperlinkColumn>)(&NewHyperlinkColumn),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetHyperlinkColumnMappingName),
                (nint)(delegate*<GridButtonColumn>)(&NewButtonColumn),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetButtonColumnMappingName),
                (nint)(delegate*<GridComboBoxColumn>)(&NewComboBoxColumn),
                (nint)(delegate*<List<string>>)(&NewStringList),
                (nint)(delegate*<List<string>, string, void>)(&AddString),
                (nint)(delegate*<GridComboBoxColumn, object, void>)(&SetComboBoxDataSource),
                (nint)(delegate*<GridComboBoxColumn, Syncfusion.WinForms.ListView.Enums.DropDownStyle, void>)(&SetComboBoxDropDownStyle),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetComboBoxHeaderText),
                (nint)(delegate*<GridColumnBase, string, void>)(&SetComboBoxMappingName),
                (nint)(delegate*<DataGrid1, SfDataGrid>)(&GetGrid),
                (nint)(delegate*<SfDataGrid, Columns>)(&GetColumns),
                (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddTextColumn),
                (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddCheckBoxColumn),
                (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddHyperlinkColumn),
                (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddButtonColumn),
                (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddComboBoxColumn),
                (nint)(delegate*<SfDataGrid, Syncfusion.Data.SortComparers>)(&GetSortComparers),
                (nint)(delegate*<Syncfusion.Data.SortComparer>)(&NewSortComparer),
                (nint)(delegate*<Syncfusion.Data.SortComparer, string, void>)(&SetSortPropertyName),
                (nint)(delegate*<DateOfJoiningComparer>)(&NewDateOfJoiningComparer),
                (nint)(delegate*<Syncfusion.Data.SortComparer, IComparer<object>, void>)(&SetSortComparer),
                (nint)(delegate*<Collection<Syncfusion.Data.SortComparer>, Syncfusion.Data.SortComparer, void>)(&AddSortComparer),
                (nint)(delegate*<SfDataGrid, object, void>)(&SetGridDataSource),
                (nint)(delegate*<SfDataGrid, bool, void>)(&SetGridAllowEditing),
                (nint)(delegate*<SfDataGrid, Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode, void>)(&SetGridSelectionMode)
            };
        }

        private static GridColumn GetCellColumn(QueryCellStyleEventArgs a) => a.Column;
        private static string GetCellMappingName(GridColumnBase a) => a.MappingName;
        /// <summary>
        /// String == compares ordinally and accepts null on either side without throwing. A column
        /// with no MappingName simply fails to match.
        /// </summary>
        private static bool AreCellStringsEqual(string a, string b) => a == b;
        private static string GetCellDisplayText(QueryCellStyleEventArgs a) => a.DisplayText;
        /// <summary>
        /// This throws NullReferenceException when the cell value is null. Callers must check for
        /// null first if empty cells can reach it.
        /// </summary>
        private static string CellValueToString(object a) => a.ToString();
        private static Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo GetCellStyle(QueryCellStyleEventArgs a) => a.Style;
        private static System.Drawing.Color GetGreen() => System.Drawing.Color.Green;
        private static void SetCellTextColor(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, System.Drawing.Color b) => a.TextColor = b;
        private static System.Drawing.Color GetRed() => System.Drawing.Color.Red;

        private static unsafe void FillCellStyleCalls()
        {
            // The cell-style handler reads these by index. Green and red are kept as separate
            // entries so the colour choice is made by the caller.
            CellStyleCalls = new nint[]
            {
                (nint)(delegate*<QueryCellStyleEventArgs, GridColumn>)(&GetCellColumn),
                (nint)(delegate*<GridColumnBase, string>)(&GetCellMappingName),
                (nint)(delegate*<string, string, bool>)(&AreCellStringsEqual),
                (nint)(delegate*<QueryCellStyleEventArgs, string>)(&GetCellDisplayText),
                (nint)(delegate*<object, string>)(&CellValueToString),
                (nint)(delegate*<QueryCellStyleEventArgs, Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo>)(&GetCellStyle),
                (nint)(delegate*<System.Drawing.Color>)(&GetGreen),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo, System.Drawing.Color, void>)(&SetCellTextColor),
                (nint)(delegate*<System.Drawing.Color>)(&GetRed)
            };
        }

        private static object GetImageCellRecord(QueryImageCellStyleEventArgs a) => a.Record;
        private static GridColumn GetImageCellColumn(QueryImageCellStyleEventArgs a) => a.Column;
        private static string GetImageCellMappingName(GridColumnBase a) => a.MappingName;
        private static bool AreImageCellStringsEqual(string a, string b) => a == b;
        /// <summary>
        /// Employee here and Employee1 in the row list are distinct types. The image-cell record
        /// must be an Employee or the caller's cast fails.
        /// </summary>
        private static string GetTrustworthiness(Employee a) => a.Trustworthiness;
        private static string ImageCellValueToString(object a) => a.ToString();
        private static System.AppDomain GetCurrentDomain() => System.AppDomain.CurrentDomain;
        private static string GetBaseDirectory(System.AppDomain a) => a.BaseDirectory;
        /// <summary>
        /// This is plain concatenation with no separator added. AppDomain.BaseDirectory normally
        /// ends with a directory separator, so the second part should be a bare relative path such
        /// as "Images\\a.png".
        /// </summary>
        private static string ConcatPath(string a, string b) => a + b;
        /// <summary>
        /// Image.FromFile throws FileNotFoundException for a missing path and OutOfMemoryException
        /// for a file it cannot decode. It also keeps the file open until the image is disposed.
        /// </summary>
        private static System.Drawing.Image LoadImage(string a) => System.Drawing.Image.FromFile(a);
        private static void SetCellImage(QueryImageCellStyleEventArgs a, System.Drawing.Image b) => a.Image = b;
        private static object GetImageCellRecordForText(QueryImageCellStyleEventArgs a) => a.Record;
        private static string GetTrustworthinessForText(Employee a) => a.Trustworthiness;
        private static string TrustworthinessToString(object a) => a.ToString();
        private static void SetCellDisplayText(QueryImageCellStyleEventArgs a, string b) => a.DisplayText = b;
        private static void SetCellTextImageRelation(QueryImageCellStyleEventArgs a, TextImageRelation b) => a.TextImageRelation = b;
        private static string GetGender(Employee a) => a.Gender;
        private static bool AreGenderStringsEqual(string a, string b) => a == b;
        private static string GetEmployeeName(Employee a) => a.EmployeeName;
        private static string GetEmployeeLocation(Employee a) => a.Location;

        private static unsafe void FillImageCellStyleCalls()
        {
            // The record, trustworthiness and ToString helpers appear twice, once for the image
            // and once for the text. The two paths can then be driven from separate indices in
            // this table.
            ImageCellStyleCalls = new nint[]
            {
                (nint)(delegate*<QueryImageCellStyleEventArgs, object>)(&GetImageCellRecord),
                (nint)(delegate*<QueryImageCellStyleEventArgs, GridColumn>)(&GetImageCellColumn),
                (nint)(delegate*<GridColumnBase, string>)(&GetImageCellMappingName),
                (nint)(delegate*<string, string, bool>)(&AreImageCellStringsEqual),
                (nint)(delegate*<Employee, string>)(&GetTrustworthiness),
                (nint)(delegate*<object, string>)(&ImageCellValueToString),
                (nint)(delegate*<System.AppDomain>)(&GetCurrentDomain),
                (nint)(delegate*<System.AppDomain, string>)(&GetBaseDirectory),
                (nint)(delegate*<string, string, string>)(&ConcatPath),
                (nint)(delegate*<string, System.Drawing.Image>)(&LoadImage),
                (nint)(delegate*<QueryImageCellStyleEventArgs, System.Drawing.Image, void>)(&SetCellImage),
                (nint)(delegate*<QueryImageCellStyleEventArgs, object>)(&GetImageCellRecordForText),
                (nint)(delegate*<Employee, string>)(&GetTrustworthinessForText),
                (nint)(delegate*<object, string>)(&TrustworthinessToString),
                (nint)(delegate*<QueryImageCellStyleEventArgs, string, void>)(&SetCellDisplayText),
                (nint)(delegate*<QueryImageCellStyleEventArgs, TextImageRelation, void>)(&SetCellTextImageRelation),
                (nint)(delegate*<Employee, string>)(&GetGender),
                (nint)(delegate*<string, string, bool>)(&AreGenderStringsEqual),
                (nint)(delegate*<Employee, string>)(&GetEmployeeName),
                (nint)(delegate*<Employee, string>)(&GetEmployeeLocation)
            };
        }

        private static System.ComponentModel.IContainer GetComponents(DataGrid1 a) => a.components;
        private static void DisposeComponents(IDisposable a) => a.Dispose();
        /// <summary>
        /// The cast assumes the form is a DataGrid1; any other Form throws InvalidCastException.
        /// </summary>
        private static void DisposeBase(Form a, bool b) => ((DataGrid1)a).DisposeFormBase(b);
        /// <summary>
        /// base.Dispose cannot be reached from a static method. This instance wrapper exists so
        /// DisposeBase can call it.
        /// </summary>
        private void DisposeFormBase(bool disposing) => base.Dispose(disposing);

        private static unsafe void FillDisposeCalls()
        {
            // Dispose uses these in order: fetch components, dispose them if present, then dispose
            // the base form. The components field may be null, so the caller must check before
            // using the second entry.
            DisposeCalls = new nint[]
            {
                (nint)(delegate*<DataGrid1, System.ComponentModel.IContainer>)(&GetComponents),
                (nint)(delegate*<IDisposable, void>)(&DisposeComponents),
                (nint)(delegate*<Form, bool, void>)(&DisposeBase)
            };
        }

        private static SfDataGrid NewDataGrid() => new SfDataGrid();
        private static SfDataGrid GetDataGridField(DataGrid1 a) => a.sfDataGrid;
        /// <summary>
        /// BeginInit must be paired with EndGridInit after the grid is configured. Otherwise the
        /// grid stays in initialising state and may defer layout and data binding.
        /// </summary>
        private static void BeginGridInit(System.ComponentModel.ISupportInitialize a) => a.BeginInit();
        /// <summary>
        /// SuspendLayout must be balanced by ResumeControlLayout. Layout otherwise stays suspended
        /// and child controls are not arranged.
        /// </summary>
        private static void SuspendControlLayout(System.Windows.Forms.Control a) => a.SuspendLayout();
        private static void SetAccessibleName(System.Windows.Forms.Control a, string b) => a.AccessibleName = b;
        private static void SetAllowDraggingColumns(SfDataGrid a, bool b) => a.AllowDraggingColumns = b;
        private static void SetDesignerAllowEditing(SfDataGrid a, bool b) => a.AllowEditing = b;
        private static void SetAllowFiltering(SfDataGrid a, bool b) => a.AllowFiltering = b;
        private static void SetAllowGrouping(SfDataGrid a, bool b) => a.AllowGrouping = b;
        private static void SetAllowResizingColumns(SfDataGrid a, bool b) => a.AllowResizingColumns = b;
        private static void SetAllowResizingHiddenColumns(SfDataGrid a, bool b) => a.AllowResizingHiddenColumns = b;
        private static void SetAutoGenerateColumns(SfDataGrid a, bool b) => a.AutoGenerateColumns = b;
        private static System.Drawing.Color GetGridWindowColor() => System.Drawing.SystemColors.Window;
        private static void SetGridBackColor(System.Windows.Forms.Control a, System.Drawing.Color b) => a.BackColor = b;
        private static void SetDock(System.Windows.Forms.Control a, System.Windows.Forms.DockStyle b) => a.Dock = b;
        /// <summary>
        /// The location, margin, size and scale values come back boxed as object. The caller
        /// unboxes them to Point, Padding, Size or SizeF before passing them to the typed setters.
        /// </summary>
        private static object NewGridLocation(int a, int b) => new System.Drawing.Point(a, b);
        private static void SetControlLocation(System.Windows.Forms.Control a, System.Drawing.Point b) => a.Location = b;
        private static object NewGridMargin(int a, int b, int c, int d) => new System.Windows.Forms.Padding(a, b, c, d);
        private static void SetControlMargin(System.Windows.Forms.Control a, System.Windows.Forms.Padding b) => a.Margin = b;
        private static void SetControlName(System.Windows.Forms.Control a, string b) => a.Name = b;
        private static void SetRowHeight(SfDataGrid a, int b) => a.RowHeight = b;
        private static void SetDesignerSelectionMode(SfDataGrid a, Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode b) => a.SelectionMode = b;
        private static void SetShowGroupDropArea(SfDataGrid a, bool b) => a.ShowGroupDropArea = b;
        private static object NewGridSize(int a, int b) => new System.Drawing.Size(a, b);
        private static void SetControlSize(System.Windows.Forms.Control a, System.Drawing.Size b) => a.Size = b;
        private static void SetTabIndex(System.Windows.Forms.Control a, int b) => a.TabIndex = b;
        private static object NewScaleDimensions(float a, float b) => new System.Drawing.SizeF(a, b);
        /// <summary>
        /// AutoScaleDimensions must be set before AutoScaleMode so the form scales from the
        /// intended design-time font or DPI baseline.
        /// </summary>
        private static void SetAutoScaleDimensions(System.Windows.Forms.ContainerControl a, System.Drawing.SizeF b) => a.AutoScaleDimensions = b;
        private static void SetAutoScaleMode(System.Windows.Forms.ContainerControl a, System.Windows.Forms.AutoScaleMode b) => a.AutoScaleMode = b;
        private static System.Drawing.Color GetFormWindowColor() => System.Drawing.SystemColors.Window;
        private static void SetFormBackColor(System.Windows.Forms.Control a, System.Drawing.Color b) => a.BackColor = b;
        private static object NewClientSize(int a, int b) => new System.Drawing.Size(a, b);
        private static void SetFormClientSize(System.Windows.Forms.Form a, System.Drawing.Size b) => a.ClientSize = b;
        private static System.Windows.Forms.Control.ControlCollection GetChildControls(System.Windows.Forms.Control a) => a.Controls;
        private static void AddChildControl(System.Windows.Forms.Control.ControlCollection a, System.Windows.Forms.Control b) => a.Add(b);
        private static object NewFormLocation(int a, int b) => new System.Drawing.Point(a, b);
        private static void SetFormLocation(System.Windows.Forms.Form a, System.Drawing.Point b) => a.Location = b;
        private static object NewFormMargin(int a, int b, int c, int d) => new System.Windows.Forms.Padding(a, b, c, d);
        private static void SetFormMargin(System.Windows.Forms.Form a, System.Windows.Forms.Padding b) => a.Margin = b;
        private static void SetFormName(System.Windows.Forms.Control a, string b) => a.Name = b;
        private static void SetFormText(System.Windows.Forms.Control a, string b) => a.Text = b;
        /// <summary>
        /// The pointer b must address a static method taking (object target, object sender,
        /// EventArgs e). The target a is captured and passed first on every raise. The lambda keeps
        /// a alive for as long as the handler stays subscribed.
        /// </summary>
        private static unsafe EventHandler CreateEventHandler(object a, nint b) => new EventHandler((sender, e) => ((delegate*<object, object, EventArgs, void>)b)(a, sender, e));
        /// <summary>
        /// The Load handler is attached without ever being removed. It fires once, when the form is
        /// first shown.
        /// </summary>
        private static void AddLoadHandler(System.Windows.Forms.Form a, EventHandler b) => a.Load += b;
        /// <summary>
        /// EndInit must come after every grid property is set and before ResumeLayout, so the grid
        /// applies its settings once.
        /// </summary>
        private static void EndGridInit(System.ComponentModel.ISupportInitialize a) => a.EndInit();
        /// <summary>
        /// Passing true performs a layout pass right away. Passing false leaves it to the next
        /// layout request.
        /// </summary>
        private static void ResumeControlLayout(System.Windows.Forms.Control a, bool b) => a.ResumeLayout(b);
    }
}
