/*
 * Shows one user as a card with a picture, a name, today's usage total, a last-active line, an
 * Open button and a remove icon. Load fills the card once, and a 10-second timer refreshes the
 * usage text on a pool thread. Both read the shared database context under its lock and sum that
 * user's rows for today. Open and remove go through static helpers that check the logged-in user
 * first. The card itself is disposed after a removal that succeeds.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public class ucKidCompact : UserControl
    {
        /// <summary>
        /// Load reads usr.Name at once, so usr must be set before the card is shown; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public User usr;

        #region Private Variables
        /// <summary>
        /// Elapsed fires every 10000 ms on a thread-pool thread, not the UI thread, so
        /// UpdateDailyActivity has to marshal its label updates.
        /// </summary>
        private System.Timers.Timer tmrUpdateActivityData = new System.Timers.Timer(10000);
        private Color btnHoverColor = Color.FromArgb(0, 102, 184);
        /// <summary>
        /// Matches the designer's BackColor for btnOpen, so MouseLeave restores the starting look.
        /// </summary>
        private Color btnNormalColor = Color.FromArgb(0, 122, 204);
        #endregion Private Variables

        private System.ComponentModel.IContainer components;
        private PictureBox pbImage;
        private Label lblName;
        private Label lblActivity;
        private Label lblLastActive;
        private Panel panel1;
        private Panel panel2;
        private PictureBox pbRemoveUser;
        private ToolTip toolTip1;
        public Button btnOpen;

        public ucKidCompact()
        {
            InitializeComponent();
            LocalizationManager.CultureChanged += OnCultureChanged;
            // The culture event is static, so unsubscribing on Disposed stops it from holding and
            // calling a dead card.
            Disposed += (s, e) => LocalizationManager.CultureChanged -= OnCultureChanged;
            // Runs after InitializeComponent so the localized texts replace the designer's
            // placeholder ones.
            LocalizeUi();
        }

        /// <summary>The card of one user, as the kid lists build it.</summary>
        public ucKidCompact(User user) : this()
        {
            usr = user;
        }
        private void OnCultureChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed) return;
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns, so a culture change raised off the UI
                // thread does not wait on it.
                this.BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }
        public void LocalizeUi()
        {
            btnOpen.Text = L.Get("Setting.Open");

            // tooltips
            toolTip1.SetToolTip(btnOpen, L.Get("Setting.OpenAssociateUser"));
            toolTip1.SetToolTip(lblName, L.Get("Setting.KidName"));
            toolTip1.SetToolTip(pbRemoveUser, L.Get("Setting.UnassignKid.Button"));
        }

        private void ucKidCompact_Load(object sender, EventArgs e)
        {
            UtilityCl.ApplyHandCursorToInteractiveControls(this);
            lblName.Text = usr.Name;
            // Hides the icon for non-kids and for Id 2; RemoveFromStore also refuses Id 2, so the
            // icon and the check agree.
            if (usr.IsKid == false || usr.Id == 2) pbRemoveUser.Visible = false;
            // The literal "kid" picks the embedded picture; any other value is handed to the
            // PictureBox as a location to load.
            if (string.Equals(usr.ImageName, "kid")) pbImage.Image = Properties.Resources.kid;
            else pbImage.ImageLocation = usr.ImageName;

            List<NewRunningApp>? liRunApps = staticClassApplication.liRunApps;
            // Usage is read only while liRunApps holds an entry whose exename equals
            // ProcessNames.ActiveWindow; a null list skips it.
            NewRunningApp? foundRunApp = liRunApps?
                .Where(a => a.exename == ProcessNames.ActiveWindow.ToString())
                .FirstOrDefault();

            if (foundRunApp != null)
            {
                List<AppUserCurrentUsageDayWise> data;
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    CustomDbContext context = staticClassApplication.ucCustomDbContextObj;
                    data = context.AppUserCurrentUsageDayWises.Where(
                        a => a.DtTimestamp.Date == DateTime.Now.Date &&
                        a.UserId == usr.Id).ToList();
                }
                if (data.Count > 0)
                {
                    // Seconds are summed over today's rows: rows of 1200 and 2400 give 3600 for
                    // ConvertSecondsToHMS.
                    int usagetime = data.Sum(a => a.DurationInSecUsage);
                    lblActivity.Text = UtilityCl.ConvertSecondsToHMS(usagetime);
                    // The last row in query order gives the time, shown here as clock time and on
                    // each tick as time ago.
                    DateTime dtLastActive = data[data.Count - 1].DtTimestamp;
                    lblLastActive.Text = $"{L.Get("Time.LastActiveToday")} {dtLastActive.ToString("hh:mm tt")}";
                }
                else
                {
                    // With no rows today, the activity label shows a localized placeholder and the
                    // last-active text keeps its designer value.
                    lblActivity.Text = Localization.L.Get("ActiveUsage.Compact");
                }
            }

            tmrUpdateActivityData.Elapsed += UpdateDailyActivity;

            tmrUpdateActivityData.Start();
        }
        private void UpdateDailyActivity(object? sender, ElapsedEventArgs e)
        {
            // Locks are always taken as _lockObject first, then the context lock, the same order
            // the ticks use.
            lock (staticClassApplication._lockObject)
            {
                // The timer stops while the query runs so a slow tick cannot overlap the next one.
                tmrUpdateActivityData.Stop();
                // Returning here leaves the timer stopped, so a disposed card gets no further
                // ticks.
                if (IsDisposed || Disposing) return;

                List<NewRunningApp>? liRunApps = staticClassApplication.liRunApps;
                //if this kid not logged in assume app usage is not active
                NewRunningApp? foundRunApp = liRunApps?
                    .Where(a => a.exename == ProcessNames.ActiveWindow.ToString())
                    .FirstOrDefault();

                if (foundRunApp != null)
                {
                    List<AppUserCurrentUsageDayWise> data;
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        CustomDbContext context = staticClassApplication.ucCustomDbContextObj;
                        data = context.AppUserCurrentUsageDayWises.Where(
                            a => a.DtTimestamp.Date == DateTime.Now.Date &&
                            a.UserId == usr.Id).ToList();
                    }
                    if (data.Count > 0)
                    {
                        // Invoke runs the label updates on the UI thread and blocks this tick
                        // until they are done.
                        this.Invoke(new Action(() =>
                        {
                            int usagetime = data.Sum(a => a.DurationInSecUsage);
                            lblActivity.Text = UtilityCl.ConvertSecondsToHMS(usagetime);
                            DateTime dtLastActive = data[data.Count - 1].DtTimestamp;

                            lblLastActive.Text = $"{L.Get("Time.LastActiveToday")} {UtilityCl.GetTimeAgo(dtLastActive)}";
                        }));
                    }
                }
                // The timer restarts only for a live card, which keeps the one-tick-at-a-time
                // pattern.
                if (!IsDisposed && !Disposing) tmrUpdateActivityData.Start();
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The card comes to the front only when OpenHome returns true.
            if (OpenHome(usr)) BringToFront();
        }

        /// <summary>Opens the user's home in the kid home (the card's Open, the parent's home view).</summary>
        internal static bool OpenHome(User usr)
        {
            User? currentUser = staticClassApplication.CurrentLoggedInUser;
            // A logged-in kid may open only their own home; a parent, or no one logged in, may
            // open any user's home.
            if (currentUser != null && currentUser.IsKid && currentUser.Id != usr.Id)
            {
                MessageBox.Show(L.Get("Setting.OpenAssociateUser.NotAllowed.Message"), L.Get("Setting.OpenAssociateUser.NotAllowed.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The result of reloadPage is passed straight back to the caller.
            return staticClassApplication.ucKidHomeObj.reloadPage(usr);
        }

        private async void pbRemoveUser_Click(object sender, EventArgs e)
        {
            // Disabling the icon blocks a second click while the removal runs; a refusal enables
            // it again.
            pbRemoveUser.Enabled = false;
            if (!RemoveFromStore(usr))
            {
                pbRemoveUser.Enabled = true;
                return;
            }
            await Task.Delay(100);
            // Dispose stops the timer and fires Disposed, which drops the culture subscription.
            Dispose();
        }

        /// <summary>Deletes the user (the card's remove, the parent's home view); false when not allowed.</summary>
        internal static bool RemoveFromStore(User usr)
        {
            // The checks run in order, and any one refuses the delete: no one logged in, a null
            // user, Id 2, or a kid logged in.
            if (staticClassApplication.CurrentLoggedInUser == null) return false;
            if (usr == null) return false;
            if (usr.Id == 2) return false;
            if (staticClassApplication.CurrentLoggedInUser.IsKid) return false;

            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext context = staticClassApplication.ucCustomDbContextObj;
                context.Users.Remove(usr);
                context.SaveChanges();
                // Clearing the tracker detaches every entity, so later queries on the shared
                // context load fresh rows.
                context.ChangeTracker.Clear();
            }
            // The user list is reloaded only after the delete has been saved.
            Utility.UtilityCl.LoadListOfUsersFromDb();
            return true;
        }

        private void btnOpen_MouseEnter(object sender, EventArgs e)
        {
            btnOpen.BackColor = btnHoverColor;
        }

        private void btnOpen_MouseLeave(object sender, EventArgs e)
        {
            btnOpen.BackColor = btnNormalColor;
        }

        private void pbRemoveUser_MouseEnter(object sender, EventArgs e)
        {
            pbRemoveUser.BackColor = Color.FromArgb(255, 224, 224);
            pbRemoveUser.Cursor = Cursors.Hand;
        }

        private void pbRemoveUser_MouseLeave(object sender, EventArgs e)
        {
            pbRemoveUser.BackColor = Color.Transparent;
            pbRemoveUser.Cursor = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped and disposed before base.Dispose so no tick runs against
                // disposed controls.
                tmrUpdateActivityData.Stop();
                tmrUpdateActivityData.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls docked Top stack by reverse add order: panel2 (added last) sits at y 0, then
        /// pbImage at 28 and lblName at 138, and panel1 fills the rest from 170.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pbImage = new PictureBox();
            lblName = new Label();
            lblActivity = new Label();
            lblLastActive = new Label();
            btnOpen = new Button();
            panel1 = new Panel();
            panel2 = new Panel();
            pbRemoveUser = new PictureBox();
            toolTip1 = new ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)pbImage).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbRemoveUser).BeginInit();
            SuspendLayout();
            // 
            // pbImage
            // 
            pbImage.Dock = DockStyle.Top;
            pbImage.Image = Properties.Resources.boy;
            pbImage.Location = new Point(0, 28);
            pbImage.Margin = new Padding(4, 4, 4, 4);
            pbImage.Name = "pbImage";
            pbImage.Padding = new Padding(10, 4, 10, 4);
            pbImage.Size = new Size(218, 110);
            pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            pbImage.TabIndex = 0;
            pbImage.TabStop = false;
            // 
            // lblName
            // 
            lblName.Dock = DockStyle.Top;
            lblName.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblName.ForeColor = Color.FromArgb(33, 37, 41);
            lblName.Location = new Point(0, 138);
            lblName.Margin = new Padding(4);
            lblName.Name = "lblName";
            lblName.Padding = new Padding(4, 0, 4, 0);
            lblName.Size = new Size(218, 32);
            lblName.TabIndex = 1;
            lblName.Text = "Name";
            lblName.TextAlign = ContentAlignment.MiddleCenter;
            toolTip1.SetToolTip(lblName, "Name");
            // 
            // lblActivity
            // 
            lblActivity.Dock = DockStyle.Top;
            lblActivity.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            lblActivity.ForeColor = Color.FromArgb(73, 80, 87);
            lblActivity.Location = new Point(0, 0);
            lblActivity.Margin = new Padding(4);
            lblActivity.Name = "lblActivity";
            lblActivity.Padding = new Padding(4, 0, 4, 0);
            lblActivity.Size = new Size(216, 28);
            lblActivity.TabIndex = 0;
            lblActivity.Text = "Activity";
            lblActivity.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblLastActive
            // 
            lblLastActive.Dock = DockStyle.Top;
            lblLastActive.Font = new Font("Segoe UI", 9F, FontStyle.Regular);
            lblLastActive.ForeColor = Color.FromArgb(108, 117, 125);
            lblLastActive.Location = new Point(0, 28);
            lblLastActive.Margin = new Padding(4);
            lblLastActive.Name = "lblLastActive";
            lblLastActive.Padding = new Padding(4, 0, 4, 0);
            lblLastActive.Size = new Size(216, 24);
            lblLastActive.TabIndex = 1;
            lblLastActive.Text = "Last active";
            lblLastActive.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOpen
            // 
            btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnOpen.AutoSize = false;
            btnOpen.BackColor = Color.FromArgb(0, 122, 204);
            btnOpen.FlatAppearance.BorderSize = 0;
            btnOpen.FlatStyle = FlatStyle.Flat;
            btnOpen.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnOpen.ForeColor = Color.White;
            btnOpen.Location = new Point(12, 60);
            btnOpen.Margin = new Padding(4);
            btnOpen.Name = "btnOpen";
            btnOpen.Padding = new Padding(4, 2, 4, 2);
            btnOpen.Size = new Size(192, 36);
            btnOpen.TabIndex = 2;
            btnOpen.Text = "Open";
            toolTip1.SetToolTip(btnOpen, "Open");
            btnOpen.UseVisualStyleBackColor = false;
            btnOpen.Click += btnOpen_Click;
            btnOpen.MouseEnter += btnOpen_MouseEnter;
            btnOpen.MouseLeave += btnOpen_MouseLeave;
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.BorderStyle = BorderStyle.None;
            panel1.Controls.Add(btnOpen);
            panel1.Controls.Add(lblLastActive);
            panel1.Controls.Add(lblActivity);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 170);
            panel1.Margin = new Padding(4);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 4, 0, 4);
            panel1.Size = new Size(218, 108);
            panel1.TabIndex = 2;
            // 
            // panel2
            // 
            panel2.Controls.Add(pbRemoveUser);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new Padding(4);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(0, 2, 2, 0);
            panel2.Size = new Size(218, 28);
            panel2.TabIndex = 3;
            panel2.AutoSize = false;
            // 
            // pbRemoveUser
            // 
            pbRemoveUser.Dock = DockStyle.Right;
            pbRemoveUser.Image = Properties.Resources.deleteUser1;
            pbRemoveUser.Location = new Point(190, 2);
            pbRemoveUser.Margin = new Padding(4);
            pbRemoveUser.Name = "pbRemoveUser";
            pbRemoveUser.Padding = new Padding(2, 2, 2, 2);
            pbRemoveUser.Size = new Size(26, 26);
            pbRemoveUser.SizeMode = PictureBoxSizeMode.Zoom;
            pbRemoveUser.TabIndex = 0;
            pbRemoveUser.TabStop = false;
            toolTip1.SetToolTip(pbRemoveUser, "Remove");
            pbRemoveUser.Click += pbRemoveUser_Click;
            pbRemoveUser.MouseEnter += pbRemoveUser_MouseEnter;
            pbRemoveUser.MouseLeave += pbRemoveUser_MouseLeave;
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 300;
            toolTip1.ReshowDelay = 100;
            toolTip1.ToolTipIcon = ToolTipIcon.Info;
            toolTip1.ToolTipTitle = "Info";
            // 
            // ucKidCompact
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(245, 247, 250);
            Controls.Add(panel1);
            Controls.Add(lblName);
            Controls.Add(pbImage);
            Controls.Add(panel2);
            Font = new Font("Segoe UI", 9F);
            Margin = new Padding(6);
            Name = "ucKidCompact";
            Padding = new Padding(0);
            Size = new Size(218, 278);
            Load += ucKidCompact_Load;
            ((System.ComponentModel.ISupportInitialize)pbImage).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbRemoveUser).EndInit();
            ResumeLayout(false);
        }
    }
}
