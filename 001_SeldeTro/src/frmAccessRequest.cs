/*
 * Provides static one-line helpers for the access-request form. Each takes the form or control it
 * acts on as an explicit argument and forwards to a single member: reading private fields, setting
 * control properties, subscribing event handlers, constructing layout and list controls, or
 * calling instance methods such as Build, CheckAdminPin, FinishPinAllow, RefreshBlockedLists and
 * CloseSoon. Two helpers return a reference to a field rather than its value, so callers can
 * assign the field through them. Two step helpers write an integer state value chosen from a
 * boolean or a minute count, and leave their other reference arguments untouched.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Localization;

namespace SeldeTro;

/// <summary>
/// 차단된 사이트 / 채널 / 앱에 대해 접속 권한을 PIN 승인으로 요청하는 창.
/// </summary>
public partial class frmAccessRequest : Form
{
    /// <summary>
    /// Field readers take the form as a parameter, so static code can reach private instance fields
    /// without an instance method. Each read returns the field's value at the moment of the call.
    /// </summary>
    private static SegmentBar GetSegScope1(frmAccessRequest form) => form._segScope;
    private static void CallFinishPinAllow(frmAccessRequest form, SendResult result) => form.FinishPinAllow(result);
    private static SegmentBar NewSegmentBar() => new SegmentBar();
    private static string GetPrefillTarget(frmAccessRequest form) => form._prefillTarget;
    private static Control.ControlCollection GetControls1(Control control) => control.Controls;
    /// <summary>
    /// Forwards the caller's StringComparison, so the same pair can compare equal under an
    /// ignore-case comparison and unequal under an ordinal one.
    /// </summary>
    private static bool StringEquals(string left, string right, StringComparison comparison) => string.Equals(left, right, comparison);
    private static void SetSegmentItems(SegmentBar bar, string[] items) => bar.SetItems(items);
    private static Color GetTextMuted() => TextMuted;
    /// <summary>
    /// Returns true for both null and a zero-length string, so callers treat an unset text and a
    /// cleared text the same way.
    /// </summary>
    private static bool IsNullOrEmpty1(string text) => string.IsNullOrEmpty(text);
    private static TextBox GetInputTextBox1(InputBox input) => input.Box;
    private static Control.ControlCollection GetControls2(Control control) => control.Controls;
    private static bool IsBusy1(frmAccessRequest form) => form._busy;
    private static Color GetTextMed() => TextMed;
    private static void FitPillToText(PillButton button, int padding) => button.FitToText(padding);
    private static void CallCloseSoon(frmAccessRequest form) => form.CloseSoon();
    private static void SetFont(Control control, Font font) => control.Font = font;
    private static bool CallCheckAdminPin1(frmAccessRequest form, InputBox input) => form.CheckAdminPin(input);
    private static InputBox GetTxtApp1(frmAccessRequest form) => form._txtApp;
    private static void SetForeColor(Control control, Color color) => control.ForeColor = color;
    /// <summary>
    /// The nullable is passed by reference and only HasValue is read. The result is false when no
    /// request type has been chosen.
    /// </summary>
    private static bool HasRequestType(ref AccessRequestType? type) => type.HasValue;
    private static string GetRecordTarget1(AccessRequestRecord record) => record.Target;
    private static string GetSendResultMessage(SendResult result) => result.Message;
    /// <summary>
    /// Each call adds another subscription, so registering the same handler twice makes one click
    /// invoke it twice.
    /// </summary>
    private static void AddClick(Control control, EventHandler handler) => control.Click += handler;
    private static void AddLoad(Form form, EventHandler handler) => form.Load += handler;
    /// <summary>
    /// The reference arguments are passed on as out arguments, so Split must assign both tables and
    /// whatever the caller held in them before is replaced.
    /// </summary>
    private static void CallSplit(Panel panel, ref TableLayoutPanel left, ref TableLayoutPanel right) => Split(panel, out left, out right);

    /// <summary>
    /// Returns a reference to the form's _txtPinApp field instead of a copy of its value, so a
    /// caller can read or assign the field through the result. The handle and args parameters are
    /// ignored. The target must be a frmAccessRequest, otherwise the cast throws
    /// InvalidCastException.
    /// </summary>
    private static ref InputBox TxtPinAppRef(object target, nint handle, object[] args)
    {
        return ref ((frmAccessRequest)target)._txtPinApp;
    }

    private static AccessRequestStatus GetRecordStatus(AccessRequestRecord record) => record.Status;
    /// <summary>
    /// Places the control in a specific table cell. For example, column 1 and row 0 put it in the
    /// second column of the first row.
    /// </summary>
    private static void AddToTable1(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
    private static AccessRequestRecord GetSendResultRecord(SendResult result) => result.Record;
    /// <summary>
    /// Throws NullReferenceException on null input, so callers must check the text first.
    /// </summary>
    private static string TrimText(string text) => text.Trim();
    private static InputBox NewInputBox() => new InputBox();
    private static void CallBuild(frmAccessRequest form) => form.Build();
    private static bool CallCheckAdminPin2(frmAccessRequest form, InputBox input) => form.CheckAdminPin(input);
    private static InputBox GetTxtApp2(frmAccessRequest form) => form._txtApp;
    private static void SetHeaderCounter(HeaderBand header, string counter) => header.Counter = counter;
    private static string GetRecordTarget2(AccessRequestRecord record) => record.Target;
    private static void SetPlaceholder(InputBox input, string placeholder) => input.Placeholder = placeholder;
    private static Color GetRedFg3() => RedFg;
    private static void FitSegmentToItems(SegmentBar bar) => bar.FitToItems();
    /// <summary>
    /// The != operator on strings compares values ordinally and accepts null on either side. Two
    /// nulls are equal, while null and an empty string differ.
    /// </summary>
    private static bool StringDiffers(string left, string right) => left != right;
    private static Color GetRedFg4() => RedFg;
    /// <summary>
    /// Returns the index at which the style was added, which is the previous row-style count.
    /// </summary>
    private static int AddRowStyle(TableLayoutRowStyleCollection styles, RowStyle style) => styles.Add(style);
    private static TableLayoutColumnStyleCollection GetColumnStyles1(TableLayoutPanel table) => table.ColumnStyles;
    private static string GetText1(Control control) => control.Text;
    private static void AddItemClicked(BlockedList list, Action<BlockedTodayItem> handler) => list.ItemClicked += handler;
    private static void SetText4(Control control, string text) => control.Text = text;
    private static string GetText2(Control control) => control.Text;
    private static bool IsNullOrEmpty2(string text) => string.IsNullOrEmpty(text);
    private static BlockedList GetLvChannel(frmAccessRequest form) => form._lvChannel;
    private static void SetAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;

    /// <summary>
    /// Only two arguments are used: isOfficeMember is stored on the form, and state receives the
    /// next step. The other reference parameters keep whatever the caller passed.
    /// </summary>
    private static void ApplyOfficeMember(ref int state, ref int step, ref int count, Exception error, ref object boxed, ref TableLayoutPanel table, ref string first, ref string second, ref bool isOfficeMember, ref bool flag, ref string third, ref FlowLayoutPanel flow, frmAccessRequest form)
    {
        form._officeMember = isOfficeMember;
        // Maps the flag to a step number, so true gives 1 * 1 + 4 = 5 and false gives 0 * 1 + 4 =
        // 4.
        int next = (isOfficeMember ? 1 : 0) * 1 + 4;
        state = next;
    }

    private static Color GetGreyBg() => GreyBg;
    private static void SetWidth(Control control, int width) => control.Width = width;
    private static ColumnStyle NewColumnStyle(SizeType sizeType) => new ColumnStyle(sizeType);
    private static InputBox GetTxtPin(frmAccessRequest form) => form._txtPin;
    private static TableLayoutPanel NewTable1() => new TableLayoutPanel();
    private static void AddToTable2(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
    private static void SetText5(Control control, string text) => control.Text = text;
    private static bool CallCheckAdminPin3(frmAccessRequest form, InputBox input) => form.CheckAdminPin(input);
    private static BlockedList NewBlockedList1() => new BlockedList();
    private static void SetMargin5(Control control, Padding margin) => control.Margin = margin;
    private static TextBox GetInputTextBox2(InputBox input) => input.Box;
    private static string CallMinutesLabel(int minutes) => MinutesLabel(minutes);
    private static string LocalizeFormat1(string key, object[] args) => L.Get(key, args);
    private static Label CallEyebrow(string text, bool first) => Eyebrow(text, first);
    private static void SetWrapContents(FlowLayoutPanel flow, bool wrap) => flow.WrapContents = wrap;
    private static void SetMargin6(Control control, Padding margin) => control.Margin = margin;
    private static void SetMargin7(Control control, Padding margin) => control.Margin = margin;
    private static void SetMargin8(Control control, Padding margin) => control.Margin = margin;
    private static SegmentBar GetSegScope2(frmAccessRequest form) => form._segScope;
    private static int GetSelectedIndex(SegmentBar bar) => bar.SelectedIndex;
    private static void SetMargin9(Control control, Padding margin) => control.Margin = margin;
    private static void SetText6(Control control, string text) => control.Text = text;
    /// <summary>
    /// Like AddClick, repeated registration makes one Enter press call the handler once per
    /// subscription.
    /// </summary>
    private static void AddEnterPressed(InputBox input, EventHandler handler) => input.EnterPressed += handler;
    private static void SetMargin10(Control control, Padding margin) => control.Margin = margin;
    /// <summary>
    /// Writes the form's AccessGranted property, so code that reads it after the form closes sees
    /// this value.
    /// </summary>
    private static void SetAccessGranted(frmAccessRequest form, bool granted) => form.AccessGranted = granted;
    /// <summary>
    /// The Padding is returned boxed as object, so a caller must unbox it back to Padding before
    /// assigning it to Margin.
    /// </summary>
    private static object NewPadding2(int all) => new Padding(all);
    /// <summary>
    /// Reading Value throws InvalidOperationException when the nullable date is empty. Callers must
    /// confirm that a date is present first.
    /// </summary>
    private static DateTime GetDateValue(ref DateTime? date) => date.Value;
    private static void AddControl1(Control.ControlCollection controls, Control control) => controls.Add(control);
    private static void SetText7(Control control, string text) => control.Text = text;
    private static bool IsBusy2(frmAccessRequest form) => form._busy;
    /// <summary>
    /// Sets the selection through the ListControl base type, so the same helper works for any
    /// list-derived control, including a ComboBox.
    /// </summary>
    private static void SetListSelectedIndex(ListControl list, int index) => list.SelectedIndex = index;
    private static InputBox GetTxtChannel(frmAccessRequest form) => form._txtChannel;
    /// <summary>
    /// The two refresh forwarders are identical; either one calls RefreshBlockedLists on the given
    /// form.
    /// </summary>
    private static void CallRefreshBlockedLists1(frmAccessRequest form) => form.RefreshBlockedLists();
    private static void CallRefreshBlockedLists2(frmAccessRequest form) => form.RefreshBlockedLists();

    /// <summary>
    /// Same pattern as the _txtPinApp accessor, but it yields a reference to the _btnPinApp field,
    /// and the same cast requirement applies to target.
    /// </summary>
    private static ref PillButton BtnPinAppRef(object target, nint handle, object[] args)
    {
        return ref ((frmAccessRequest)target)._btnPinApp;
    }

    private static void SetMargin11(Control control, Padding margin) => control.Margin = margin;
    private static TableLayoutColumnStyleCollection GetColumnStyles2(TableLayoutPanel table) => table.ColumnStyles;
    private static void SetDropDownStyle(ComboBox combo, ComboBoxStyle style) => combo.DropDownStyle = style;
    private static TextBox GetInputTextBox3(InputBox input) => input.Box;
    private static void AddToTable3(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
    private static BlockedList NewBlockedList2() => new BlockedList();
    private static TextBox GetInputTextBox4(InputBox input) => input.Box;
    private static TableLayoutPanel NewTable2() => new TableLayoutPanel();
    private static bool GetCeb(frmAccessRequest form) => form.ceb;
    private static Color GetRedBg() => RedBg;
    private static SegmentBar GetSegWhenCh(frmAccessRequest form) => form._segWhenCh;
    private static InputBox GetTxtSite(frmAccessRequest form) => form._txtSite;
    private static void AddToTable4(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
    /// <summary>
    /// Throws NullReferenceException for null. An empty string gives 0.
    /// </summary>
    private static int GetLength(string text) => text.Length;
    private static string LocalizeFormat2(string key, object[] args) => L.Get(key, args);

    /// <summary>
    /// Writes only state and then returns the default string, which is null. None of the other
    /// reference parameters are changed.
    /// </summary>
    private static string MinutesLabelState(ref int state, ref int step, ref int count, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref int hours, ref int rest, ref string label, int minutes)
    {
        // Picks the step from the minute count: 1440 gives 1 * 1 + 15 = 16, and any other value,
        // such as 90 or 0, gives 15.
        int next = (minutes == 1440 ? 1 : 0) * 1 + 15;
        state = next;
        string result = default;
        return result;
    }

    private static SegmentBar GetSegWhenApp(frmAccessRequest form) => form._segWhenApp;
    private static void SetDock6(Control control, DockStyle dock) => control.Dock = dock;
    private static Color GetGreyFg() => GreyFg;
    private static void AddControl2(Control.ControlCollection controls, Control control) => controls.Add(control);
    private static string Localize10(string key) => L.Get(key);
    private static void AddToTable5(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);
    private static TextBox GetInputTextBox5(InputBox input) => input.Box;
    /// <summary>
    /// Runs UpdatePageOption on the given form, which acts on that instance's current fields.
    /// </summary>
    private static void CallUpdatePageOption(frmAccessRequest form) => form.UpdatePageOption();
}
