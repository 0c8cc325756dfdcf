/*
 * Shows a working-hours editor inside a WinForms dialog. The constructor builds the designer
 * controls, hides them and fills the form with a WPF EditHoursView for the given user, hosted in
 * an ElementHost. The hidden controls still get localized texts, once at construction and again on
 * each culture change, moved to the UI thread when needed. When the view raises Completed, the
 * dialog ends with DialogResult.OK and closes. The culture subscription lasts from construction
 * until FormClosed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmConfigureWorkingHours : Form
    {
        private User _user;
        private bool _dontaskpwd;
        private System.Windows.Forms.Integration.ElementHost? _host;
        private SeldeTro.Dashboard.EditHours.EditHoursView? _view;

        private void LocalizeUi()
        {
            Text = Localization.L.Get("Working Hours Configuration");
            label12.Text = Localization.L.Get("Please specify the working hours for each employee.");
            label1.Text = Localization.L.Get("Daily Normal Working Hours:");
            label4.Text = Localization.L.Get("Weekly Normal Working Hours:");
            label6.Text = Localization.L.Get("Monthly Normal Working Hours:");
            label5.Text = Localization.L.Get("Weekly Days:");
            label2.Text = Localization.L.Get("Normal Working Template:");
            label3.Text = Localization.L.Get("Not Used");
            chkSaturday.Text = Localization.L.Get("Saturday");
            chkMonday.Text = Localization.L.Get("Monday");
            chkTuesday.Text = Localization.L.Get("Tuesday");
            chkWednesday.Text = Localization.L.Get("Wednesday");
            chkThursday.Text = Localization.L.Get("Thursday");
            chkFriday.Text = Localization.L.Get("Friday");
            chkSunday.Text = Localization.L.Get("Sunday");
            label9.Text = Localization.L.Get("Shift 1");
            label10.Text = Localization.L.Get("Start");
            label11.Text = Localization.L.Get("End");
            label13.Text = Localization.L.Get("Shift 2");
            label7.Text = Localization.L.Get("Employee Resume Period:");
            label8.Text = Localization.L.Get("Days of the Month:");
            btnSave.Text = Localization.L.Get("Save");
            btnCancel.Text = Localization.L.Get("Cancel");
        }

        private void HostWpfView()
        {
            // Only pnlMain is in Controls at this point, so hiding it hides every designer
            // control. The loop runs before the host is added, so the host stays visible.
            foreach (Control control in Controls)
            {
                control.Visible = false;
            }
            _view = new SeldeTro.Dashboard.EditHours.EditHoursView(_user);
            // Every Completed raise is passed on as OK, so the dialog result from the view is
            // always OK.
            _view.Completed += (s, _) => OnViewCompleted(s, true);
            _host = new ElementHost { Dock = DockStyle.Fill };
            _host.Child = _view;
            Controls.Add(_host);
            _host.BringToFront();
        }

        public frmConfigureWorkingHours(User user, bool dontaskpwd)
        {
            _user = user;
            _dontaskpwd = dontaskpwd;
            // InitializeComponent must run before HostWpfView and LocalizeUi, because both use the
            // controls it creates.
            InitializeComponent();
            AutoScroll = true;
            HostWpfView();
            LocalizeUi();
            Localization.LocalizationManager.CultureChanged += OnCultureChanged;
            // Removing the handler on close stops later culture changes from reaching this closed
            // form.
            FormClosed += (_, __) => Localization.LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void frmConfigureWorkingHours_Load(object? sender, EventArgs e)
        {
            UtilityCl.FitFormToScreen(this);
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            // A culture change after disposal would touch disposed controls, so it is ignored.
            if (IsDisposed) return;
            // BeginInvoke queues the update on the UI thread when the event is raised from another
            // thread.
            if (InvokeRequired) BeginInvoke(new Action(LocalizeUi)); else LocalizeUi();
        }
        private void OnViewCompleted(object? sender, bool ok)
        {
            DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }
    }
}
