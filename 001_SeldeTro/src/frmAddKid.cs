/*
 * Collects a child's name and a four-digit PIN, entered twice, then saves a new kid user through
 * the shared database context, optionally applies a chosen rule template, rebuilds the parent home
 * screen's kid cards and closes. Load sets the picture and builds the optional template picker,
 * which fills _templates; Save maps the picker's selected index back into that list, skipping the
 * leading "(none)" entry. UI text is set in the constructor and again on each culture change until
 * the form closes and unsubscribes. Save keeps its button disabled while it works and re-enables
 * it in finally.
 */
using System.Drawing;
using SeldeTro.Localization;
using SeldeTro.Utility;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class frmAddKid : Form
    {
        string imgName;

        // Rule template picker, built at load time when templates exist.
        private System.Windows.Forms.ComboBox cmbTemplate;
        /// <summary>
        /// Filled by BuildTemplatePickerRow; entry i here matches combo item i+1, because item 0 is
        /// "(none)".
        /// </summary>
        private List<SeldeTro.BusinessLogic.RuleTemplate> _templates = new();

        /// <summary>
        /// Created on the first rejected keystroke and reused afterwards.
        /// </summary>
        private System.Windows.Forms.Timer pinInputTimer;

        #region CustomCtor

        // Constructor
        public frmAddKid()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the designer's
            // default texts.
            LocalizeUi();
            // The handler subscribed here is removed in frmAddKid_FormClosed, so a later culture
            // change does not call into this form.
            LocalizationManager.CultureChanged += OnCultureChanged;
            FormClosed += frmAddKid_FormClosed;
        }

        #endregion

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            if (IsDisposed)
                return;

            // The event may be raised off the UI thread; BeginInvoke queues LocalizeUi on the UI
            // thread without blocking the caller.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LocalizeUi));
                return;
            }

            LocalizeUi();
        }

        private void LocalizeUi()
        {
            Text = L.Get("TitleAddKid");
            label1.Text = L.Get("ChildAccountsCreateKidTitle");
            label3.Text = L.Get("ChildPinLabelConfirm");
            label2.Text = L.Get("PinLabelSet");
            label4.Text = L.Get("KidPersonFormNameLabel");
            label5.Text = L.Get("RuleTemplateLabel");
            label6.Text = L.Get("ChildAccountsAddKidFooter");
            linkLabel2.Text = L.Get("AddKidFooterLink");
            btnSave.Text = L.Get("ProfileSave");
            toolTip1.SetToolTip(txtbxPin, L.Get("ChildPinHelpTip"));
            toolTip1.SetToolTip(txtbxConfirmPin, L.Get("ChildPinHelpTip"));
            toolTip1.SetToolTip(txtbxName, L.Get("ChildNameHelpTip"));
            // The tooltips for pbKid and btnSave are set only here, not in the designer.
            toolTip1.SetToolTip(pbKid, L.Get("ChildAccessibleKid"));
            toolTip1.SetToolTip(btnSave, L.Get("ProfileSaveTip"));
        }

        #region Events

        private void frmAddKid_Load(object sender, EventArgs e)
        {
            UtilityCl.ApplyHandCursorToInteractiveControls(this);
            pbKid.Image = Properties.Resources.kid;
            // Runs at Load so positions taken from label6.Bottom use the laid-out controls.
            BuildTemplatePickerRow();
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The org-policy check runs before the button is disabled, so a blocked save
                // changes only the status text.
                if (OrgPolicyService.IsManaged)
                {
                    lblSaveStatus.Text = L.Get("OrgPolicyManagedAddKidBlocked");
                    return;
                }

                // Keeps the button disabled across the awaits below so repeated clicks cannot add
                // the same child twice; finally re-enables it on every exit, including validation
                // failures.
                btnSave.Enabled = false;
                lblSaveStatus.Text = "";
                lblSaveStatus.ForeColor = Color.Red;

                if (String.IsNullOrWhiteSpace(txtbxName.Text))
                {
                    lblSaveStatus.Text = L.Get("KidPersonFormNameRequired");
                    return;
                }

                // Digits are filtered in txtbxPin_KeyPress, and MaxLength caps the box at 4, so
                // this mainly rejects short PINs, e.g. "123".
                if (String.IsNullOrWhiteSpace(txtbxPin.Text) || txtbxPin.Text.Length != 4)
                {
                    lblSaveStatus.Text = L.Get("ChildPinMustBeFourDigits");
                    return;
                }
                if (txtbxPin.Text != txtbxConfirmPin.Text)
                {
                    lblSaveStatus.Text = L.Get("ChildPinMismatch");
                    return;
                }

                try
                {
                    // The parent name is the Windows user name, lower-cased and trimmed; the child
                    // name is trimmed but the PIN is stored as typed.
                    var user = new User
                    {
                        Name = txtbxName.Text.Trim(),
                        Pin = txtbxPin.Text,
                        IsKid = true,
                        ParentsUserName = Environment.UserName.ToLower().Trim(),
                        ImageName = imgName,
                    };

                    // The shared context is used under its lock; clearing the change tracker after
                    // SaveChanges stops it from keeping the new user attached.
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        staticClassApplication.ucCustomDbContextObj.Users.Add(user);
                        staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    }

                    UtilityCl.LoadListOfUsersFromDb();
                    // Cleared again after the reload so anything left tracked by it is dropped.
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    }

                    string templateWarning = "";
                    // Index 0 means no template; e.g. SelectedIndex 2 selects _templates[1], and
                    // the bounds check skips an index that has no entry.
                    if (cmbTemplate != null && cmbTemplate.SelectedIndex > 0 && cmbTemplate.SelectedIndex - 1 < _templates.Count)
                    {
                        var chosenTemplate = _templates[cmbTemplate.SelectedIndex - 1];
                        var payload = SeldeTro.BusinessLogic.RuleTemplateService.Deserialize(chosenTemplate.PayloadJson);

                        // A cap violation only becomes the warning text; the template is still
                        // applied.
                        var capViolation = SeldeTro.BusinessLogic.RuleTemplateService.FreeCapViolation(payload);
                        if (capViolation != null)
                            templateWarning = capViolation;

                        var target = user;
                        List<(User, bool)> applied = null;
                        // Apply runs on the thread pool so the form stays responsive; the result
                        // is captured through the closure and read after the await.
                        await Task.Run(() => applied = SeldeTro.BusinessLogic.RuleTemplateService.Apply(payload, new List<User> { target }, true));

                        // A failed apply replaces any cap warning, since only one message is
                        // shown.
                        if (applied == null || applied.Count == 0 || !applied[0].Item2)
                            templateWarning = L.Get("RuleTemplateApplyFailed");
                    }

                    // Iterates over a ToList copy because disposing a card removes it from the
                    // Controls collection being read. Then one card is built for each kid in the
                    // reloaded list.
                    foreach (Control card in staticClassApplication.ParentHomeflpKids.Controls.Cast<Control>().ToList()) card.Dispose();
                    foreach (var userK in staticClassApplication.liUsers.Where(u => u.IsKid).ToList())
                    {
                        var kid = staticClassApplication.liUsers.FirstOrDefault(x => x.Id == userK.Id);
                        if (kid == null)
                            continue;

                        var kidCard = new ucKidCompact(kid);
                        staticClassApplication.ParentHomeflpKids.Controls.Add(kidCard);
                    }

                    // Success shows for 600 ms and a warning for 1400 ms before Close, giving the
                    // longer message time to be read.
                    if (string.IsNullOrEmpty(templateWarning))
                    {
                        lblSaveStatus.Text = L.Get("ChildPinCreatingProfileInertia");
                        await Task.Delay(600);
                    }
                    else
                    {
                        lblSaveStatus.Text = templateWarning;
                        await Task.Delay(1400);
                    }

                    Close();
                }
                catch (Exception ex)
                {
                    // Any failure in saving, reloading, applying or rebuilding lands here and the
                    // form stays open; a failure after SaveChanges leaves the saved user in place.
                    staticClassApplication.logger?.Fatal(ex, "btnSave_Click failed");
                    lblSaveStatus.Text = L.Get("KidAddingFailed");
                }
            }
            finally
            {
                // Also runs after Close on the success path.
                btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the "Rule template" label and picker below label6 when rule
        /// templates exist, and moves the input panel down to make room.
        /// </summary>
        private void BuildTemplatePickerRow()
        {
            try
            {
                _templates = SeldeTro.BusinessLogic.RuleTemplateStore.GetAll();
                // With no templates, cmbTemplate stays null, Save skips the template step, and the
                // layout is unchanged.
                if (_templates.Count == 0)
                    return;

                // LogicalToDeviceUnits scales the pixel gaps to the form's DPI.
                var gap = LogicalToDeviceUnits(8);

                var lblTemplate = new Label();
                lblTemplate.AutoSize = true;
                lblTemplate.Text = "Rule template (optional):";
                lblTemplate.Font = label3.Font;
                lblTemplate.ForeColor = label3.ForeColor;
                lblTemplate.Left = txtbxConfirmPin.Left;
                lblTemplate.Top = label6.Bottom + LogicalToDeviceUnits(10);
                Controls.Add(lblTemplate);

                cmbTemplate = new ComboBox();
                cmbTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbTemplate.Font = txtbxConfirmPin.Font;
                cmbTemplate.Left = txtbxConfirmPin.Left;
                cmbTemplate.Width = txtbxConfirmPin.Width;
                cmbTemplate.Top = lblTemplate.Bottom + LogicalToDeviceUnits(4);

                cmbTemplate.Items.Add("(none)");
                foreach (var t in _templates)
                    cmbTemplate.Items.Add(t.Name);
                cmbTemplate.SelectedIndex = 0;

                toolTip1.SetToolTip(cmbTemplate, "Apply a rule template to the new child account");
                Controls.Add(cmbTemplate);

                // The input panel moves down until it sits the gap below the picker, e.g. picker
                // bottom 100, gap 8, panel top 56 gives a shift of 52; the footer panel is made
                // taller by the same amount.
                var shift = cmbTemplate.Bottom + gap - flowLayoutPanel5.Top;
                flowLayoutPanel5.Top = flowLayoutPanel5.Top + shift;
                flowLayoutPanel8.Height = flowLayoutPanel8.Height + shift;
            }
            catch (Exception ex)
            {
                // The form stays usable without a picker; if the failure came after the combo was
                // created, Save can still read a template from it.
                staticClassApplication.logger.Error("BuildTemplatePickerRow failed: " + ex.Message);
            }
        }

        //Close form
        private void frmAddKid_FormClosed(object sender, FormClosedEventArgs e)
        {
            LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void txtbxPin_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through; any other non-digit key is
            // swallowed and explained in the status label.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                lblSaveStatus.ForeColor = Color.Red;
                lblSaveStatus.Text = L.Get("ChildPinDigitsOnly");

                if (pinInputTimer == null)
                {
                    pinInputTimer = new System.Windows.Forms.Timer();
                    pinInputTimer.Interval = 2000;
                    pinInputTimer.Tick += pinInputTimer_Tick;
                }

                // Stop then Start restarts the 2000 ms countdown, so the message stays two seconds
                // after the last rejected key.
                pinInputTimer.Stop();
                pinInputTimer.Start();
            }
        }

        private void pinInputTimer_Tick(object sender, EventArgs e)
        {
            lblSaveStatus.Text = "";
            pinInputTimer.Stop();
        }

        // The footer brand link opens the product's website (the address the help view's "visit website" opens).
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UseShellExecute hands the link to the system's default handler; a failure is only
            // logged.
            try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://vendor-site.example") { UseShellExecute = true }); }
            catch (Exception ex) { staticClassApplication.logger?.Error("linkLabel2: " + ex.Message); }
        }

        #endregion
    }
}
