/*
 * Gives the editor's other code static, single-expression access to its private fields, shared
 * colour and day constants, WinForms control properties, tooltip and message box calls, Entity
 * Framework limit queries and expression-tree helpers. Each member takes the object it acts on as
 * a parameter. It then reads a field, creates an object, sets one property or forwards to one
 * library call, and keeps no state of its own. Several groups have identical bodies, such as the
 * three Padding builders, the two styled-font builders and the matching property setters. Objects
 * handed back are the editor's own instances, so changes made through them reach the editor
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
        // ─── Editor state accessors ───────────────────────────────────────

        private static bool IsEditorDirty(FrmAppLimitEditor editor) => editor.IsDirty();

        private static void RefreshEditorDirtyState(FrmAppLimitEditor editor) => editor.UpdateDirtyState();

        private static int GetAppId(FrmAppLimitEditor editor) => editor._appId;

        /// <summary>
        /// Returns the editor's own dictionary, not a copy, so adding or removing combo boxes
        /// through it changes the editor's state.
        /// </summary>
        private static Dictionary<string, ComboBox> GetDayCombos(FrmAppLimitEditor editor) => editor._dayCombos;

        /// <summary>
        /// Also the live instance, so callers get write access to these stored values as well as
        /// read access.
        /// </summary>
        private static Dictionary<string, string> GetInitialValues(FrmAppLimitEditor editor) => editor._initialValues;

        private static Panel GetScrollHost(FrmAppLimitEditor editor) => editor._scrollHost;

        private static string GetBannerLimitKind(FrmAppLimitEditor editor) => editor._bannerLimitKind;

        private static Label GetTodayBadge(FrmAppLimitEditor editor) => editor._todayBadge;

        private static Label GetHeaderTitle(FrmAppLimitEditor editor) => editor._headerTitle;


        /// <summary>
        /// Returns the shared static array itself, so writing an element changes the day order for
        /// every caller and every editor.
        /// </summary>
        private static string[] GetDayNames() => DaysOrder;

        // ─── Style tokens ─────────────────────────────────────────────────

        private static Color GetGrayDisabledText() => GrayDisabledText;

        private static Color GetBannerText() => BannerText;

        private static Color GetBorderGray() => BorderGray;

        // ─── Control construction ─────────────────────────────────────────

        private static Panel CreatePanel() => new Panel();

        private static TableLayoutPanel CreateTableLayoutPanel() => new TableLayoutPanel();




        /// <summary>
        /// The Padding comes back boxed as object, so callers must cast it to Padding before
        /// assigning it. For example, MakePadding(4, 2, 4, 2) unboxes to Left 4, Top 2, Right 4,
        /// Bottom 2.
        /// </summary>
        private static object MakePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static object BuildPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static object NewPadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);


        /// <summary>
        /// The caller owns the returned Font, which is IDisposable and holds a GDI+ resource.
        /// </summary>
        private static Font CreateStyledFont(string familyName, float emSize, FontStyle style) => new Font(familyName, emSize, style);

        private static Font MakeStyledFont(string familyName, float emSize, FontStyle style) => new Font(familyName, emSize, style);


        private static Font MakeFont(string familyName, float emSize) => new Font(familyName, emSize);

        // ─── Layout ───────────────────────────────────────────────────────





        private static int AppendRowStyle(TableLayoutRowStyleCollection styles, RowStyle style) => styles.Add(style);




        /// <summary>
        /// When false, the panel keeps its children on one line instead of wrapping them onto new
        /// rows.
        /// </summary>
        private static void SetWrapContents(FlowLayoutPanel panel, bool wrap) => panel.WrapContents = wrap;

        /// <summary>
        /// AutoSizeMode only has an effect while the panel's AutoSize is true.
        /// </summary>
        private static void SetAutoSizeMode(Panel panel, AutoSizeMode mode) => panel.AutoSizeMode = mode;

        private static void ApplyAutoSizeMode(Panel panel, AutoSizeMode mode) => panel.AutoSizeMode = mode;

        private static void AssignAutoSizeMode(Panel panel, AutoSizeMode mode) => panel.AutoSizeMode = mode;


        private static void ApplyAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        private static void AssignAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;


        private static void ApplyMargin(Control control, Padding margin) => control.Margin = margin;

        private static void AssignMargin(Control control, Padding margin) => control.Margin = margin;

        private static void UpdateMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetFormBorderStyle(Form form, FormBorderStyle style) => form.FormBorderStyle = style;

        // ─── Control appearance ───────────────────────────────────────────


        private static void ApplyText(Control control, string text) => control.Text = text;



        private static void ApplyBackColor(Control control, Color color) => control.BackColor = color;

        private static void AssignBackColor(Control control, Color color) => control.BackColor = color;

        private static void SetForeColor(Control control, Color color) => control.ForeColor = color;

        private static void ApplyForeColor(Control control, Color color) => control.ForeColor = color;

        private static void SetEnabled(Control control, bool enabled) => control.Enabled = enabled;


        private static void SetToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);

        private static void ApplyToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);

        /// <summary>
        /// ReshowDelay is in milliseconds: the wait before a new tooltip appears when the pointer
        /// moves from one control to another.
        /// </summary>
        private static void SetReshowDelay(ToolTip toolTip, int delay) => toolTip.ReshowDelay = delay;

        // ─── Events ───────────────────────────────────────────────────────

        private static void SubscribeCultureChanged(EventHandler handler) => LocalizationManager.CultureChanged += handler;

        /// <summary>
        /// The handler runs after the form has already closed.
        /// </summary>
        private static void AddFormClosedHandler(Form form, FormClosedEventHandler handler) => form.FormClosed += handler;

        /// <summary>
        /// Returns the button the user pressed; defaultButton chooses which button has focus when
        /// the box opens.
        /// </summary>
        private static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);

        // ─── Persistence ──────────────────────────────────────────────────

        private static AppUserDurationLimit CreateLimit() => new AppUserDurationLimit();

        /// <summary>
        /// The value is in seconds, so a limit of one hour thirty minutes is stored as 5400.
        /// </summary>
        private static void SetDurationInSecAllowed(AppUserDurationLimit limit, int seconds) => limit.DurationInSecAllowed = seconds;

        /// <summary>
        /// Calling FirstOrDefault on IQueryable lets the provider translate the predicate into the
        /// database query. It returns null when no row matches.
        /// </summary>
        private static AppUserDurationLimit FindLimit(IQueryable<AppUserDurationLimit> limits, Expression<Func<AppUserDurationLimit, bool>> predicate) => Queryable.FirstOrDefault(limits, predicate);

        /// <summary>
        /// Update only marks the entity for saving in the context, and nothing is written until
        /// SaveChanges runs. An entity whose generated key is unset is marked Added instead.
        /// </summary>
        private static EntityEntry<AppUserDurationLimit> UpdateLimit(DbSet<AppUserDurationLimit> limits, AppUserDurationLimit limit) => limits.Update(limit);

        // ─── Reflection helpers for query expressions ─────────────────────

        private static FieldInfo GetFieldFromHandle(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);

        private static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);


        /// <summary>
        /// Expression.Constant throws ArgumentException when value is not assignable to type, and
        /// it accepts null only for reference and nullable types. Passing the type fixes the node's
        /// Type to the declared type rather than the value's runtime type.
        /// </summary>
        private static ConstantExpression CreateConstant(object value, Type type) => Expression.Constant(value, type);
    }
}
