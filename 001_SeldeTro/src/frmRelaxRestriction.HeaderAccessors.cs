/*
 * Wraps single WinForms property writes, constructors, color-constant reads and string helpers in
 * static one-line methods, grouped by the part of the dialog they serve: header, rounded outline,
 * status badge, status line, PIN text parsing, dialog result, disposal and control setup. Each
 * Init…CallTable method allocates one static nint array and stores in it the addresses of a fixed
 * set of these methods as unmanaged function pointers. Other code in the class reads a slot by
 * index and must cast it back to the exact signature it was stored with before calling it. An Init
 * method therefore has to run before its array is read, and the slot order inside each Init method
 * is part of the contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        // Header
        private static void AddShownHandler(Form form, EventHandler handler) => form.Shown += handler;
        /// <summary>
        /// Each accessor takes the target control or value as a parameter rather than using the
        /// instance, because the &amp; operator in the call tables only accepts static methods.
        /// </summary>
        private static Label CreateHeaderLabel() => new Label();
        private static void SetHeaderText(Control control, string text) => control.Text = text;
        /// <summary>
        /// A new Font object is built on every call, so repeated calls produce separate GDI+ font
        /// instances rather than sharing one.
        /// </summary>
        private static Font CreateHeaderFont(string family, float size, FontStyle style) => new Font(family, size, style);
        private static void SetHeaderFont(Control control, Font font) => control.Font = font;
        /// <summary>
        /// Returns FbTextHi unchanged.
        /// </summary>
        private static Color GetHeaderForeColor() => FbTextHi;
        private static void SetHeaderForeColor(Control control, Color color) => control.ForeColor = color;
        private static void SetHeaderAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static void SetHeaderLocation(Control control, Point location) => control.Location = location;
        private static Color GetTransparentColor() => Color.Transparent;
        private static void SetHeaderBackColor(Control control, Color color) => control.BackColor = color;

        /// <summary>
        /// Allocates a fresh 10-slot array on each call, replacing any earlier one. A slot is valid
        /// only when it is invoked with the signature used here; for example, slot 2 must be cast
        /// back to delegate*&lt;string, float, FontStyle, Font&gt; and called with family, size and
        /// style.
        /// </summary>
        private static unsafe void InitHeaderCallTable()
        {
            SafeTypeNameParserHandleConfigurationFileValue = new nint[10];
            // The cast to nint discards the signature, so nothing checks a later cast; invoking
            // this slot as anything other than delegate*<Label> has undefined results.
            SafeTypeNameParserHandleConfigurationFileValue[0] = (nint)(delegate*<Label>)(&CreateHeaderLabel);
            SafeTypeNameParserHandleConfigurationFileValue[1] = (nint)(delegate*<Control, string, void>)(&SetHeaderText);
            SafeTypeNameParserHandleConfigurationFileValue[2] = (nint)(delegate*<string, float, FontStyle, Font>)(&CreateHeaderFont);
            SafeTypeNameParserHandleConfigurationFileValue[3] = (nint)(delegate*<Control, Font, void>)(&SetHeaderFont);
            SafeTypeNameParserHandleConfigurationFileValue[4] = (nint)(delegate*<Color>)(&GetHeaderForeColor);
            SafeTypeNameParserHandleConfigurationFileValue[5] = (nint)(delegate*<Control, Color, void>)(&SetHeaderForeColor);
            SafeTypeNameParserHandleConfigurationFileValue[6] = (nint)(delegate*<Control, bool, void>)(&SetHeaderAutoSize);
            SafeTypeNameParserHandleConfigurationFileValue[7] = (nint)(delegate*<Control, Point, void>)(&SetHeaderLocation);
            SafeTypeNameParserHandleConfigurationFileValue[8] = (nint)(delegate*<Color>)(&GetTransparentColor);
            SafeTypeNameParserHandleConfigurationFileValue[9] = (nint)(delegate*<Control, Color, void>)(&SetHeaderBackColor);
        }

        // Rounded outline
        private static GraphicsPath CreatePath() => new GraphicsPath();
        /// <summary>
        /// Taking the Rectangle by ref avoids copying the struct; the rectangle is only read.
        /// </summary>
        private static int GetRectLeft(ref Rectangle rect) => rect.X;
        private static int GetRectTop(ref Rectangle rect) => rect.Y;
        /// <summary>
        /// Angles are in degrees, measured clockwise from the positive x-axis. For example,
        /// startAngle 180 with sweepAngle 90 traces the upper-left quarter of the ellipse inscribed
        /// in the given box.
        /// </summary>
        private static void AddPathArc(GraphicsPath path, int x, int y, int width, int height, float startAngle, float sweepAngle) => path.AddArc(x, y, width, height, startAngle, sweepAngle);
        /// <summary>
        /// Right is X + Width, one past the last column inside the rectangle: X = 10 and Width =
        /// 100 give 110.
        /// </summary>
        private static int GetRectRight(ref Rectangle rect) => rect.Right;
        private static int GetRectBottom(ref Rectangle rect) => rect.Bottom;
        /// <summary>
        /// CloseFigure joins the current point back to the start of the figure with a straight
        /// line, which closes the outline before it is filled or drawn.
        /// </summary>
        private static void ClosePathFigure(GraphicsPath path) => path.CloseFigure();

        // Status badge
        private static bool IsBlankBadgeText(string text) => string.IsNullOrWhiteSpace(text);
        /// <summary>
        /// Passes the text straight to FbStripLeadingDecor.
        /// </summary>
        private static string StripBadgeDecor(string text) => FbStripLeadingDecor(text);
        private static Color GetAmberBackColor() => FbAmberBg;
        private static void SetBadgeBackColor(Control control, Color color) => control.BackColor = color;
        private static Color GetAmberBorderColor() => FbAmberBd;
        /// <summary>
        /// Tag accepts any object, so a badge can carry extra data without affecting what it
        /// displays.
        /// </summary>
        private static void SetBadgeTag(Control control, object tag) => control.Tag = tag;
        private static void SetBadgeText(Control control, string text) => control.Text = text;
        private static Color GetAmberForeColor() => FbAmberFg;
        private static void SetBadgeForeColor(Control control, Color color) => control.ForeColor = color;
        /// <summary>
        /// Looks the key up through L.Get with no format arguments.
        /// </summary>
        private static string LocalizeBadgeText(string key) => SeldeTro.Localization.L.Get(key);
        private static Color GetGreenBackColor() => FbGreenBg;
        private static Color GetGreenBorderColor() => FbGreenBd;
        private static Color GetGreenForeColor() => FbGreenFg;
        private static Color GetRedBackColor() => FbRedBg;
        private static Color GetRedBorderColor() => FbRedBd;
        private static Color GetRedForeColor() => FbRedFg;
        private static Color GetAccentTintColor() => FbAccentTint;
        private static Color GetAccentBorderColor() => FbAccentBorder;
        private static Color GetAccentDeepColor() => FbAccentDeep;
        private static Color GetMutedTextColor() => FbTextMed;
        /// <summary>
        /// Invalidate only queues a repaint; the Paint handlers run later, when the UI message loop
        /// processes the request.
        /// </summary>
        private static void InvalidateBadge(Control control) => control.Invalidate();

        /// <summary>
        /// Slots 3 and 8 share the signature (Control, Color, void) but write different properties.
        /// Swapping those two indices would still compile and run, but it would set the wrong
        /// property, so each index must keep its meaning here and at every call site.
        /// </summary>
        private static unsafe void InitBadgeCallTable()
        {
            MakeDataTypeRevertAssert = new nint[21];
            MakeDataTypeRevertAssert[0] = (nint)(delegate*<string, bool>)(&IsBlankBadgeText);
            MakeDataTypeRevertAssert[1] = (nint)(delegate*<string, string>)(&StripBadgeDecor);
            MakeDataTypeRevertAssert[2] = (nint)(delegate*<Color>)(&GetAmberBackColor);
            MakeDataTypeRevertAssert[3] = (nint)(delegate*<Control, Color, void>)(&SetBadgeBackColor);
            MakeDataTypeRevertAssert[4] = (nint)(delegate*<Color>)(&GetAmberBorderColor);
            MakeDataTypeRevertAssert[5] = (nint)(delegate*<Control, object, void>)(&SetBadgeTag);
            MakeDataTypeRevertAssert[6] = (nint)(delegate*<Control, string, void>)(&SetBadgeText);
            MakeDataTypeRevertAssert[7] = (nint)(delegate*<Color>)(&GetAmberForeColor);
            MakeDataTypeRevertAssert[8] = (nint)(delegate*<Control, Color, void>)(&SetBadgeForeColor);
            MakeDataTypeRevertAssert[9] = (nint)(delegate*<string, string>)(&LocalizeBadgeText);
            MakeDataTypeRevertAssert[10] = (nint)(delegate*<Color>)(&GetGreenBackColor);
            MakeDataTypeRevertAssert[11] = (nint)(delegate*<Color>)(&GetGreenBorderColor);
            MakeDataTypeRevertAssert[12] = (nint)(delegate*<Color>)(&GetGreenForeColor);
            MakeDataTypeRevertAssert[13] = (nint)(delegate*<Color>)(&GetRedBackColor);
            MakeDataTypeRevertAssert[14] = (nint)(delegate*<Color>)(&GetRedBorderColor);
            MakeDataTypeRevertAssert[15] = (nint)(delegate*<Color>)(&GetRedForeColor);
            MakeDataTypeRevertAssert[16] = (nint)(delegate*<Color>)(&GetAccentTintColor);
            MakeDataTypeRevertAssert[17] = (nint)(delegate*<Color>)(&GetAccentBorderColor);
            MakeDataTypeRevertAssert[18] = (nint)(delegate*<Color>)(&GetAccentDeepColor);
            MakeDataTypeRevertAssert[19] = (nint)(delegate*<Color>)(&GetMutedTextColor);
            MakeDataTypeRevertAssert[20] = (nint)(delegate*<Control, void>)(&InvalidateBadge);
        }

        // Status line
        private static bool HasColor(ref Color? color) => color.HasValue;
        private static Color GetSuccessColor() => FbGreenFg;
        /// <summary>
        /// For a null value GetValueOrDefault returns default(Color), which is Color.Empty and not
        /// a visible color. Checking HasColor first is what separates "no color given" from a real
        /// one.
        /// </summary>
        private static Color GetColorOrDefault(ref Color? color) => color.GetValueOrDefault();
        private static void SetStatusForeColor(Control control, Color color) => control.ForeColor = color;
        /// <summary>
        /// The args array goes to the formatting overload of L.Get, so its element count and order
        /// must match the placeholders in the localized text.
        /// </summary>
        private static string LocalizeFormat(string key, object[] args) => SeldeTro.Localization.L.Get(key, args);
        private static void SetStatusText(Control control, string text) => control.Text = text;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread through the message loop, so its
        /// handler can touch controls directly.
        /// </summary>
        private static System.Windows.Forms.Timer CreateTimer() => new System.Windows.Forms.Timer();
        /// <summary>
        /// Interval is in milliseconds and must be at least 1; the setter throws
        /// ArgumentOutOfRangeException for smaller values.
        /// </summary>
        private static void SetTimerInterval(System.Windows.Forms.Timer timer, int interval) => timer.Interval = interval;
        private static void AddTimerTick(System.Windows.Forms.Timer timer, EventHandler handler) => timer.Tick += handler;
        /// <summary>
        /// After Start, Tick fires again every Interval until the timer is stopped or disabled.
        /// </summary>
        private static void StartTimer(System.Windows.Forms.Timer timer) => timer.Start();

        // PIN text parsing
        private static bool IsBlankPin(string text) => string.IsNullOrWhiteSpace(text);
        /// <summary>
        /// With StringSplitOptions.RemoveEmptyEntries, "1,,2" split on ',' gives {"1","2"}; a piece
        /// of only spaces is not empty, so it is kept.
        /// </summary>
        private static string[] SplitText(string text, char[] separators, StringSplitOptions options) => text.Split(separators, options);
        /// <summary>
        /// Select is deferred: the selector runs only when the result is enumerated, for example by
        /// FirstMatchingText.
        /// </summary>
        private static IEnumerable<string> SelectTexts(IEnumerable<string> source, Func<string, string> selector) => source.Select(selector);
        /// <summary>
        /// Returns null when the source is empty or no element matches the predicate.
        /// </summary>
        private static string FirstMatchingText(IEnumerable<string> source, Func<string, bool> predicate) => source.FirstOrDefault(predicate);

        /// <summary>
        /// Unlike IsBlankPin, "  " returns false here because only null and "" count as empty.
        /// </summary>
        private static bool IsEmptyText(string text) => string.IsNullOrEmpty(text);
        /// <summary>
        /// Throws IndexOutOfRangeException when index is negative or not less than the length.
        /// </summary>
        private static char GetCharAt(string text, int index) => text[index];
        /// <summary>
        /// Uses Unicode categories, so non-ASCII letters and digits also pass, not just A–Z and
        /// 0–9.
        /// </summary>
        private static bool IsLetterOrDigit(char c) => char.IsLetterOrDigit(c);
        private static int GetTextLength(string text) => text.Length;
        /// <summary>
        /// A startIndex equal to the length returns ""; a larger one throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string SubstringFrom(string text, int startIndex) => text.Substring(startIndex);

        /// <summary>
        /// Slots 0–4 hold the empty test, character read, letter-or-digit test, length and
        /// substring helpers, in that order, so callers can walk and trim a string entirely through
        /// the table.
        /// </summary>
        private static unsafe void InitTextCallTable()
        {
            GetRemoveMethodLogSwitch = new nint[5];
            GetRemoveMethodLogSwitch[0] = (nint)(delegate*<string, bool>)(&IsEmptyText);
            GetRemoveMethodLogSwitch[1] = (nint)(delegate*<string, int, char>)(&GetCharAt);
            GetRemoveMethodLogSwitch[2] = (nint)(delegate*<char, bool>)(&IsLetterOrDigit);
            GetRemoveMethodLogSwitch[3] = (nint)(delegate*<string, int>)(&GetTextLength);
            GetRemoveMethodLogSwitch[4] = (nint)(delegate*<string, int, string>)(&SubstringFrom);
        }

        // Dialog result
        private static void SetIsValid(frmRelaxRestriction form, bool isValid) => form.IsValid = isValid;
        /// <summary>
        /// On a form shown with ShowDialog, setting a DialogResult other than None ends the modal
        /// loop, and ShowDialog returns that value.
        /// </summary>
        private static void SetDialogResult(Form form, DialogResult result) => form.DialogResult = result;
        private static void CloseForm(Form form) => form.Close();

        /// <summary>
        /// Slot order is IsValid setter, DialogResult setter, Close, matching the order in which
        /// the helpers are declared above.
        /// </summary>
        private static unsafe void InitResultCallTable()
        {
            getMinuteReader = new nint[3];
            getMinuteReader[0] = (nint)(delegate*<frmRelaxRestriction, bool, void>)(&SetIsValid);
            getMinuteReader[1] = (nint)(delegate*<Form, DialogResult, void>)(&SetDialogResult);
            getMinuteReader[2] = (nint)(delegate*<Form, void>)(&CloseForm);
        }

        // Disposal
        private static IContainer GetComponents(frmRelaxRestriction form) => form.components;
        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();
        /// <summary>
        /// The cast throws InvalidCastException if the form passed in is not a frmRelaxRestriction.
        /// </summary>
        private static void DisposeForm(Form form, bool disposing) => ((frmRelaxRestriction)form).Dispose(disposing);

        private static unsafe void InitDisposeCallTable()
        {
            LocalApplicationDataNumOverflow = new nint[3];
            LocalApplicationDataNumOverflow[0] = (nint)(delegate*<frmRelaxRestriction, IContainer>)(&GetComponents);
            LocalApplicationDataNumOverflow[1] = (nint)(delegate*<IDisposable, void>)(&DisposeObject);
            LocalApplicationDataNumOverflow[2] = (nint)(delegate*<Form, bool, void>)(&DisposeForm);
        }

        // Control creation
        private static Container CreateContainer() => new Container();
        /// <summary>
        /// FromArgb with three components makes an opaque color (alpha 255); any component outside
        /// 0–255 throws ArgumentException.
        /// </summary>
        private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        /// <summary>
        /// Builds the color the same way as MakeColor.
        /// </summary>
        private static Color MakeGradientColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static Color GetWhite() => Color.White;
        private static Label CreateLabel() => new Label();
        private static PictureBox CreatePictureBox() => new PictureBox();
        private static ComboBox CreateComboBox() => new ComboBox();
        private static Button CreateButton() => new Button();
        private static TextBox CreateTextBox() => new TextBox();
        private static LinkLabel CreateLinkLabel() => new LinkLabel();
        private static IContainer GetDesignerComponents(frmRelaxRestriction form) => form.components;
        /// <summary>
        /// Passing the container registers the ToolTip with it, so disposing the container also
        /// disposes the tooltip.
        /// </summary>
        private static ToolTip CreateToolTip(IContainer container) => new ToolTip(container);
        private static Panel CreatePanel() => new Panel();
        private static FlowLayoutPanel CreateFlowLayoutPanel() => new FlowLayoutPanel();
        private static Panel CreateContentPanel() => new Panel();
        private static PictureBox GetPictureBox(frmRelaxRestriction form) => form.pictureBox1;
        /// <summary>
        /// Each BeginInit must be matched by an EndInit on the same component to finish
        /// initialization.
        /// </summary>
        private static void BeginInit(ISupportInitialize component) => component.BeginInit();
        /// <summary>
        /// SuspendLayout calls nest, and layout resumes only after a matching ResumeLayout for each
        /// one.
        /// </summary>
        private static void SuspendControlLayout(Control control) => control.SuspendLayout();
        private static void SuspendPanelLayout(Control control) => control.SuspendLayout();
        private static Panel GetMainPanel(frmRelaxRestriction form) => form.panelMain;
        private static Panel GetEmergencyPanel(frmRelaxRestriction form) => form.panelEmergency;
        private static void SuspendFormLayout(Control control) => control.SuspendLayout();

        // Panels and picture
        private static void SetPanelBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// The Size comes back boxed as object, so the caller must unbox it as Size; unboxing it as
        /// any other type throws InvalidCastException.
        /// </summary>
        private static object CreateBoxedSize(int width, int height) => new Size(width, height);
        private static void SetControlSize(Control control, Size size) => control.Size = size;
        /// <summary>
        /// The Padding arguments are in left, top, right, bottom order.
        /// </summary>
        private static object CreateBoxedPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetControlMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetControlPadding(Control control, Padding padding) => control.Padding = padding;
        /// <summary>
        /// Adds a handler without removing any earlier one, so a second call makes the handler run
        /// twice per paint.
        /// </summary>
        private static void AddPaintHandler(Control control, PaintEventHandler handler) => control.Paint += handler;
        private static Bitmap GetPauseIcon() => SeldeTro.Properties.Resources.pause_button_icon_vector_image_can_be_used_instrument;
        private static void SetPictureImage(PictureBox pictureBox, Image image) => pictureBox.Image = image;
        private static object CreateBoxedPoint(int x, int y) => new Point(x, y);
        private static void SetControlLocation(Control control, Point location) => control.Location = location;
        private static object CreateBoxedPanelSize(int width, int height) => new Size(width, height);
        private static void SetPanelSize(Control control, Size size) => control.Size = size;
        private static void SetPictureSizeMode(PictureBox pictureBox, PictureBoxSizeMode mode) => pictureBox.SizeMode = mode;
        /// <summary>
        /// With TabStop false, Tab-key navigation skips the picture box.
        /// </summary>
        private static void SetPictureTabStop(PictureBox pictureBox, bool tabStop) => pictureBox.TabStop = tabStop;

        // Labels
        private static Label GetLabel4(frmRelaxRestriction form) => form.label4;
        private static void SetLabelAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static Font CreateLabelFont(string family, float size, FontStyle style) => new Font(family, size, style);
        private static void SetLabelFont(Control control, Font font) => control.Font = font;
        private static void SetLabelForeColor(Control control, Color color) => control.ForeColor = color;
        private static object CreateBoxedLabelPoint(int x, int y) => new Point(x, y);
        private static void SetLabelLocation(Control control, Point location) => control.Location = location;
        private static void SetLabelText(Control control, string text) => control.Text = text;
        private static Label GetLabel6(frmRelaxRestriction form) => form.label6;
        /// <summary>
        /// Uses FontStyle.Regular, with size in points.
        /// </summary>
        private static Font CreateRegularFont(string family, float size) => new Font(family, size);
        private static object CreateBoxedLabelSize(int width, int height) => new Size(width, height);
        private static void SetLabelSize(Control control, Size size) => control.Size = size;
        private static Control.ControlCollection GetControls(Control control) => control.Controls;
        /// <summary>
        /// Adding a control that already has a parent moves it out of its old Controls collection.
        /// </summary>
        private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static void AddChildControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static Label GetLabel2(frmRelaxRestriction form) => form.label2;

        // Restriction combo box
        private static ComboBox GetRelaxComboBox(frmRelaxRestriction form) => form.cmbxRelax;
        private static Color MakeComboBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetComboBackColor(Control control, Color color) => control.BackColor = color;
        /// <summary>
        /// With an owner-draw mode the combo box paints no items itself, so the DrawItem handler
        /// attached at 239 has to draw every item.
        /// </summary>
        private static void SetComboDrawMode(ComboBox comboBox, DrawMode mode) => comboBox.DrawMode = mode;
        /// <summary>
        /// ComboBoxStyle.DropDownList limits the combo box to its listed items and blocks typed
        /// text.
        /// </summary>
        private static void SetComboDropDownStyle(ComboBox comboBox, ComboBoxStyle style) => comboBox.DropDownStyle = style;
        private static Font CreateComboFont(string family, float size) => new Font(family, size);
        private static void SetComboFont(Control control, Font font) => control.Font = font;
        private static void SetComboForeColor(Control control, Color color) => control.ForeColor = color;
        private static void SetFormattingEnabled(ListControl control, bool enabled) => control.FormattingEnabled = enabled;
        /// <summary>
        /// ItemHeight sets each row's height when the draw mode is OwnerDrawFixed.
        /// </summary>
        private static void SetComboItemHeight(ComboBox comboBox, int height) => comboBox.ItemHeight = height;
        private static ComboBox.ObjectCollection GetComboItems(ComboBox comboBox) => comboBox.Items;
        /// <summary>
        /// AddRange appends the values after any items already in the list.
        /// </summary>
        private static void AddComboItems(ComboBox.ObjectCollection items, object[] values) => items.AddRange(values);
        private static object CreateBoxedComboPoint(int x, int y) => new Point(x, y);
        private static void SetComboLocation(Control control, Point location) => control.Location = location;
        private static object CreateBoxedComboSize(int width, int height) => new Size(width, height);
        private static void SetComboSize(Control control, Size size) => control.Size = size;
        private static void SetComboTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        private static ToolTip GetToolTip(frmRelaxRestriction form) => form.toolTip1;
        /// <summary>
        /// Passing null or "" as the caption removes the tooltip from the control.
        /// </summary>
        private static void SetComboToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);
        private static void AddDrawItemHandler(ComboBox comboBox, DrawItemEventHandler handler) => comboBox.DrawItem += handler;
        private static Label GetLabel1(frmRelaxRestriction form) => form.label1;

        // PIN text box
        private static TextBox GetPinTextBox(frmRelaxRestriction form) => form.txtbxPin;
        private static Color MakePinBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetPinBackColor(Control control, Color color) => control.BackColor = color;
        private static void SetPinBorderStyle(TextBoxBase textBox, BorderStyle style) => textBox.BorderStyle = style;
        private static Font CreatePinFont(string family, float size, FontStyle style) => new Font(family, size, style);
        private static void SetPinFont(Control control, Font font) => control.Font = font;
        private static void SetPinForeColor(Control control, Color color) => control.ForeColor = color;
        private static object CreateBoxedPinPoint(int x, int y) => new Point(x, y);
        private static void SetPinLocation(Control control, Point location) => control.Location = location;
        /// <summary>
        /// MaxLength limits typed and pasted input, but code can still assign a longer Text.
        /// </summary>
        private static void SetPinMaxLength(TextBoxBase textBox, int maxLength) => textBox.MaxLength = maxLength;
        /// <summary>
        /// A PasswordChar of '\0' shows the text in plain form; any other character masks each
        /// typed character.
        /// </summary>
        private static void SetPinPasswordChar(TextBox textBox, char passwordChar) => textBox.PasswordChar = passwordChar;
        private static object CreateBoxedPinSize(int width, int height) => new Size(width, height);
        private static void SetPinSize(Control control, Size size) => control.Size = size;
        private static void SetPinTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;
        private static void SetPinTextAlign(TextBox textBox, HorizontalAlignment alignment) => textBox.TextAlign = alignment;
        private static void SetPinToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);
        /// <summary>
        /// A KeyPress handler can set e.Handled to true to stop the typed character from reaching
        /// the text box.
        /// </summary>
        private static void AddKeyPressHandler(Control control, KeyPressEventHandler handler) => control.KeyPress += handler;
        private static Label GetLabel5(frmRelaxRestriction form) => form.label5;
        private static Color MakeStatusColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);
    }
}
