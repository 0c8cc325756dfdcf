/*
 * Provides static one-line helpers for frmRelaxRestriction. Each one does a single Windows Forms
 * step: setting a property, reading a control field, building a drawing value or subscribing a
 * handler. None of them keeps state, so every change lands on the control or form passed in. The
 * Get methods for btnSubmit, linkLabel1, linkLabel2, lblMsgUpdate, label3 and label7 read private
 * fields of the given instance, which a static member of the same class is allowed to do. The
 * Create methods return their Point, Size, SizeF or Padding boxed as object, so callers must cast
 * the result back before passing it to the matching setter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        private static void SetLabelTextAlign(Label a, ContentAlignment b) => a.TextAlign = b;
        private static void SetVisible(Control a, bool b) => a.Visible = b;
        /// <summary>
        /// Returns the field's current value on the passed instance, so it yields null if the field
        /// has not been assigned yet.
        /// </summary>
        private static Button GetSubmitButton(frmRelaxRestriction a) => a.btnSubmit;
        private static Color GetBrandPrimary(BrandColors a) => a.BrandPrimary;
        private static void SetBackColor(Control a, Color b) => a.BackColor = b;
        private static FlatButtonAppearance GetFlatAppearance(ButtonBase a) => a.FlatAppearance;
        private static void SetBorderSize(FlatButtonAppearance a, int b) => a.BorderSize = b;
        private static void SetFlatStyle(ButtonBase a, FlatStyle b) => a.FlatStyle = b;
        /// <summary>
        /// Builds a new Font from a family name, a size in points and a style. Each call returns a
        /// separate instance.
        /// </summary>
        private static Font CreateFont(string a, float b, FontStyle c) => new Font(a, b, c);
        private static void SetFont(Control a, Font b) => a.Font = b;
        private static void SetForeColor(Control a, Color b) => a.ForeColor = b;
        /// <summary>
        /// The Point comes back boxed. For example, CreatePoint(12, 40) must be cast to (Point)
        /// before SetLocation accepts it; that places the control 12 pixels right and 40 down from
        /// its parent's client origin.
        /// </summary>
        private static object CreatePoint(int a, int b) => new Point(a, b);
        private static void SetLocation(Control a, Point b) => a.Location = b;
        private static object CreateSize(int a, int b) => new Size(a, b);
        private static void SetSize(Control a, Size b) => a.Size = b;
        private static void SetTabIndex(Control a, int b) => a.TabIndex = b;
        private static void SetText(Control a, string b) => a.Text = b;
        private static void SetUseVisualStyleBackColor(ButtonBase a, bool b) => a.UseVisualStyleBackColor = b;
        private static Cursor GetHandCursor() => Cursors.Hand;
        private static void SetCursor(Control a, Cursor b) => a.Cursor = b;
        /// <summary>
        /// Uses +=, so subscribing the same handler twice makes it run twice per event. None of
        /// these helpers removes handlers.
        /// </summary>
        private static void AddMouseEnter(Control a, EventHandler b) => a.MouseEnter += b;
        private static void AddMouseLeave(Control a, EventHandler b) => a.MouseLeave += b;
        private static void SetToolTip(ToolTip a, Control b, string c) => a.SetToolTip(b, c);
        private static void AddClick(Control a, EventHandler b) => a.Click += b;
        private static LinkLabel GetLinkLabel1(frmRelaxRestriction a) => a.linkLabel1;
        private static void SetAutoSize(Control a, bool b) => a.AutoSize = b;
        private static Font CreateLinkFont(string a, float b, FontStyle c) => new Font(a, b, c);
        private static void SetLinkFont(Control a, Font b) => a.Font = b;
        private static void SetLinkColor(LinkLabel a, Color b) => a.LinkColor = b;
        private static void SetActiveLinkColor(LinkLabel a, Color b) => a.ActiveLinkColor = b;
        private static void SetLinkBehavior(LinkLabel a, LinkBehavior b) => a.LinkBehavior = b;
        private static object CreateLinkPoint(int a, int b) => new Point(a, b);
        private static void SetLinkLocation(Control a, Point b) => a.Location = b;
        private static void SetLinkText(Control a, string b) => a.Text = b;
        private static void SetLinkTabIndex(Control a, int b) => a.TabIndex = b;
        private static void SetLinkVisible(Control a, bool b) => a.Visible = b;
        private static Cursor GetLinkHandCursor() => Cursors.Hand;
        private static void SetLinkCursor(Control a, Cursor b) => a.Cursor = b;
        private static void SetLinkToolTip(ToolTip a, Control b, string c) => a.SetToolTip(b, c);
        private static void AddLinkClicked(LinkLabel a, LinkLabelLinkClickedEventHandler b) => a.LinkClicked += b;
        /// <summary>
        /// AddControl2, AddControl3, AddControl4, AddPanelControl and AddFormControl all perform
        /// the same ControlCollection.Add. The collection passed in decides which parent the
        /// control joins.
        /// </summary>
        private static void AddControl2(Control.ControlCollection a, Control b) => a.Add(b);
        private static void AddControl3(Control.ControlCollection a, Control b) => a.Add(b);
        private static void AddControl4(Control.ControlCollection a, Control b) => a.Add(b);
        private static Label GetMessageLabel(frmRelaxRestriction a) => a.lblMsgUpdate;
        /// <summary>
        /// Padding arguments run left, top, right, bottom. So CreatePadding(3, 0, 3, 0) gives 3
        /// pixels of margin on the left and right and none above or below.
        /// </summary>
        private static object CreatePadding(int a, int b, int c, int d) => new Padding(a, b, c, d);
        private static void SetMargin(Control a, Padding b) => a.Margin = b;
        private static Label GetLabel3(frmRelaxRestriction a) => a.label3;
        private static Label GetLabel7(frmRelaxRestriction a) => a.label7;
        private static LinkLabel GetLinkLabel2(frmRelaxRestriction a) => a.linkLabel2;
        /// <summary>
        /// VisitedLinkColor only shows once the link's LinkVisited flag is true; until then
        /// LinkColor applies.
        /// </summary>
        private static void SetVisitedLinkColor(LinkLabel a, Color b) => a.VisitedLinkColor = b;
        private static object CreateLabelSize(int a, int b) => new Size(a, b);
        private static void SetMessageTextAlign(Label a, ContentAlignment b) => a.TextAlign = b;
        /// <summary>
        /// With TabStop false, pressing Tab moves past this link without focusing it.
        /// </summary>
        private static void SetTabStop(LinkLabel a, bool b) => a.TabStop = b;
        private static void SetAutoScroll(ScrollableControl a, bool b) => a.AutoScroll = b;
        private static void SetDock(Control a, DockStyle b) => a.Dock = b;
        private static void SetFlowDirection(FlowLayoutPanel a, FlowDirection b) => a.FlowDirection = b;
        /// <summary>
        /// Sets all four sides to the same value, so CreateUniformPadding(5) equals
        /// CreatePadding(5, 5, 5, 5).
        /// </summary>
        private static object CreateUniformPadding(int a) => new Padding(a);
        private static void SetPadding(Control a, Padding b) => a.Padding = b;
        /// <summary>
        /// With wrapping off, the panel keeps every child in one line along its flow direction.
        /// Children beyond the panel's edge can then only be reached through AutoScroll.
        /// </summary>
        private static void SetWrapContents(FlowLayoutPanel a, bool b) => a.WrapContents = b;
        private static void AddPanelControl(Control.ControlCollection a, Control b) => a.Add(b);
        /// <summary>
        /// The button given here is activated when the user presses Enter on this form.
        /// </summary>
        private static void SetAcceptButton(Form a, IButtonControl b) => a.AcceptButton = b;
        private static object CreateSizeF(float a, float b) => new SizeF(a, b);
        /// <summary>
        /// AutoScaleDimensions records the dimensions the layout was designed at. Under the chosen
        /// AutoScaleMode, the form compares them with the current ones and scales its controls to
        /// match.
        /// </summary>
        private static void SetAutoScaleDimensions(ContainerControl a, SizeF b) => a.AutoScaleDimensions = b;
        private static void SetAutoScaleMode(ContainerControl a, AutoScaleMode b) => a.AutoScaleMode = b;
        private static void SetFormBackColor(Control a, Color b) => a.BackColor = b;
        private static object CreateClientSize(int a, int b) => new Size(a, b);
        private static void SetClientSize(Form a, Size b) => a.ClientSize = b;
        private static Control.ControlCollection GetFormControls(Control a) => a.Controls;
        private static void AddFormControl(Control.ControlCollection a, Control b) => a.Add(b);
        /// <summary>
        /// Without a style argument, the font is created with the regular style.
        /// </summary>
        private static Font CreateFormFont(string a, float b) => new Font(a, b);
        private static void SetFormFont(Control a, Font b) => a.Font = b;
        private static void SetFormBorderStyle(Form a, FormBorderStyle b) => a.FormBorderStyle = b;
        private static void SetMaximizeBox(Form a, bool b) => a.MaximizeBox = b;
        private static void SetMinimizeBox(Form a, bool b) => a.MinimizeBox = b;
        private static void SetMinimumSize(Control a, Size b) => a.MinimumSize = b;
        private static void SetName(Control a, string b) => a.Name = b;
        private static void SetShowIcon(Form a, bool b) => a.ShowIcon = b;
        private static void SetStartPosition(Form a, FormStartPosition b) => a.StartPosition = b;
        private static void SetFormText(Control a, string b) => a.Text = b;
        private static void AddLoad(Form a, EventHandler b) => a.Load += b;
        /// <summary>
        /// EndInit closes an initialization batch opened by the component's BeginInit, so it must
        /// come after that call.
        /// </summary>
        private static void EndInit(ISupportInitialize a) => a.EndInit();
        /// <summary>
        /// Passing false resumes layout without applying pending layout requests immediately.
        /// PerformControlLayout then forces a layout pass; passing true lays out at once instead.
        /// </summary>
        private static void ResumeControlLayout(Control a, bool b) => a.ResumeLayout(b);
        private static void ResumePanelLayout(Control a, bool b) => a.ResumeLayout(b);
        private static void PerformControlLayout(Control a) => a.PerformLayout();
        private static void ResumeFormLayout(Control a, bool b) => a.ResumeLayout(b);
    }
}
