using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        /// <summary>
        /// Returns the shared static poll timer, so every LockForm instance sees the same one;
        /// disposing it through one form stops polling for all of them.
        /// </summary>
        private static System.Threading.Timer GetPollTimer() => _pollTimer;
        private static System.Windows.Forms.Timer GetMuteEnforcementTimer(LockForm form) => form._muteEnforcementTimer;
        private static LinkLabel GetCopyReasonLink(LockForm form) => form.lnklblCopyReason;
        private static void SetVisible(Control control, bool visible) => control.Visible = visible;
        /// <summary>
        /// Passing the form's container ties the timer's lifetime to it, so the timer is disposed
        /// together with the form's components.
        /// </summary>
        private static System.Windows.Forms.Timer CreateTimer(IContainer container) => new System.Windows.Forms.Timer(container);
        private static Panel GetPanel2(LockForm form) => form.panel2;
        private static Rectangle GetItemBounds(DrawItemEventArgs e) => e.Bounds;
        private static Label GetLabel3(LockForm form) => form.label3;
        private static Cursor GetHandCursor() => Cursors.Hand;
        private static void SetName(Control control, string name) => control.Name = name;
        private static FlatButtonAppearance GetFlatAppearance(ButtonBase button) => button.FlatAppearance;
        private static void SetTabStop(PictureBox pictureBox, bool tabStop) => pictureBox.TabStop = tabStop;
        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();
        private static void SetFlowDirection(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;
        private static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
        private static Label GetBlockTimeLabel(LockForm form) => form.lblBlockTs;
        private static Label GetLabel4(LockForm form) => form.label4;
        private static void SetPadding(Control control, Padding padding) => control.Padding = padding;
        /// <summary>
        /// Returns the index at which the style was added, which is the column it applies to.
        /// </summary>
        private static int AddColumnStyle(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);
        private static void CallRefreshQuote(LockForm form) => form.RefreshQuote();
        private static void SetText(Control control, string text) => control.Text = text;
        private static Graphics GetItemGraphics(DrawItemEventArgs e) => e.Graphics;
        private static void SetSize(Control control, Size size) => control.Size = size;
        private static void SetControlSize(Control control, Size size) => control.Size = size;
        private static Color GetForeColor(Control control) => control.ForeColor;
        private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        /// <summary>
        /// The returned List enumerator is a struct; it must be passed on by ref, as
        /// DisposeFormEnumerator does, or disposing works on a copy.
        /// </summary>
        private static List<LockForm>.Enumerator GetFormEnumerator(List<LockForm> forms) => forms.GetEnumerator();
        /// <summary>
        /// Taken by ref so Dispose runs on the caller's own enumerator rather than on a boxed or
        /// copied value.
        /// </summary>
        private static void DisposeFormEnumerator(ref List<LockForm>.Enumerator enumerator) => enumerator.Dispose();
        private static void SetLocation(Control control, Point location) => control.Location = location;
        private static Label GetLabel6(LockForm form) => form.label6;
        private static string Localize(string key) => SeldeTro.Localization.L.Get(key);
        private static void AddTickHandler(System.Windows.Forms.Timer timer, EventHandler handler) => timer.Tick += handler;
        private static void SetClientSize(Form form, Size size) => form.ClientSize = size;
        private static void EndInit(ISupportInitialize component) => component.EndInit();
        /// <summary>
        /// Runs the delegate synchronously on the control's UI thread and blocks until it returns;
        /// calling it from a worker thread before the handle exists throws.
        /// </summary>
        private static object InvokeOnControl(Control control, Delegate method) => control.Invoke(method);
        private static void SetShowInTaskbar(Form form, bool show) => form.ShowInTaskbar = show;
        private static void SetFont(Control control, Font font) => control.Font = font;
        private static Syncfusion.Windows.Forms.Tools.FlowLayout GetFlowLayout(LockForm form) => form.flowLayout2;
        /// <summary>
        /// The thread is created but not started; StartThread must be called separately, and a
        /// fresh Thread object is needed for every run since a thread cannot be restarted.
        /// </summary>
        private static System.Threading.Thread CreateThread(System.Threading.ThreadStart start) => new System.Threading.Thread(start);
        private static Graphics GetPaintGraphics(PaintEventArgs e) => e.Graphics;
    }
}
