/*
 * Gathers the splash form's setup steps into static one-line helpers: setters that assign one
 * property or event on a control or form, getters that return the form's own control fields and a
 * resource image, and factories that build Point, Size, SizeF and Padding values. The getters are
 * static, so they take the form instance as an argument to reach its fields. The factories return
 * object, so their results reach the typed setters only after an explicit cast such as
 * (Size)CreateSizeOf(300, 20). Several helpers differ only in name and assign the same property.
 */
using System;


using System.Drawing;







using System.Management;



using System.Windows.Forms;

using Microsoft.EntityFrameworkCore;





namespace SeldeTro

{
    public partial class frmSplashScreen : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each setter writes its argument straight to the property with no checks, and a null
        /// control throws NullReferenceException before anything changes.
        /// </summary>
        private static void SetName(Control control, string name) => control.Name = name;
        private static void SetSize(Control control, Size size) => control.Size = size;
        private static void SetTabIndex(Control control, int index) => control.TabIndex = index;
        private static Color GetGrayColor() => Color.Gray;
        /// <summary>
        /// Any nonzero character masks every typed character in the box, while passing '\0' turns
        /// masking off and shows the text as entered.
        /// </summary>
        private static void SetPasswordChar(TextBox textBox, char passwordChar) => textBox.PasswordChar = passwordChar;
        /// <summary>
        /// These getters read the form's fields at the moment of the call, so they return null if
        /// the field has not been assigned yet.
        /// </summary>
        private static Button GetSaveButton(frmSplashScreen form) => form.btnSave;
        private static void SetLocation(Control control, Point location) => control.Location = location;
        /// <summary>
        /// Returning object boxes the Padding struct, so callers must unbox it with
        /// (Padding)CreatePadding(3) before SetMargin accepts it, and casting to the wrong type
        /// throws InvalidCastException.
        /// </summary>
        private static object CreatePadding(int all) => new Padding(all);
        private static void SetMargin(Control control, Padding margin) => control.Margin = margin;
        private static void SetNameOfControl(Control control, string name) => control.Name = name;
        private static object CreateSizeOf(int width, int height) => new Size(width, height);
        private static void SetSizeOf(Control control, Size size) => control.Size = size;
        private static void SetTabIndexOf(Control control, int index) => control.TabIndex = index;
        private static void SetBackColor(Control control, Color color) => control.BackColor = color;
        private static void SetFont(Control control, Font font) => control.Font = font;
        private static Color GetWhiteColor() => Color.White;
        private static object NewPoint(int x, int y) => new Point(x, y);
        private static void ApplyLocation(Control control, Point location) => control.Location = location;
        private static object NewPadding(int all) => new Padding(all);
        private static void ApplyMargin(Control control, Padding margin) => control.Margin = margin;
        private static object NewSize(int width, int height) => new Size(width, height);
        private static void ApplySize(Control control, Size size) => control.Size = size;
        private static void ApplyTabIndex(Control control, int index) => control.TabIndex = index;
        private static void SetText(Control control, string text) => control.Text = text;
        private static Color GetBlueColor() => Color.Blue;
        private static Label GetLabel5(frmSplashScreen form) => form.label5;
        private static Label GetLabel6(frmSplashScreen form) => form.label6;
        private static Bitmap GetUserImage() => SeldeTro.Properties.Resources.USER;
        private static CheckBox GetSendEmailAlertUserCheckBox(frmSplashScreen form) => form.chkbxSendEmailAlertUser;
        private static TextBox GetNameUserTextBox(frmSplashScreen form) => form.txtbxNameUser;
        private static TextBox GetEmailUserTextBox(frmSplashScreen form) => form.txtbxEmailUser;
        private static Label GetLabel9(frmSplashScreen form) => form.label9;
        private static Label GetLabel12(frmSplashScreen form) => form.label12;
        private static Label GetLabel13(frmSplashScreen form) => form.label13;
        private static Label GetLabel14(frmSplashScreen form) => form.label14;
        private static TextBox GetConfirmPinUserTextBox(frmSplashScreen form) => form.txtbxConfirmPinUser;
        private static Label GetLabel15(frmSplashScreen form) => form.label15;
        private static TextBox GetPinUserTextBox(frmSplashScreen form) => form.txtbxPinUser;
        private static Label GetLabel16(frmSplashScreen form) => form.label16;
        private static Button GetSaveUserButton(frmSplashScreen form) => form.btnSaveUser;
        /// <summary>
        /// Color.FromArgb with three components gives a fully opaque color with alpha 255. Each
        /// value must lie in 0–255, so (240, 240, 240) works while 256 throws ArgumentException.
        /// </summary>
        private static Color ColorFromRgbValues(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void ApplyBackColor(Control control, Color color) => control.BackColor = color;
        private static Label GetLabel17(frmSplashScreen form) => form.label17;
        private static Label GetLabel18(frmSplashScreen form) => form.label18;
        private static Label GetLabel19(frmSplashScreen form) => form.label19;
        private static Label GetLabel20(frmSplashScreen form) => form.label20;
        /// <summary>
        /// Edges are given in left, top, right, bottom order, so CreateEdgePadding(10, 0, 10, 5)
        /// leaves 10 pixels on each side, none above and 5 below.
        /// </summary>
        private static object CreateEdgePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static void SetPadding(Control control, Padding padding) => control.Padding = padding;
        /// <summary>
        /// With false, the FlowLayoutPanel keeps its children in a single row or column instead of
        /// moving the ones that overflow onto a new line.
        /// </summary>
        private static void SetWrapContents(FlowLayoutPanel panel, bool wrap) => panel.WrapContents = wrap;
        private static void ApplyPadding(Control control, Padding padding) => control.Padding = padding;
        private static Button GetRestrictionButton(frmSplashScreen form) => form.btnRestriction;
        private static Label GetFrmRunningOpenStatusLabel(frmSplashScreen form) => form.lblFrmRunningOpenStatus;
        private static object NewEdgePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        /// <summary>
        /// A zero width or height in the given size leaves that dimension with no upper limit.
        /// </summary>
        private static void SetMaximumSize(Control control, Size size) => control.MaximumSize = size;
        private static object CreateSizeF(float width, float height) => new SizeF(width, height);
        /// <summary>
        /// AutoScaleDimensions records the dimensions the layout was designed for. Under the mode
        /// set by SetAutoScaleMode, WinForms scales controls by the ratio of the current dimensions
        /// to these, so a 6×13 design shown at 12×26 doubles the control sizes.
        /// </summary>
        private static void SetAutoScaleDimensions(ContainerControl control, SizeF dimensions) => control.AutoScaleDimensions = dimensions;
        private static void SetAutoScaleMode(ContainerControl control, AutoScaleMode mode) => control.AutoScaleMode = mode;
        private static Color FormColorFromRgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static void SetFormBackColor(Control control, Color color) => control.BackColor = color;
        private static object CreateClientSize(int width, int height) => new Size(width, height);
        /// <summary>
        /// ClientSize sets only the inner area and excludes the border and title bar, so the outer
        /// Size grows by whatever frame the border style adds.
        /// </summary>
        private static void SetClientSize(Form form, Size size) => form.ClientSize = size;
        private static Control.ControlCollection GetFormControls(Control control) => control.Controls;
        private static void ApplyFont(Control control, Font font) => control.Font = font;
        private static void SetFormBorderStyle(Form form, FormBorderStyle style) => form.FormBorderStyle = style;
        private static void SetMaximizeBox(Form form, bool value) => form.MaximizeBox = value;
        private static void SetMinimizeBox(Form form, bool value) => form.MinimizeBox = value;
        private static void SetFormName(Control control, string name) => control.Name = name;
        private static object CreateFormPadding(int all) => new Padding(all);
        private static void SetFormPadding(Control control, Padding padding) => control.Padding = padding;
        private static void SetShowIcon(Form form, bool value) => form.ShowIcon = value;
        private static void SetStartPosition(Form form, FormStartPosition position) => form.StartPosition = position;
        private static void SetFormText(Control control, string text) => control.Text = text;
        /// <summary>
        /// Each call adds one more subscription with +=, so registering the same handler twice
        /// makes it run twice for each event.
        /// </summary>
        private static void AddFormClosingHandler(Form form, FormClosingEventHandler handler) => form.FormClosing += handler;
        private static void AddFormClosedHandler(Form form, FormClosedEventHandler handler) => form.FormClosed += handler;
        private static void AddLoadHandler(Form form, EventHandler handler) => form.Load += handler;
        /// <summary>
        /// Passing false resumes layout without running the pending layout work, which is why a
        /// PerformControlLayout call on the same control is needed afterward. Passing true does
        /// both steps at once.
        /// </summary>
        private static void ResumeControlLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);
        private static void PerformControlLayout(Control control) => control.PerformLayout();
        /// <summary>
        /// Ends batched setup on a component that supports it, telling the component to apply the
        /// property values set since its BeginInit.
        /// </summary>
        private static void EndInitialization(System.ComponentModel.ISupportInitialize component) => component.EndInit();
        private static void ResumeLayoutOf(Control control, bool performLayout) => control.ResumeLayout(performLayout);
        private static void PerformLayoutOf(Control control) => control.PerformLayout();
        private static void ResumeFormLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);
    }
}
