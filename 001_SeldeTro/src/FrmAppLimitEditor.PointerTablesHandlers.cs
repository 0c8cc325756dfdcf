/*
 * Builds a table of raw function pointers to static helpers of the editor form, and supplies a
 * large set of one-line static wrappers around Windows Forms property setters, constructors,
 * collection adds and Entity Framework change-tracking calls. InitializeHandlerTable stores each
 * target's address as an nint in a 67-slot array. Code that later reads a slot must cast it back
 * to exactly the delegate* signature used here before calling it. The wrappers keep no state of
 * their own. Those that read editor or static members hand back the live objects rather than
 * copies, and many wrappers differ only in name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class FrmAppLimitEditor : Form
    {
        /// <summary>
        /// Fills the handler table. Slots mean nothing until this method has run, and a second call
        /// replaces the whole array with a fresh one instead of updating it. The method is unsafe
        /// because taking a method's address into a delegate* type needs an unsafe context, and
        /// every target must be static.
        /// </summary>
        private static unsafe void InitializeHandlerTable()
        {
            // The size must be the highest index written plus one. Slots 0 through 66 are all
            // assigned below, so no entry is left at zero. Adding a handler means raising this
            // number as well.
            getDaylightTransitionEndgetName = new nint[67];
            // Each cast fixes the calling signature held in the slot. Slot 0, for example, takes
            // an editor and returns its app name through GetAppNameOf, so a reader must call it as
            // delegate*<FrmAppLimitEditor, string>. Converting to nint drops that type, and
            // calling through a mismatched signature is undefined behaviour.
            getDaylightTransitionEndgetName[0] = (nint)(delegate*<FrmAppLimitEditor, string>)(&GetAppNameOf);
            getDaylightTransitionEndgetName[1] = (nint)(delegate*<string, string, string>)(&UtcNowUnaligned);
            getDaylightTransitionEndgetName[2] = (nint)(delegate*<Control, string, void>)(&SEPEndAssemblyBuilder);
            getDaylightTransitionEndgetName[3] = (nint)(delegate*<int, int, object>)(&NativeVariantEphemeralKeySet);
            getDaylightTransitionEndgetName[4] = (nint)(delegate*<Form, Size, void>)(&CalendricalCalculationsHelperCodePageDataFileHeader);
            getDaylightTransitionEndgetName[5] = (nint)(delegate*<Form, FormStartPosition, void>)(&AlgorithmIDGlobalResourceContextBestFitCultureInfo);
            getDaylightTransitionEndgetName[6] = (nint)(delegate*<Form, FormBorderStyle, void>)(&SearchForTextOfTagIsContainer);
            getDaylightTransitionEndgetName[7] = (nint)(delegate*<Form, bool, void>)(&setCurrentCultureOne);
            getDaylightTransitionEndgetName[8] = (nint)(delegate*<Form, bool, void>)(&ObjectAceStatusLevel);
            getDaylightTransitionEndgetName[9] = (nint)(delegate*<Color>)(&DirectoryInfoTOKENGROUPS);
            // Slots 10, 21, 34, 45 and 62 all share the Control, Color setter shape. The signature
            // alone cannot tell them apart; only the index picks which target runs.
            getDaylightTransitionEndgetName[10] = (nint)(delegate*<Control, Color, void>)(&SetBackColor);
            getDaylightTransitionEndgetName[11] = (nint)(delegate*<string, float, Font>)(&PrivateImplementationDetailsgetReferenceIdentity);
            getDaylightTransitionEndgetName[12] = (nint)(delegate*<Control, Font, void>)(&getFullTypeNameBinaryArrayTypeEnum);
            getDaylightTransitionEndgetName[13] = (nint)(delegate*<ContainerControl, AutoScaleMode, void>)(&SetAutoScaleMode);
            getDaylightTransitionEndgetName[14] = (nint)(delegate*<int, int, int, int, object>)(&getSpecialKeyGetHostSuppliedAssemblyEvidenceTypes);
            getDaylightTransitionEndgetName[15] = (nint)(delegate*<Control, Padding, void>)(&getUsedSizeKeyValuePairTypeInfo);
            getDaylightTransitionEndgetName[16] = (nint)(delegate*<object, nint, EventHandler>)(&PayloadNamesIsUnrestricted);
            getDaylightTransitionEndgetName[17] = (nint)(delegate*<Form, EventHandler, void>)(&ComSourceInterfacesAttributeDefineParameter);
            getDaylightTransitionEndgetName[18] = (nint)(delegate*<Panel>)(&NotInitializedWindowClassEntryFieldId);
            getDaylightTransitionEndgetName[19] = (nint)(delegate*<Control, DockStyle, void>)(&ChannelUrisgetUnicodeEncoded);
            getDaylightTransitionEndgetName[20] = (nint)(delegate*<Color>)(&GetWhite3);
            getDaylightTransitionEndgetName[21] = (nint)(delegate*<Control, Color, void>)(&getRuntimeImageVersionGetResourceStringUserData);
            // Slot 22 returns a Padding boxed as object, while slot 23 (SetPadding) takes an
            // unboxed Padding. A caller chaining the two must unbox in between; for example,
            // arguments (0, 4, 0, 4) come back as an object holding a Padding with Top 4 and
            // Bottom 4.
            getDaylightTransitionEndgetName[22] = (nint)(delegate*<int, int, int, int, object>)(&CreatePadding8);
            getDaylightTransitionEndgetName[23] = (nint)(delegate*<Control, Padding, void>)(&SetPadding);
            getDaylightTransitionEndgetName[24] = (nint)(delegate*<Control, bool, void>)(&outStringBuilderComposeWith);
            getDaylightTransitionEndgetName[25] = (nint)(delegate*<Panel, AutoSizeMode, void>)(&GREGORIANMEFRENCHTokenUser);
            getDaylightTransitionEndgetName[26] = (nint)(delegate*<Control, Control.ControlCollection>)(&getTypeInfoFileInfo);
            getDaylightTransitionEndgetName[27] = (nint)(delegate*<FrmAppLimitEditor, Control>)(&GetDynamicSinkBITONLY);
            getDaylightTransitionEndgetName[28] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&DPZoneMembershipCondition);
            getDaylightTransitionEndgetName[29] = (nint)(delegate*<Control, Control.ControlCollection>)(&GetControls);
            getDaylightTransitionEndgetName[30] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&GetKeyAlgorithmParametersStringEventRegistrationToken);
            getDaylightTransitionEndgetName[31] = (nint)(delegate*<Panel>)(&getDriveFormatPeekChar);
            getDaylightTransitionEndgetName[32] = (nint)(delegate*<Control, DockStyle, void>)(&ReturnMessageUnicode);
            getDaylightTransitionEndgetName[33] = (nint)(delegate*<Color>)(&DoNotVerifyEventRegistrationTokenList);
            getDaylightTransitionEndgetName[34] = (nint)(delegate*<Control, Color, void>)(&SetScopeRangeBadSignature);
            getDaylightTransitionEndgetName[35] = (nint)(delegate*<int, int, int, int, object>)(&CreatePadding9);
            getDaylightTransitionEndgetName[36] = (nint)(delegate*<Control, Padding, void>)(&GetComponentStringTableStringsGeneratedTypeNamePostfix);
            getDaylightTransitionEndgetName[37] = (nint)(delegate*<ScrollableControl, bool, void>)(&InlineValuegetSupportsDaylightSavingTime);
            getDaylightTransitionEndgetName[38] = (nint)(delegate*<FrmAppLimitEditor, Panel>)(&EncoderFallbackExceptionCONSOLESCREENBUFFERINFO);
            getDaylightTransitionEndgetName[39] = (nint)(delegate*<TableLayoutPanel>)(&CMSSECTIONIDEVENTMAPSECTIONCCMPWPASCAL);
            getDaylightTransitionEndgetName[40] = (nint)(delegate*<Control, DockStyle, void>)(&SetDock2);
            getDaylightTransitionEndgetName[41] = (nint)(delegate*<TableLayoutPanel, int, void>)(&FullImpersonate);
            getDaylightTransitionEndgetName[42] = (nint)(delegate*<Control, bool, void>)(&GetExceptionPointersAsCy);
            getDaylightTransitionEndgetName[43] = (nint)(delegate*<Panel, AutoSizeMode, void>)(&HandleProcessCorruptedStateExceptionsAttributeAllow);
            getDaylightTransitionEndgetName[44] = (nint)(delegate*<Color>)(&ManifestErrorStateMachineAttribute);
            getDaylightTransitionEndgetName[45] = (nint)(delegate*<Control, Color, void>)(&MemberTypeAppContextDefaultValues);
            // Slots 46 to 48 fetch a table's column styles, build a ColumnStyle from a SizeType
            // and width, and add it. Slots 49 to 52 do the same for rows. AddColumnStyle returns
            // the new style's zero-based index.
            getDaylightTransitionEndgetName[46] = (nint)(delegate*<TableLayoutPanel, TableLayoutColumnStyleCollection>)(&ServerChannelSinkStackgetOriginalIssuer);
            getDaylightTransitionEndgetName[47] = (nint)(delegate*<SizeType, float, ColumnStyle>)(&GetBaseExceptionStrongNameIdentityPermission);
            getDaylightTransitionEndgetName[48] = (nint)(delegate*<TableLayoutColumnStyleCollection, ColumnStyle, int>)(&AddColumnStyle);
            getDaylightTransitionEndgetName[49] = (nint)(delegate*<TableLayoutPanel, TableLayoutRowStyleCollection>)(&setChildrenLongPathFile);
            // CreateRowStyle2 uses RowStyle(SizeType), which leaves Height at zero, so it only
            // sizes correctly for AutoSize rows. Slot 52 takes an explicit height.
            getDaylightTransitionEndgetName[50] = (nint)(delegate*<SizeType, RowStyle>)(&CreateRowStyle2);
            getDaylightTransitionEndgetName[51] = (nint)(delegate*<TableLayoutRowStyleCollection, RowStyle, int>)(&ExplicitlySetCANOF);
            getDaylightTransitionEndgetName[52] = (nint)(delegate*<SizeType, float, RowStyle>)(&DuplicateWaitObjectExceptionUCOMIEnumerable);
            getDaylightTransitionEndgetName[53] = (nint)(delegate*<TableLayoutPanel, TableLayoutControlCollection>)(&getTypeLibraryNativeMethods);
            // Slots 54 and 57 forward to the instance builders BuildHeader and BuildQuickSet, so
            // the pointer must be called with a constructed editor, not null.
            getDaylightTransitionEndgetName[54] = (nint)(delegate*<FrmAppLimitEditor, Control>)(&BuildHeaderOf);
            // Slots 55 and 65 have the same shape as AddToCell: a collection, a control, then
            // column and row indices in that order.
            getDaylightTransitionEndgetName[55] = (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)(&XOtherNeutrals);
            getDaylightTransitionEndgetName[56] = (nint)(delegate*<FrmAppLimitEditor, Control>)(&GetSurrogateClosedDelegateOnly);
            getDaylightTransitionEndgetName[57] = (nint)(delegate*<FrmAppLimitEditor, Control>)(&BuildQuickSetOf);
            getDaylightTransitionEndgetName[58] = (nint)(delegate*<FrmAppLimitEditor, Control>)(&GenericTypeArgumentsDXNDS);
            getDaylightTransitionEndgetName[59] = (nint)(delegate*<Panel>)(&OriginPortExceptionMessageKind);
            getDaylightTransitionEndgetName[60] = (nint)(delegate*<Control, DockStyle, void>)(&SetByteCMSSECTIONIDEVENTTAGSECTION);
            getDaylightTransitionEndgetName[61] = (nint)(delegate*<Color>)(&GetWhite4);
            getDaylightTransitionEndgetName[62] = (nint)(delegate*<Control, Color, void>)(&RemotingXmlConfigFileParserWindowsRuntimeDesignerContext);
            getDaylightTransitionEndgetName[63] = (nint)(delegate*<int, object>)(&getHasInfoKerbSmartCardLogon);
            getDaylightTransitionEndgetName[64] = (nint)(delegate*<Control, Padding, void>)(&SetMargin5);
            getDaylightTransitionEndgetName[65] = (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)(&ProcessorArchitectureListgetDefaultThreadCurrentCulture);
            getDaylightTransitionEndgetName[66] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&CompatibleFrameworksMetadataEntryThrowOnEventWriteErrors);
        }

        /// <summary>
        /// ReshowDelay is in milliseconds and sets how long the next tooltip waits when the pointer
        /// moves from one control to another.
        /// </summary>
        private static void SetToolTipReshowDelay(ToolTip toolTip, int delay) => toolTip.ReshowDelay = delay;
        /// <summary>
        /// Returns the shared static array itself, not a copy, so writing to an element changes the
        /// options for every caller. GetDurationOptions2 returns the same array.
        /// </summary>
        private static string[] GetDurationOptions() => DurationOptions;
        /// <summary>
        /// Each call allocates a new Font that holds a GDI handle until it is disposed, and the
        /// caller owns it. CreateFont2 and the three-argument overload do the same.
        /// </summary>
        private static Font CreateFont(string family, float size) => new Font(family, size);
        /// <summary>
        /// Returns the Padding boxed as object, so callers must cast back with (Padding) before
        /// assigning it. For example, (2, 4, 2, 4) gives Left 2, Top 4, Right 2, Bottom 4 and
        /// Horizontal 4. CreatePadding2 through CreatePadding9 behave identically.
        /// </summary>
        private static object CreatePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetFlowDirection(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;
        private static void SetText(Control control, string text) => control.Text = text;
        /// <summary>
        /// Hands back the editor's own dictionary reference, so entries written through
        /// SetQuickApplyEntry are seen by that editor at once.
        /// </summary>
        private static Dictionary<ComboBox, int[]> GetQuickApplyMap(FrmAppLimitEditor editor) => editor._quickApplyMap;
        private static TableLayoutRowStyleCollection GetRowStyles(TableLayoutPanel table) => table.RowStyles;
        /// <summary>
        /// Returns whatever L.Get yields for the given text. Localize2 is identical.
        /// </summary>
        private static string Localize(string text) => L.Get(text);
        private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        /// <summary>
        /// AddRange appends the values in array order after any existing items; it does not clear
        /// the list first.
        /// </summary>
        private static void AddComboItems(ComboBox.ObjectCollection items, object[] values) => items.AddRange(values);
        private static void SetVisible(Control control, bool visible) => control.Visible = visible;
        private static void SetFlowDirection2(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;
        private static Button GetSaveButton(FrmAppLimitEditor editor) => editor._btnSave;
        private static void SetTableBorderStyle(TableLayoutPanel table, BorderStyle style) => table.BorderStyle = style;
        private static RowStyle CreateRowStyle(SizeType sizeType) => new RowStyle(sizeType);
        /// <summary>
        /// Uses default string equality, which is ordinal and case-sensitive. Returns -1 when the
        /// value is absent; looking up the third element returns 2.
        /// </summary>
        private static int IndexOfValue(string[] values, string value) => Array.IndexOf<string>(values, value);
        private static Control.ControlCollection GetControls(Control control) => control.Controls;
        private static FlatButtonAppearance GetFlatAppearance(ButtonBase button) => button.FlatAppearance;
        private static void SetFont(Control control, Font font) => control.Font = font;
        private static Color GetWhite() => Color.White;
        /// <summary>
        /// Resolves a method handle back to reflection metadata. For a method declared on a generic
        /// type, this single-handle overload throws ArgumentException.
        /// </summary>
        private static MethodBase GetMethodFromHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);
        private static ToolTip CreateToolTip() => new ToolTip();
        /// <summary>
        /// Cursors.Hand is a shared system cursor, so whoever receives it must not dispose it.
        /// </summary>
        private static Cursor GetHandCursor() => Cursors.Hand;
        private static Color GetWarnBannerBg() => WarnBannerBg;
        private static Color GetBannerBg() => BannerBg;
        private static void SetBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// The == operator accepts null on either side. EqualsWith, by contrast, throws
        /// NullReferenceException when left is null.
        /// </summary>
        private static bool AreEqual(string left, string right) => left == right;
        /// <summary>
        /// The indexer throws KeyNotFoundException for a missing key rather than returning null.
        /// GetCombo and GetCombo2 behave the same way.
        /// </summary>
        private static string GetStringEntry(Dictionary<string, string> map, string key) => map[key];
        private static void SetShowAlways(ToolTip toolTip, bool showAlways) => toolTip.ShowAlways = showAlways;
        private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;
        private static void SetComboFlatStyle(ComboBox comboBox, FlatStyle style) => comboBox.FlatStyle = style;
        /// <summary>
        /// Static forwards to instance builders. Only static methods can be taken as function
        /// pointers, which is how slots 54 and 57 reach BuildHeader and BuildQuickSet.
        /// </summary>
        private static Control BuildQuickSetOf(FrmAppLimitEditor editor) => editor.BuildQuickSet();
        private static Control BuildHeaderOf(FrmAppLimitEditor editor) => editor.BuildHeader();
        /// <summary>
        /// Writes the text onto the entity object only. It reaches the database if the entity is
        /// tracked by a context and SaveContext runs afterwards.
        /// </summary>
        private static void SetDurationSelectedText(AppUserDurationLimit limit, string text) => limit.DurationSelectedText = text;
        private static Color GetWhite2() => Color.White;
        private static Color GetWarnBannerText() => WarnBannerText;
        private static void SetDock2(Control control, DockStyle dock) => control.Dock = dock;
        /// <summary>
        /// BeginInvoke queues the action on the thread that owns the control's handle and returns
        /// at once. It throws InvalidOperationException if that handle has not been created yet.
        /// </summary>
        private static IAsyncResult BeginInvokeAction(Control control, Action action) => control.BeginInvoke(action);
        private static void SetFont2(Control control, Font font) => control.Font = font;
        private static void SetMargin(Control control, Padding margin) => control.Margin = margin;
        /// <summary>
        /// Width is read according to sizeType: points for Absolute, a share of the leftover space
        /// for Percent, and ignored for AutoSize.
        /// </summary>
        private static ColumnStyle CreateColumnStyle(SizeType sizeType, float width) => new ColumnStyle(sizeType, width);
        private static void SetDock3(Control control, DockStyle dock) => control.Dock = dock;
        private static Button CreateButton() => new Button();
        private static void SetMargin2(Control control, Padding margin) => control.Margin = margin;
        private static object CreatePadding2(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static TableLayoutControlCollection GetTableControls(TableLayoutPanel table) => table.Controls;
        private static Color GetWhite3() => Color.White;
        /// <summary>
        /// Returns the zero-based position of the newly added style. AddColumnStyle2,
        /// AddColumnStyle3 and AddRowStyle do the same for their collections.
        /// </summary>
        private static int AddColumnStyle(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);
        /// <summary>
        /// With the default growth style, the panel can add rows beyond this count when a control
        /// is placed past the last row.
        /// </summary>
        private static void SetRowCount(TableLayoutPanel table, int count) => table.RowCount = count;
        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static void SetMargin3(Control control, Padding margin) => control.Margin = margin;
        private static string Localize2(string text) => L.Get(text);
        private static void AddComboItems2(ComboBox.ObjectCollection items, object[] values) => items.AddRange(values);
        private static void SetTextAlign(Label label, ContentAlignment alignment) => label.TextAlign = alignment;
        /// <summary>
        /// Add only marks the entity as Added in the change tracker; nothing is written until
        /// SaveContext calls SaveChanges.
        /// </summary>
        private static EntityEntry<AppUserDurationLimit> AddLimit(DbSet<AppUserDurationLimit> limits, AppUserDurationLimit limit) => limits.Add(limit);
        private static Dictionary<string, string> CreateStringMap() => new Dictionary<string, string>();
        private static void SetAutoSize2(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static string[] GetDaysOrder() => DaysOrder;
        private static Color GetWhite4() => Color.White;
        private static void AddClickHandler(Control control, EventHandler handler) => control.Click += handler;
        private static Color GetSubtleText() => SubtleText;
        /// <summary>
        /// Throws NullReferenceException when left is null. Passing
        /// StringComparison.OrdinalIgnoreCase, for example, makes "Mon" match "MON".
        /// </summary>
        private static bool EqualsWith(string left, string right, StringComparison comparison) => left.Equals(right, comparison);
        /// <summary>
        /// The one-argument ColumnStyle leaves Width at zero, which matters only for Absolute or
        /// Percent columns.
        /// </summary>
        private static ColumnStyle CreateColumnStyle(SizeType sizeType) => new ColumnStyle(sizeType);
        private static Font CreateFont2(string family, float size) => new Font(family, size);
        private static int AddRowStyle(TableLayoutRowStyleCollection styles, RowStyle style) => styles.Add(style);
        private static object CreatePadding3(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static TableLayoutRowStyleCollection GetRowStyles2(TableLayoutPanel table) => table.RowStyles;
        private static void SetText2(Control control, string text) => control.Text = text;
        private static TableLayoutPanel CreateTable() => new TableLayoutPanel();
        private static void SetColumnCount(TableLayoutPanel table, int count) => table.ColumnCount = count;
        /// <summary>
        /// style is a flags value, so FontStyle.Bold | FontStyle.Italic is accepted.
        /// </summary>
        private static Font CreateFont(string family, float size, FontStyle style) => new Font(family, size, style);
        private static void SetPanelAutoSizeMode(Panel panel, AutoSizeMode mode) => panel.AutoSizeMode = mode;
        private static TableLayoutColumnStyleCollection GetColumnStyles(TableLayoutPanel table) => table.ColumnStyles;
        private static int AddColumnStyle2(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);
        /// <summary>
        /// SaveChanges writes every pending Added, Modified and Deleted entry the context tracks in
        /// one call and returns the number of state entries written. For example, one AddLimit plus
        /// one RemoveLimit of a different saved row gives 2.
        /// </summary>
        private static int SaveContext(DbContext context) => context.SaveChanges();
        /// <summary>
        /// column and row are zero-based cell indices, passed in that order. AddToCell2 is
        /// identical.
        /// </summary>
        private static void AddToCell(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
        private static ComboBox GetCombo(Dictionary<string, ComboBox> map, string key) => map[key];
        private static object CreatePadding4(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetText3(Control control, string text) => control.Text = text;
        private static void SetColumnCount2(TableLayoutPanel table, int count) => table.ColumnCount = count;
        private static int AddColumnStyle3(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);
        /// <summary>
        /// Sets all four sides to the same value, so CreateUniformPadding(8) equals new Padding(8,
        /// 8, 8, 8), again boxed as object.
        /// </summary>
        private static object CreateUniformPadding(int all) => new Padding(all);
        /// <summary>
        /// Uses the current culture's casing rules and throws NullReferenceException on null.
        /// </summary>
        private static string ToUpper(string text) => text.ToUpper();
        private static void SetBackColor2(Control control, Color color) => control.BackColor = color;
        private static object CreatePadding5(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetDock4(Control control, DockStyle dock) => control.Dock = dock;
        private static void SetShowAlways2(ToolTip toolTip, bool showAlways) => toolTip.ShowAlways = showAlways;
        private static void AddControl2(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static TableLayoutControlCollection GetTableControls2(TableLayoutPanel table) => table.Controls;
        private static void SetAutoSize3(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static bool AreEqual2(string left, string right) => left == right;
        private static RowStyle CreateRowStyle2(SizeType sizeType) => new RowStyle(sizeType);
        private static Button CreateButton2() => new Button();
        private static void SetText4(Control control, string text) => control.Text = text;
        private static TableLayoutControlCollection GetTableControls3(TableLayoutPanel table) => table.Controls;
        private static object CreatePadding6(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static object CreatePadding7(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static object CreatePadding8(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static ComboBox.ObjectCollection GetItems(ComboBox comboBox) => comboBox.Items;
        private static ComboBox GetCombo2(Dictionary<string, ComboBox> map, string key) => map[key];
        /// <summary>
        /// Boxed like the padding helpers, so callers unbox it to Size before handing it to
        /// SetSize.
        /// </summary>
        private static object CreateSize(int width, int height) => new Size(width, height);
        private static Color GetSectionHeaderColor() => SectionHeaderColor;
        /// <summary>
        /// Becomes true once the control has been disposed. After that, most member access on the
        /// control throws ObjectDisposedException.
        /// </summary>
        private static bool IsDisposedControl(Control control) => control.IsDisposed;
        /// <summary>
        /// Remove marks a tracked entity as Deleted. An entity still in the Added state is detached
        /// instead, so no delete is sent for it.
        /// </summary>
        private static EntityEntry<AppUserDurationLimit> RemoveLimit(DbSet<AppUserDurationLimit> limits, AppUserDurationLimit limit) => limits.Remove(limit);
        private static void SetMargin4(Control control, Padding margin) => control.Margin = margin;
        private static void SetMargin5(Control control, Padding margin) => control.Margin = margin;
        private static void AddControl3(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void SetMargin6(Control control, Padding margin) => control.Margin = margin;
        /// <summary>
        /// Indexer assignment adds a new entry, or silently overwrites the array of a combo box
        /// already present, unlike Dictionary.Add, which throws on a duplicate key.
        /// </summary>
        private static void SetQuickApplyEntry(Dictionary<ComboBox, int[]> map, ComboBox comboBox, int[] values) => map[comboBox] = values;
        /// <summary>
        /// Throws NullReferenceException when value is null.
        /// </summary>
        private static string ToText(object value) => value.ToString();
        private static void SetAutoSize4(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static void SetMargin7(Control control, Padding margin) => control.Margin = margin;
        private static void SetMargin8(Control control, Padding margin) => control.Margin = margin;
        /// <summary>
        /// Windows Forms accepts 1 to 100 here and throws ArgumentOutOfRangeException outside that
        /// range.
        /// </summary>
        private static void SetMaxDropDownItems(ComboBox comboBox, int count) => comboBox.MaxDropDownItems = count;
        private static Label CreateLabel() => new Label();
        private static void SetPadding(Control control, Padding padding) => control.Padding = padding;
        private static object CreatePadding9(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void AddToCell2(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
        private static string[] GetDurationOptions2() => DurationOptions;
        /// <summary>
        /// The border color only shows when the button's FlatStyle is Flat.
        /// </summary>
        private static void SetBorderColor(FlatButtonAppearance appearance, Color color) => appearance.BorderColor = color;
        private static void SetSize(Control control, Size size) => control.Size = size;
        /// <summary>
        /// Expression.Field throws ArgumentException when field is not declared on target's type.
        /// For a static field, target must be null.
        /// </summary>
        private static MemberExpression CreateFieldExpression(Expression target, FieldInfo field) => Expression.Field(target, field);
        private static void SetAutoScaleMode(ContainerControl control, AutoScaleMode mode) => control.AutoScaleMode = mode;
        /// <summary>
        /// Reads the private field of the given editor; being static lets it sit in slot 0 of the
        /// handler table.
        /// </summary>
        private static string GetAppNameOf(FrmAppLimitEditor editor) => editor._appName;
        private static Label CreateLabel2() => new Label();
    }
}
