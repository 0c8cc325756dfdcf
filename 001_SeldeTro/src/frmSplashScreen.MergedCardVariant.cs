/*
 * Runs a first-start setup form: the constructor fits the admin card mask to its container,
 * localizes every label, and re-localizes whenever the culture changes, marshalling to the UI
 * thread when needed. On load the form is kept hidden or transparent while panels merge and the
 * login layout is prepared. The stored ShowSplashScreenAgain flag then decides whether the step
 * panels stay visible, after which employees load and bootstrap finishes. Closing is refused until
 * all three step flags are set, and only then is the flag persisted as false.
 * AnimateAccountsSizeAsync tweens the admin card's colors and widths between two user modes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using SeldeTro.BusinessLogic;
using static SeldeTro.staticClassApplication;
using SeldeTro.Utility;
using KaizenModel;

namespace SeldeTro
{
    public partial class frmSplashScreen : Form
    {
        /// <summary>
        /// Reset to false on each load.
        /// </summary>
        private bool startedMergedAccountsAnimation = false;
        /// <summary>
        /// Each tick recolors the accounts status label and stops the timer, so every start yields
        /// a single recolor 500 ms later.
        /// </summary>
        private readonly System.Windows.Forms.Timer _accountsStatusTimer = new();

        public frmSplashScreen()
        {
            this.InitializeComponent();

            InitMergedAccountsPanel();
            LocalizeUi();

            // The handler is held in a local so the identical delegate can be removed on
            // FormClosed. The IsDisposed check skips late notifications, and BeginInvoke moves
            // calls from other threads onto the UI thread.
            EventHandler onCultureChanged = (_, __) =>
            {
                if (IsDisposed)
                    return;
                if (InvokeRequired)
                    BeginInvoke(new Action(LocalizeUi));
                else
                    LocalizeUi();
            };
            Localization.LocalizationManager.CultureChanged += onCultureChanged;
            // Unsubscribing here stops the localization manager, reached through its type, from
            // keeping a reference to a closed form.
            this.FormClosed += (_, __) =>
                Localization.LocalizationManager.CultureChanged -= onCultureChanged;
        }

        private async void frmSplashScreen_Load(object sender, EventArgs e)
        {

            logger.Info("Start Application");

            UtilityCl.ApplyHandCursorToInteractiveControls(this);

            ApplyGregorianEnglishDigits();

            _accountsStatusTimer.Interval = 500;
            _accountsStatusTimer.Tick += (_, __) =>
            {
                _lblAccountsStatus.ForeColor = Color.FromArgb(57, 212, 195);
                _accountsStatusTimer.Stop();
            };

            startedMergedAccountsAnimation = false;


            _accountsMode = UserMode.Small;

            ApplyUserMode(_accountsMode);

            // Hiding the form first lets the panel merge happen off screen. Zero opacity then lets
            // it become visible and lay out without being seen.
            this.Visible = false;

            MergeAccountsPanelsForAnimation();

            this.Opacity = 0;
            this.Visible = true;
            // The first call sets _loginWindowPredicted, so the repeat call after PerformLayout
            // returns at once.
            PredictLoginWindowAppearance();

            // A label whose parent is not a FlowLayoutPanel passes null to CenterFieldGroup.
            foreach (var lbl in _fieldLabelsName.Concat(_fieldLabelsPin).Concat(_fieldLabelsConfirm))
                CenterFieldGroup(lbl.Parent as FlowLayoutPanel ?? null!);

            flpStep1.PerformLayout();
            PredictLoginWindowAppearance();

            // When the flag is true, all steps are shown, step 1 is marked complete and the
            // restriction button is hidden. Otherwise the step panels that
            // PredictLoginWindowAppearance just made visible are hidden again and the restriction
            // button is enabled.
            if(Convert.ToBoolean(loggedUserObj.ShowSplashScreenAgain))
            {
                flpStep1.Visible = true;
                flpStep2.Visible = true;
                flpStep3.Visible = true;
                step1Complete = true;
                _nameLabel = _fieldLabelsName[0];
                _pinLabel = _fieldLabelsPin[0];
                _confirmLabel = _fieldLabelsConfirm[0];
                btnRestriction.Visible = false;
            }
            else
            {
                flpStep1.Visible = false;
                flpStep2.Visible = false;
                flpStep3.Visible = false;
                btnRestriction.Enabled = true;
            }

            RelocalizeAccountsAndStep3();

            // Pumps pending messages so the visibility and text changes are processed before setup
            // is awaited.
            Application.DoEvents();
            await RunSetupAsync();
        }
        private void frmSplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled with a warning unless all three step flags are true.
            if (!step1Complete || !step2Complete || !step3Complete)
            {
                e.Cancel = true;
                MessageBox.Show(L("Frm.Splash.Close.Incomplete"), L("Frm.Splash.Close.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The shared lock serializes this short-lived context with other code locking the same
            // object. Update attaches loggedUserObj, and Clear detaches tracked entities after
            // saving.
            lock (ucCustomDbContextObjLock)
            {
                using var db = new CustomDbContext();
                loggedUserObj.ShowSplashScreenAgain = false;
                db.loggedUsers.Update(loggedUserObj);
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
        }

        /// <summary>
        /// Makes PredictLoginWindowAppearance run at most once per form instance.
        /// </summary>
        private volatile bool _loginWindowPredicted;

        private void PredictLoginWindowAppearance()
        {
            if (_loginWindowPredicted)
                return;
            _loginWindowPredicted = true;

            _nameLabel = _fieldLabelsName[0];
            _pinLabel = _fieldLabelsPin[0];
            _confirmLabel = _fieldLabelsConfirm[0];
            btnRestriction.Visible = false;
            // Index 0 of each group is kept; every later label is blanked and hidden. The pin and
            // confirm lists are indexed by the name list's count.
            for (int i = 1; i < _fieldLabelsName.Count; i++)
            {
                _fieldLabelsName[i].Text = "";
                _fieldLabelsName[i].Visible = false;
                _fieldLabelsPin[i].Text = "";
                _fieldLabelsPin[i].Visible = false;
                _fieldLabelsConfirm[i].Text = "";
                _fieldLabelsConfirm[i].Visible = false;
            }

            flpStep1.Visible = true;
            flpStep2.Visible = true;
            flpStep3.Visible = true;
            step1Complete = true;
        }

        #region Accounts Merge (startup)

        /// <summary>
        /// Read by RelocalizeAccountsAndStep3 to pick mode-specific strings.
        /// </summary>
        private UserMode _accountsMode = UserMode.Small;
        private void frmSplashScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            logger.Info("Close Application");
        }
        #endregion

        private async Task RunSetupAsync()
        {
            // Employees load first, because bootstrap receives both accounts and employees.
            await this.LoadEmployeesAsync();
            await UtilityCl.FinishBootstrapAsync(accounts, employees);
        }

        private async Task AnimateAccountsSizeAsync(UserMode from, UserMode to)
        {
            const int totalMs = Motion.Short4;
            const int frames = Motion.Quintic;

            var fromProps = GetMergedCardProps(from);
            var toProps = GetMergedCardProps(to);

            // All five tweens start together and share the same duration and frame count.
            var fillTask    = Motion.AnimateColorAsync(_lblAdminCardMask, fromProps.Fill,    toProps.Fill,    totalMs, frames);
            var titleTask   = Motion.AnimateColorAsync(_lblAdminCardTitle, fromProps.TitleForeColor, toProps.TitleForeColor, totalMs, frames);
            var taglineTask = Motion.AnimateColorAsync(_lblAdminCardTagline, fromProps.TaglineForeColor, toProps.TaglineForeColor, totalMs, frames);
            var containerTask =  Motion.AnimateValueAsync(
                                                flpAdminCardContainer.Width,
                                                toProps.containerWidth,
                                                Math.Max(1, frames - 1),
                                                v => flpAdminCardContainer.Width = (int)v,
                                                easer: t =>
                                                {
                                                    double target = toProps.containerWidth;
                                                    return t * (target - flpAdminCardContainer.Width) + flpAdminCardContainer.Width;
                                                }
                                                );
            var widthTask = Motion.AnimateValueAsync(
                                                _lblAdminCardMask.Width,
                                                toProps.LabelWidth,
                                                Math.Max(1, frames - 1),
                                                v => _lblAdminCardMask.Width = (int)v,
                                                easer: t =>
                                                {
                                                    double target = toProps.LabelWidth;
                                                    return t * (target - _lblAdminCardMask.Width) + _lblAdminCardMask.Width;
                                                }
                                                );


            // Waits until every color and width tween has finished before any panel restore.
            await Task.WhenAll(fillTask, titleTask, taglineTask, widthTask, containerTask);

            // Panels are restored only on a Large to Small transition.
            if (from == UserMode.Large && to == UserMode.Small)
                RestoreAccountsPanelsAfterAnimation();
        }

        private void SaveUserData(string name, string pin)
        {
            using var db = new CustomDbContext();
            // The name is the lookup key. An existing account is left unchanged, including its
            // pin.
            var acc = db.loggedUsers.FirstOrDefault(a => a.name == name);

            if (acc == null)
            {
                var user = new loggedUser
                {
                    name = name,
                    pin = pin,
                    ShowSplashScreenAgain = false
                };

                // Only a newly created user replaces loggedUserObj.
                loggedUserObj = user;

                db.loggedUsers.Add(user);
                db.SaveChanges();
            }
        }

        private void ApplyModeAwareCopyToStep3(UserMode mode)
        {
            // Any failure is logged by message only, so labels set before the failing line keep
            // their new text.
            try
            {
                string subAccount = ModeStrings.SubAccountSingular(mode);

                label17.Text = ModeStrings.RulesStepHeading(mode);
                label17.ForeColor = AcAdminAccent;

                label18.Text = L("Frm.Splash.Step3.Intro");
                label18.AutoSize = true;

                label19.Text = L("Frm.Splash.Step3.Rule1", subAccount);
                label20.Text = L("Frm.Splash.Step3.Rule2", subAccount);

                btnRestriction.Text = L("Frm.Splash.Step3.Restriction");
            }
            catch (Exception ex)
            {
                logger.Error("ApplyModeAwareCopyToStep3: " + ex.Message);
            }
        }

        private void InitMergedAccountsPanel()
        {
            int cardW = flpAdminCardContainer.Width;
            int cardH = flpAdminCardContainer.Height;
            // Sizes the mask to fill the container at its origin with no margin.
            _lblAdminCardMask.Size = new Size(cardW, cardH);
            _lblAdminCardMask.Margin = new Padding(0);
            _lblAdminCardMask.Location = new Point(0, 0);
        }

        private void RelocalizeAccountsAndStep3()
        {
            try
            {
                // The mode is read once so every string in this pass comes from the same mode.
                var mode = _accountsMode;

                _lblAccountsTitle.Text = L("Frm.Splash.AccountsPanel.Title");
                _lblAccountsIntro.Text = ModeStrings.AccountsPanelIntro(mode);
                _lblAdminCardTitle.Text = L("Frm.Splash.AccountsPanel.AdminTitle");
                _lblAdminCardTagline.Text = ModeStrings.AdminTagline(mode);
                // Upper-casing uses the invariant culture, so the result does not depend on the
                // current culture.
                _lblSubCardTitle.Text = ModeStrings.SubAccountSingularTitle(mode).ToUpperInvariant();
                _lblSubCardTagline.Text = ModeStrings.SubAccountTagline(mode);
                _lblAccountsHint.Text = ModeStrings.AccountsHintAddMore(mode);
                _btnAccountsContinue.Text = L("Frm.Splash.Login.Continue");

                foreach (var lbl in _fieldLabelsName)
                    lbl.Text = L("Frm.Splash.Field.Name");
                foreach (var lbl in _fieldLabelsPin)
                    lbl.Text = L("Frm.Splash.Field.Pin");
                foreach (var lbl in _fieldLabelsConfirm)
                    lbl.Text = L("Frm.Splash.Field.Confirm");

                ApplyModeAwareCopyToStep3(mode);
            }
            catch (Exception ex)
            {
                logger.Error("RelocalizeAccountsAndStep3: " + ex.Message);
            }
        }

        /// <summary>
        /// Both overloads forward to the localization lookup; the second one fills format
        /// arguments.
        /// </summary>
        private static string L(string key) => SeldeTro.Localization.L.Get(key);
        private static string L(string key, params object[] args) => SeldeTro.Localization.L.Get(key, args);

        /// <summary>
        /// Called from the constructor and on every culture change; the remaining text is delegated
        /// to RelocalizeAccountsAndStep3.
        /// </summary>
        private void LocalizeUi()
        {
            _lblAdminCardMask.Text  = L("Frm.Splash.AppName");
            label1.Text              = L("Frm.Splash.Login.EnterPin");

            RelocalizeAccountsAndStep3();
        }
    }
}
