/*
 * Gives the access-request form a set of static one-line wrappers, each forwarding to a single
 * property get or set, constructor, event subscription, lookup or service call on the form, its
 * controls, the access-request service or the pause state. Most take a form instance as an
 * explicit argument so that a static context can read one of that instance's private fields. None
 * adds checks of its own: null arguments, failed casts and exceptions behave exactly as in the
 * member being wrapped. Several groups differ only in their number suffix and do the same thing,
 * so any member of a group can stand in for another.
 */
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Localization;

namespace SeldeTro;

/// <summary>
/// Request access: from the lock ("this site/app is blocked"), or standalone to
/// request extra sites/time within your normal (non-locked) window, with a
/// temporary-PIN option.
/// </summary>
public partial class frmAccessRequest : Form
{
    // ---------------- helpers ----------------
    private static void AddCell1(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    /// <summary>
    /// The static string.Equals accepts null on either side, so two null strings compare equal and
    /// a single null compares unequal, with no exception.
    /// </summary>
    private static bool StringEquals1(string left, string right, StringComparison comparison) => string.Equals(left, right, comparison);
    private static void SetMaxLength(TextBoxBase box, int length) => box.MaxLength = length;
    private static int GetSelectedIndex1(SegmentBar bar) => bar.SelectedIndex;
    /// <summary>
    /// Returns the shared static array itself, not a copy, so writing an element through the result
    /// changes PauseMinutes for every later caller.
    /// </summary>
    private static int[] GetPauseMinutes() => PauseMinutes;
    private static TextBox GetBox(InputBox input) => input.Box;
    /// <summary>
    /// The returned value is the index the new style received in the collection.
    /// </summary>
    private static int AddColumnStyle1(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);
    private static void AddCell2(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    private static void SetVisible1(Control control, bool visible) => control.Visible = visible;
    private static Color GetAmberBg() => AmberBg;
    private static string Localize1(string key) => L.Get(key);
    /// <summary>
    /// True for both null and the empty string; text made only of spaces returns false, so trim
    /// first when blanks should count as empty.
    /// </summary>
    private static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
    private static void SetBackColor1(Control control, Color color) => control.BackColor = color;
    /// <summary>
    /// Reads the private field of the given instance, so a null form throws NullReferenceException
    /// here rather than in the caller.
    /// </summary>
    private static SegmentBar GetSegScope(frmAccessRequest form) => form._segScope;
    /// <summary>
    /// Subscribing uses +=, so passing the same handler twice makes it run twice on each closing.
    /// </summary>
    private static void AddFormClosing(Form form, FormClosingEventHandler handler) => form.FormClosing += handler;
    private static void AddCell3(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    /// <summary>
    /// The Padding comes back boxed as object and must be cast back to Padding before use; for
    /// example NewPadding1(8, 4, 8, 4) gives Left 8, Top 4, Right 8, Bottom 4.
    /// </summary>
    private static object NewPadding1(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static string Localize2(string key) => L.Get(key);
    private static bool GetFromLock(frmAccessRequest form) => form._fromLock;
    private static Label NewLabel1() => new Label();
    /// <summary>
    /// This Font constructor measures size in points; the new Font is disposable and belongs to
    /// whoever receives it.
    /// </summary>
    private static Font NewFont1(string family, float size) => new Font(family, size);
    private static void SetDock1(Control control, DockStyle dock) => control.Dock = dock;
    private static PillButton GetBtnSendApp(frmAccessRequest form) => form._btnSendApp;
    private static void AddCell4(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    private static Color GetCardBg1() => CardBg;
    /// <summary>
    /// One value sets all four sides, so NewUniformPadding1(6) equals NewPadding1(6, 6, 6, 6) once
    /// unboxed.
    /// </summary>
    private static object NewUniformPadding1(int all) => new Padding(all);
    private static AccessRequestType GetRecordType(AccessRequestRecord record) => record.Type;
    private static string Localize3(string key) => L.Get(key);
    /// <summary>
    /// Runs RefreshCounter on the given form instance rather than on the current one.
    /// </summary>
    private static void CallRefreshCounter(frmAccessRequest form) => form.RefreshCounter();
    private static TableLayoutPanel BuildSendRow1(InputBox input, PillButton button) => SendRow(input, button);
    private static string Localize4(string key) => L.Get(key);
    private static void SetColumnCount1(TableLayoutPanel table, int count) => table.ColumnCount = count;
    private static void SetColumnCount2(TableLayoutPanel table, int count) => table.ColumnCount = count;
    private static void SetFont1(Control control, Font font) => control.Font = font;
    private static int GetSelectedIndex2(SegmentBar bar) => bar.SelectedIndex;
    private static SegmentBar BuildCompactSegment1(string[] items) => CompactSegment(items);
    /// <summary>
    /// False until the control's native window exists, which happens no earlier than its first
    /// display or an explicit handle creation.
    /// </summary>
    private static bool IsHandleCreated(Control control) => control.IsHandleCreated;
    private static Font NewFont2(string family, float size) => new Font(family, size);
    /// <summary>
    /// Every argument reaches AccessRequestService.AllowWithPin unchanged, in the same order, and
    /// its SendResult is returned as is.
    /// </summary>
    private static SendResult AllowWithPin(User kid, AccessRequestType type, AccessRequestScope scope, string target, bool flag, string pin, string reason) => AccessRequestService.AllowWithPin(kid, type, scope, target, flag, pin, reason);
    private static void SetAutoSize1(Control control, bool autoSize) => control.AutoSize = autoSize;
    private static Panel GetPageApp(frmAccessRequest form) => form._pageApp;
    /// <summary>
    /// The target is cast to frmAccessRequest, throwing InvalidCastException for any other object;
    /// handle and args are never read. Because a reference to the field is returned, a caller can
    /// assign through it and replace the form's _txtPinChannel.
    /// </summary>
    private static ref InputBox GetTxtPinChannelRef(object target, nint handle, object[] args)
    {
        return ref ((frmAccessRequest)target)._txtPinChannel;
    }
    private static PillButton NewPillButton() => new PillButton();
    private static void SetForeColor1(Control control, Color color) => control.ForeColor = color;
    private static void SetHeight1(Control control, int height) => control.Height = height;
    private static void AddClick1(Control control, EventHandler handler) => control.Click += handler;
    private static void SetFont2(Control control, Font font) => control.Font = font;
    private static SegmentBar GetSegTabs(frmAccessRequest form) => form._segTabs;
    private static void AddCell5(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    private static void SetBackColor2(Control control, Color color) => control.BackColor = color;
    /// <summary>
    /// Wraps one non-null type in a one-element array of nullable AccessRequestType, matching the
    /// nullable _prefillType field, and returns the array typed as object.
    /// </summary>
    private static object NewPrefillTypeArray(AccessRequestType type) => new AccessRequestType?[] { type };
    private static object NewPadding2(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static void SetForeColor2(Control control, Color color) => control.ForeColor = color;
    private static void SetSegmentEnabled1(SegmentBar bar, int index, bool enabled) => bar.SetEnabled(index, enabled);
    private static TableLayoutControlCollection GetTableControls(TableLayoutPanel table) => table.Controls;
    private static void SetMargin1(Control control, Padding margin) => control.Margin = margin;
    /// <summary>
    /// A null value yields 0, so null gives 0 and 15 gives 15; the ref parameter is only read,
    /// never assigned.
    /// </summary>
    private static int GetValueOrDefault(ref int? value) => value.GetValueOrDefault();
    private static InputBox GetTxtPinSite(frmAccessRequest form) => form._txtPinSite;
    private static TableLayoutPanel BuildSendRow2(InputBox input, PillButton button) => SendRow(input, button);
    private static void SetAutoSize2(Control control, bool autoSize) => control.AutoSize = autoSize;
    private static object NewPadding3(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static string Localize5(string key) => L.Get(key);
    /// <summary>
    /// The caller's two ref variables are passed on as out arguments, so whatever they held before
    /// is overwritten by the input box and button that PinBlock creates; the returned control holds
    /// that block.
    /// </summary>
    private static Control CallPinBlock(frmAccessRequest form, ref InputBox pinBox, ref PillButton pinButton, Action onAllow) => form.PinBlock(out pinBox, out pinButton, onAllow);
    private static void SetText1(Control control, string text) => control.Text = text;
    private static SegmentBar BuildCompactSegment2(string[] items) => CompactSegment(items);
    private static void SetText2(Control control, string text) => control.Text = text;
    /// <summary>
    /// Returns whether input focus was actually taken; it is false when the control cannot receive
    /// focus.
    /// </summary>
    private static bool FocusControl(Control control) => control.Focus();
    private static void SetAutoSize3(Control control, bool autoSize) => control.AutoSize = autoSize;
    private static void SetSegmentEnabled2(SegmentBar bar, int index, bool enabled) => bar.SetEnabled(index, enabled);
    private static void SetBackColor3(Control control, Color color) => control.BackColor = color;
    private static Color GetAmberFg() => AmberFg;
    private static Label NewLabel2() => new Label();
    private static Color GetRedBg1() => RedBg;
    private static string Localize6(string key) => L.Get(key);
    /// <summary>
    /// Returns -1 when value does not occur and 0 when value is empty; a null text throws.
    /// </summary>
    private static int IndexOfString(string text, string value, StringComparison comparison) => text.IndexOf(value, comparison);
    private static void SetHeight2(Control control, int height) => control.Height = height;
    private static InputBox GetTxtPinChannel(frmAccessRequest form) => form._txtPinChannel;
    private static object NewPadding4(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static void SetAutoSize4(Control control, bool autoSize) => control.AutoSize = autoSize;
    /// <summary>
    /// Uses invariant-culture casing, so the result does not depend on the machine's language
    /// settings.
    /// </summary>
    private static string ToUpperInvariant(string text) => text.ToUpperInvariant();
    /// <summary>
    /// Like the Padding builders, the Size is returned boxed as object and needs a cast back to
    /// Size.
    /// </summary>
    private static object NewSize(int width, int height) => new Size(width, height);
    /// <summary>
    /// The result is nullable; HasValue further down tests it without reading the date.
    /// </summary>
    private static DateTime? GetPauseActiveUntil(int userId) => PauseEverything.ActiveUntil(userId);
    private static Color GetGreenBg() => GreenBg;
    private static void SetDock2(Control control, DockStyle dock) => control.Dock = dock;
    private static BlockedList NewBlockedList() => new BlockedList();
    private static void AddCell6(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    private static bool IsSegmentEnabled(SegmentBar bar, int index) => bar.IsEnabled(index);
    private static void SetAutoSize5(Control control, bool autoSize) => control.AutoSize = autoSize;
    private static TableLayoutPanel BuildSendRow3(InputBox input, PillButton button) => SendRow(input, button);
    private static Color GetRedBg2() => RedBg;
    private static bool ScopedRequestsAvailable(User kid) => AccessRequestService.ScopedRequestsAvailable(kid);
    private static void SetColumnCount3(TableLayoutPanel table, int count) => table.ColumnCount = count;
    private static Control.ControlCollection GetControls(Control control) => control.Controls;
    private static object NewPadding5(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static InputBox GetTxtApp(frmAccessRequest form) => form._txtApp;
    private static void AddCell7(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    /// <summary>
    /// Removes leading and trailing whitespace only; a null text throws NullReferenceException.
    /// </summary>
    private static string Trim1(string text) => text.Trim();
    private static int GetUserId(User user) => user.Id;
    private static int GetSelectedIndex3(SegmentBar bar) => bar.SelectedIndex;
    private static void SetMargin2(Control control, Padding margin) => control.Margin = margin;
    private static Panel GetPageSite(frmAccessRequest form) => form._pageSite;
    private static string Localize7(string key) => L.Get(key);
    private static Color GetRedFg1() => RedFg;
    private static string? GetPrefillUrl(frmAccessRequest form) => form._prefillUrl;
    /// <summary>
    /// A value of -1 means no item is selected.
    /// </summary>
    private static int GetListSelectedIndex(ListControl list) => list.SelectedIndex;
    private static int GetLength1(string text) => text.Length;
    private static Color GetRedFg2() => RedFg;
    private static User GetKid(frmAccessRequest form) => form._kid;
    private static TableLayoutPanel NewTableLayoutPanel() => new TableLayoutPanel();
    private static object NewUniformPadding2(int all) => new Padding(all);
    private static string GetText(Control control) => control.Text;
    private static void SetFont3(Control control, Font font) => control.Font = font;
    /// <summary>
    /// The meaning of width depends on sizeType: with SizeType.Percent it is a share of the
    /// remaining space, with SizeType.Absolute a pixel width, and with AutoSize it is ignored.
    /// </summary>
    private static ColumnStyle NewColumnStyle1(SizeType sizeType, float width) => new ColumnStyle(sizeType, width);
    private static int GetLength2(string text) => text.Length;
    private static string Trim2(string text) => text.Trim();
    private static PillButton GetBtnPausePin(frmAccessRequest form) => form._btnPausePin;
    private static InputBox GetTxtVideoUrl(frmAccessRequest form) => form._txtVideoUrl;
    private static object NewPadding6(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
    private static void AddClick2(Control control, EventHandler handler) => control.Click += handler;
    private static InputBox GetTxtChannel1(frmAccessRequest form) => form._txtChannel;
    private static FlowLayoutPanel NewFlowLayoutPanel() => new FlowLayoutPanel();
    private static ColumnStyle NewColumnStyle2(SizeType sizeType, float width) => new ColumnStyle(sizeType, width);
    private static void AddCell8(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    private static TableLayoutPanel BuildColumn(int rows) => Column(rows);
    private static InputBox GetTxtReasonPause1(frmAccessRequest form) => form._txtReasonPause;
    /// <summary>
    /// Null when the record carries no approved duration; GetValueOrDefault above turns that into
    /// 0.
    /// </summary>
    private static int? GetApprovedMinutes(AccessRequestRecord record) => record.ApprovedMinutes;
    /// <summary>
    /// Returns the larger argument, for example Max(3, 7) is 7 and Max(-2, -5) is -2.
    /// </summary>
    private static int Max(int left, int right) => Math.Max(left, right);
    private static Panel NewPanel() => new Panel();
    private static void FitButtonToText(PillButton button, int padding) => button.FitToText(padding);
    private static object NewUniformPadding3(int all) => new Padding(all);
    private static void SetDock3(Control control, DockStyle dock) => control.Dock = dock;
    /// <summary>
    /// The returned number is the index the item received in the combo box list.
    /// </summary>
    private static int AddComboItem(ComboBox.ObjectCollection items, object item) => items.Add(item);
    private static void SetDock4(Control control, DockStyle dock) => control.Dock = dock;
    private static object NewUniformPadding4(int all) => new Padding(all);
    private static void SetMargin3(Control control, Padding margin) => control.Margin = margin;
    private static InputBox GetTxtReasonPause2(frmAccessRequest form) => form._txtReasonPause;
    /// <summary>
    /// Text, both colors and the flag reach ShowStatus unchanged; CallShowStatus2 below does
    /// exactly the same.
    /// </summary>
    private static void CallShowStatus1(frmAccessRequest form, string text, Color back, Color fore, bool flag) => form.ShowStatus(text, back, fore, flag);
    /// <summary>
    /// KeyPress fires for character keys, so handlers here see typed characters rather than every
    /// key.
    /// </summary>
    private static void AddKeyPress(Control control, KeyPressEventHandler handler) => control.KeyPress += handler;
    private static InputBox GetTxtReasonSite(frmAccessRequest form) => form._txtReasonSite;
    private static void SetText3(Control control, string text) => control.Text = text;
    private static void SetForeColor3(Control control, Color color) => control.ForeColor = color;
    private static void SetVisible2(Control control, bool visible) => control.Visible = visible;
    private static void SetEnabled(Control control, bool enabled) => control.Enabled = enabled;
    private static string Localize8(string key) => L.Get(key);
    private static void CallShowStatus2(frmAccessRequest form, string text, Color back, Color fore, bool flag) => form.ShowStatus(text, back, fore, flag);
    /// <summary>
    /// Same pattern as the pin-channel accessor: the cast can throw for a foreign target, and
    /// assigning through the returned reference changes the form's nullable _prefillType.
    /// </summary>
    private static ref AccessRequestType? GetPrefillTypeRef(object target, nint handle, object[] args)
    {
        return ref ((frmAccessRequest)target)._prefillType;
    }
    private static void AddCell9(TableLayoutControlCollection cells, Control control, int column, int row) => cells.Add(control, column, row);
    /// <summary>
    /// A zero in either dimension of MaximumSize leaves that axis without a limit.
    /// </summary>
    private static void SetMaximumSize(Control control, Size size) => control.MaximumSize = size;
    private static void SetMargin4(Control control, Padding margin) => control.Margin = margin;
    private static ComboBox.ObjectCollection GetComboItems(ComboBox combo) => combo.Items;
    private static InputBox GetTxtChannel2(frmAccessRequest form) => form._txtChannel;
    /// <summary>
    /// The interval is in milliseconds; a WinForms Timer rejects values below 1 with
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static void SetTimerInterval(System.Windows.Forms.Timer timer, int interval) => timer.Interval = interval;
    private static Panel GetPagePause(frmAccessRequest form) => form._pagePause;
    private static void SetVisible3(Control control, bool visible) => control.Visible = visible;
    /// <summary>
    /// Takes the nullable by reference only to read it; the value is never changed.
    /// </summary>
    private static bool HasValue(ref DateTime? value) => value.HasValue;
    private static void SetDock5(Control control, DockStyle dock) => control.Dock = dock;
    private static void SetBackColor4(Control control, Color color) => control.BackColor = color;
    private static string Localize9(string key) => L.Get(key);
    private static Color GetCardBg2() => CardBg;
}
