/*
 * Shows a fixed, uncloseable wait dialog with a title, a message and an endless marquee bar while
 * the owner does slow work. The constructor keeps the untranslated title and message so each
 * culture change can translate them again through L.Get. It detaches from that event when the form
 * closes. SetMessage and Finish may come from worker threads and move to the UI thread with
 * BeginInvoke. Only Finish lets a user-initiated close through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.Localization;

namespace SeldeTro;

/// <summary>
/// Holding window for long-running operations (saving, flushing a batch).
/// Show via Show(this) and call Finish() when done.
/// </summary>
public class frmPleaseWait : Form
{
    private readonly Label _lblTitle;
    private readonly Label _lblMessage;
    private readonly ProgressBar _progress;
    /// <summary>
    /// Kept raw so LocalizeUi can re-translate them; the title fills both the caption and the bold
    /// label.
    /// </summary>
    private readonly string _callerTitle;
    private readonly string _callerMessage;
    /// <summary>
    /// Set only by Finish; until then OnFormClosing cancels user closes.
    /// </summary>
    private bool _allowClose;

    public frmPleaseWait(string title, string message)
    {
        _callerTitle = title;
        _callerMessage = message;

        SuspendLayout();
        AutoScaleMode = AutoScaleMode.Font;
        AutoScaleDimensions = new SizeF(7F, 15F);
        Text = L.Get(title);
        Size = new Size(360, 140);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = false;
        MaximizeBox = false;
        ControlBox = false;          // no close button — caller closes us
        ShowIcon = false;
        ShowInTaskbar = false;
        BackColor = Color.White;

        _lblTitle = new Label
        {
            Text = L.Get(title), AutoSize = true, Location = new Point(16, 14),
            Font = new Font("Segoe UI", 10F, FontStyle.Bold), ForeColor = Color.FromArgb(0x13, 0x0B, 0x3C)
        };
        _lblMessage = new Label
        {
            Text = L.Get(message), AutoSize = false, Location = new Point(16, 44),
            Size = new Size(326, 30), TextAlign = ContentAlignment.MiddleLeft,
            Font = new Font("Segoe UI", 9.5F), ForeColor = Color.FromArgb(0x4A, 0x4A, 0x6A)
        };
        _progress = new ProgressBar
        {
            Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 25,
            Location = new Point(16, 80), Size = new Size(326, 20)
        };

        Controls.Add(_lblTitle);
        Controls.Add(_lblMessage);
        Controls.Add(_progress);

        ResumeLayout(false);

        // Refresh translated strings on every culture switch.
        LocalizationManager.CultureChanged += OnCultureChanged;
        // Detaching on close stops the static event from keeping the closed form alive and calling
        // into it.
        FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
    }

    private void OnCultureChanged(object? sender, EventArgs e)
    {
        if (IsDisposed) return;
        // The event may fire on another thread; BeginInvoke queues the update without blocking the
        // sender.
        if (InvokeRequired) { BeginInvoke(LocalizeUi); return; }
        LocalizeUi();
    }

    /// <summary>Re-applies translated strings to this window's chrome labels.</summary>
    private void LocalizeUi()
    {
        Text = L.Get(_callerTitle);
        _lblTitle.Text = L.Get(_callerTitle);
        // This replaces any text set by SetMessage with the translated original message.
        _lblMessage.Text = L.Get(_callerMessage);
    }

    /// <summary>Replaces the message text; safe to call from any thread.</summary>
    public void SetMessage(string message)
    {
        if (IsDisposed) return;
        if (InvokeRequired) { BeginInvoke(new Action<string>(SetMessage), message); return; }
        // Text is shown as given, without L.Get; null becomes empty.
        _lblMessage.Text = message ?? string.Empty;
    }

    /// <summary>Called by the owner once the work it was guarding is done.</summary>
    public void Finish()
    {
        if (IsDisposed) return;
        if (InvokeRequired) { BeginInvoke(Finish); return; }
        _allowClose = true;
        Close();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Only user closes such as Alt+F4 are blocked; closes for other reasons, like
        // Application.Exit, still go through.
        if (!_allowClose && e.CloseReason == CloseReason.UserClosing) e.Cancel = true;
        base.OnFormClosing(e);
    }
}
