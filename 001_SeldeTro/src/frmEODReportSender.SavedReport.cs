/*
 * Cleans up when the form closes, and offers two static entry points that create a hidden form,
 * store a parent email and call the send handler directly. On close, the capture chart is
 * disposed, the sent dates are cleared and four event handlers are detached. Any exception is
 * logged as a method-specific wrapper and is not rethrown.
 */
namespace SeldeTro;

using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

public partial class frmEODReportSender : Form
{
    private void frmEODReportSender_FormClosing(object sender, FormClosingEventArgs e)
    {
        try
        {
            // The null-conditional operators skip the chart or date set if either was never
            // created.
            this._captureChart?.Dispose();
            this._sentDates?.Clear();
            this.btnSend.Click -= new EventHandler(this.btnSend_Click);
            this.rbDayByDay.CheckedChanged -= new EventHandler(this.rbDayByDay_CheckedChanged);
            this.grpRecipients.Enter -= new EventHandler(this.grpRecipients_Enter);
            this.panelCalendar.MouseDown -= new MouseEventHandler(this.panelCalendar_MouseDown);
        }
        catch (Exception ex)
        {
            StaticClassNLogHelper.LogError(new FormClosingException(ex.Message, ex));
        }
    }

    public static void BuildAndSaveReport(string parentEmail = "")
    {
        try
        {
            var frm = new frmEODReportSender();
            frm.shouldClose = true;
            // A caller can pass null explicitly, which the default value does not cover, so it
            // becomes an empty string.
            frm._parentEmail = parentEmail ?? "";
            // The handler receives null for both the sender and the event arguments, so it must
            // not read them.
            frm.btnSend_Click(null, null);
        }
        catch (Exception ex)
        {
            StaticClassNLogHelper.LogError(new BuildAndSaveReportException(ex.Message, ex));
        }
    }

    public static void ShowSavedReportWindow(string parentEmail = "")
    {
        try
        {
            var frm = new frmEODReportSender();
            frm.shouldClose = true;
            frm._parentEmail = parentEmail ?? "";
            // The body is identical to BuildAndSaveReport; only the logged exception type differs.
            frm.btnSend_Click(null, null);
        }
        catch (Exception ex)
        {
            StaticClassNLogHelper.LogError(new ShowSavedReportWindowException(ex.Message, ex));
        }
    }
}
