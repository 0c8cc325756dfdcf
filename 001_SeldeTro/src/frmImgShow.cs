/*
 * Shows one screenshot file together with its user, timestamp and process, and lets the current
 * user overwrite that file with a black "DELETED" image. DisplayPicture must be called before the
 * form loads, because it only stores the values and the Load handler copies them into the
 * controls. Deleting runs through a daily-limit check, a Yes/No confirmation and an admin PIN
 * dialog, then rewrites the file, bumps the user's daily count and disables the button. UI text is
 * reapplied whenever LocalizationManager reports a culture change, until the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public class frmImgShow : System.Windows.Forms.Form
    {
        private string fullPicPath;
        private string userName;
        private string ts;
        private string process;
        /// <summary>
        /// Set after a successful delete so that LocalizeUi no longer overwrites the "count of max"
        /// button text with the plain delete label.
        /// </summary>
        private bool _deleteCountShown;

        private IContainer components;
        private PictureBox pbImage;
        private Panel panelInfo;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblUser;
        private Label lblDatetime;
        private Label lblProcess;
        private Button btnDelete;
        private ToolTip toolTip1;

        public frmImgShow()
        {
            InitializeComponent();
            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            // The handler is removed on close; otherwise the static event would keep referencing
            // the closed form and keep calling into it.
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {
            // The event may be raised on another thread, so the disposed check comes first and the
            // update is then marshalled to the UI thread.
            if (IsDisposed) return;
            if (InvokeRequired)
                BeginInvoke(new Action(LocalizeUi));
            else
                LocalizeUi();
        }

        private void LocalizeUi()
        {
            Text = L.Get("frmImgShow_Title");
            label1.Text = L.Get("frmImgShow_User");
            label2.Text = L.Get("frmImgShow_Date");
            label3.Text = L.Get("frmImgShow_Process");
            if (!_deleteCountShown)
                btnDelete.Text = L.Get("frmImgShow_Delete");
            toolTip1.SetToolTip(pbImage, L.Get("frmImgShow_ImageTip"));
            toolTip1.SetToolTip(btnDelete, L.Get("frmImgShow_DeleteTip"));
        }

        /// <summary>
        /// Only stores the values; calling this after Load has run does not update the labels.
        /// </summary>
        public void DisplayPicture(string picPath, string userName, string ts, string process)
        {
            fullPicPath = picPath;
            this.userName = userName;
            this.ts = ts;
            this.process = process;
        }

        private void frmImgShow_Load(object sender, EventArgs e)
        {
            UtilityCl.ApplyHandCursorToInteractiveControls(this);
            pbImage.ImageLocation = fullPicPath;
            lblUser.Text = userName;
            lblDatetime.Text = ts;
            lblProcess.Text = process;
        }

        /// <summary>
        /// The original is opened only to read its size and is disposed before saving, because GDI+
        /// keeps a file-backed Bitmap's file locked, which would make the later Save to the same
        /// path fail.
        /// </summary>
        internal static void ReplaceWithDeletedText(string filePath)
        {
            Size size;
            using (var original = new Bitmap(filePath))
            {
                size = original.Size;
            }

            using (var bitmap = new Bitmap(size.Width, size.Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Black);
                    // The font size is one tenth of the image height, with a minimum of 1; for
                    // example, a 1920x1080 image gets size 108, and the measured text is centred
                    // by halving the leftover width and height.
                    using (var font = new Font("Arial", Math.Max(1, size.Height / 10), FontStyle.Bold))
                    {
                        const string text = "DELETED";
                        SizeF textSize = graphics.MeasureString(text, font);
                        graphics.DrawString(text, font, Brushes.White,
                            (size.Width - textSize.Width) / 2,
                            (size.Height - textSize.Height) / 2);
                    }
                }
                bitmap.Save(filePath, GetImageFormat(filePath));
            }
        }

        private static ImageFormat GetImageFormat(string filePath)
        {
            // The extension is lower-cased, so ".PNG" matches, and any unlisted or missing
            // extension is saved as JPEG.
            string extension = Path.GetExtension(filePath).ToLower();
            if (extension == ".png")
                return ImageFormat.Png;
            if (extension == ".jpg" || extension == ".jpeg")
                return ImageFormat.Jpeg;
            if (extension == ".bmp")
                return ImageFormat.Bmp;
            if (extension == ".gif")
                return ImageFormat.Gif;
            return ImageFormat.Jpeg;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                int currentUserId = staticClassApplication.currentActiveUserId;
                int remaining = staticClassApplication.GetScreenshotDeletesRemaining(currentUserId);
                // If the user is not in liUsers, the warning shows a limit of 0.
                if (remaining <= 0)
                {
                    User user = staticClassApplication.liUsers.FirstOrDefault(u => u.Id == currentUserId);
                    int maxDeletes = user != null ? user.MaxScreenshotDeletesPerDay : 0;
                    MessageBox.Show(L.Get("frmImgShow_DeleteLimit", new object[] { maxDeletes }), L.Get("frmImgShow_LimitReached"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Button2 (No) is the default, so pressing Enter does not delete.
                if (MessageBox.Show(L.Get("frmImgShow_ConfirmDelete", new object[] { remaining }), L.Get("frmImgShow_Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                using (var adminPinDialog = new ValidateAdminPIN())
                {
                    adminPinDialog.ShowDialog();
                    if (!adminPinDialog.IsValid)
                        return;
                }

                var filePath = fullPicPath;
                ReplaceWithDeletedText(filePath);

                // Replace is case-sensitive and changes every ".jpg" in the path, not only the
                // extension; a PNG beside the JPG is overwritten only when it exists.
                var pngPath = filePath.Replace(".jpg", ".png");
                if (pngPath != filePath && File.Exists(pngPath))
                    ReplaceWithDeletedText(pngPath);

                // This is reached only after the files are overwritten, so a failure while writing
                // leaves the count unchanged.
                staticClassApplication.IncrementScreenshotDeleteCount(currentUserId);

                // The displayed image is detached and disposed before ImageLocation reloads the
                // rewritten file from the same path.
                Image oldImage = pbImage.Image;
                pbImage.Image = null;
                oldImage?.Dispose();
                pbImage.ImageLocation = filePath;
                pbImage.Refresh();

                _deleteCountShown = true;
                int deleteCount = staticClassApplication.GetScreenshotDeleteCountToday(currentUserId);
                User currentUser = staticClassApplication.liUsers.FirstOrDefault(u => u.Id == currentUserId);
                int maxPerDay = currentUser != null ? currentUser.MaxScreenshotDeletesPerDay : 0;
                btnDelete.Text = L.Get("frmImgShow_DeleteCount", new object[] { deleteCount, maxPerDay });
                // After a delete the button stays disabled for the rest of this form's life.
                btnDelete.Enabled = false;

                staticClassApplication.logger.Info("Screenshot deleted: " + filePath);
            }
            catch (Exception ex)
            {
                // Failures are only logged by message; the user sees no dialog.
                staticClassApplication.logger.Error(ex.Message);
            }
        }

        private void btnDelete_MouseEnter(object sender, EventArgs e)
        {
            btnDelete.BackColor = Color.FromArgb(231, 76, 60);
        }

        private void btnDelete_MouseLeave(object sender, EventArgs e)
        {
            btnDelete.BackColor = Color.FromArgb(192, 57, 43);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// label3 and lblProcess start hidden, so the process value is stored and assigned but not
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            pbImage = new PictureBox();
            panelInfo = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            lblUser = new Label();
            lblDatetime = new Label();
            lblProcess = new Label();
            btnDelete = new Button();
            toolTip1 = new ToolTip(components);
            ((ISupportInitialize)pbImage).BeginInit();
            panelInfo.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // pbImage
            // 
            pbImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pbImage.BackColor = Color.White;
            pbImage.BorderStyle = BorderStyle.FixedSingle;
            pbImage.Location = new Point(12, 12);
            pbImage.Margin = new Padding(0);
            pbImage.Name = "pbImage";
            pbImage.Size = new Size(960, 540);
            pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            pbImage.TabIndex = 0;
            pbImage.TabStop = false;
            toolTip1.SetToolTip(pbImage, "Screenshot");
            // 
            // panelInfo
            // 
            panelInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelInfo.BackColor = Color.White;
            panelInfo.BorderStyle = BorderStyle.FixedSingle;
            panelInfo.Controls.Add(tableLayoutPanel1);
            panelInfo.Controls.Add(btnDelete);
            panelInfo.Location = new Point(12, 560);
            panelInfo.Name = "panelInfo";
            panelInfo.Padding = new Padding(8);
            panelInfo.Size = new Size(960, 80);
            panelInfo.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label2, 0, 1);
            tableLayoutPanel1.Controls.Add(label3, 0, 2);
            tableLayoutPanel1.Controls.Add(lblUser, 1, 0);
            tableLayoutPanel1.Controls.Add(lblDatetime, 1, 1);
            tableLayoutPanel1.Controls.Add(lblProcess, 1, 2);
            tableLayoutPanel1.Location = new Point(8, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            tableLayoutPanel1.Size = new Size(600, 70);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            label1.ForeColor = Color.FromArgb(64, 64, 64);
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Padding = new Padding(0, 3, 0, 0);
            label1.Size = new Size(37, 18);
            label1.TabIndex = 0;
            label1.Text = "User:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            label2.ForeColor = Color.FromArgb(64, 64, 64);
            label2.Location = new Point(3, 23);
            label2.Name = "label2";
            label2.Padding = new Padding(0, 3, 0, 0);
            label2.Size = new Size(37, 18);
            label2.TabIndex = 1;
            label2.Text = "Date:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            label3.ForeColor = Color.FromArgb(64, 64, 64);
            label3.Location = new Point(3, 46);
            label3.Name = "label3";
            label3.Padding = new Padding(0, 3, 0, 0);
            label3.Size = new Size(55, 18);
            label3.TabIndex = 2;
            label3.Text = "Process:";
            label3.Visible = false;
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Font = new Font("Segoe UI", 9F);
            lblUser.Location = new Point(93, 0);
            lblUser.Name = "lblUser";
            lblUser.Padding = new Padding(0, 3, 0, 0);
            lblUser.Size = new Size(12, 18);
            lblUser.TabIndex = 3;
            lblUser.Text = "-";
            // 
            // lblDatetime
            // 
            lblDatetime.AutoSize = true;
            lblDatetime.Font = new Font("Segoe UI", 9F);
            lblDatetime.Location = new Point(93, 23);
            lblDatetime.Name = "lblDatetime";
            lblDatetime.Padding = new Padding(0, 3, 0, 0);
            lblDatetime.Size = new Size(12, 18);
            lblDatetime.TabIndex = 4;
            lblDatetime.Text = "-";
            // 
            // lblProcess
            // 
            lblProcess.AutoSize = true;
            lblProcess.Font = new Font("Segoe UI", 9F);
            lblProcess.Location = new Point(93, 46);
            lblProcess.Name = "lblProcess";
            lblProcess.Padding = new Padding(0, 3, 0, 0);
            lblProcess.Size = new Size(12, 18);
            lblProcess.TabIndex = 5;
            lblProcess.Text = "-";
            lblProcess.Visible = false;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDelete.BackColor = Color.FromArgb(192, 57, 43);
            btnDelete.Cursor = Cursors.Hand;
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatStyle = FlatStyle.Flat;
            btnDelete.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            btnDelete.ForeColor = Color.White;
            btnDelete.Location = new Point(806, 20);
            btnDelete.Margin = new Padding(0);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(140, 36);
            btnDelete.TabIndex = 1;
            btnDelete.Text = "Delete";
            toolTip1.SetToolTip(btnDelete, "Delete this screenshot");
            btnDelete.UseVisualStyleBackColor = false;
            btnDelete.Visible = true;
            btnDelete.Click += btnDelete_Click;
            btnDelete.MouseEnter += btnDelete_MouseEnter;
            btnDelete.MouseLeave += btnDelete_MouseLeave;
            // 
            // frmImgShow
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 240, 240);
            ClientSize = new Size(984, 652);
            Controls.Add(panelInfo);
            Controls.Add(pbImage);
            Font = new Font("Segoe UI", 9F);
            MinimumSize = new Size(600, 400);
            Name = "frmImgShow";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Screenshot";
            Load += frmImgShow_Load;
            ((ISupportInitialize)pbImage).EndInit();
            panelInfo.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
