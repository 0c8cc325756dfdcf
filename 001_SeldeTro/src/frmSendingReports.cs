using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>Small progress window the report form shows while it builds and mails reports.</summary>
    public partial class frmSendingReports : Form
    {
        private Label lblMessage;
        private ProgressBar progressBar;

        public frmSendingReports()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            lblMessage.AutoSize = false;
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(316, 24);
            lblMessage.Text = "Sending reports…";
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            progressBar.Location = new Point(12, 44);
            progressBar.Size = new Size(316, 18);
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 30;
            ClientSize = new Size(340, 76);
            Controls.Add(lblMessage);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Reports";
            ResumeLayout(false);
        }
    }
}
