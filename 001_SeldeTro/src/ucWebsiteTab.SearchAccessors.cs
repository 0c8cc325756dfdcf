/*
 * Wraps individual Windows Forms steps as one-line static helpers: reading a resource image,
 * building boxed Point, Size, Padding and SizeF values, creating colors and fonts, setting control
 * properties, subscribing Click, TextChanged and Load handlers, and ending initialization and
 * layout. The helpers cover a picture box, a text box, a label, two date pickers, a button, a
 * panel and the tab control itself. The Create methods return their struct boxed as object, while
 * the matching setters take the concrete type, so a caller has to cast in between. None of the
 * helpers keep state, and none of them enforce call order.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucWebsiteTab : UserControl
    {
        /// <summary>
        /// Reads the bitmap stored under the resource name search through the generated Resources
        /// class.
        /// </summary>
        private static Bitmap GetSearchImage() => Properties.Resources.search;

        private static void SetPictureImage(PictureBox pictureBox, Image image) => pictureBox.Image = image;

        /// <summary>
        /// The Point comes back boxed, so a caller must cast it with (Point) before passing it to
        /// SetPictureLocation. Casting it to any other type throws InvalidCastException.
        /// </summary>
        private static object CreatePictureLocation(int x, int y) => new Point(x, y);

        private static void SetPictureLocation(Control control, Point location) => control.Location = location;

        /// <summary>
        /// The Padding arguments go in the order left, top, right, bottom. For example, (3, 3, 0,
        /// 3) leaves only the right edge at zero.
        /// </summary>
        private static object CreatePictureMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static void SetPictureMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetPictureName(Control control, string name) => control.Name = name;

        private static object CreatePictureSize(int width, int height) => new Size(width, height);

        private static void SetPictureSize(Control control, Size size) => control.Size = size;

        /// <summary>
        /// SizeMode decides how the image is drawn inside the box's Size. For example, Zoom scales
        /// the image while keeping its aspect ratio.
        /// </summary>
        private static void SetPictureSizeMode(PictureBox pictureBox, PictureBoxSizeMode sizeMode) => pictureBox.SizeMode = sizeMode;

        private static void SetPictureTabIndex(PictureBox pictureBox, int tabIndex) => pictureBox.TabIndex = tabIndex;

        /// <summary>
        /// With TabStop set to false, keyboard focus skips the picture even though it has a
        /// TabIndex.
        /// </summary>
        private static void SetPictureTabStop(PictureBox pictureBox, bool tabStop) => pictureBox.TabStop = tabStop;

        private static void SetPictureVisible(Control control, bool visible) => control.Visible = visible;

        /// <summary>
        /// With three components, FromArgb fixes alpha at 255. Each component must be between 0 and
        /// 255, otherwise it throws ArgumentException.
        /// </summary>
        private static Color CreateTextBoxBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void SetTextBoxBackColor(Control control, Color color) => control.BackColor = color;

        private static void SetTextBoxBorderStyle(TextBoxBase textBox, BorderStyle borderStyle) => textBox.BorderStyle = borderStyle;

        /// <summary>
        /// Each call builds a new Font sized in points. Font is IDisposable, and nothing here
        /// disposes it.
        /// </summary>
        private static Font CreateTextBoxFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static void SetTextBoxFont(Control control, Font font) => control.Font = font;

        private static object CreateTextBoxLocation(int x, int y) => new Point(x, y);

        private static void SetTextBoxLocation(Control control, Point location) => control.Location = location;

        /// <summary>
        /// Padding(all) puts the same value on all four edges; for example, 0 means no margin at
        /// all.
        /// </summary>
        private static object CreateTextBoxMargin(int all) => new Padding(all);

        private static void SetTextBoxMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetTextBoxName(Control control, string name) => control.Name = name;

        /// <summary>
        /// The placeholder text shows only while the box's Text is empty.
        /// </summary>
        private static void SetTextBoxPlaceholder(TextBox textBox, string placeholderText) => textBox.PlaceholderText = placeholderText;

        private static object CreateTextBoxSize(int width, int height) => new Size(width, height);

        private static void SetTextBoxSize(Control control, Size size) => control.Size = size;

        private static void SetTextBoxTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        /// <summary>
        /// Subscribes with +=, so each call adds one more subscription. Passing the same handler
        /// twice makes it run twice per text change.
        /// </summary>
        private static void AddTextChangedHandler(Control control, EventHandler handler) => control.TextChanged += handler;

        /// <summary>
        /// Anchor fixes which parent edges the label stays a constant distance from when the parent
        /// resizes.
        /// </summary>
        private static void SetLabelAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;

        /// <summary>
        /// With AutoSize set to true, a Label sizes itself to its text, so a size given through
        /// SetLabelSize can be replaced.
        /// </summary>
        private static void SetLabelAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        private static Font CreateLabelFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static void SetLabelFont(Control control, Font font) => control.Font = font;

        private static Color CreateLabelForeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void SetLabelForeColor(Control control, Color color) => control.ForeColor = color;

        private static object CreateLabelLocation(int x, int y) => new Point(x, y);

        private static void SetLabelLocation(Control control, Point location) => control.Location = location;

        private static object CreateLabelMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static void SetLabelMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetLabelName(Control control, string name) => control.Name = name;

        private static object CreateLabelSize(int width, int height) => new Size(width, height);

        private static void SetLabelSize(Control control, Size size) => control.Size = size;

        private static void SetLabelTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;


        /// <summary>
        /// Although static, it reads the field from the tab instance passed in and returns whatever
        /// that field holds at call time, which is null if nothing has been assigned yet.
        /// </summary>
        private static DateTimePicker GetStartDatePicker(ucWebsiteTab tab) => tab.dtStartDate;

        /// <summary>
        /// Add makes the collection's owner the control's parent. Adding a control that already has
        /// a parent moves it to the new one.
        /// </summary>
        private static void AddFilterControl(Control.ControlCollection controls, Control control) => controls.Add(control);

        private static DateTimePicker GetEndDatePicker(ucWebsiteTab tab) => tab.dtEndDate;

        private static Button GetSearchButton(ucWebsiteTab tab) => tab.btnSearch;

        private static void AddSearchControl(Control.ControlCollection controls, Control control) => controls.Add(control);

        private static object CreatePanelPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static void SetPanelPadding(Control control, Padding padding) => control.Padding = padding;

        /// <summary>
        /// CustomFormat takes effect only when the picker's Format is Custom, which
        /// SetDatePickerFormat can set.
        /// </summary>
        private static void SetDatePickerCustomFormat(DateTimePicker picker, string customFormat) => picker.CustomFormat = customFormat;

        private static Font CreateDatePickerFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static void SetDatePickerFont(Control control, Font font) => control.Font = font;

        private static void SetDatePickerFormat(DateTimePicker picker, DateTimePickerFormat format) => picker.Format = format;

        private static object CreateDatePickerLocation(int x, int y) => new Point(x, y);

        private static void SetDatePickerLocation(Control control, Point location) => control.Location = location;

        private static object CreateDatePickerMargin(int all) => new Padding(all);

        private static void SetDatePickerMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetDatePickerName(Control control, string name) => control.Name = name;

        private static object CreateDatePickerSize(int width, int height) => new Size(width, height);

        private static void SetDatePickerSize(Control control, Size size) => control.Size = size;

        private static void SetDatePickerTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        private static object CreateDatePickerPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static Color CreateButtonBackColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void SetButtonBackColor(Control control, Color color) => control.BackColor = color;

        private static void SetButtonFlatStyle(ButtonBase button, FlatStyle flatStyle) => button.FlatStyle = flatStyle;

        private static Font CreateButtonFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static void SetButtonFont(Control control, Font font) => control.Font = font;

        /// <summary>
        /// Always returns white; it is the only color helper here that takes no arguments.
        /// </summary>
        private static Color GetButtonForeColor() => Color.White;

        private static void SetButtonForeColor(Control control, Color color) => control.ForeColor = color;

        private static object CreateButtonLocation(int x, int y) => new Point(x, y);

        private static void SetButtonLocation(Control control, Point location) => control.Location = location;

        private static object CreateButtonMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static void SetButtonMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetButtonName(Control control, string name) => control.Name = name;

        private static object CreateButtonSize(int width, int height) => new Size(width, height);

        private static void SetButtonSize(Control control, Size size) => control.Size = size;

        private static void SetButtonTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        private static void SetButtonText(Control control, string text) => control.Text = text;

        /// <summary>
        /// For a button with the Standard flat style, true paints the themed background instead of
        /// the BackColor given to SetButtonBackColor, so pass false for that color to show.
        /// </summary>
        private static void SetButtonUseVisualStyleBackColor(ButtonBase button, bool useVisualStyleBackColor) => button.UseVisualStyleBackColor = useVisualStyleBackColor;

        /// <summary>
        /// Like AddTextChangedHandler, each call adds one more subscription.
        /// </summary>
        private static void AddClickHandler(Control control, EventHandler handler) => control.Click += handler;

        private static object CreateTabPadding(int all) => new Padding(all);

        private static void SetTabPadding(Control control, Padding padding) => control.Padding = padding;

        /// <summary>
        /// AutoScaleDimensions records the dimensions the layout was designed at. At run time they
        /// are compared with the current ones to scale child controls.
        /// </summary>
        private static object CreateAutoScaleDimensions(float width, float height) => new SizeF(width, height);

        private static void SetAutoScaleDimensions(ContainerControl control, SizeF dimensions) => control.AutoScaleDimensions = dimensions;

        /// <summary>
        /// AutoScaleMode chooses whether scaling follows font size or DPI, and this decides what
        /// kind of value AutoScaleDimensions must describe.
        /// </summary>
        private static void SetAutoScaleMode(ContainerControl control, AutoScaleMode mode) => control.AutoScaleMode = mode;

        /// <summary>
        /// Returns the live collection, so anything added through AddFilterControl or
        /// AddSearchControl becomes a child of this control at once.
        /// </summary>
        private static Control.ControlCollection GetControls(Control control) => control.Controls;

        private static Font CreateTabFont(string familyName, float emSize) => new Font(familyName, emSize);

        private static void SetTabFont(Control control, Font font) => control.Font = font;

        private static object CreateTabMargin(int all) => new Padding(all);

        private static void SetTabMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetTabName(Control control, string name) => control.Name = name;

        private static object CreateTabSize(int width, int height) => new Size(width, height);

        private static void SetTabSize(Control control, Size size) => control.Size = size;

        /// <summary>
        /// Load is raised before the user control first becomes visible, and each call adds one
        /// more subscription.
        /// </summary>
        private static void AddLoadHandler(UserControl control, EventHandler handler) => control.Load += handler;

        /// <summary>
        /// Each ResumeLayout must balance an earlier SuspendLayout. Passing false lifts the
        /// suspension without running the pending layout, which PerformPanelLayout can then
        /// request.
        /// </summary>
        private static void ResumePanelLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);

        private static void PerformPanelLayout(Control control) => control.PerformLayout();

        /// <summary>
        /// EndInit closes an initialization opened with BeginInit on the same component, and each
        /// call must pair with exactly one BeginInit.
        /// </summary>
        private static void EndPanelInit(ISupportInitialize component) => component.EndInit();


        /// <summary>
        /// Requests a layout pass on the control and its children right away instead of waiting for
        /// the next layout event.
        /// </summary>
        private static void PerformControlLayout(Control control) => control.PerformLayout();

        /// <summary>
        /// Same pairing rule as EndPanelInit, applied to a picture box that implements
        /// ISupportInitialize.
        /// </summary>
        private static void EndPictureInit(ISupportInitialize component) => component.EndInit();

        /// <summary>
        /// Resumes layout on the tab itself. With true, any layout that was pending while it was
        /// suspended runs now.
        /// </summary>
        private static void ResumeTabLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);
    }
}
