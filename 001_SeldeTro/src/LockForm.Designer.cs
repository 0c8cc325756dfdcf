using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// LockForm's designer part: the controls the built pieces use, laid out plainly over the
    /// whole screen (the seconds left of the unlock countdown and the close button under them).
    /// </summary>
    public partial class LockForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblUnlockTimer;
        private Button btnCloseLock;
        private Button btnSaveOurSoul;
        private Button btnRequestMore;
        private Label lblRemaining;
        private System.Windows.Forms.Timer timer1, countDonwn, KeepPortCounterInvoke, screenWatchdogTimer;

        public LockForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblUnlockTimer = new Label { Name = "lblUnlockTimer", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Font = new Font("Segoe UI", 28F, FontStyle.Bold) };
            btnCloseLock = new Button { Name = "btnCloseLock", Dock = DockStyle.Bottom, Height = 48, Text = "Close", FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Cursor = Cursors.Hand };
            btnSaveOurSoul = new Button { Name = "btnSaveOurSoul", Dock = DockStyle.Bottom, Height = 48, Text = "SOS", FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Cursor = Cursors.Hand };
            btnRequestMore = new Button { Name = "btnRequestMore", Dock = DockStyle.Bottom, Height = 48, Text = "Request more time", FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Cursor = Cursors.Hand };
            lblRemaining = new Label { Name = "lblRemaining", Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White };
            timer1 = new System.Windows.Forms.Timer(components);
            countDonwn = new System.Windows.Forms.Timer(components);
            KeepPortCounterInvoke = new System.Windows.Forms.Timer(components);
            screenWatchdogTimer = new System.Windows.Forms.Timer(components);
            btnSaveOurSoul.Click += btnSaveOurSoul_Click;
            btnRequestMore.Click += btnRequestMore_Click;
            btnCloseLock.Click += (_, _) => SeldeTro.Utility.UtilityCl.CloseAllLockForms();
            timer1.Tick += timer1_Tick;
            countDonwn.Tick += countDonwn_Tick;
            FormClosing += frmLock_FormClosing;
            Resize += OnFormResize;
            GotFocus += OnFocusGained;
            // frmLock_Shown (LockForm.Lifecycle) stays unwired: for a kid it opens a main window per screen and ends the
            // program (ForceExitApplication), which closes the very limit lock it was shown for.
            SuspendLayout();
            Name = "LockForm";
            Text = "BrimeRex";
            BackColor = Color.FromArgb(20, 28, 55);
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(800, 600);
            Controls.Add(lblUnlockTimer);
            Controls.Add(btnCloseLock);
            Controls.Add(btnRequestMore);
            Controls.Add(btnSaveOurSoul);
            Controls.Add(lblRemaining);
            ResumeLayout(false);
        }
    }
}
