/*
 * Builds static tables of raw function-pointer addresses for the ucApplicationTab control, and
 * defines one-line static helpers that each wrap a single WinForms or Syncfusion grid operation.
 * Each Initialize method allocates an nint array sized to its entry count, takes the address of a
 * static method in every slot, casts it to a typed delegate* and then to nint. The cast drops the
 * signature, so a slot is identified only by its position. The helpers cover constructors,
 * property getters and setters, Controls.Add, SuspendLayout, BeginInit and Dispose across the
 * tab's main, grid, filter and search panels. A table field stays null until its Initialize method
 * has run, so it must run before any slot is read.
 */
using KaizenLicenseUtility.View;
using Newtonsoft.Json;
using NLog;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using System.ComponentModel;
using System.IO.Compression;
using System.IO.Pipes;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Label = System.Windows.Forms.Label;

namespace SeldeTro
{
    public partial class ucApplicationTab : UserControl
    {
        /// <summary>
        /// Fills the 23-slot grid table. Each entry must later be cast back to exactly the
        /// delegate* signature used here before it is invoked, because calling through a mismatched
        /// function-pointer type is undefined behaviour rather than a checked error. Reordering,
        /// inserting or removing a line shifts every later index a reader relies on.
        /// </summary>
        private static unsafe void InitializeGridMessageTable()
        {
            // The length 23 matches the assignments for indexes 0 through 22, so every slot is
            // non-zero after this method returns. Calling the method again replaces the array with
            // a fresh one, and code still holding the old array keeps the old reference.
            ConstructionResponseIValueTupleInternal = new nint[23];
            // Slot 0 takes the control instance and returns an SfDataGrid, so the caller must pass
            // a ucApplicationTab rather than any Control.
            ConstructionResponseIValueTupleInternal[0] = (nint)(delegate*<ucApplicationTab, SfDataGrid>)&FILETIMEBLOB;
            // Slot 1 maps one Control to another Control. Slot 17 has the same signature, so the
            // two can only be told apart by index.
            ConstructionResponseIValueTupleInternal[1] = (nint)(delegate*<Control, Control>)&setGrantedSetSetSignature;
            ConstructionResponseIValueTupleInternal[2] = (nint)(delegate*<ucApplicationTab, Panel>)&getArgumentCountgetDeploymentFlags;
            ConstructionResponseIValueTupleInternal[3] = (nint)(delegate*<ucApplicationTab, Panel>)&IsDigitCreateLinkedTokenSource;
            // Slot 4 takes no arguments and yields a Panel, the shape of a factory rather than a
            // getter.
            ConstructionResponseIValueTupleInternal[4] = (nint)(delegate*<Panel>)&OpenScopeSecuritySerialization;
            // Slot 5 has the (red, green, blue) to Color shape, matching the colour factories
            // further down. Slot 14 has an identical signature.
            ConstructionResponseIValueTupleInternal[5] = (nint)(delegate*<int, int, int, Color>)&ICLRSurrogateEntryEvidenceEnumerator;
            // Slots 6 and 15 share the Control plus Color to void shape of a colour setter.
            ConstructionResponseIValueTupleInternal[6] = (nint)(delegate*<Control, Color, void>)&setConfigurationFileContract;
            // Slots 7 and 18 return a control's child collection; slots 16 and 19 take such a
            // collection and a Control to add.
            ConstructionResponseIValueTupleInternal[7] = (nint)(delegate*<Control, Control.ControlCollection>)&SerializeDelegate;
            // Slot 8 is a parameterless Label factory.
            ConstructionResponseIValueTupleInternal[8] = (nint)(delegate*<Label>)&XmlFieldBuilder;
            ConstructionResponseIValueTupleInternal[9] = (nint)(delegate*<Control, string, void>)&getIsFamilyAndAssemblyGetBindOptions;
            // Slots 10 and 20 both take a DockStyle, the shape of a dock setter.
            ConstructionResponseIValueTupleInternal[10] = (nint)(delegate*<Control, DockStyle, void>)&ExpiredAllowReversePInvokeCallsAttribute;
            // Slot 11 is the only entry that takes a ContentAlignment, so it needs a Label rather
            // than a general Control.
            ConstructionResponseIValueTupleInternal[11] = (nint)(delegate*<Label, System.Drawing.ContentAlignment, void>)&NoFreeBuffersNotApplicable;
            // Slot 12 takes a family name, size and FontStyle, which is the three-argument Font
            // constructor shape rather than the two-argument one used by the helpers below.
            ConstructionResponseIValueTupleInternal[12] = (nint)(delegate*<string, float, System.Drawing.FontStyle, Font>)&HashElementXmlBadImageFormatException;
            ConstructionResponseIValueTupleInternal[13] = (nint)(delegate*<Control, Font, void>)&ReferenceCounterSection;
            ConstructionResponseIValueTupleInternal[14] = (nint)(delegate*<int, int, int, Color>)&getKeywordsDaylightTransitionStart;
            ConstructionResponseIValueTupleInternal[15] = (nint)(delegate*<Control, Color, void>)&setAppDomainInitializerArgumentsEventManifestOptions;
            ConstructionResponseIValueTupleInternal[16] = (nint)(delegate*<Control.ControlCollection, Control, void>)&IEnvoyInfoSoapNmtokens;
            ConstructionResponseIValueTupleInternal[17] = (nint)(delegate*<Control, Control>)&SynchronousEventSourceSettings;
            ConstructionResponseIValueTupleInternal[18] = (nint)(delegate*<Control, Control.ControlCollection>)&RijndaelManagedSimpleXmlFormat;
            ConstructionResponseIValueTupleInternal[19] = (nint)(delegate*<Control.ControlCollection, Control, void>)&getRequestedExecutionLevelUIAccessgetString;
            ConstructionResponseIValueTupleInternal[20] = (nint)(delegate*<Control, DockStyle, void>)&AssignDelegateResourceManagerCreatingResourceSet;
            // Slot 21 takes a Control and a bool, the shape shared by the AutoSize and Visible
            // setters.
            ConstructionResponseIValueTupleInternal[21] = (nint)(delegate*<Control, bool, void>)&FallbackCerHashtable;
            // Slot 22 is the last index and takes only a Control, the shape of SuspendLayout.
            ConstructionResponseIValueTupleInternal[22] = (nint)(delegate*<Control, void>)&getActivatorAssemblyDelaySignAttribute;
        }

        /// <summary>
        /// Adapts the instance method LoadData to a static signature so its address can be taken
        /// with &amp;. A C# function pointer cannot refer to an instance method directly, so the
        /// control instance becomes the first argument instead.
        /// </summary>
        private static void CallLoadData(ucApplicationTab tab) => tab.LoadData();

        /// <summary>
        /// Builds a one-slot table whose only entry routes to CallLoadData. A reader calls it with
        /// the control instance, for example ((delegate*&lt;ucApplicationTab,
        /// void&gt;)FormatsetNaNSymbol[0])(tab).
        /// </summary>
        private static unsafe void InitializeLoadTable()
        {
            FormatsetNaNSymbol = new nint[1];
            FormatsetNaNSymbol[0] = (nint)(delegate*<ucApplicationTab, void>)&CallLoadData;
        }

        /// <summary>
        /// Returns the components container. It may be null when the designer created no
        /// components, so a dispose path using slot 0 should check for that before disposing.
        /// </summary>
        private static IContainer GetComponents(ucApplicationTab tab) => tab.components;
        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();
        /// <summary>
        /// The cast throws InvalidCastException if the ContainerControl passed in is not a
        /// ucApplicationTab. The protected Dispose(bool) is reachable here only because this helper
        /// is declared inside the same class.
        /// </summary>
        private static void DisposeContainer(ContainerControl control, bool disposing) => ((ucApplicationTab)control).Dispose(disposing);

        /// <summary>
        /// Fills a three-slot table in dispose order: get the components container, dispose it,
        /// then run the control's own Dispose(bool). Slot 2 is the signature that accepts the
        /// disposing flag.
        /// </summary>
        private static unsafe void InitializeDisposeTable()
        {
            IBindCtxSetOpaque = new nint[3];
            IBindCtxSetOpaque[0] = (nint)(delegate*<ucApplicationTab, IContainer>)&GetComponents;
            IBindCtxSetOpaque[1] = (nint)(delegate*<IDisposable, void>)&DisposeObject;
            IBindCtxSetOpaque[2] = (nint)(delegate*<ContainerControl, bool, void>)&DisposeContainer;
        }

        /// <summary>
        /// The factories from here on each return a fresh instance on every call and keep no cache,
        /// so two calls never return the same object.
        /// </summary>
        private static GridBordersInfo CreateGridBordersInfo() => new GridBordersInfo();
        private static Panel CreatePanel() => new Panel();
        private static SfDataGrid CreateDataGrid() => new SfDataGrid();
        private static FlowLayoutPanel CreateFlowLayoutPanel() => new FlowLayoutPanel();
        private static PictureBox CreatePictureBox() => new PictureBox();
        private static TextBox CreateTextBox() => new TextBox();
        private static Label CreateLabel() => new Label();
        private static DateTimePicker CreateDateTimePicker() => new DateTimePicker();
        private static Button CreateButton() => new Button();
        private static Panel GetMainPanel(ucApplicationTab tab) => tab.pnlMain;
        /// <summary>
        /// SuspendLayout calls nest by count. Each one must be matched by a ResumeLayout, or the
        /// main panel stops laying out its children.
        /// </summary>
        private static void SuspendMainLayout(Control control) => control.SuspendLayout();
        private static Panel GetDataGridPanel(ucApplicationTab tab) => tab.pnlDataGrid;
        /// <summary>
        /// The grid getters read instance fields, so they return null if called before those fields
        /// have been assigned.
        /// </summary>
        private static SfDataGrid GetGridWithoutRestriction(ucApplicationTab tab) => tab.sfdgApplicationWithoutRestriction;
        /// <summary>
        /// BeginInit on the grid defers its initialisation until a matching EndInit call. A missing
        /// EndInit leaves the grid in its initialising state.
        /// </summary>
        private static void BeginInitGrid(ISupportInitialize item) => item.BeginInit();
        private static SfDataGrid GetGridWithRestriction(ucApplicationTab tab) => tab.sfdgApplicationWithRestriction;
        private static Panel GetFilterPanel(ucApplicationTab tab) => tab.pnlFilter;
        private static FlowLayoutPanel GetFilterFlowPanel(ucApplicationTab tab) => tab.flpFilter;
        private static void SuspendFilterLayout(Control control) => control.SuspendLayout();
        private static PictureBox GetSearchIcon(ucApplicationTab tab) => tab.pictureBox1;
        private static void BeginInitSearchIcon(ISupportInitialize item) => item.BeginInit();
        private static Panel GetSearchPanel(ucApplicationTab tab) => tab.pnlSearch;
        private static FlowLayoutPanel GetSearchFlowPanel(ucApplicationTab tab) => tab.flpSearch;
        private static void SuspendSearchLayout(Control control) => control.SuspendLayout();
        private static Color GetMainBackColor() => Color.White;
        private static void SetMainBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// Returns the live child collection rather than a snapshot, so adding to the result
        /// changes the control itself.
        /// </summary>
        private static Control.ControlCollection GetMainControls(Control control) => control.Controls;
        /// <summary>
        /// Adding a control that already has a parent moves it out of the old parent's collection,
        /// so each child ends up in only one place.
        /// </summary>
        private static void AddToMain(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void SetMainDock(Control control, DockStyle dock) => control.Dock = dock;
        /// <summary>
        /// Each Create helper that returns object boxes its struct (Point, Padding or Size). The
        /// caller must unbox to the exact struct type before passing it to the matching setter, for
        /// example (System.Drawing.Point)CreateMainLocation(0, 0); unboxing to any other type
        /// throws InvalidCastException.
        /// </summary>
        private static object CreateMainLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetMainLocation(Control control, System.Drawing.Point location) => control.Location = location;
        /// <summary>
        /// The single-value Padding constructor sets all four edges, so CreateMainMargin(3) yields
        /// Left = Top = Right = Bottom = 3.
        /// </summary>
        private static object CreateMainMargin(int all) => new Padding(all);
        private static void SetMainMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetMainName(Control control, string name) => control.Name = name;
        private static void SetMainPadding(Control control, Padding padding) => control.Padding = padding;
        /// <summary>
        /// Width and height become a Size struct; the control may adjust the value when it applies
        /// dock, anchor or minimum-size rules.
        /// </summary>
        private static object CreateMainSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetMainSize(Control control, System.Drawing.Size size) => control.Size = size;
        private static void SetMainTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        private static void AddToDataGridPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void SetGridAccessibleName(Control control, string name) => control.AccessibleName = name;
        /// <summary>
        /// The grid exposes AutoSizeColumnsMode directly, so this helper takes an SfDataGrid rather
        /// than a general Control.
        /// </summary>
        private static void SetGridAutoSizeColumnsMode(SfDataGrid grid, AutoSizeColumnsMode mode) => grid.AutoSizeColumnsMode = mode;
        private static void SetGridDock(Control control, DockStyle dock) => control.Dock = dock;
        /// <summary>
        /// The two-argument Font constructor uses points and a regular style. An emSize that is
        /// zero, negative or not finite makes it throw ArgumentException, and every call allocates
        /// a new disposable Font.
        /// </summary>
        private static Font CreateGridFont(string familyName, float emSize) => new Font(familyName, emSize);
        private static void SetGridFont(Control control, Font font) => control.Font = font;
        private static void SetGridHeaderRowHeight(SfDataGrid grid, int height) => grid.HeaderRowHeight = height;
        private static object CreateGridLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetGridLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateGridMargin(int all) => new Padding(all);
        private static void SetGridMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetGridName(Control control, string name) => control.Name = name;
        private static void SetGridPasteOption(SfDataGrid grid, PasteOptions option) => grid.PasteOption = option;
        private static void SetGridPreviewRowHeight(SfDataGrid grid, int height) => grid.PreviewRowHeight = height;
        private static void SetGridRowHeight(SfDataGrid grid, int height) => grid.RowHeight = height;
        private static object CreateGridSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetGridSize(Control control, System.Drawing.Size size) => control.Size = size;
        /// <summary>
        /// Returns the grid's style object itself, so the setters below change that grid's
        /// appearance directly.
        /// </summary>
        private static DataGridStyle GetGridStyle(SfDataGrid grid) => grid.Style;
        /// <summary>
        /// Color.FromArgb with three ints produces an opaque colour and throws ArgumentException if
        /// any component is outside 0 to 255; for example (255, 255, 255) gives opaque white.
        /// </summary>
        private static Color CreateGridBorderColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetGridBorderColor(DataGridStyle style, Color color) => style.BorderColor = color;
        private static CellStyleInfo GetGridCellStyle(DataGridStyle style) => style.CellStyle;
        /// <summary>
        /// The cell and header border setters take a GridBordersInfo, such as one produced by
        /// CreateGridBordersInfo.
        /// </summary>
        private static void SetCellBorders(CellStyleInfo style, GridBordersInfo borders) => style.Borders = borders;
        private static GridFontInfo GetCellFont(CellStyleInfo style) => style.Font;
        /// <summary>
        /// Bold, italic and size are set separately on the GridFontInfo that the cell style already
        /// owns, so each call changes only one attribute of that font.
        /// </summary>
        private static void SetCellFontBold(GridFontInfo font, bool bold) => font.Bold = bold;
        private static void SetCellFontItalic(GridFontInfo font, bool italic) => font.Italic = italic;
        private static void SetCellFontSize(GridFontInfo font, float size) => font.Size = size;
        private static Color CreateCellTextColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetCellTextColor(CellStyleInfo style, Color color) => style.TextColor = color;
        private static CheckBoxCellStyleInfo GetCheckBoxStyle(DataGridStyle style) => style.CheckBoxStyle;
        private static Color CreateCheckBoxColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        /// <summary>
        /// The three check-box colour setters write to separate properties (checked fill, checked
        /// border, indeterminate border), so setting one leaves the others unchanged.
        /// </summary>
        private static void SetCheckedBackColor(CheckBoxCellStyleInfo style, Color color) => style.CheckedBackColor = color;
        private static void SetCheckedBorderColor(CheckBoxCellStyleInfo style, Color color) => style.CheckedBorderColor = color;
        private static void SetIndeterminateBorderColor(CheckBoxCellStyleInfo style, Color color) => style.IndeterminateBorderColor = color;
        private static CurrentCellStyleInfo GetCurrentCellStyle(DataGridStyle style) => style.CurrentCellStyle;
        private static Color CreateCurrentCellBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetCurrentCellBackColor(CurrentCellStyleInfo style, Color color) => style.BackColor = color;
        private static HeaderStyleInfo GetHeaderStyle(DataGridStyle style) => style.HeaderStyle;
        private static Color CreateHeaderBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        /// <summary>
        /// The header setters accept a general CellStyleInfo, so the same helpers work on any cell
        /// style returned by the grid, not only the header.
        /// </summary>
        private static void SetHeaderBackColor(CellStyleInfo style, Color color) => style.BackColor = color;
        private static void SetHeaderBorders(CellStyleInfo style, GridBordersInfo borders) => style.Borders = borders;
        private static GridFontInfo GetHeaderFont(CellStyleInfo style) => style.Font;
        private static Color GetHeaderTextColor() => Color.White;
        private static void SetHeaderTextColor(CellStyleInfo style, Color color) => style.TextColor = color;
        /// <summary>
        /// Hyperlink colour is read from the grid's style, so it applies to that grid's hyperlink
        /// cells.
        /// </summary>
        private static HyperlinkCellStyleInfo GetHyperlinkStyle(DataGridStyle style) => style.HyperlinkStyle;
        private static Color CreateLinkColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetDefaultLinkColor(HyperlinkCellStyleInfo style, Color color) => style.DefaultLinkColor = color;
        private static void SetGridTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        private static void SetGridText(Control control, string text) => control.Text = text;
        private static void SetGridVisible(Control control, bool visible) => control.Visible = visible;
        private static void SetDataGridPanelAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static void AddGridToPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        /// <summary>
        /// The four-argument Padding constructor takes left, top, right and bottom in that order,
        /// so (0, 5, 0, 0) adds space only above.
        /// </summary>
        private static object CreateDataGridPanelPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetFilterPanelAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static Control.ControlCollection GetFilterPanelControls(Control control) => control.Controls;
        private static void AddToFilterPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static TextBox GetFilterTextBox(ucApplicationTab tab) => tab.txtFilter;
        private static void AddToFilterFlowPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static Label GetFilterStatusLabel(ucApplicationTab tab) => tab.lblFilterStatus;
        private static void AddStatusToFilterPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void SetFilterPanelDock(Control control, DockStyle dock) => control.Dock = dock;
        private static object CreateFilterPanelLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetFilterPanelLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateFilterPanelMargin(int all) => new Padding(all);
        private static void SetFilterPanelMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetFilterPanelName(Control control, string name) => control.Name = name;
        private static object CreateFilterPanelPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetFilterPanelPadding(Control control, Padding padding) => control.Padding = padding;
        private static object CreateFilterPanelSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetFilterPanelSize(Control control, System.Drawing.Size size) => control.Size = size;
        private static void SetFilterPanelTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        /// <summary>
        /// With WrapContents false the flow panel keeps all children on one line, and children
        /// beyond the panel's edge are clipped rather than moved to a new row.
        /// </summary>
        private static void SetFilterFlowWrapContents(FlowLayoutPanel panel, bool wrapContents) => panel.WrapContents = wrapContents;
        /// <summary>
        /// The search bitmap comes from the project's resource class.
        /// </summary>
        private static System.Drawing.Bitmap GetSearchImage() => SeldeTro.Properties.Resources.search;
        private static void SetSearchIconImage(PictureBox pictureBox, System.Drawing.Image image) => pictureBox.Image = image;
        private static object CreateSearchIconLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetSearchIconLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateSearchIconMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetSearchIconMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetSearchIconName(Control control, string name) => control.Name = name;
        private static object CreateSearchIconSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetSearchIconSize(Control control, System.Drawing.Size size) => control.Size = size;
        /// <summary>
        /// SizeMode decides how the bitmap fits the picture box bounds, such as stretching or
        /// centring it.
        /// </summary>
        private static void SetSearchIconSizeMode(PictureBox pictureBox, PictureBoxSizeMode sizeMode) => pictureBox.SizeMode = sizeMode;
        private static void SetSearchIconTabIndex(PictureBox pictureBox, int tabIndex) => pictureBox.TabIndex = tabIndex;
        /// <summary>
        /// Turning TabStop off keeps the icon out of the keyboard focus order even though it still
        /// has a TabIndex.
        /// </summary>
        private static void SetSearchIconTabStop(PictureBox pictureBox, bool tabStop) => pictureBox.TabStop = tabStop;
        private static void SetSearchIconVisible(Control control, bool visible) => control.Visible = visible;
        private static Color CreateFilterTextBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetFilterTextBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// BorderStyle is defined on TextBoxBase, so this helper also accepts other text-box kinds.
        /// </summary>
        private static void SetFilterTextBorderStyle(TextBoxBase textBox, BorderStyle borderStyle) => textBox.BorderStyle = borderStyle;
        private static Font CreateFilterTextFont(string familyName, float emSize) => new Font(familyName, emSize);
        private static void SetFilterTextFont(Control control, Font font) => control.Font = font;
        private static object CreateFilterTextLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetFilterTextLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateFilterTextMargin(int all) => new Padding(all);
        private static void SetFilterTextMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetFilterTextName(Control control, string name) => control.Name = name;
        /// <summary>
        /// The placeholder text shows only while the box is empty and is never part of Text.
        /// </summary>
        private static void SetFilterTextPlaceholder(TextBox textBox, string placeholderText) => textBox.PlaceholderText = placeholderText;
        private static object CreateFilterTextSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetFilterTextSize(Control control, System.Drawing.Size size) => control.Size = size;
        private static void SetFilterTextTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        /// <summary>
        /// Uses += so each call adds another subscription; calling it twice with the same handler
        /// makes the handler run twice per text change.
        /// </summary>
        private static void AddFilterTextChanged(Control control, EventHandler handler) => control.TextChanged += handler;
        /// <summary>
        /// Anchor keeps the label's distance to the chosen edges fixed when its parent resizes; it
        /// has no effect on a docked control.
        /// </summary>
        private static void SetFilterStatusAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;
        /// <summary>
        /// With AutoSize on, a label sizes itself to its text, so a Size set through
        /// SetFilterStatusSize may be overridden.
        /// </summary>
        private static void SetFilterStatusAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static Font CreateFilterStatusFont(string familyName, float emSize) => new Font(familyName, emSize);
        private static void SetFilterStatusFont(Control control, Font font) => control.Font = font;
        private static Color CreateFilterStatusForeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetFilterStatusForeColor(Control control, Color color) => control.ForeColor = color;
        private static object CreateFilterStatusLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetFilterStatusLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateFilterStatusMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetFilterStatusMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetFilterStatusName(Control control, string name) => control.Name = name;
        private static object CreateFilterStatusSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetFilterStatusSize(Control control, System.Drawing.Size size) => control.Size = size;
        private static void SetFilterStatusTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        private static Label GetSearchValidationLabel(ucApplicationTab tab) => tab.lblSearchValidation;
        private static void SetSearchPanelPadding(Control control, Padding padding) => control.Padding = padding;
        /// <summary>
        /// The two date pickers are separate fields, read from the control instance just like the
        /// other getters.
        /// </summary>
        private static DateTimePicker GetStartDatePicker(ucApplicationTab tab) => tab.dtStartDate;
        private static void AddToSearchFlowPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static DateTimePicker GetEndDatePicker(ucApplicationTab tab) => tab.dtEndDate;
        private static Button GetSearchButton(ucApplicationTab tab) => tab.btnSearch;
        private static void AddButtonToSearchFlowPanel(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void SetStartDateAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;
        private static Font CreateStartDateCalendarFont(string familyName, float emSize) => new Font(familyName, emSize);
        /// <summary>
        /// CalendarFont affects only the drop-down calendar; the edit box uses the font set through
        /// SetStartDateFont.
        /// </summary>
        private static void SetStartDateCalendarFont(DateTimePicker picker, Font font) => picker.CalendarFont = font;
        /// <summary>
        /// CustomFormat is used only while Format is DateTimePickerFormat.Custom, so both setters
        /// are needed for a custom pattern to show.
        /// </summary>
        private static void SetStartDateCustomFormat(DateTimePicker picker, string format) => picker.CustomFormat = format;
        private static void SetStartDateFont(Control control, Font font) => control.Font = font;
        private static void SetStartDateFormat(DateTimePicker picker, DateTimePickerFormat format) => picker.Format = format;
        private static object CreateStartDateLocation(int x, int y) => new System.Drawing.Point(x, y);
        private static void SetStartDateLocation(Control control, System.Drawing.Point location) => control.Location = location;
        private static object CreateStartDateMargin(int all) => new Padding(all);
        private static void SetStartDateMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetStartDateName(Control control, string name) => control.Name = name;
        private static object CreateStartDateSize(int width, int height) => new System.Drawing.Size(width, height);
        private static void SetStartDateSize(Control control, System.Drawing.Size size) => control.Size = size;
        private static void SetStartDateTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        /// <summary>
        /// A start-date margin uses the all-edges constructor while this end-date margin lists each
        /// edge, so the two pickers can be spaced differently inside the search flow panel.
        /// </summary>
        private static object CreateEndDateMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetSearchButtonAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;
        private static Color CreateSearchButtonBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetSearchButtonBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// FlatStyle decides whether the BackColor and ForeColor set here show as written or are
        /// drawn over by the system button style.
        /// </summary>
        private static void SetSearchButtonFlatStyle(ButtonBase button, FlatStyle flatStyle) => button.FlatStyle = flatStyle;
        private static Font CreateSearchButtonFont(string familyName, float emSize) => new Font(familyName, emSize);
        private static void SetSearchButtonFont(Control control, Font font) => control.Font = font;
        /// <summary>
        /// Returns a fixed colour rather than building one from RGB values, so it needs no range
        /// check.
        /// </summary>
        private static Color GetSearchButtonForeColor() => Color.White;
        private static void SetSearchButtonForeColor(Control control, Color color) => control.ForeColor = color;
        /// <summary>
        /// Boxes the button position like the other location factories; unbox to
        /// System.Drawing.Point before assigning Location.
        /// </summary>
        private static object CreateSearchButtonLocation(int x, int y) => new System.Drawing.Point(x, y);
    }
}
