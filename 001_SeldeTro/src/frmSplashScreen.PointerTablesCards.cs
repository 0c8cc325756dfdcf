/*
 * Builds lookup tables of raw static function pointers for the splash form and defines the small
 * static helpers they point at, most of which wrap one WinForms constructor, property setter,
 * getter or collection call. Each Init method allocates a new nint array in a static field and
 * stores each helper's address at a fixed index, casting through a typed delegate* so the compiler
 * checks the helper's signature. The index and that cast type together form the contract a caller
 * must keep when it casts a slot back and invokes it. The tables are grouped by UI piece: step
 * panels, labels, digit checks on text, the PIN text box, and the accounts layout with its hint
 * and status labels. Instance members of the form are reached through static wrappers that take
 * the form as first argument, and two ref-returning accessors expose text box fields by reference.
 * An Init method must run before its table is read, since its field holds no array until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

public partial class frmSplashScreen : Form
{
    /// <summary>
    /// Allocates 19 slots and fills indices 0 through 18; running it again replaces the array, and
    /// anyone holding the old array keeps the old addresses. Several slots share a signature (0 and
    /// 2, 1 and 11, 5 and 18), so a caller must pick by index, never by type.
    /// </summary>
    private static unsafe void InitStepProxyTable()
    {
        ObjectProgressPreserveEventListnerObjectIdentity = new nint[19];
        // The delegate* cast makes the compiler check GetStepPanel against that signature, but the
        // nint keeps only the address, so whoever reads slot 0 must cast back to
        // delegate*<frmSplashScreen, Panel> exactly; nothing checks a mismatched cast at the call.
        ObjectProgressPreserveEventListnerObjectIdentity[0] = (nint)(delegate*<frmSplashScreen, Panel>)(&GetStepPanel);
        ObjectProgressPreserveEventListnerObjectIdentity[1] = (nint)(delegate*<Control, bool, void>)(&streamReturnValueInline);
        ObjectProgressPreserveEventListnerObjectIdentity[2] = (nint)(delegate*<frmSplashScreen, Panel>)(&getDetailSerializationFieldInfo);
        ObjectProgressPreserveEventListnerObjectIdentity[3] = (nint)(delegate*<loggedUser>)(&AccountSchemaAdminsSidUnlockRegion);
        ObjectProgressPreserveEventListnerObjectIdentity[4] = (nint)(delegate*<loggedUser, string>)(&IsGenericMethodDefinitionIClientFormatterSinkProvider);
        ObjectProgressPreserveEventListnerObjectIdentity[5] = (nint)(delegate*<string, UserMode>)(&CommitgetControlEvidence);
        ObjectProgressPreserveEventListnerObjectIdentity[6] = (nint)(delegate*<frmSplashScreen, UserMode, TableLayoutPanel>)(&DisposeHebrewEra);
        ObjectProgressPreserveEventListnerObjectIdentity[7] = (nint)(delegate*<frmSplashScreen, TableLayoutPanel>)(&IEqualityComparergetInformationalVersion);
        ObjectProgressPreserveEventListnerObjectIdentity[8] = (nint)(delegate*<int, int, object>)(&CreatePoint);
        ObjectProgressPreserveEventListnerObjectIdentity[9] = (nint)(delegate*<Control, Point, void>)(&removeDomainUnloadVtableLayoutMask);
        ObjectProgressPreserveEventListnerObjectIdentity[10] = (nint)(delegate*<Control, DockStyle, void>)(&SetUnwindCMSUSAGEPATTERNSCOPEAPPLICATION);
        ObjectProgressPreserveEventListnerObjectIdentity[11] = (nint)(delegate*<Control, bool, void>)(&OnlyIfNeededForRegistrationgetMacCodePage);
        ObjectProgressPreserveEventListnerObjectIdentity[12] = (nint)(delegate*<Control, Control.ControlCollection>)(&GreenTRACEENABLEINFO);
        ObjectProgressPreserveEventListnerObjectIdentity[13] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&SafeCspHashHandleICustomProperty);
        ObjectProgressPreserveEventListnerObjectIdentity[14] = (nint)(delegate*<Control, void>)(&EnterpriseDXYN);
        ObjectProgressPreserveEventListnerObjectIdentity[15] = (nint)(delegate*<Color>)(&BindToTypeFromTicks);
        ObjectProgressPreserveEventListnerObjectIdentity[16] = (nint)(delegate*<Control, Color, void>)(&CommandLineFileSub);
        ObjectProgressPreserveEventListnerObjectIdentity[17] = (nint)(delegate*<frmSplashScreen, UserMode, void>)(&CallApplyModeAwareCopyToStep3);
        ObjectProgressPreserveEventListnerObjectIdentity[18] = (nint)(delegate*<string, UserMode>)(&ConvertTimeToUtcInvalidOperationEnumFailedVersion);
    }

    /// <summary>
    /// C# function pointers can target only static methods, so this wrapper turns the instance call
    /// into a static one with the form passed first; a null form throws NullReferenceException
    /// here.
    /// </summary>
    private static TableLayoutPanel CallBuildHintAndStatus(frmSplashScreen form, UserMode mode) => form.BuildHintAndStatus(mode);

    /// <summary>
    /// TableLayoutPanel rejects a negative count with ArgumentOutOfRangeException; setting the
    /// count adds no RowStyle entries, which are added separately.
    /// </summary>
    private static void SetTableRowCount(TableLayoutPanel table, int rowCount) => table.RowCount = rowCount;

    /// <summary>
    /// Static wrapper that lets slot 17 fit delegate*&lt;frmSplashScreen, UserMode, void&gt; while
    /// still calling the form's instance method.
    /// </summary>
    private static void CallApplyModeAwareCopyToStep3(frmSplashScreen form, UserMode mode) => form.ApplyModeAwareCopyToStep3(mode);

    /// <summary>
    /// Returns the form's flpStep1 as a Panel to match the slot 0 signature.
    /// </summary>
    private static Panel GetStepPanel(frmSplashScreen form) => form.flpStep1;


    /// <summary>
    /// Returns a reference to the _txtSubPin field itself, so a caller can read it or assign a new
    /// TextBox into the form through the ref; an owner that is not a frmSplashScreen makes the cast
    /// throw InvalidCastException, and a null owner throws NullReferenceException.
    /// </summary>
    private static ref TextBox SubPinFieldRef(object owner, nint fieldHandle, object[] args, int[] indices)
    {
        return ref ((frmSplashScreen)owner)._txtSubPin;
    }

    /// <summary>
    /// The text depends on the mode passed in and comes from ModeStrings.
    /// </summary>
    private static string GetSubAccountTagline(UserMode mode) => ModeStrings.SubAccountTagline(mode);

    /// <summary>
    /// The single-argument RowStyle leaves Height at 0, which matters only for Absolute and
    /// Percent; with AutoSize the row fits its contents.
    /// </summary>
    private static RowStyle CreateRowStyle(SizeType sizeType) => new RowStyle(sizeType);

    private static void SetTableColumnCount(TableLayoutPanel table, int columnCount) => table.ColumnCount = columnCount;

    private static void SetControlDock(Control control, DockStyle dock) => control.Dock = dock;

    private static void SetControlPadding(Control control, Padding padding) => control.Padding = padding;

    /// <summary>
    /// Reads AcText at call time, so callers see its current value rather than one captured when
    /// the table was built.
    /// </summary>
    private static Color GetTextColor() => AcText;

    private static TableLayoutPanel CreateTableLayoutPanel() => new TableLayoutPanel();

    /// <summary>
    /// GetTableControls and GetLayoutControls return the same live collection; adding through
    /// either puts the control into the same panel.
    /// </summary>
    private static TableLayoutControlCollection GetTableControls(TableLayoutPanel table) => table.Controls;

    private static TableLayoutControlCollection GetLayoutControls(TableLayoutPanel table) => table.Controls;


    /// <summary>
    /// With AutoScroll on, scroll bars appear once child controls extend past the client area.
    /// </summary>
    private static void SetAutoScroll(ScrollableControl control, bool autoScroll) => control.AutoScroll = autoScroll;

    /// <summary>
    /// Same by-reference access as SubPinFieldRef, for _txtSubName, with the same cast rules on
    /// owner.
    /// </summary>
    private static ref TextBox SubNameFieldRef(object owner, nint fieldHandle, object[] args, int[] indices)
    {
        return ref ((frmSplashScreen)owner)._txtSubName;
    }

    /// <summary>
    /// Column and row choose the cell; passing -1 for either lets the panel place the control in
    /// the next free cell.
    /// </summary>
    private static void AddToTableCell(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);




    private static void SetControlFont(Control control, Font font) => control.Font = font;

    /// <summary>
    /// Alpha is fixed at 255 and each component must lie in 0–255, so (300, 0, 0) throws
    /// ArgumentException.
    /// </summary>
    private static Color ColorFromRgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);

    private static void SetForeColor(Control control, Color color) => control.ForeColor = color;


    /// <summary>
    /// Returns the Padding boxed as object to match the int,int,int,int to object slot type; a
    /// caller must unbox it to Padding before handing it to SetControlMargin, e.g. (0, 4, 0, 4)
    /// gives 4 pixels above and below.
    /// </summary>
    private static object CreateLabelPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetControlMargin(Control control, Padding margin) => control.Margin = margin;

    /// <summary>
    /// Fills nine slots, 0 to 8, in the order a label is built: create, text, font, colour,
    /// auto-size, margin; slot 7 returns a boxed Padding that slot 8 needs unboxed.
    /// </summary>
    private static unsafe void InitLabelProxyTable()
    {
        SecurityTransparentAttributeFormatGenericParam = new nint[9];
        SecurityTransparentAttributeFormatGenericParam[0] = (nint)(delegate*<Label>)(&CreateLabel);
        SecurityTransparentAttributeFormatGenericParam[1] = (nint)(delegate*<Control, string, void>)(&SetControlText);
        SecurityTransparentAttributeFormatGenericParam[2] = (nint)(delegate*<string, float, Font>)(&CreateFont);
        SecurityTransparentAttributeFormatGenericParam[3] = (nint)(delegate*<Control, Font, void>)(&SetControlFont);
        SecurityTransparentAttributeFormatGenericParam[4] = (nint)(delegate*<int, int, int, Color>)(&ColorFromRgb);
        SecurityTransparentAttributeFormatGenericParam[5] = (nint)(delegate*<Control, Color, void>)(&SetForeColor);
        SecurityTransparentAttributeFormatGenericParam[6] = (nint)(delegate*<Control, bool, void>)(&SetControlAutoSize);
        SecurityTransparentAttributeFormatGenericParam[7] = (nint)(delegate*<int, int, int, int, object>)(&CreateLabelPadding);
        SecurityTransparentAttributeFormatGenericParam[8] = (nint)(delegate*<Control, Padding, void>)(&SetControlMargin);
    }

    /// <summary>
    /// Callers can test this first, because GetLength and GetCharAt throw NullReferenceException on
    /// a null string.
    /// </summary>
    private static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);

    private static int GetLength(string text) => text.Length;

    /// <summary>
    /// Index must lie in 0 to Length−1; for "1234", index 4 throws IndexOutOfRangeException.
    /// </summary>
    private static char GetCharAt(string text, int index) => text[index];

    /// <summary>
    /// char.IsDigit accepts every Unicode decimal digit, so Arabic-Indic or fullwidth digits pass
    /// as well as '0' to '9'.
    /// </summary>
    private static bool IsDigit(char c) => char.IsDigit(c);

    /// <summary>
    /// Gives the same result as GetLength but sits in its own slot, 4.
    /// </summary>
    private static int GetTextLength(string text) => text.Length;

    /// <summary>
    /// Fills five slots, 0 to 4, letting a caller walk a string index by index: for "12a4", slots 1
    /// and 2 yield '1', '2', 'a', '4', and slot 3 returns false at index 2.
    /// </summary>
    private static unsafe void InitDigitProxyTable()
    {
        StartDTDRijndaelManaged = new nint[5];
        StartDTDRijndaelManaged[0] = (nint)(delegate*<string, bool>)(&IsNullOrEmpty);
        StartDTDRijndaelManaged[1] = (nint)(delegate*<string, int>)(&GetLength);
        StartDTDRijndaelManaged[2] = (nint)(delegate*<string, int, char>)(&GetCharAt);
        StartDTDRijndaelManaged[3] = (nint)(delegate*<char, bool>)(&IsDigit);
        StartDTDRijndaelManaged[4] = (nint)(delegate*<string, int>)(&GetTextLength);
    }

    private static TextBox CreateTextBox() => new TextBox();

    /// <summary>
    /// Size is in points and must be greater than zero, or the Font constructor throws
    /// ArgumentException.
    /// </summary>
    private static Font CreateInputFont(string familyName, float emSize) => new Font(familyName, emSize);

    private static void SetInputFont(Control control, Font font) => control.Font = font;

    /// <summary>
    /// Anchored edges keep a fixed distance from the parent's matching edges when the parent
    /// resizes.
    /// </summary>
    private static void SetInputAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;

    private static object CreateInputMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetInputMargin(Control control, Padding margin) => control.Margin = margin;

    /// <summary>
    /// Limits what the user can type or paste; a negative value throws ArgumentOutOfRangeException,
    /// and text set in code is not cut to this length.
    /// </summary>
    private static void SetMaxLength(TextBoxBase textBox, int maxLength) => textBox.MaxLength = maxLength;

    /// <summary>
    /// When true, input shows the system password character and this setting takes precedence over
    /// PasswordChar.
    /// </summary>
    private static void SetUseSystemPasswordChar(TextBox textBox, bool value) => textBox.UseSystemPasswordChar = value;

    /// <summary>
    /// Each call adds another subscription, so registering the same handler twice runs it twice per
    /// key press.
    /// </summary>
    private static void AddKeyPressHandler(Control control, KeyPressEventHandler handler) => control.KeyPress += handler;

    /// <summary>
    /// Holds the helpers that build a masked input box: create, font, anchor, margin (boxed at slot
    /// 4), max length, masking and key-press wiring.
    /// </summary>
    private static unsafe void InitPinBoxProxyTable()
    {
        addModuleResolveWinSecurityContext = new nint[10];
        addModuleResolveWinSecurityContext[0] = (nint)(delegate*<TextBox>)(&CreateTextBox);
        addModuleResolveWinSecurityContext[1] = (nint)(delegate*<string, float, Font>)(&CreateInputFont);
        addModuleResolveWinSecurityContext[2] = (nint)(delegate*<Control, Font, void>)(&SetInputFont);
        addModuleResolveWinSecurityContext[3] = (nint)(delegate*<Control, AnchorStyles, void>)(&SetInputAnchor);
        addModuleResolveWinSecurityContext[4] = (nint)(delegate*<int, int, int, int, object>)(&CreateInputMargin);
        addModuleResolveWinSecurityContext[5] = (nint)(delegate*<Control, Padding, void>)(&SetInputMargin);
        addModuleResolveWinSecurityContext[6] = (nint)(delegate*<TextBoxBase, int, void>)(&SetMaxLength);
        addModuleResolveWinSecurityContext[7] = (nint)(delegate*<TextBox, bool, void>)(&SetUseSystemPasswordChar);
        addModuleResolveWinSecurityContext[9] = (nint)(delegate*<Control, KeyPressEventHandler, void>)(&AddKeyPressHandler);
    }

    private static TableLayoutPanel CreateAccountsTable() => new TableLayoutPanel();

    /// <summary>
    /// TableLayoutPanel rejects a negative column count with ArgumentOutOfRangeException.
    /// </summary>
    private static void SetAccountsColumnCount(TableLayoutPanel table, int columnCount) => table.ColumnCount = columnCount;

    private static void SetAccountsRowCount(TableLayoutPanel table, int rowCount) => table.RowCount = rowCount;

    private static void SetAccountsAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

    private static void SetAccountsDock(Control control, DockStyle dock) => control.Dock = dock;

    /// <summary>
    /// Reads AcBg at call time; the flow panel helpers read the same value, so both panels share
    /// one background.
    /// </summary>
    private static Color GetAccountsBackColor() => AcBg;

    private static void SetAccountsBackColor(Control control, Color color) => control.BackColor = color;

    private static object CreateAccountsMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetAccountsMargin(Control control, Padding margin) => control.Margin = margin;

    private static TableLayoutColumnStyleCollection GetColumnStyles(TableLayoutPanel table) => table.ColumnStyles;

    /// <summary>
    /// Width means pixels for Absolute and a relative share for Percent, so two Percent columns of
    /// 50 split the width evenly.
    /// </summary>
    private static ColumnStyle CreateColumnStyle(SizeType sizeType, float width) => new ColumnStyle(sizeType, width);

    /// <summary>
    /// Returns the index at which the style was added.
    /// </summary>
    private static int AddColumnStyle(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);

    private static TableLayoutRowStyleCollection GetRowStyles(TableLayoutPanel table) => table.RowStyles;

    private static RowStyle CreateAccountsRowStyle(SizeType sizeType) => new RowStyle(sizeType);

    private static int AddRowStyle(TableLayoutRowStyleCollection styles, RowStyle style) => styles.Add(style);

    private static Label CreateHintLabel() => new Label();

    /// <summary>
    /// The hint text depends on the mode and comes from ModeStrings.
    /// </summary>
    private static string GetAccountsHintAddMore(UserMode mode) => ModeStrings.AccountsHintAddMore(mode);

    /// <summary>
    /// String + treats a null operand as empty, so ConcatStrings(null, "x") gives "x".
    /// </summary>
    private static string ConcatStrings(string first, string second) => first + second;

    private static void SetHintText(Control control, string text) => control.Text = text;

    /// <summary>
    /// Unlike CreateInputFont, this overload also takes a style such as bold or italic.
    /// </summary>
    private static Font CreateHintFont(string familyName, float emSize, FontStyle style) => new Font(familyName, emSize, style);

    private static void SetHintFont(Control control, Font font) => control.Font = font;

    private static Color GetMutedColor() => AcMuted;

    private static void SetHintForeColor(Control control, Color color) => control.ForeColor = color;

    private static void SetHintAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

    private static object CreateHintMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetHintMargin(Control control, Padding margin) => control.Margin = margin;

    private static Label CreateStatusLabel() => new Label();

    private static void SetStatusText(Control control, string text) => control.Text = text;

    private static Font CreateStatusFont(string familyName, float emSize, FontStyle style) => new Font(familyName, emSize, style);

    private static void SetStatusFont(Control control, Font font) => control.Font = font;

    /// <summary>
    /// Unlike the other colour getters, which read static fields, this one always returns the fixed
    /// Color.Red.
    /// </summary>
    private static Color GetErrorColor() => Color.Red;

    private static void SetStatusForeColor(Control control, Color color) => control.ForeColor = color;

    private static void SetStatusAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

    private static object CreateStatusMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetStatusMargin(Control control, Padding margin) => control.Margin = margin;

    private static TableLayoutControlCollection GetAccountsControls(TableLayoutPanel table) => table.Controls;

    /// <summary>
    /// Same cell placement as AddToTableCell, including -1 for automatic placement.
    /// </summary>
    private static void AddToAccountsCell(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);

    /// <summary>
    /// Returns the form's _lblAccountsStatus field, so a caller can place or update the label the
    /// form keeps.
    /// </summary>
    private static Label GetAccountsStatusLabel(frmSplashScreen form) => form._lblAccountsStatus;

    /// <summary>
    /// Fills 38 slots, 0 to 37, in build order: table and its column and row styles, hint label,
    /// status label, cell placement, then the status label field; slots 7, 24 and 33 return boxed
    /// Padding values.
    /// </summary>
    private static unsafe void InitAccountsLayoutProxyTable()
    {
        setCompoundAceTypeMngdRefCustomMarshaler = new nint[38];
        setCompoundAceTypeMngdRefCustomMarshaler[0] = (nint)(delegate*<TableLayoutPanel>)(&CreateAccountsTable);
        setCompoundAceTypeMngdRefCustomMarshaler[1] = (nint)(delegate*<TableLayoutPanel, int, void>)(&SetAccountsColumnCount);
        setCompoundAceTypeMngdRefCustomMarshaler[2] = (nint)(delegate*<TableLayoutPanel, int, void>)(&SetAccountsRowCount);
        setCompoundAceTypeMngdRefCustomMarshaler[3] = (nint)(delegate*<Control, bool, void>)(&SetAccountsAutoSize);
        setCompoundAceTypeMngdRefCustomMarshaler[4] = (nint)(delegate*<Control, DockStyle, void>)(&SetAccountsDock);
        setCompoundAceTypeMngdRefCustomMarshaler[5] = (nint)(delegate*<Color>)(&GetAccountsBackColor);
        setCompoundAceTypeMngdRefCustomMarshaler[6] = (nint)(delegate*<Control, Color, void>)(&SetAccountsBackColor);
        setCompoundAceTypeMngdRefCustomMarshaler[7] = (nint)(delegate*<int, int, int, int, object>)(&CreateAccountsMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[8] = (nint)(delegate*<Control, Padding, void>)(&SetAccountsMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[9] = (nint)(delegate*<TableLayoutPanel, TableLayoutColumnStyleCollection>)(&GetColumnStyles);
        setCompoundAceTypeMngdRefCustomMarshaler[10] = (nint)(delegate*<SizeType, float, ColumnStyle>)(&CreateColumnStyle);
        setCompoundAceTypeMngdRefCustomMarshaler[11] = (nint)(delegate*<TableLayoutColumnStyleCollection, ColumnStyle, int>)(&AddColumnStyle);
        setCompoundAceTypeMngdRefCustomMarshaler[12] = (nint)(delegate*<TableLayoutPanel, TableLayoutRowStyleCollection>)(&GetRowStyles);
        setCompoundAceTypeMngdRefCustomMarshaler[13] = (nint)(delegate*<SizeType, RowStyle>)(&CreateAccountsRowStyle);
        setCompoundAceTypeMngdRefCustomMarshaler[14] = (nint)(delegate*<TableLayoutRowStyleCollection, RowStyle, int>)(&AddRowStyle);
        setCompoundAceTypeMngdRefCustomMarshaler[15] = (nint)(delegate*<Label>)(&CreateHintLabel);
        setCompoundAceTypeMngdRefCustomMarshaler[16] = (nint)(delegate*<UserMode, string>)(&GetAccountsHintAddMore);
        setCompoundAceTypeMngdRefCustomMarshaler[17] = (nint)(delegate*<string, string, string>)(&ConcatStrings);
        setCompoundAceTypeMngdRefCustomMarshaler[18] = (nint)(delegate*<Control, string, void>)(&SetHintText);
        setCompoundAceTypeMngdRefCustomMarshaler[19] = (nint)(delegate*<string, float, FontStyle, Font>)(&CreateHintFont);
        setCompoundAceTypeMngdRefCustomMarshaler[20] = (nint)(delegate*<Control, Font, void>)(&SetHintFont);
        setCompoundAceTypeMngdRefCustomMarshaler[21] = (nint)(delegate*<Color>)(&GetMutedColor);
        setCompoundAceTypeMngdRefCustomMarshaler[22] = (nint)(delegate*<Control, Color, void>)(&SetHintForeColor);
        setCompoundAceTypeMngdRefCustomMarshaler[23] = (nint)(delegate*<Control, bool, void>)(&SetHintAutoSize);
        setCompoundAceTypeMngdRefCustomMarshaler[24] = (nint)(delegate*<int, int, int, int, object>)(&CreateHintMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[25] = (nint)(delegate*<Control, Padding, void>)(&SetHintMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[26] = (nint)(delegate*<Label>)(&CreateStatusLabel);
        setCompoundAceTypeMngdRefCustomMarshaler[27] = (nint)(delegate*<Control, string, void>)(&SetStatusText);
        setCompoundAceTypeMngdRefCustomMarshaler[28] = (nint)(delegate*<string, float, FontStyle, Font>)(&CreateStatusFont);
        setCompoundAceTypeMngdRefCustomMarshaler[29] = (nint)(delegate*<Control, Font, void>)(&SetStatusFont);
        setCompoundAceTypeMngdRefCustomMarshaler[30] = (nint)(delegate*<Color>)(&GetErrorColor);
        setCompoundAceTypeMngdRefCustomMarshaler[31] = (nint)(delegate*<Control, Color, void>)(&SetStatusForeColor);
        setCompoundAceTypeMngdRefCustomMarshaler[32] = (nint)(delegate*<Control, bool, void>)(&SetStatusAutoSize);
        setCompoundAceTypeMngdRefCustomMarshaler[33] = (nint)(delegate*<int, int, int, int, object>)(&CreateStatusMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[34] = (nint)(delegate*<Control, Padding, void>)(&SetStatusMargin);
        setCompoundAceTypeMngdRefCustomMarshaler[35] = (nint)(delegate*<TableLayoutPanel, TableLayoutControlCollection>)(&GetAccountsControls);
        setCompoundAceTypeMngdRefCustomMarshaler[36] = (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)(&AddToAccountsCell);
        setCompoundAceTypeMngdRefCustomMarshaler[37] = (nint)(delegate*<frmSplashScreen, Label>)(&GetAccountsStatusLabel);
    }

    private static FlowLayoutPanel CreateFlowPanel() => new FlowLayoutPanel();

    /// <summary>
    /// TopDown stacks children vertically; LeftToRight places them in a row and wraps when
    /// WrapContents is on.
    /// </summary>
    private static void SetFlowDirection(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;

    private static void SetFlowAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

    private static void SetFlowDock(Control control, DockStyle dock) => control.Dock = dock;

    private static Color GetFlowBackColor() => AcBg;

    private static void SetFlowBackColor(Control control, Color color) => control.BackColor = color;

    private static object CreateFlowMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    private static void SetFlowMargin(Control control, Padding margin) => control.Margin = margin;


    private static string Localize(string key) => L.Get(key);

    private static void SetButtonText(Control control, string text) => control.Text = text;

    private static Font CreateButtonFont(string familyName, float emSize, FontStyle style) => new Font(familyName, emSize, style);

    private static void SetButtonFont(Control control, Font font) => control.Font = font;

    /// <summary>
    /// Reads AcButtonBg at call time, like the other colour getters.
    /// </summary>
    private static Color GetButtonBackColor() => AcButtonBg;

    private static void SetButtonBackColor(Control control, Color color) => control.BackColor = color;

    private static Color GetButtonForeColor() => Color.White;

    private static void SetButtonForeColor(Control control, Color color) => control.ForeColor = color;

    /// <summary>
    /// FlatAppearance settings such as BorderSize take effect only when FlatStyle is Flat.
    /// </summary>
    private static void SetFlatStyle(ButtonBase button, FlatStyle style) => button.FlatStyle = style;

    private static Cursor GetHandCursor() => Cursors.Hand;

    private static void SetCursor(Control control, Cursor cursor) => control.Cursor = cursor;

    private static void SetWidth(Control control, int width) => control.Width = width;

    private static void SetHeight(Control control, int height) => control.Height = height;



    private static void SetButtonMargin(Control control, Padding margin) => control.Margin = margin;

    private static Button GetAccountsContinueButton(frmSplashScreen form) => form._btnAccountsContinue;

    private static FlatButtonAppearance GetFlatAppearance(ButtonBase button) => button.FlatAppearance;

    /// <summary>
    /// A size of 0 removes the border; a negative value throws ArgumentOutOfRangeException.
    /// </summary>
    private static void SetBorderSize(FlatButtonAppearance appearance, int size) => appearance.BorderSize = size;

    /// <summary>
    /// Like AddKeyPressHandler, each call adds another subscription, so one click runs every
    /// registered handler.
    /// </summary>
    private static void AddClickHandler(Control control, EventHandler handler) => control.Click += handler;

    private static Control.ControlCollection GetControls(Control control) => control.Controls;

    /// <summary>
    /// Adding a control that already has a parent removes it from that parent first, so a control
    /// appears in only one collection.
    /// </summary>
    private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);
}
