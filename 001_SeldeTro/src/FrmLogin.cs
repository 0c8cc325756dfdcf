using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Auth;
using Label = System.Windows.Forms.Label;

namespace SeldeTro
{
    public partial class FrmLogin : Form
    {
        // WPF login host. The WinForms login is built lazily as a fallback
        // when WPF is unreachable or the lock form is visible.
        // Typed by their base: a field of a WPF/ElementHost type stops Mono loading the form.
        private Control? _wpfHost;
        private dynamic? _wpfView;
        private bool _wpfHosted;

        // Controls of the WinForms fallback, created by BuildWinFormsFallbackUi().
        private ComboBox? _fbCombo;
        private TextBox? _fbPin;
        private Label? _fbStatus;

        /// <summary>
        /// The combo shows Display through ToString while Id identifies the chosen user.
        /// </summary>
        private sealed class FbUser
        {
            public int Id;
            public string Display = "";

            public override string ToString() => Display;
        }

        public FrmLogin()
        {
            InitializeComponent();
            HostWpfLogin();
        }

        /// <summary>WPF runs only on an STA thread of a runtime that has its assemblies.</summary>
        private static bool IsWpfReachableOnThisThread()
        {
            if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA) return false;
            try { return Type.GetType("System.Windows.Application, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null; }
            catch { return false; }
        }

        private void OnWpfLoggedIn(object? sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SetFbStatus(string message)
        {
            if (_fbStatus != null) _fbStatus.Text = message;
        }

        /// <summary>The plain login: user, PIN, log in, forgot PIN, status line; admins first as in LoginView.</summary>
        private void BuildWinFormsFallbackUi()
        {
            Controls.Clear();
            _fbCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(24, 44), Width = 360 };
            foreach (var u in (staticClassApplication.liUsers ?? new List<User>()).OrderByDescending(u => !u.IsKid).ThenBy(u => u.Name))
                _fbCombo.Items.Add(new FbUser { Id = u.Id, Display = u.Name + (u.IsKid ? "" : "  " + Localization.L.Get("Auth_Login_AdminSuffix")) });
            if (_fbCombo.Items.Count > 0) _fbCombo.SelectedIndex = 0;
            _fbPin = new TextBox { Location = new System.Drawing.Point(24, 104), Width = 120, MaxLength = 4, UseSystemPasswordChar = true };
            var login = new Button { Text = "Log in", Location = new System.Drawing.Point(24, 176), AutoSize = true };
            var forgot = new LinkLabel { Text = "Forgot PIN?", Location = new System.Drawing.Point(24, 140), AutoSize = true };
            _fbStatus = new Label { Location = new System.Drawing.Point(24, 216), Size = new System.Drawing.Size(360, 60) };
            login.Click += (_, _) => FallbackLogin();
            forgot.LinkClicked += async (_, _) => await FallbackForgotPin();
            _fbPin.KeyDown += (_, e) => { if (e.KeyCode == Keys.Enter) FallbackLogin(); };
            AcceptButton = login;
            Controls.AddRange(new Control[] { new Label { Text = "User", Location = new System.Drawing.Point(24, 20), AutoSize = true }, _fbCombo,
                new Label { Text = "PIN", Location = new System.Drawing.Point(24, 80), AutoSize = true }, _fbPin, forgot, login, _fbStatus });
        }

        /// <summary>The same check as LoginView: the chosen user's PIN; a match becomes the logged-in user.</summary>
        private void FallbackLogin()
        {
            int selectedId = (_fbCombo?.SelectedItem as FbUser)?.Id ?? 0;
            string pin = (_fbPin?.Text ?? "").Trim();
            if (selectedId <= 0) { SetFbStatus(Localization.L.Get("Auth_Status_SelectUserFirst")); return; }
            if (string.IsNullOrEmpty(pin)) { SetFbStatus(Localization.L.Get("Auth_Status_EnterPin")); return; }
            User? user = staticClassApplication.liUsers?.FirstOrDefault(c => c.Id == selectedId && c.Pin == pin);
            if (user == null) { SetFbStatus(Localization.L.Get("Auth_Status_InvalidUserOrPin")); return; }
            staticClassApplication.CurrentLoggedInUser = user;
            LINQtoSQLClassesDataContext.fldstrLoggedInUserName = user;
            staticClassApplication.currentActiveUserId = user.Id;
            staticClassApplication.RememberMemberAutoLogin(user.Id);
            OnWpfLoggedIn(this, EventArgs.Empty);
        }

        /// <summary>Hosts the WPF login view, falling back to the WinForms UI when WPF cannot be used.</summary>
        private void HostWpfLogin()
        {
            // Any failure while building the WPF host, not just an unreachable WPF, ends in the
            // WinForms fallback, so the form always gets a login UI.
            try
            {
                // With the lock form showing, the login is raised to topmost so it stays reachable
                // above it.
                if (staticClassApplication.LockFormVisible) TopMost = true;

                if (staticClassApplication.LockFormVisible || !IsWpfReachableOnThisThread())
                {
                    BuildWinFormsFallbackUi();
                    return;
                }

                // Controls are copied to a list first because removing from Controls while
                // enumerating it would invalidate the enumeration.
                var existing = new List<Control>();
                foreach (Control control in Controls) existing.Add(control);
                foreach (var control in existing) Controls.Remove(control);

                HostLoginView();
            }
            catch (Exception)
            {
                BuildWinFormsFallbackUi();
            }
        }

        /// <summary>The WPF lines on their own: where WPF is missing (Mono) this method fails to load and the caller's catch runs.</summary>
        private void HostLoginView()
        {
            var view = new LoginView();
            _wpfView = view;
            view.LoggedIn += OnWpfLoggedIn;
            _wpfHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = view
            };
            Controls.Add(_wpfHost);
        }

        private async Task FallbackForgotPin()
        {
            // With no selection or a non-FbUser item the id becomes 0, and the method returns
            // quietly unless a user with that id exists.
            int selectedId = (_fbCombo?.SelectedItem as FbUser)?.Id ?? 0;
            User? user = staticClassApplication.liUsers?.FirstOrDefault(u => u.Id == selectedId);
            if (user == null) return;

            var (_, message) = await ForgotPinHelper.SendPinAsync(user);
            SetFbStatus(message);
        }
    }
}
