/*
 * Builds a borderless, always-on-top dialog that asks the operator to confirm switching Kaizen
 * off, returning OK from the confirm button and Cancel from the cancel button or Esc. The
 * constructor reads the current user's switch-off allowance, window length and remaining uses, and
 * whether a downtime occurrence is active, and stores them in readonly fields. It then builds the
 * controls and fills in their text. All visible text is set in LocalizeUi, which runs once at
 * construction and again on each LocalizationManager culture change, reusing the stored counts
 * rather than querying them again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    /// <summary>
    /// Confirmation shown before an operator switches Kaizen off for a vehicle. It shows the
    /// switch-off allowance for the current window and how many switch-offs remain.
    /// </summary>
    public class frmSosConfirm : Form
    {
        /// <summary>
        /// True when DowntimeSosStore reports an active occurrence for the user; it selects the
        /// do-not-ask-again wording, which shows the allowance but not the remaining count.
        /// </summary>
        private readonly bool _downtimeSingleUse;
        private readonly int  _allowed;
        private readonly int  _windowHours;
        /// <summary>
        /// Clamped at zero: with 3 uses left in the window this is 2, and with 0 left it is 0
        /// rather than -1, so the text never shows a negative count.
        /// </summary>
        private readonly int  _leftAfterThis;

        private static readonly Color BG        = Color.FromArgb(10, 15, 30);
        private static readonly Color CARD_BG   = Color.FromArgb(20, 28, 55);
        private static readonly Color WARN      = Color.FromArgb(250, 152, 32);
        private static readonly Color WARN_HOVER = Color.FromArgb(255, 176, 80);
        private static readonly Color ACCENT    = Color.FromArgb(0, 200, 168);
        private static readonly Color TEXT      = Color.FromArgb(225, 232, 245);
        private static readonly Color TEXT_DIM  = Color.FromArgb(160, 170, 195);
        private static readonly Color CANCEL_BG = Color.FromArgb(40, 50, 85);
        private static readonly Color CANCEL_HOV = Color.FromArgb(30, 180, 150);

        private Label  _lblTitle, _lblLead, _lblWarning, _lblBullets;
        private Button _btnConfirm, _btnCancel;

        public frmSosConfirm()
        {
            var user = staticClassApplication.CurrentLoggedInUser;
            // Only the returned flag is kept; both out values are discarded.
            _downtimeSingleUse = DowntimeSosStore.TryGetActiveOccurrence(user, out _, out _);
            _allowed           = staticClassApplication.SosAllowedPerWindow(user);
            _windowHours       = staticClassApplication.SosWindowHoursFor(user);
            // Switch-offs that remain once this one is used.
            _leftAfterThis     = Math.Max(0, staticClassApplication.SosUsesLeftInWindow() - 1);

            BuildUi();
            LocalizeUi();
            // The static event holds a reference to this form, so the FormClosed handler detaches
            // it; otherwise a closed form would stay reachable and keep being relocalized.
            LocalizationManager.CultureChanged += OnCultureChanged;
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            // A disposed form has no window handle to marshal to, so the BeginInvoke below would
            // fail; return early instead.
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                // The event may be raised on another thread; BeginInvoke queues LocalizeUi onto
                // the UI thread without blocking the raising thread.
                BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        /// <summary>
        /// Creates every control without text; captions come only from LocalizeUi, so this must run
        /// before LocalizeUi, which dereferences these fields.
        /// </summary>
        private void BuildUi()
        {
            // Layout is suspended while controls are added, so docking is calculated once, by the
            // PerformLayout call at the end.
            SuspendLayout();
            Text = "Kaizen";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition   = FormStartPosition.CenterParent;
            AutoScaleMode   = AutoScaleMode.Font;
            AutoScaleDimensions = new SizeF(96F, 96F);
            ClientSize = new Size(480, 480);
            TopMost = true;
            MinimizeBox = false; MaximizeBox = false; ShowIcon = false; ShowInTaskbar = false;
            BackColor = BG; ForeColor = TEXT;
            KeyPreview = true;

            var topBar = new Panel { Dock = DockStyle.Top, Height = 3, BackColor = WARN };
            Controls.Add(topBar);

            _lblTitle = new Label
            {
                Dock = DockStyle.Top, Height = 56, TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = WARN, Font = new Font("Segoe UI", 16F, FontStyle.Bold)
            };
            Controls.Add(_lblTitle);

            _lblLead = new Label
            {
                Dock = DockStyle.Top, Height = 36, TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = TEXT, Font = new Font("Segoe UI", 9.5F)
            };
            Controls.Add(_lblLead);

            var bulletCard = new Panel
            {
                Dock = DockStyle.Top, Height = 50, BackColor = CARD_BG,
                Padding = new Padding(18, 8, 18, 8)
            };
            _lblWarning = new Label
            {
                Dock = DockStyle.Top, AutoSize = false, Height = 18,
                ForeColor = WARN,
                Font = new Font("Segoe UI", 8.5F, FontStyle.Bold)
            };
            bulletCard.Controls.Add(_lblWarning);
            _lblBullets = new Label
            {
                Dock = DockStyle.Fill, ForeColor = TEXT_DIM,
                Font = new Font("Segoe UI", 9F)
            };
            bulletCard.Controls.Add(_lblBullets);
            // A Fill-docked control must be in front of the Top-docked warning label in z-order to
            // take only the space left below it rather than lying underneath it.
            _lblBullets.BringToFront();
            Controls.Add(bulletCard);

            var separator = new Panel { Dock = DockStyle.Bottom, Height = 1, BackColor = ACCENT };
            var btnRow = new Panel { Dock = DockStyle.Bottom, Height = 64, BackColor = BG };
            var tlp = new TableLayoutPanel
            {
                Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, BackColor = BG,
                Padding = new Padding(14, 8, 14, 8)
            };
            int digitButtonWidth = 130;
            // The Percent column is the only flexible one, so the cancel button takes all width
            // left after the fixed confirm column: at the designed 480-pixel width with 14-pixel
            // padding each side, 452 - 130 = 322 pixels.
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, digitButtonWidth));
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            _btnCancel = new Button
            {
                AutoSize = false, Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat,
                Size = new Size(130, 44), Margin = new Padding(6, 0, 6, 0),
                BackColor = CANCEL_BG, ForeColor = TEXT, Font = new Font("Segoe UI", 10F),
                Cursor = Cursors.Hand, UseVisualStyleBackColor = false
            };
            _btnCancel.FlatAppearance.BorderSize = 0;
            _btnCancel.MouseEnter += (_, _) => _btnCancel.BackColor = CANCEL_HOV;
            _btnCancel.MouseLeave += (_, _) => _btnCancel.BackColor = CANCEL_BG;
            // Setting DialogResult lets a ShowDialog caller read which button ended the dialog.
            _btnCancel.Click += (_, _) => { DialogResult = DialogResult.Cancel; Close(); };

            _btnConfirm = new Button
            {
                AutoSize = false, Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat,
                Size = new Size(130, 44), Margin = new Padding(6, 0, 6, 0),
                BackColor = WARN, ForeColor = Color.White,
                Font = new Font("Segoe UI", 11F, FontStyle.Bold),
                Cursor = Cursors.Hand, UseVisualStyleBackColor = false
            };
            _btnConfirm.FlatAppearance.BorderSize = 0;
            _btnConfirm.MouseEnter += (_, _) => _btnConfirm.BackColor = WARN_HOVER;
            _btnConfirm.MouseLeave += (_, _) => _btnConfirm.BackColor = WARN;
            _btnConfirm.Click += (_, _) => { DialogResult = DialogResult.OK; Close(); };

            tlp.Controls.Add(_btnCancel, 0, 0);
            tlp.Controls.Add(_btnConfirm, 1, 0);
            btnRow.Controls.Add(tlp);
            Controls.Add(separator);
            Controls.Add(btnRow);

            // Esc clicks this button through CancelButton, giving DialogResult.Cancel; no
            // AcceptButton is set, so Enter is not mapped to confirmation.
            CancelButton = _btnCancel;
            ResumeLayout(false);
            PerformLayout();
        }

        private void LocalizeUi()
        {
            // The window text and the title label share one key, so both change together when the
            // culture changes.
            Text             = L.Get("Warning: turning Kaizen off");
            _lblTitle.Text   = L.Get("Warning: turning Kaizen off");
            _lblLead.Text    = L.Get("Kaizen will stop acting on this vehicle and TaoBao will drive it for you. Nothing is recorded about where it is or where it goes until Kaizen is turned back on.");
            _lblWarning.Text = L.Get("This is the warn of usage - it enables it for the vehicle in question. Every vehicle you add immediately you switch this off for will be a usage with warning.");
            // L.Get fills the placeholders in order; for example, 3 allowed in a 24-hour window
            // gives "You have 3 switch-offs in each 24 hour period." in the source wording.
            string allowanceLine = L.Get("You have {0} switch-offs in each {1} hour period.", _allowed, _windowHours);
            // Both branches pack two sentences into one label joined by a newline; only the branch
            // without an active downtime occurrence reports _leftAfterThis.
            if (_downtimeSingleUse)
            {
                _lblBullets.Text = allowanceLine + "\n" + L.Get(
                    "Switch-offs covered by the do-not-ask-again allowance are not counted, and this does not get you one tomorrow - that is the point of having it.");
            }
            else
            {
                _lblBullets.Text =
                    L.Get("Another {0} switch-off would be used up once you continue.", _leftAfterThis) + "\n" +
                    L.Get("You have {0} switch-offs in each {1} hour period. After that you must wait for it to expire.", _allowed, _windowHours);
            }
            // Button captions are set here rather than in BuildUi, so they also follow culture
            // changes.
            _btnCancel.Text  = L.Get("Keep Kaizen on");
            _btnConfirm.Text = L.Get("Switch Kaizen off now");
        }
    }
}
