/*
 * Edits a user's name and custom identifier in a dialog. The constructor that takes a user fills
 * the designer text boxes. On Load, every designer control is removed and replaced by a WPF
 * EditNameView hosted in an ElementHost. That view's Completed event, or the plain-field save in
 * btnEdit_Click, closes the dialog with OK. Labels are re-localized whenever the shared culture
 * changes, and the form unsubscribes when it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEditName : Form
    {
        public BusinessLogic.User usr;

        private System.Windows.Forms.Integration.ElementHost _wpfHost;
        private SeldeTro.Dashboard.EditName.EditNameView _wpfView;
        private bool _wpfHosted;

        private void frmEditName_Load(object sender, EventArgs e)
        {
            // The flag stops a second Load from rebuilding the hosted view over the first.
            if (!_wpfHosted) HostWpfView();
        }

        private void HostWpfView()
        {
            // The controls are copied into a list first, so the loop below is not removing items
            // from the collection it is enumerating.
            List<Control> existing = new List<Control>();
            foreach (Control c in Controls)
            {
                existing.Add(c);
            }
            foreach (Control c in existing)
            {
                Controls.Remove(c);
            }

            // usr must be assigned before Load; the parameterless constructor leaves it null, and
            // it is passed on as is.
            _wpfView = new SeldeTro.Dashboard.EditName.EditNameView(usr);
            _wpfView.Completed += OnSaveCompleted;
            _wpfHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Child = _wpfView
            };
            Controls.Add(_wpfHost);
            _wpfHosted = true;
        }

        private void LocalizeUi()
        {
            label4.Text = L("AllFields");
            label1.Text = L("Name");
            label2.Text = L("CustomIdentifier");
            btnSave.Text = L("Update");
            toolTip1.SetToolTip(txtbxName, L("Name"));
            toolTip1.SetToolTip(txtbxCustomIdentifier, L("CustomIdentifier"));
        }

        public frmEditName()
        {
            InitializeComponent();
            LocalizeUi();
            SeldeTro.Localization.LocalizationManager.CultureChanged += _cultureHandler;
            // Unsubscribing on close stops the static event from keeping this closed form alive.
            FormClosed += (s, e) => SeldeTro.Localization.LocalizationManager.CultureChanged -= _cultureHandler;
        }
        public frmEditName(BusinessLogic.User user) : this()
        {
            usr = user;
            txtbxName.Text = user?.Name ?? "";
            txtbxCustomIdentifier.Text = user?.CustomIdentifier ?? "";
        }

        /// <summary>The view (or the plain fields) saved: the dialog closes with OK.</summary>
        private void OnSaveCompleted(object? sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The plain fields' save, as the hosted view saves: the name is required, an empty identifier is none.</summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (usr == null || string.IsNullOrWhiteSpace(txtbxName.Text))
            {
                // A null user or a blank name only shows the localized "AllFields" text; nothing
                // is saved and the dialog stays open.
                lblSaveStatus.Text = L("AllFields");
                return;
            }
            usr.Name = txtbxName.Text.Trim();
            // A blank identifier is stored as null, so "  " becomes null and " A1 " becomes "A1".
            usr.CustomIdentifier = string.IsNullOrWhiteSpace(txtbxCustomIdentifier.Text) ? null : txtbxCustomIdentifier.Text.Trim();
            usr.ProfileModifiedUtc = DateTime.UtcNow;
            // The lock serializes use of the shared context. Clearing the tracker afterwards
            // detaches usr, so later updates start from an empty tracker.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.Users.Update(usr);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
            OnSaveCompleted(this, EventArgs.Empty);
        }

        private void btnEdit_MouseEnter(object sender, EventArgs e) => btnSave.BackColor = System.Drawing.Color.FromArgb(210, 224, 245);

        private void btnEdit_MouseLeave(object sender, EventArgs e) => btnSave.BackColor = System.Drawing.Color.FromArgb(235, 241, 250);

        private static string L(string k) => SeldeTro.Localization.L.Get(k);
        private void _cultureHandler(object? s, EventArgs e)
        {
            if (IsDisposed) return;
            // CultureChanged may be raised off the UI thread, so BeginInvoke runs LocalizeUi on
            // the form's own thread.
            if (InvokeRequired) BeginInvoke(LocalizeUi); else LocalizeUi();
        }
    }
}
