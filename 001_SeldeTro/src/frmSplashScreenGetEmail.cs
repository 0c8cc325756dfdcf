/*
 * Collects an email address, has a one-time code mailed to it through AzureOtpClient, checks that
 * code, then saves the address on the shared logged-in user and closes. Submitting checks the
 * format and EmailRateLimiter, then requests the code on a background task. On success it saves
 * the user, which keeps any client id just assigned, and shows the code panel. Verifying sends the
 * same client id and trimmed address, hands the address to the mailing campaign, stores
 * EmailSubmitted and only then permits the form to close. The localization subscription made in
 * the constructor is removed in FormClosed.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using KaizenModel;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro
{
    public partial class frmSplashScreenGetEmail : Form
    {
        /// <summary>
        /// Becomes true only after the server accepts a code; FormClosing cancels every close while
        /// it is false unless staticClassApplication.ClosingAllowed is set.
        /// </summary>
        private bool allowFormClose;

        private string clientGuid;

        /// <summary>
        /// Holds designer components; it is released in Dispose when non-null.
        /// </summary>
        private IContainer? components = null;

        private FlowLayoutPanel flowLayoutPanel1;
        private Label label2;
        private Label label3;
        private FlowLayoutPanel flowLayoutPanel2;
        private PictureBox pictureBox1;
        private Label label4;
        private Label label5;
        private Panel pnlPricingOptions;
        private RadioButton rdoPayingUser;
        private RadioButton rdoFreeUser;
        private FlowLayoutPanel flpVerifyOtp;
        private Label label1;
        private Button btnVerifyOtp;
        private Label lblEmailSubmitStatus;
		private TextBox txtbxEmail;
		private Button btnEmailSubmit;
		private TextBox txtbxUserNeeds;
        private LinkLabel lnklblChangeEmail;
        private TextBox txtbxOtp;

        public frmSplashScreenGetEmail()
        {
            InitializeComponent();
            LocalizeUi();
            LocalizationManager.CultureChanged += LocalizationManager_CultureChanged;
            this.FormClosed += FrmSplashScreenGetEmail_FormClosed;
        }

        private async void btnVerifyOtp_Click(object? sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtbxOtp.Text))
            {
                return;
            }

            // confirm 6 digit otp
            if (txtbxOtp.Text.Length != 6)
            {
                return;
            }

            // The button stays disabled while the server call is pending so the code cannot be
            // sent twice; it is re-enabled only on failure.
            btnVerifyOtp.Enabled = false;
            pictureBox1.Visible = true;

            // WHAT: Verify the code against the server.
            string verificationResult = await AzureOtpClient.VerifyEmailOtpAsync(
                staticClassApplication.loggedUserObj.ClientID,
                txtbxEmail.Text.Trim(),
                txtbxOtp.Text);

            // Any answer other than the SUCCESS string, such as an error text, counts as a failed
            // code.
            if (verificationResult != MagicString.SUCCESS.ToString())
            {
                btnVerifyOtp.Enabled = true;
                pictureBox1.Visible = false;
                return;
            }

            EmailRateLimiter.RecordSendUnchecked();
            await Task.Run(SendEmailDetailsAsync);

            // WHAT: Mark the email as verified locally only after the server approves it.
            using (CustomDbContext context_update_onoff = new CustomDbContext())
            {
                staticClassApplication.loggedUserObj.EmailSubmitted = txtbxEmail.Text;

                // Update attaches the shared user object to this new context and marks it
                // modified, so SaveChanges writes the whole row.
                context_update_onoff.Update(staticClassApplication.loggedUserObj);

                context_update_onoff.SaveChanges();
            }

            // The flag must be set before Close, or FormClosing would cancel the close and show
            // the warning.
            allowFormClose = true;
            await Task.Delay(1500);
            this.Close();
        }

        private async void btnEmailSubmit_Click(object sender, EventArgs e)
        {
            // Clears any earlier message so a new attempt starts with an empty status line.
            lblEmailSubmitStatus.Text = "";

            if (string.IsNullOrWhiteSpace(txtbxEmail.Text))
            {
                lblEmailSubmitStatus.Text = L.Get("email_address_required");
                return;
            }

            // A malformed address returns without a message; the button and spinner are left
            // unchanged.
            if (!IsValidEmail(txtbxEmail.Text))
            {
                return;
            }

            // The limit is checked before any network call; a BLOCKED outcome shows the limiter's
            // own text in red.
            EmailRateLimiter.CheckOutcome rateLimitOutcome = EmailRateLimiter.Check();
            if (rateLimitOutcome.Result == EmailRateLimiter.CheckResult.BLOCKED)
            {
                lblEmailSubmitStatus.Text = rateLimitOutcome.UserMessage;
                lblEmailSubmitStatus.ForeColor = Color.FromArgb(220, 38, 38);
                return;
            }

            btnEmailSubmit.Enabled = false;
            pictureBox1.Visible = true;

            // The request runs on a pool thread, and the await resumes here so the controls below
            // can be changed.
            string otpRequestResult = await Task.Run(RequestEmailOtpAsync);

            if (otpRequestResult == MagicString.SUCCESS.ToString())
            {
                EmailRateLimiter.RecordSendUnchecked();

                // Saving here persists the ClientID that RequestEmailOtpAsync may have just
                // assigned, so verification later sends the same id.
                using (CustomDbContext context_update_onoff = new CustomDbContext())
                {
                    context_update_onoff.Update(staticClassApplication.loggedUserObj);
                    context_update_onoff.SaveChanges();
                }

                // The submit button stays disabled until the change-email link enables it again.
                flpVerifyOtp.Visible = true;
                pictureBox1.Visible = false;
                return;
            }

            btnEmailSubmit.Enabled = true;
            pictureBox1.Visible = false;
        }

        /// <summary>Asks for a code mailed to the typed address; the first request gives this install its client id.</summary>
        private async Task<string> RequestEmailOtpAsync()
        {
            // Only an empty id is replaced, with a 32-digit hexadecimal GUID, so later requests
            // reuse the first one.
            if (string.IsNullOrEmpty(staticClassApplication.loggedUserObj.ClientID))
                staticClassApplication.loggedUserObj.ClientID = Guid.NewGuid().ToString("N");
            return await AzureOtpClient.RequestEmailOtpAsync(staticClassApplication.loggedUserObj.ClientID, txtbxEmail.Text.Trim());
        }

        /// <summary>Hands the verified address to the mailing campaign.</summary>
        private async Task SendEmailDetailsAsync()
        {
            await new SeldeTro.Email.EmailCampaignService().AddContactToCampaignAsync(txtbxEmail.Text.Trim(),
                machineId: KaizenLicenseUtility.LicUtilityCl.UniqueId, appVersion: KaizenLicenseUtility.LicUtilityCl.ProductInstalledVersion);
        }

        private static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;

            // A standard pattern for basic email checking
            string pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
            return Regex.IsMatch(email, pattern);
        }

        private void frmSplashScreenGetEmail_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The application-wide flag overrides the local one, for example when the whole
            // program is shutting down.
            if (staticClassApplication.ClosingAllowed)
            {
                e.Cancel = false;
                return;
            }

            if (!allowFormClose)
            {
                e.Cancel = true;
                MessageBox.Show(
                    L.Get("invalid_verification_code"),
                    L.Get("email_verification_title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        private void frmSplashScreenGetEmail_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The localization event is static, so unsubscribing keeps it from holding on to this
        /// closed form.
        /// </summary>
        private void FrmSplashScreenGetEmail_FormClosed(object? sender, FormClosedEventArgs e)
        {
            LocalizationManager.CultureChanged -= LocalizationManager_CultureChanged;
        }

        private void LocalizationManager_CultureChanged(object? sender, EventArgs e)
        {
            // The event may be raised on another thread; BeginInvoke moves the relabeling onto the
            // UI thread.
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        private void LocalizeUi()
        {
            Text = L.Get("label_welcome_brimerex");
            label2.Text = L.Get("label_enter_email_address_for_password_policy");
            label3.Text = L.Get("label_your_email_address");
            btnEmailSubmit.Text = L.Get("email_or_start_trial");
            label1.Text = L.Get("description_enter_verification_code_sent_to_your_email");
            btnVerifyOtp.Text = L.Get("verify");
            lnklblChangeEmail.Text = L.Get("change_email_address");
        }

        /// <summary>
        /// Returns the form to the address-entry stage and hides the code panel; the rate limiter's
        /// counts are not reset.
        /// </summary>
        private void lnklblChangeEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reset the panel to the email input stage
            txtbxEmail.Enabled = true;
            txtbxEmail.Text = "";
            txtbxEmail.Focus();

            // Clear the OTP input for privacy
            txtbxOtp.Text = "";

            flpVerifyOtp.Visible = false;
            btnEmailSubmit.Enabled = true;
            lblEmailSubmitStatus.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is btnEmailSubmit, so Enter submits the address. The pricing and needs
        /// controls start hidden, and txtbxOtp.MaxLength of 6 matches the length check in
        /// btnVerifyOtp_Click.
        /// </summary>
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            label2 = new Label();
            label3 = new Label();
            flowLayoutPanel2 = new FlowLayoutPanel();
            txtbxEmail = new TextBox();
            btnEmailSubmit = new Button();
            pictureBox1 = new PictureBox();
            label4 = new Label();
            txtbxUserNeeds = new TextBox();
            label5 = new Label();
            pnlPricingOptions = new Panel();
            rdoPayingUser = new RadioButton();
            rdoFreeUser = new RadioButton();
            flpVerifyOtp = new FlowLayoutPanel();
            label1 = new Label();
            txtbxOtp = new TextBox();
            btnVerifyOtp = new Button();
            lnklblChangeEmail = new LinkLabel();
            lblEmailSubmitStatus = new Label();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            pnlPricingOptions.SuspendLayout();
            flpVerifyOtp.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel1.BackColor = Color.White;
            flowLayoutPanel1.Controls.Add(label2);
            flowLayoutPanel1.Controls.Add(label3);
            flowLayoutPanel1.Controls.Add(flowLayoutPanel2);
            flowLayoutPanel1.Controls.Add(label4);
            flowLayoutPanel1.Controls.Add(txtbxUserNeeds);
            flowLayoutPanel1.Controls.Add(label5);
            flowLayoutPanel1.Controls.Add(pnlPricingOptions);
            flowLayoutPanel1.Controls.Add(flpVerifyOtp);
            flowLayoutPanel1.Controls.Add(lblEmailSubmitStatus);
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Margin = new Padding(4);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new Padding(28, 24, 28, 24);
            flowLayoutPanel1.Size = new Size(540, 460);
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            label2.ForeColor = Color.FromArgb(15, 23, 42);
            label2.Location = new Point(28, 24);
            label2.Margin = new Padding(0, 0, 0, 8);
            label2.Name = "label2";
            label2.Size = new Size(300, 25);
            label2.TabIndex = 0;
            label2.Text = "Enter your email address";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 10F);
            label3.ForeColor = Color.FromArgb(15, 23, 42);
            label3.Location = new Point(28, 57);
            label3.Margin = new Padding(0, 0, 0, 4);
            label3.Name = "label3";
            label3.Size = new Size(140, 19);
            label3.TabIndex = 1;
            label3.Text = "Your email address";
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.Controls.Add(txtbxEmail);
            flowLayoutPanel2.Controls.Add(btnEmailSubmit);
            flowLayoutPanel2.Controls.Add(pictureBox1);
            flowLayoutPanel2.Location = new Point(28, 80);
            flowLayoutPanel2.Margin = new Padding(0, 0, 0, 8);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(480, 42);
            flowLayoutPanel2.TabIndex = 2;
            // 
            // txtbxEmail
            // 
            txtbxEmail.Font = new Font("Segoe UI", 11F);
            txtbxEmail.Location = new Point(3, 6);
            txtbxEmail.Name = "txtbxEmail";
            txtbxEmail.PlaceholderText = "name@example.com";
            txtbxEmail.Size = new Size(280, 27);
            txtbxEmail.TabIndex = 0;
            // 
            // btnEmailSubmit
            // 
            btnEmailSubmit.BackColor = Color.FromArgb(37, 99, 235);
            btnEmailSubmit.Cursor = Cursors.Hand;
            btnEmailSubmit.FlatAppearance.BorderSize = 0;
            btnEmailSubmit.FlatStyle = FlatStyle.Flat;
            btnEmailSubmit.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnEmailSubmit.ForeColor = Color.White;
            btnEmailSubmit.Location = new Point(290, 4);
            btnEmailSubmit.Margin = new Padding(4);
            btnEmailSubmit.Name = "btnEmailSubmit";
            btnEmailSubmit.Size = new Size(140, 34);
            btnEmailSubmit.TabIndex = 1;
            btnEmailSubmit.Text = "Continue";
            btnEmailSubmit.UseVisualStyleBackColor = false;
            btnEmailSubmit.Click += btnEmailSubmit_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.loading;
            pictureBox1.Location = new Point(438, 7);
            pictureBox1.Margin = new Padding(4, 7, 4, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(28, 28);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 10F);
            label4.ForeColor = Color.FromArgb(15, 23, 42);
            label4.Location = new Point(28, 130);
            label4.Margin = new Padding(0, 0, 0, 4);
            label4.Name = "label4";
            label4.Size = new Size(110, 19);
            label4.TabIndex = 3;
            label4.Text = "Pricing options";
            label4.Visible = false;
            // 
            // txtbxUserNeeds
            // 
            txtbxUserNeeds.Location = new Point(28, 153);
            txtbxUserNeeds.Margin = new Padding(0, 0, 0, 8);
            txtbxUserNeeds.Multiline = true;
            txtbxUserNeeds.Name = "txtbxUserNeeds";
            txtbxUserNeeds.ScrollBars = ScrollBars.Vertical;
            txtbxUserNeeds.Size = new Size(480, 60);
            txtbxUserNeeds.TabIndex = 4;
            txtbxUserNeeds.Visible = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Segoe UI", 10F);
            label5.ForeColor = Color.FromArgb(15, 23, 42);
            label5.Location = new Point(28, 221);
            label5.Margin = new Padding(0, 0, 0, 4);
            label5.Name = "label5";
            label5.Size = new Size(170, 19);
            label5.TabIndex = 5;
            label5.Text = "What do you need most?";
            label5.Visible = false;
            // 
            // pnlPricingOptions
            // 
            pnlPricingOptions.BackColor = Color.FromArgb(248, 250, 252);
            pnlPricingOptions.BorderStyle = BorderStyle.FixedSingle;
            pnlPricingOptions.Controls.Add(rdoPayingUser);
            pnlPricingOptions.Controls.Add(rdoFreeUser);
            pnlPricingOptions.Location = new Point(28, 244);
            pnlPricingOptions.Margin = new Padding(0, 0, 0, 8);
            pnlPricingOptions.Name = "pnlPricingOptions";
            pnlPricingOptions.Padding = new Padding(8);
            pnlPricingOptions.Size = new Size(480, 72);
            pnlPricingOptions.TabIndex = 6;
            pnlPricingOptions.Visible = false;
            // 
            // rdoPayingUser
            // 
            rdoPayingUser.AutoSize = true;
            rdoPayingUser.Cursor = Cursors.Hand;
            rdoPayingUser.Font = new Font("Segoe UI", 10F);
            rdoPayingUser.ForeColor = Color.FromArgb(51, 65, 85);
            rdoPayingUser.Location = new Point(11, 8);
            rdoPayingUser.Margin = new Padding(4);
            rdoPayingUser.Name = "rdoPayingUser";
            rdoPayingUser.Padding = new Padding(2, 0, 2, 0);
            rdoPayingUser.Size = new Size(250, 23);
            rdoPayingUser.TabIndex = 0;
            rdoPayingUser.TabStop = true;
            rdoPayingUser.Text = "I need access now and will pay";
            rdoPayingUser.UseVisualStyleBackColor = true;
            // 
            // rdoFreeUser
            // 
            rdoFreeUser.AutoSize = true;
            rdoFreeUser.Cursor = Cursors.Hand;
            rdoFreeUser.Font = new Font("Segoe UI", 10F);
            rdoFreeUser.ForeColor = Color.FromArgb(51, 65, 85);
            rdoFreeUser.Location = new Point(11, 38);
            rdoFreeUser.Margin = new Padding(4);
            rdoFreeUser.Name = "rdoFreeUser";
            rdoFreeUser.Padding = new Padding(2, 0, 2, 0);
            rdoFreeUser.Size = new Size(230, 23);
            rdoFreeUser.TabIndex = 1;
            rdoFreeUser.TabStop = true;
            rdoFreeUser.Text = "Email me setup help later";
            rdoFreeUser.UseVisualStyleBackColor = true;
            // 
            // flpVerifyOtp
            // 
            flpVerifyOtp.Controls.Add(label1);
            flpVerifyOtp.Controls.Add(txtbxOtp);
            flpVerifyOtp.Controls.Add(btnVerifyOtp);
            flpVerifyOtp.Controls.Add(lnklblChangeEmail);
            flpVerifyOtp.Location = new Point(28, 324);
            flpVerifyOtp.Margin = new Padding(0, 0, 0, 8);
            flpVerifyOtp.Name = "flpVerifyOtp";
            flpVerifyOtp.Size = new Size(480, 80);
            flpVerifyOtp.TabIndex = 7;
            flpVerifyOtp.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 10F);
            label1.ForeColor = Color.FromArgb(15, 23, 42);
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(0, 0, 0, 4);
            label1.Name = "label1";
            label1.Size = new Size(330, 19);
            label1.TabIndex = 0;
            label1.Text = "Enter the verification code sent to your email";
            // 
            // txtbxOtp
            // 
            txtbxOtp.Font = new Font("Segoe UI", 12F);
            txtbxOtp.Location = new Point(3, 26);
            txtbxOtp.MaxLength = 6;
            txtbxOtp.Name = "txtbxOtp";
            txtbxOtp.Size = new Size(140, 29);
            txtbxOtp.TabIndex = 1;
            txtbxOtp.TextAlign = HorizontalAlignment.Center;
            // 
            // btnVerifyOtp
            // 
            btnVerifyOtp.BackColor = Color.FromArgb(37, 99, 235);
            btnVerifyOtp.Cursor = Cursors.Hand;
            btnVerifyOtp.FlatAppearance.BorderSize = 0;
            btnVerifyOtp.FlatStyle = FlatStyle.Flat;
            btnVerifyOtp.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnVerifyOtp.ForeColor = Color.White;
            btnVerifyOtp.Location = new Point(150, 23);
            btnVerifyOtp.Margin = new Padding(4);
            btnVerifyOtp.Name = "btnVerifyOtp";
            btnVerifyOtp.Size = new Size(110, 34);
            btnVerifyOtp.TabIndex = 2;
            btnVerifyOtp.Text = "Verify";
            btnVerifyOtp.UseVisualStyleBackColor = false;
            btnVerifyOtp.Click += btnVerifyOtp_Click;
            // 
            // lnklblChangeEmail
            // 
            lnklblChangeEmail.AutoSize = true;
            lnklblChangeEmail.Cursor = Cursors.Hand;
            lnklblChangeEmail.Font = new Font("Segoe UI", 9F);
            lnklblChangeEmail.LinkColor = Color.FromArgb(37, 99, 235);
            lnklblChangeEmail.Location = new Point(268, 31);
            lnklblChangeEmail.Margin = new Padding(4, 8, 4, 4);
            lnklblChangeEmail.Name = "lnklblChangeEmail";
            lnklblChangeEmail.Size = new Size(130, 15);
            lnklblChangeEmail.TabIndex = 3;
            lnklblChangeEmail.TabStop = true;
            lnklblChangeEmail.Text = "Change email address";
            lnklblChangeEmail.LinkClicked += lnklblChangeEmail_LinkClicked;
            // 
            // lblEmailSubmitStatus
            // 
            lblEmailSubmitStatus.AutoSize = true;
            lblEmailSubmitStatus.Font = new Font("Segoe UI", 9F);
            lblEmailSubmitStatus.ForeColor = Color.FromArgb(71, 85, 105);
            lblEmailSubmitStatus.Location = new Point(28, 412);
            lblEmailSubmitStatus.Margin = new Padding(0);
            lblEmailSubmitStatus.MaximumSize = new Size(480, 0);
            lblEmailSubmitStatus.Name = "lblEmailSubmitStatus";
            lblEmailSubmitStatus.Size = new Size(0, 15);
            lblEmailSubmitStatus.TabIndex = 8;
            // 
            // frmSplashScreenGetEmail
            // 
            AcceptButton = btnEmailSubmit;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(540, 460);
            Controls.Add(flowLayoutPanel1);
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSplashScreenGetEmail";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Welcome";
            FormClosing += frmSplashScreenGetEmail_FormClosing;
            Load += frmSplashScreenGetEmail_Load;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            pnlPricingOptions.ResumeLayout(false);
            pnlPricingOptions.PerformLayout();
            flpVerifyOtp.ResumeLayout(false);
            flpVerifyOtp.PerformLayout();
            ResumeLayout(false);
        }
    }
}
