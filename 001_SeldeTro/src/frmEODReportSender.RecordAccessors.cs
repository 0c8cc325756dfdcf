/*
 * Private static one-line helpers for the form that wrap EF Core set access, WinForms control
 * access and property setters, LINQ calls, and drawing constructors behind named methods. The
 * form's other members call them in place of the direct expressions. None of them hold state of
 * their own: each one reads or writes only the objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Text.Json;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private static DbSet<EmailSendRecord> GetEmailSendRecords(CustomDbContext context) => context.EmailSendRecords;

        private static void SetUseVisualStyleBackColor(ButtonBase button, bool value) => button.UseVisualStyleBackColor = value;

        /// <summary>
        /// The ref parameter is only read. Date returns midnight of the same day and keeps the
        /// Kind, so 14:30 becomes 00:00.
        /// </summary>
        private static DateTime GetDatePart(ref DateTime date) => date.Date;

        /// <summary>
        /// The Size comes back boxed as object, so callers must cast it back before they use Width
        /// or Height.
        /// </summary>
        private static object CreateSize(int width, int height) => new Size(width, height);

        /// <summary>
        /// The comparison is inclusive, so two equal values return true.
        /// </summary>
        private static bool IsOnOrBefore(DateTime first, DateTime second) => first <= second;

        private static string GetExeName(NewRunningApp app) => app.exename;

        private static RadioButton GetCreatePdfRadioButton(frmEODReportSender form) => form.rbCreatePdf;

        /// <summary>
        /// The predicate stays an expression tree, so EF Core can translate it into the query. The
        /// method returns null when no record matches.
        /// </summary>
        private static EmailSendRecord FindEmailSendRecord(IQueryable<EmailSendRecord> records, Expression<Func<EmailSendRecord, bool>> predicate) => Queryable.FirstOrDefault(records, predicate);

        private static CheckBox GetSendToParentCheckBox(frmEODReportSender form) => form.chkSendToParent;

        /// <summary>
        /// Alpha is fixed at 255. A component outside 0–255 throws ArgumentException.
        /// </summary>
        private static Color ColorFromRgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void ReportStatus(frmEODReportSender form, string message, bool value) => form.UpdateStatus(message, value);

        private static void LogError(Logger logger, string message) => logger.Error(message);

        private static int GetRunningAppId(NewRunningApp app) => app.Id;

        private static DbSet<EmailSendRecord> GetEmailSendRecordSet(CustomDbContext context) => context.EmailSendRecords;

        private static RadioButton GetPdfOptionButton(frmEODReportSender form) => form.rbCreatePdf;

        private static Label GetInstructionLabel(frmEODReportSender form) => form.lblInstruction;

        private static void PerformControlLayout(Control control) => control.PerformLayout();

        private static ProgressBar GetProgressBar(frmEODReportSender form) => form.progressBar1;

        private static int GetUserId(User user) => user.Id;

        private static void AddTimeRange(List<(DateTime, DateTime)> ranges, (DateTime, DateTime) range) => ranges.Add(range);

        /// <summary>
        /// A month outside 1–12 throws. February of a leap year gives 29.
        /// </summary>
        private static int GetDaysInMonth(int year, int month) => DateTime.DaysInMonth(year, month);

        /// <summary>
        /// The caller owns the returned Bitmap and must dispose it. A zero or negative size throws
        /// ArgumentException.
        /// </summary>
        private static Bitmap CreateBitmap(int width, int height) => new Bitmap(width, height);

        /// <summary>
        /// Max throws InvalidOperationException on an empty sequence.
        /// </summary>
        private static int GetMaximum(IEnumerable<int> values) => values.Max();

        private static Label GetUserEmailLabel(frmEODReportSender form) => form.lblUserEmail;

        /// <summary>
        /// Sorting is deferred until enumeration and is stable, so ties keep their input order.
        /// </summary>
        private static IOrderedEnumerable<AppUsageInSlot> OrderDescendingBy(IEnumerable<AppUsageInSlot> usages, Func<AppUsageInSlot, int> keySelector) => usages.OrderByDescending(keySelector);

        private static void SetForeColor(Control control, Color color) => control.ForeColor = color;

        /// <summary>
        /// The format is applied with the current culture.
        /// </summary>
        private static string FormatDate(ref DateTime date, string format) => date.ToString(format);

        private static void SetRecordId(WebsiteViewModel website, int recordId) => website.RecordId = recordId;
    }
}
