/*
 * One-line static helpers for the ucDomainTab user control. Each one sets a single WinForms or
 * Syncfusion SfDataGrid property, builds a Point, Size, Padding, SizeF, Font or Color, adds a
 * control to a collection, subscribes an event, or ends a layout or initialization batch. The
 * Create helpers for structs return object, so a caller must cast the boxed value back, as in
 * (Point)CreatePoint1(4, 8), before passing it to the matching setter. The instance getters let
 * these static helpers reach the control's private filter, search and date fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucDomainTab : UserControl
    {
        /// <summary>
        /// Filter text box. Reached from static code only through GetFilterTextBox, which needs the
        /// owning ucDomainTab instance.
        /// </summary>
        private TextBox txtFilter;
        /// <summary>
        /// Label read through GetFilterStatusLabel. Its contents are not set anywhere in these
        /// helpers.
        /// </summary>
        private Label lblFilterStatus;
        /// <summary>
        /// Validation label for the search inputs, returned by GetSearchValidationLabel.
        /// </summary>
        private Label lblSearchValidation;
        /// <summary>
        /// Start of the date range, returned by GetStartDatePicker. SetCustomFormat and
        /// SetDateFormat can apply to it.
        /// </summary>
        private DateTimePicker dtStartDate;
        private DateTimePicker dtEndDate;
        private Button btnSearch;

        /// <summary>
        /// With DockStyle.Fill the control takes the parent's whole client area, and any Location
        /// or Size set later is overridden by the docking layout.
        /// </summary>
        private static void SetDock1(Control a, DockStyle b) { a.Dock = b; }

        /// <summary>
        /// Returns a boxed Point. Unboxing to anything other than Point, for example Size, throws
        /// InvalidCastException.
        /// </summary>
        private static object CreatePoint1(int a, int b) { return new Point(a, b); }

        private static void SetLocation1(Control a, Point b) { a.Location = b; }

        /// <summary>
        /// Builds a Padding with all four sides equal, so CreatePadding1(3) gives Left, Top, Right
        /// and Bottom of 3 each.
        /// </summary>
        private static object CreatePadding1(int a) { return new Padding(a); }

        /// <summary>
        /// Margin is outside the control's bounds and is honoured by layout containers such as
        /// FlowLayoutPanel and TableLayoutPanel.
        /// </summary>
        private static void SetMargin1(Control a, Padding b) { a.Margin = b; }

        private static void SetName1(Control a, string b) { a.Name = b; }

        private static void SetPadding1(Control a, Padding b) { a.Padding = b; }

        private static object CreateSize1(int a, int b) { return new Size(a, b); }

        private static void SetSize1(Control a, Size b) { a.Size = b; }

        /// <summary>
        /// TabIndex orders keyboard focus only among siblings of the same parent. Equal values fall
        /// back to the order of the controls collection.
        /// </summary>
        private static void SetTabIndex1(Control a, int b) { a.TabIndex = b; }

        /// <summary>
        /// Adding makes the collection's owner the control's parent. Adding a control that already
        /// has a parent moves it rather than copying it.
        /// </summary>
        private static void AddControl1(Control.ControlCollection a, Control b) { a.Add(b); }

        /// <summary>
        /// Accessibility clients use this name in place of visible text.
        /// </summary>
        private static void SetAccessibleName(Control a, string b) { a.AccessibleName = b; }

        /// <summary>
        /// With false, cells in the grid cannot enter edit mode from user input.
        /// </summary>
        private static void SetGridAllowEditing(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowEditing = b; }

        private static void SetGridAllowGrouping(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowGrouping = b; }

        /// <summary>
        /// Controls whether users can drag column header edges to change widths.
        /// </summary>
        private static void SetGridAllowResizingColumns(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowResizingColumns = b; }

        /// <summary>
        /// When true, a column hidden by zero width can be dragged back open from its neighbour's
        /// edge.
        /// </summary>
        private static void SetGridAllowResizingHiddenColumns(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowResizingHiddenColumns = b; }

        /// <summary>
        /// When true, a row is selected as the mouse button goes down rather than when it is
        /// released.
        /// </summary>
        private static void SetGridAllowSelectionOnMouseDown(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowSelectionOnMouseDown = b; }

        /// <summary>
        /// With tri-state sorting, a third click on a sorted header clears the sort instead of
        /// going back to ascending.
        /// </summary>
        private static void SetGridAllowTriStateSorting(Syncfusion.WinForms.DataGrid.SfDataGrid a, bool b) { a.AllowTriStateSorting = b; }

        /// <summary>
        /// The mode decides how column widths are computed, for example to fill the grid's width or
        /// to fit cell content.
        /// </summary>
        private static void SetGridAutoSizeColumnsMode(Syncfusion.WinForms.DataGrid.SfDataGrid a, Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode b) { a.AutoSizeColumnsMode = b; }

        private static object CreatePadding2(int a) { return new Padding(a); }

        /// <summary>
        /// Sets the space around nested detail views shown inside parent rows.
        /// </summary>
        private static void SetGridDetailsViewPadding(Syncfusion.WinForms.DataGrid.SfDataGrid a, Padding b) { a.DetailsViewPadding = b; }

        private static void SetDock2(Control a, DockStyle b) { a.Dock = b; }

        /// <summary>
        /// Font(family, size) uses points as the unit, so CreateFont1("Segoe UI", 9F) gives a
        /// 9-point font. A family that is not installed falls back to a default font instead of
        /// failing.
        /// </summary>
        private static Font CreateFont1(string a, float b) { return new Font(a, b); }

        private static void SetFont1(Control a, Font b) { a.Font = b; }

        /// <summary>
        /// Height in pixels of the column header row, kept separate from RowHeight for data rows.
        /// </summary>
        private static void SetGridHeaderRowHeight(Syncfusion.WinForms.DataGrid.SfDataGrid a, int b) { a.HeaderRowHeight = b; }

        private static object CreatePoint2(int a, int b) { return new Point(a, b); }

        private static void SetLocation2(Control a, Point b) { a.Location = b; }

        private static void SetMargin2(Control a, Padding b) { a.Margin = b; }

        private static void SetName2(Control a, string b) { a.Name = b; }

        /// <summary>
        /// Sets how clipboard data pasted into the grid is applied to cells.
        /// </summary>
        private static void SetGridPasteOption(Syncfusion.WinForms.DataGrid.SfDataGrid a, Syncfusion.WinForms.DataGrid.Enums.PasteOptions b) { a.PasteOption = b; }

        /// <summary>
        /// Sets the height of the preview row that can appear under a data row.
        /// </summary>
        private static void SetGridPreviewRowHeight(Syncfusion.WinForms.DataGrid.SfDataGrid a, int b) { a.PreviewRowHeight = b; }

        private static void SetGridRowHeight(Syncfusion.WinForms.DataGrid.SfDataGrid a, int b) { a.RowHeight = b; }

        private static object CreateSize2(int a, int b) { return new Size(a, b); }

        private static void SetSize2(Control a, Size b) { a.Size = b; }

        /// <summary>
        /// The style setters below change whatever object this getter returns. The grid's
        /// appearance only changes if that object is the one the grid is drawing with.
        /// </summary>
        private static Syncfusion.WinForms.DataGrid.Styles.DataGridStyle GetGridStyle(Syncfusion.WinForms.DataGrid.SfDataGrid a) { return a.Style; }

        /// <summary>
        /// Color.FromArgb(r, g, b) gives a fully opaque color. Each part must be 0 to 255, so
        /// CreateColor1(300, 0, 0) throws ArgumentException.
        /// </summary>
        private static Color CreateColor1(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        private static void SetGridBorderColor(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a, Color b) { a.BorderColor = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo GetCellStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a) { return a.CellStyle; }

        /// <summary>
        /// Borders replaces the border set for ordinary cells.
        /// </summary>
        private static void SetCellBorders1(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo b) { a.Borders = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.GridFontInfo GetCellFont1(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a) { return a.Font; }

        /// <summary>
        /// Bold and Italic act on the grid's font description for the style, not on a
        /// System.Drawing.Font object.
        /// </summary>
        private static void SetFontBold(Syncfusion.WinForms.DataGrid.Styles.GridFontInfo a, bool b) { a.Bold = b; }

        private static void SetFontItalic(Syncfusion.WinForms.DataGrid.Styles.GridFontInfo a, bool b) { a.Italic = b; }

        /// <summary>
        /// Font size for cell text as a float, so fractional sizes such as 9.5F are accepted.
        /// </summary>
        private static void SetFontSize(Syncfusion.WinForms.DataGrid.Styles.GridFontInfo a, float b) { a.Size = b; }

        private static Color CreateColor2(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        private static void SetCellTextColor1(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Color b) { a.TextColor = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.CheckBoxCellStyleInfo GetCheckBoxStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a) { return a.CheckBoxStyle; }

        private static Color CreateColor3(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        /// <summary>
        /// Fill color of a check box cell while it is checked. The checked border and indeterminate
        /// border colors are set by the two helpers below.
        /// </summary>
        private static void SetCheckedBackColor(Syncfusion.WinForms.DataGrid.Styles.CheckBoxCellStyleInfo a, Color b) { a.CheckedBackColor = b; }

        private static void SetCheckedBorderColor(Syncfusion.WinForms.DataGrid.Styles.CheckBoxCellStyleInfo a, Color b) { a.CheckedBorderColor = b; }

        private static void SetIndeterminateBorderColor(Syncfusion.WinForms.DataGrid.Styles.CheckBoxCellStyleInfo a, Color b) { a.IndeterminateBorderColor = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.CurrentCellStyleInfo GetCurrentCellStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a) { return a.CurrentCellStyle; }

        private static Color CreateColor4(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        /// <summary>
        /// Background color of the cell that holds keyboard focus, drawn over the normal cell
        /// background.
        /// </summary>
        private static void SetCurrentCellBackColor(Syncfusion.WinForms.DataGrid.Styles.CurrentCellStyleInfo a, Color b) { a.BackColor = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.HeaderStyleInfo GetHeaderStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a) { return a.HeaderStyle; }

        private static Color CreateColor5(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        /// <summary>
        /// Takes any CellStyleInfo, so the same setter colors either the header style returned by
        /// GetHeaderStyle or the ordinary cell style.
        /// </summary>
        private static void SetCellBackColor(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Color b) { a.BackColor = b; }

        private static void SetCellBorders2(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo b) { a.Borders = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.GridFontInfo GetCellFont2(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a) { return a.Font; }

        /// <summary>
        /// White header text pairs with the header back color set through SetCellBackColor.
        /// </summary>
        private static Color GetWhite1() { return Color.White; }

        private static void SetCellTextColor2(Syncfusion.WinForms.DataGrid.Styles.CellStyleInfo a, Color b) { a.TextColor = b; }

        private static Syncfusion.WinForms.DataGrid.Styles.HyperlinkCellStyleInfo GetHyperlinkStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle a) { return a.HyperlinkStyle; }

        private static Color CreateColor6(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        /// <summary>
        /// Default color for link text in hyperlink columns.
        /// </summary>
        private static void SetDefaultLinkColor(Syncfusion.WinForms.DataGrid.Styles.HyperlinkCellStyleInfo a, Color b) { a.DefaultLinkColor = b; }

        private static void SetTabIndex2(Control a, int b) { a.TabIndex = b; }

        private static void SetText1(Control a, string b) { a.Text = b; }

        /// <summary>
        /// When true, a Label sizes itself to its text and ignores any width set through SetSize.
        /// </summary>
        private static void SetAutoSize1(Control a, bool b) { a.AutoSize = b; }

        private static void AddControl2(Control.ControlCollection a, Control b) { a.Add(b); }

        /// <summary>
        /// The Padding arguments are in order left, top, right, bottom, so CreatePadding3(3, 0, 3,
        /// 6) gives 6 pixels of bottom padding.
        /// </summary>
        private static object CreatePadding3(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static void SetAutoSize2(Control a, bool b) { a.AutoSize = b; }

        /// <summary>
        /// Returns the control's live child collection. Adds through it show up on the control at
        /// once.
        /// </summary>
        private static Control.ControlCollection GetControls1(Control a) { return a.Controls; }

        private static void AddControl3(Control.ControlCollection a, Control b) { a.Add(b); }

        /// <summary>
        /// Static accessor that reads the private field from the given instance. A null instance
        /// throws NullReferenceException.
        /// </summary>
        private static TextBox GetFilterTextBox(ucDomainTab a) { return a.txtFilter; }

        private static void AddControl4(Control.ControlCollection a, Control b) { a.Add(b); }

        private static Label GetFilterStatusLabel(ucDomainTab a) { return a.lblFilterStatus; }

        private static void AddControl5(Control.ControlCollection a, Control b) { a.Add(b); }

        private static void SetDock3(Control a, DockStyle b) { a.Dock = b; }

        private static object CreatePoint3(int a, int b) { return new Point(a, b); }

        private static void SetLocation3(Control a, Point b) { a.Location = b; }

        private static object CreatePadding4(int a) { return new Padding(a); }

        private static void SetMargin3(Control a, Padding b) { a.Margin = b; }

        private static void SetName3(Control a, string b) { a.Name = b; }

        private static object CreateSize3(int a, int b) { return new Size(a, b); }

        private static void SetSize3(Control a, Size b) { a.Size = b; }

        private static void SetTabIndex3(Control a, int b) { a.TabIndex = b; }

        /// <summary>
        /// Image for the search PictureBox, read from the project resources.
        /// </summary>
        private static Bitmap GetSearchImage() { return Properties.Resources.search; }

        private static void SetPictureImage(PictureBox a, Image b) { a.Image = b; }

        private static object CreatePoint4(int a, int b) { return new Point(a, b); }

        private static void SetLocation4(Control a, Point b) { a.Location = b; }

        private static object CreatePadding5(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static void SetMargin4(Control a, Padding b) { a.Margin = b; }

        private static void SetName4(Control a, string b) { a.Name = b; }

        private static object CreateSize4(int a, int b) { return new Size(a, b); }

        private static void SetSize4(Control a, Size b) { a.Size = b; }

        /// <summary>
        /// Sets how the picture box fits the bitmap, for example stretched or centred, when the
        /// image and box sizes differ.
        /// </summary>
        private static void SetPictureSizeMode(PictureBox a, PictureBoxSizeMode b) { a.SizeMode = b; }

        private static void SetPictureTabIndex(PictureBox a, int b) { a.TabIndex = b; }

        /// <summary>
        /// False keeps the picture box out of Tab navigation even though it has a TabIndex.
        /// </summary>
        private static void SetPictureTabStop(PictureBox a, bool b) { a.TabStop = b; }

        /// <summary>
        /// A control with Visible false is left out of layout, so docked or flowed siblings close
        /// the gap.
        /// </summary>
        private static void SetVisible(Control a, bool b) { a.Visible = b; }

        private static Color CreateColor7(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        private static void SetBackColor1(Control a, Color b) { a.BackColor = b; }

        /// <summary>
        /// Typed as TextBoxBase, so it applies to TextBox and RichTextBox alike.
        /// </summary>
        private static void SetTextBoxBorderStyle(TextBoxBase a, BorderStyle b) { a.BorderStyle = b; }

        private static Font CreateFont2(string a, float b) { return new Font(a, b); }

        private static void SetFont2(Control a, Font b) { a.Font = b; }

        private static object CreatePoint5(int a, int b) { return new Point(a, b); }

        private static void SetLocation5(Control a, Point b) { a.Location = b; }

        private static object CreatePadding6(int a) { return new Padding(a); }

        private static void SetMargin5(Control a, Padding b) { a.Margin = b; }

        private static void SetName5(Control a, string b) { a.Name = b; }

        /// <summary>
        /// Placeholder text is drawn only while Text is empty and is never returned by Text.
        /// </summary>
        private static void SetPlaceholderText(TextBox a, string b) { a.PlaceholderText = b; }

        private static object CreateSize5(int a, int b) { return new Size(a, b); }

        private static void SetSize5(Control a, Size b) { a.Size = b; }

        private static void SetTabIndex4(Control a, int b) { a.TabIndex = b; }

        /// <summary>
        /// Uses +=, so calling this twice with the same handler runs that handler twice for each
        /// text change.
        /// </summary>
        private static void AddTextChangedHandler(Control a, EventHandler b) { a.TextChanged += b; }

        /// <summary>
        /// Anchoring keeps the chosen edges at a fixed distance from the parent's edges, so the
        /// control stretches or moves as the parent resizes.
        /// </summary>
        private static void SetAnchor(Control a, AnchorStyles b) { a.Anchor = b; }

        private static void SetAutoSize3(Control a, bool b) { a.AutoSize = b; }

        private static Font CreateFont3(string a, float b) { return new Font(a, b); }

        private static void SetFont3(Control a, Font b) { a.Font = b; }

        private static Color CreateColor8(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        /// <summary>
        /// ForeColor sets the label's text color.
        /// </summary>
        private static void SetForeColor1(Control a, Color b) { a.ForeColor = b; }

        private static object CreatePoint6(int a, int b) { return new Point(a, b); }

        private static void SetLocation6(Control a, Point b) { a.Location = b; }

        private static object CreatePadding7(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static void SetMargin6(Control a, Padding b) { a.Margin = b; }

        private static void SetName6(Control a, string b) { a.Name = b; }

        private static object CreateSize6(int a, int b) { return new Size(a, b); }

        private static void SetSize6(Control a, Size b) { a.Size = b; }

        private static void SetTabIndex5(Control a, int b) { a.TabIndex = b; }

        private static Label GetSearchValidationLabel(ucDomainTab a) { return a.lblSearchValidation; }

        private static object CreatePadding8(int a) { return new Padding(a); }

        /// <summary>
        /// Padding is inside the control's bounds and shrinks the area left for its content or
        /// child controls.
        /// </summary>
        private static void SetPadding2(Control a, Padding b) { a.Padding = b; }

        private static DateTimePicker GetStartDatePicker(ucDomainTab a) { return a.dtStartDate; }

        private static void AddControl6(Control.ControlCollection a, Control b) { a.Add(b); }

        private static DateTimePicker GetEndDatePicker(ucDomainTab a) { return a.dtEndDate; }

        private static Button GetSearchButton(ucDomainTab a) { return a.btnSearch; }

        private static void AddControl7(Control.ControlCollection a, Control b) { a.Add(b); }

        private static object CreatePadding9(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static void SetPadding3(Control a, Padding b) { a.Padding = b; }

        /// <summary>
        /// The custom pattern is used only when Format is DateTimePickerFormat.Custom, which
        /// SetDateFormat can set.
        /// </summary>
        private static void SetCustomFormat(DateTimePicker a, string b) { a.CustomFormat = b; }

        private static Font CreateFont4(string a, float b) { return new Font(a, b); }

        private static void SetFont4(Control a, Font b) { a.Font = b; }

        private static void SetDateFormat(DateTimePicker a, DateTimePickerFormat b) { a.Format = b; }

        private static object CreatePoint7(int a, int b) { return new Point(a, b); }

        private static void SetLocation7(Control a, Point b) { a.Location = b; }

        private static object CreatePadding10(int a) { return new Padding(a); }

        private static void SetMargin7(Control a, Padding b) { a.Margin = b; }

        private static void SetName7(Control a, string b) { a.Name = b; }

        private static object CreateSize7(int a, int b) { return new Size(a, b); }

        private static void SetSize7(Control a, Size b) { a.Size = b; }

        private static void SetTabIndex6(Control a, int b) { a.TabIndex = b; }

        private static object CreatePadding11(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static Color CreateColor9(int a, int b, int c) { return Color.FromArgb(a, b, c); }

        private static void SetBackColor2(Control a, Color b) { a.BackColor = b; }

        /// <summary>
        /// Flat and Popup styles draw the button with BackColor and ForeColor instead of the system
        /// theme.
        /// </summary>
        private static void SetFlatStyle(ButtonBase a, FlatStyle b) { a.FlatStyle = b; }

        private static Font CreateFont5(string a, float b) { return new Font(a, b); }

        private static void SetFont5(Control a, Font b) { a.Font = b; }

        private static Color GetWhite2() { return Color.White; }

        private static void SetForeColor2(Control a, Color b) { a.ForeColor = b; }

        private static object CreatePoint8(int a, int b) { return new Point(a, b); }

        private static void SetLocation8(Control a, Point b) { a.Location = b; }

        private static object CreatePadding12(int a, int b, int c, int d) { return new Padding(a, b, c, d); }

        private static void SetMargin8(Control a, Padding b) { a.Margin = b; }

        private static void SetName8(Control a, string b) { a.Name = b; }

        private static object CreateSize8(int a, int b) { return new Size(a, b); }

        private static void SetSize8(Control a, Size b) { a.Size = b; }

        private static void SetTabIndex7(Control a, int b) { a.TabIndex = b; }

        private static void SetText2(Control a, string b) { a.Text = b; }

        /// <summary>
        /// When true, a themed button paints its visual-style background in place of BackColor.
        /// </summary>
        private static void SetUseVisualStyleBackColor(ButtonBase a, bool b) { a.UseVisualStyleBackColor = b; }

        /// <summary>
        /// The handler runs for both mouse clicks and keyboard activation with Enter or Space. As
        /// with TextChanged, subscribing twice runs it twice.
        /// </summary>
        private static void AddClickHandler(Control a, EventHandler b) { a.Click += b; }

        private static object CreateSizeF(float a, float b) { return new SizeF(a, b); }

        /// <summary>
        /// Automatic scaling compares these design-time dimensions with the current ones. With
        /// AutoScaleMode.Font, a design value of (7F, 15F) against a runtime font measuring (14F,
        /// 30F) doubles child sizes and positions.
        /// </summary>
        private static void SetAutoScaleDimensions(ContainerControl a, SizeF b) { a.AutoScaleDimensions = b; }

        private static void SetAutoScaleMode(ContainerControl a, AutoScaleMode b) { a.AutoScaleMode = b; }

        private static Control.ControlCollection GetControls2(Control a) { return a.Controls; }

        private static Font CreateFont6(string a, float b) { return new Font(a, b); }

        private static void SetFont6(Control a, Font b) { a.Font = b; }

        private static object CreatePadding13(int a) { return new Padding(a); }

        private static void SetMargin9(Control a, Padding b) { a.Margin = b; }

        private static void SetName9(Control a, string b) { a.Name = b; }

        private static object CreateSize9(int a, int b) { return new Size(a, b); }

        private static void SetSize9(Control a, Size b) { a.Size = b; }

        /// <summary>
        /// Load is raised once, before the control is first shown, after construction and layout
        /// setup are done.
        /// </summary>
        private static void AddLoadHandler(UserControl a, EventHandler b) { a.Load += b; }

        /// <summary>
        /// ResumeLayout(false) lifts a layout suspension without running layout straight away. The
        /// PerformLayout call after it then runs one layout pass with all properties in place.
        /// </summary>
        private static void ResumeLayout1(Control a, bool b) { a.ResumeLayout(b); }

        private static void PerformLayout1(Control a) { a.PerformLayout(); }

        /// <summary>
        /// EndInit ends an ISupportInitialize batch, letting a component such as the grid apply
        /// property values that were deferred while it was initializing.
        /// </summary>
        private static void EndInit1(System.ComponentModel.ISupportInitialize a) { a.EndInit(); }

        private static void ResumeLayout2(Control a, bool b) { a.ResumeLayout(b); }

        private static void PerformLayout2(Control a) { a.PerformLayout(); }

        private static void EndInit2(System.ComponentModel.ISupportInitialize a) { a.EndInit(); }

        /// <summary>
        /// Same as ResumeLayout1. Passing true instead would run any pending layout at once.
        /// </summary>
        private static void ResumeLayout3(Control a, bool b) { a.ResumeLayout(b); }
    }
}
