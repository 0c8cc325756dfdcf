/*
 * Edit-pin dialog that, once loaded, swaps its designer controls for a WPF EditPinView inside an
 * ElementHost and passes it the form's usr. When the view raises Completed, the form closes with
 * an OK result. Label and button texts come from L.Get at construction and again on each culture
 * change, marshalled to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.EditPin;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmEditPin : Form
    {
        /// <summary>
        /// Must be set before the form loads, because HostWpfView passes it to EditPinView then.
        /// </summary>
        public User usr;

        private System.Windows.Forms.Integration.ElementHost? _wpfHost;
        private EditPinView? _wpfView;
        /// <summary>
        /// Guards HostWpfView so that a second Load does not host the view twice.
        /// </summary>
        private bool _wpfHosted;

        public frmEditPin()
        {
            InitializeComponent();
            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            Load += OnLoad;
            // Unsubscribes on close so the static event stops referencing this form and calling
            // into it.
            FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void OnLoad(object? s, EventArgs e) => HostWpfView();

        private void HostWpfView()
        {
            if (_wpfHosted) return;
            // Copies Controls into a list first, because removing items from the collection while
            // enumerating it would break the foreach.
            var existing = new List<Control>();
            foreach (Control c in Controls) existing.Add(c);
            foreach (Control c in existing) Controls.Remove(c);
            _wpfView = new EditPinView(usr);
            _wpfView.Completed += OnSaveCompleted;
            _wpfHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = _wpfView };
            Controls.Add(_wpfHost);
            _wpfHosted = true;
        }

        private void OnSaveCompleted(object? sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void LocalizeUi()
        {
            Text = L.Get("Edit Pin");
            label1.Text = L.Get("Current Pin");
            label2.Text = L.Get("New Pin");
            label3.Text = L.Get("Confirm Pin");
            label4.Text = L.Get("4 - 8 Characters");
            label9.Text = L.Get("The pin needs to match.");
            label5.Text = L.Get("Numerics");
            label6.Text = L.Get("Alphabets");
            btnSave.Text = L.Get("SAVE");
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            // The culture can change after the form is disposed, so the update is skipped for
            // controls that no longer exist.
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(LocalizeUi);
                return;
            }

            LocalizeUi();
        }
    }
}
