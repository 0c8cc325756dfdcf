using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// Main's designer part: the constructors, the controls declared in Main.cs laid out plainly
    /// (header, navigation links, account links, content panel, tray icon and its menu).
    /// </summary>
    public partial class Main : Form
    {
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>Opens the panel for the given user (the lock screen opens one per screen).</summary>
        public Main(SeldeTro.BusinessLogic.User user) : this()
        {
            staticClassApplication.CurrentLoggedInUser = user;
        }

        /// <summary>Writes a line to the program's log.</summary>
        public void Logger(string message) => staticClassApplication.logger.Error(message);

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private static LinkLabel NewLink(string name, string text)
        {
            return new LinkLabel
            {
                Name = name,
                Text = text,
                AutoSize = true,
                Margin = new Padding(6, 8, 6, 0),
                LinkBehavior = LinkBehavior.HoverUnderline
            };
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            // Header: logo, title, version, plan.
            panel1 = new Panel { Name = "panel1", Dock = DockStyle.Top, Height = 56, BackColor = Color.White };
            pictureBox2 = new PictureBox { Name = "pictureBox2", Location = new Point(8, 8), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.Zoom };
            label1 = new Label { Name = "label1", Location = new Point(56, 8), AutoSize = true, Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), Text = "BrimeRex" };
            lblVersion = new Label { Name = "lblVersion", Location = new Point(58, 36), AutoSize = true, ForeColor = Color.Gray };
            lblPlanType = new Label { Name = "lblPlanType", Location = new Point(240, 36), AutoSize = true };
            pbGoPro = new PictureBox { Name = "pbGoPro", Size = new Size(40, 40), Anchor = AnchorStyles.Top | AnchorStyles.Right, SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
            lnklblGoPro = NewLink("lnklblGoPro", "Go Pro");
            lnklblGoPro.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panel1.Controls.AddRange(new Control[] { pictureBox2, label1, lblVersion, lblPlanType, pbGoPro, lnklblGoPro });

            // Navigation links.
            flowLayoutPanel3 = new FlowLayoutPanel { Name = "flowLayoutPanel3", Dock = DockStyle.Top, Height = 32, WrapContents = false };
            lnklblHome = NewLink("lnklblHome", "Home");
            lnkLblReports = NewLink("lnkLblReports", "Reports");
            lnklblTeam = NewLink("lnklblTeam", "Team");
            lnklblAskAccess = NewLink("lnklblAskAccess", "Ask for access");
            lnklblChangeAdminPin = NewLink("lnklblChangeAdminPin", "Change PIN");
            lnklblPauseRestriction = NewLink("lnklblPauseRestriction", "Pause restriction");
            lblSoSRelaxTimer = new Label { Name = "lblSoSRelaxTimer", AutoSize = true, Margin = new Padding(6, 8, 6, 0), Visible = false };
            lnkLblHelpAbout = NewLink("lnkLblHelpAbout", "Help");
            flowLayoutPanel3.Controls.AddRange(new Control[] { lnklblHome, lnkLblReports, lnklblTeam, lnklblAskAccess, lnklblChangeAdminPin, lnklblPauseRestriction, lblSoSRelaxTimer, lnkLblHelpAbout });

            // Account: who is logged in, log in / log out / exit.
            flowLayoutPanel2 = new FlowLayoutPanel { Name = "flowLayoutPanel2", Dock = DockStyle.Top, Height = 36, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
            lnklblExit = NewLink("lnklblExit", "Exit");
            lnklblLogout = NewLink("lnklblLogout", "Log out");
            lnklblLogin = NewLink("lnklblLogin", "Log in");
            lblLoggedUser = new Label { Name = "lblLoggedUser", AutoSize = true, Margin = new Padding(6, 8, 6, 0) };
            pbLoggedUser = new PictureBox { Name = "pbLoggedUser", Size = new Size(28, 28), SizeMode = PictureBoxSizeMode.Zoom, Visible = false };
            lblLoggedInAs = new Label { Name = "lblLoggedInAs", AutoSize = true, Margin = new Padding(6, 8, 0, 0), Text = "Logged in as" };
            flowLayoutPanel2.Controls.AddRange(new Control[] { lnklblExit, lnklblLogout, lnklblLogin, lblLoggedUser, pbLoggedUser, lblLoggedInAs });

            // Content: the home screens and tabs are placed in flpMain; the loading line shows
            // until they are.
            flpMain = new Panel { Name = "flpMain", Dock = DockStyle.Fill, AutoScroll = true };
            flowLayoutPanel4 = new FlowLayoutPanel { Name = "flowLayoutPanel4", Dock = DockStyle.Top, Height = 40 };
            pbLoading = new PictureBox { Name = "pbLoading", Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
            lblLoading = new Label { Name = "lblLoading", AutoSize = true, Margin = new Padding(6, 10, 0, 0), Text = "Loading..." };
            flowLayoutPanel4.Controls.AddRange(new Control[] { pbLoading, lblLoading });
            flpMain.Controls.Add(flowLayoutPanel4);

            toolTip1 = new ToolTip(components);

            // Tray icon and its menu.
            contextMenuStrip1 = new ContextMenuStrip(components) { Name = "contextMenuStrip1" };
            openToolStripMenuItem = new ToolStripMenuItem { Name = "openToolStripMenuItem", Text = "Open" };
            workStatusToolStripMenuItem = new ToolStripMenuItem { Name = "workStatusToolStripMenuItem", Text = "Status" };
            sendReportsToolStripMenuItem = new ToolStripMenuItem { Name = "sendReportsToolStripMenuItem", Text = "Send reports" };
            updateTodaysTaskToolStripMenuItem = new ToolStripMenuItem { Name = "updateTodaysTaskToolStripMenuItem", Text = "Today's task" };
            myRulesToolStripMenuItem = new ToolStripMenuItem { Name = "myRulesToolStripMenuItem", Text = "My rules" };
            zenModeToolStripMenuItem = new ToolStripMenuItem { Name = "zenModeToolStripMenuItem", Text = "Zen mode" };
            exitToolStripMenuItem = new ToolStripMenuItem { Name = "exitToolStripMenuItem", Text = "Exit" };
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { openToolStripMenuItem, workStatusToolStripMenuItem, sendReportsToolStripMenuItem, updateTodaysTaskToolStripMenuItem, myRulesToolStripMenuItem, zenModeToolStripMenuItem, new ToolStripSeparator(), exitToolStripMenuItem });
            notifyIcon1 = new NotifyIcon(components) { ContextMenuStrip = contextMenuStrip1, Icon = SystemIcons.Application, Text = "BrimeRex", Visible = true };

            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1000, 650);
            MinimumSize = new Size(800, 500);
            Name = "Main";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BrimeRex";
            Controls.Add(flpMain);
            Controls.Add(flowLayoutPanel2);
            Controls.Add(flowLayoutPanel3);
            Controls.Add(panel1);
            Layout += (s, e) =>
            {
                pbGoPro.Location = new Point(panel1.Width - 48, 8);
                lnklblGoPro.Location = new Point(panel1.Width - 48 - lnklblGoPro.Width - 8, 20);
            };
            ResumeLayout(false);
            PerformLayout();
            WireEvents();
        }

        /// <summary>Connects the handlers (Main.Start.cs) to the controls above.</summary>
        partial void WireEvents();
    }
}
