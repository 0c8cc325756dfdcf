/*
 * Static one-line helpers that forward to a control property setter, a form member or a library
 * call, so code can reach the form's labels, group box, radio button and instance methods through
 * a static call that takes the form as its first argument. None of them holds state; all simply
 * pass their arguments through.
 */
using Newtonsoft.Json;
using Syncfusion.Licensing;
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;

        /// <summary>
        /// ToArray copies the stream's whole contents regardless of its current Position.
        /// </summary>
        private static byte[] GetStreamBytes(MemoryStream stream) => stream.ToArray();

        /// <summary>
        /// The accessor must be a property's get or set method; instance may be null when the
        /// property is static.
        /// </summary>
        private static MemberExpression CreatePropertyExpression(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);

        private static Label GetKidEmailLabel(frmEODReportSender form) => form.lblKidEmail;

        private static void SetControlName(Control control, string name) => control.Name = name;

        private static Label GetParentEmailLabel(frmEODReportSender form) => form.lblParentEmail;

        private static void RunValidateFormState(frmEODReportSender form) => form.ValidateFormState();

        private static void SetTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        private static void RunUpdateStatus(frmEODReportSender form, string message, bool isError) => form.UpdateStatus(message, isError);

        private static void ApplyEmailLabelStyle(Label label) => StyleEmailLabel(label);

        /// <summary>
        /// No null check precedes the call, so a null value throws NullReferenceException.
        /// </summary>
        private static string ObjectToString(object value) => value.ToString();

        private static void RunLoadSentDates(frmEODReportSender form) => form.LoadSentDates();

        /// <summary>
        /// Only the top-level message is returned; inner exceptions and the stack trace are
        /// dropped.
        /// </summary>
        private static string GetExceptionMessage(Exception exception) => exception.Message;

        private static AsyncTaskMethodBuilder CreateAsyncBuilder() => AsyncTaskMethodBuilder.Create();

        /// <summary>
        /// Rounds toward positive infinity, e.g. 2.1 gives 3 and -2.1 gives -2.
        /// </summary>
        private static double RoundUp(double value) => Math.Ceiling(value);

        private static RadioButton GetDayByDayRadio(frmEODReportSender form) => form.rbDayByDay;

        /// <summary>
        /// The explicit type lets the constant carry a declared type other than the value's runtime
        /// type, such as null typed as string.
        /// </summary>
        private static ConstantExpression CreateConstantExpression(object value, Type type) => Expression.Constant(value, type);

        private static GroupBox GetOptionsGroupBox(frmEODReportSender form) => form.groupBox1;
    }
}
