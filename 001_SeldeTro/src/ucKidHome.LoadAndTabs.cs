/*
 * Loads one kid's data into this home control and switches the tab views that show it. ReloadData
 * takes the user in staticClassApplication.CurrentLoggedInUser, checks that the viewer may see
 * them, fills the header labels and then initializes each tab view in turn, covering the work with
 * the loading overlay. ShowTabByName hides every tab panel, shows the chosen one with its title,
 * and stores in _reloadActiveTab how to refresh that tab, which ReloadData calls at its end. The
 * Back icon walks from any tab to the TITLE view, then to MY RULES, then out of the kid home.
 * ReorderTabs rebuilds the tab-icon strip from the current user's Employee and Profile settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        /// <summary>
        /// The Load event is async void, so an exception thrown inside ReloadData escapes to the UI
        /// thread rather than to any caller.
        /// </summary>
        private async void ucKidHome_Load(object sender, EventArgs e)
        {
            await ReloadData(3);
        }

        /// <summary>
        /// Each step reaches the controls through InvokeAsync or InvokeIfRequired, and each awaited
        /// step finishes before the next begins. The loading overlay stays up until HideLoading
        /// runs at the end or on an early return. Only jCallMakeKidHome == 1 rebuilds the tab strip
        /// here; every call in this file passes 3, so that step then falls to ShowLoading.
        /// </summary>
        public async Task ReloadData(int jCallMakeKidHome)
        {
            ShowLoading();
            // The 300 ms pause gives the overlay time to paint. The control may be closed during
            // the pause, so the next check stops before any disposed control is touched.
            await Task.Delay(300);

            if (this.IsDisposed == true)
                return;

            // The day timer is paused so it cannot tick while the kid's data is being swapped. It
            // is re-enabled before the tabs are initialized and again in HideLoading, so every early return below also
            // restarts it.
            ucProfile.timerDay.Enabled = false;
            await Task.Delay(100); // give timer time to finish any in-flight Tick

            // ✅ ViewGrant model: check if current user has permission to view this kid
            User kidUser = staticClassApplication.CurrentLoggedInUser;

            // With no user selected there is nothing to load; the message is shown and the overlay
            // is hidden.
            if (kidUser == null)
            {
                Utils.ShowLongMessage(
                    L.Get("msg.kid.not_found"), L.Get("msg.kid.new_page"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                HideLoading();
                return;
            }

            int kidId = kidUser.Id;
            // The viewer id is only used in the kid branch of the permission check below.
            int viewerId = GetCurrentViewerId();

            // The check depends on the user's kind. For a kid, the viewer needs staff read
            // permission on that kid, checked with the kid's id and the viewer's id. For any other
            // user, only the user's own self-view grant is checked.
            bool allowed = kidUser.IsKid
                ? LINQtoSQLClassesDataContext.IsStaffReadAllowed(kidId, viewerId)
                : BusinessLogic.ViewGrantStore.SelfViewAllowedByUserId(kidId);

            // When access is refused, nothing about the user has been shown or stored yet: usr and
            // the labels still hold the previous user.
            if (!allowed)
            {
                MessageBox.Show(
                    L.Get("msg.generic_no_permission"), L.Get("ucKidHome.ucKidHome_Load.No_Permission"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                HideLoading();
                return;
            }

            // The 10-second refresh (ReloadDataAsync) reloads the user shown here.
            usr = kidUser;

            // L.Get puts the name into the localized text; a user named Ana gives the header a
            // text such as "Ana's View", while lblNameUserStats gets the bare name.
            await lblViewingUser.InvokeAsync(() =>
            {
                lblViewingUser.Text = L.Get("ucKidHome.ReloadData._1s_View", kidUser.Name);
                lblNameUserStats.Text = kidUser.Name;
            });

            // SetUserImageAsync sets the header picture first. If the user has an ImageName, the
            // picture is then replaced two lines below with the image
            // staticClassApplication.GetUserImage returns for the user's id.
            await SetUserImageAsync(pbUserStats, kidUser.ImageName);

            // The strip is rebuilt with the new user's Employee and Profile settings before the
            // tabs are filled.
            if (jCallMakeKidHome == 1)
                await UpdateEmployeeModeVisibilityAsync();

            // The loading labels are given the name only after the overlay is already up, so the
            // first frames of the overlay can still show the previous text.
            await lblLoading.InvokeAsync(() =>
                lblLoading.Text = L.Get("ucKidHome.lblLoading.Loading_Kid_0", kidUser.Name));
            await lblLoadingUser.InvokeAsync(() =>
                lblLoadingUser.Text = L.Get("ucKidHome.lblLoadingUser.Kid_0s_User", kidUser.Name));

            // checking if there's a file associated with this user(Refer to ucProfile.cs)
            if (!string.IsNullOrEmpty(kidUser.ImageName))
                await pbUserStats.InvokeAsync(() => pbUserStats.Image = staticClassApplication.GetUserImage(kidUser.Id));

            // If login_close_page currently starts with SetValue, reset it to an empty string.
            // Otherwise, do nothing.
            string loginClosePageSetValue = LINQtoSQLClassesDataContext.GetDBSettingValue("login_close_page");
            // Only a value beginning with "SetValue" is cleared; LeaveToEmployeemode writes such a
            // value. An empty, blank or other value is left untouched, and the database write runs
            // on a pool thread so the UI thread is not blocked.
            if (!string.IsNullOrWhiteSpace(loginClosePageSetValue) && loginClosePageSetValue.StartsWith("SetValue"))
            {
                await Task.Run(() =>
                    LINQtoSQLClassesDataContext.UpdateDBSetting("login_close_page", ""));
            }

            ucProfile.timerDay.Enabled = true;

            // The ten views are initialized one after another on the UI thread in this order, each
            // with the same kidUser; the next starts only when the previous Initialize has
            // returned.
            await ucApplication.InvokeAsync(() => ucApplication.Initialize(kidUser));
            await ucScreenshot.InvokeAsync(() => ucScreenshot.Initialize(kidUser));
            await ucRulesBroken.InvokeAsync(() => ucRulesBroken.Initialize(kidUser));
            await ucWebsite.InvokeAsync(() => ucWebsite.Initialize(kidUser));
            await ucDomain.InvokeAsync(() => ucDomain.Initialize(kidUser));
            await ucProfile.InvokeAsync(() => ucProfile.Initialize(kidUser));
            await ucMyUsage.InvokeAsync(() => ucMyUsage.Initialize(kidUser));
            await ucMyRules.InvokeAsync(() => ucMyRules.Initialize(kidUser));
            await ucAppTitle.InvokeAsync(() => ucAppTitle.Initialize(kidUser));
            await ucZenMode.InvokeAsync(() => ucZenMode.Initialize(kidUser));
            // This refreshes whichever tab was open before the reload. It is null when no tab has
            // been chosen yet or when RULE SETUP is open, and then nothing is refreshed.
            _reloadActiveTab?.Invoke();

            HideLoading();
        }

        /// <summary>
        /// Every exit path of ReloadData ends here, whether it succeeds, finds no user or is
        /// refused permission; the TIME LIMIT tab also calls it once its Initialize task completes.
        /// </summary>
        public void HideLoading()
        {
            this.InvokeIfRequired(() =>
            {
                pnlLoadingOverlay.Visible = false;
                pnlLoading.Visible = false;

                lblLoading.Visible = false;

                // The day timer is enabled again here whatever the reason for hiding the overlay.
                ucProfile.timerDay.Enabled = true;
            });
        }

        /// <summary>
        /// The overlay panel is brought in front of the docked tab panels, since they share the
        /// same area.
        /// </summary>
        public void ShowLoading()
        {
            this.InvokeIfRequired(() =>
            {
                pnlLoading.BringToFront();
                pnlLoadingOverlay.Visible = true;

                pnlLoading.Visible = true;
                lblLoading.Visible = true;

                // Opening the overlay also rebuilds the tab-icon strip for the current user (see
                // ReorderTabs).
                UpdateEmployeeModeVisibility();
            });
        }

        /// <summary>
        /// Returns true in every case. ReloadData is started but not awaited, so the method returns
        /// while the data is still loading behind the overlay.
        /// </summary>
        public bool reloadPage(User user, bool refresh = false)
        {
            // The given user is shown in the kid home in place of the parent's home; the main
            // window's Home goes back to the signed-in account (ReloadKidHomeAsync).
            staticClassApplication.CurrentLoggedInUser = user;
            // The parent's home control is hidden so this control takes its place.
            if (staticClassApplication.ucHomeObj != null) staticClassApplication.ucHomeObj.Visible = false;
            Visible = true;
            BringToFront();
            _ = ReloadData(3);
            return true;
        }

        /// <summary>
        /// Reloads the current user and every tab, exactly as on first load.
        /// </summary>
        private async void pictureBox14_Click(object sender, EventArgs e)
        {
            ShowLoading();
            await ReloadData(3);
        }

        /// <summary>
        /// Resets the header to the default logo with an empty name, then records a
        /// login_close_page value starting with "SetValue". On the next ReloadData that prefix
        /// makes the setting be cleared.
        /// </summary>
        private void LeaveToEmployeemode()
        {
            // Each header control is updated through its own InvokeIfRequired, so the method may
            // be called from any thread.
            pbUserStats.InvokeIfRequired(() => {
                pbUserStats.Image = global::SeldeTro.Properties.Resources.user_logo;
            });
            lblNameUserStats.InvokeIfRequired(() => {
                lblNameUserStats.Text = "";
            });
            lblViewingUser.InvokeIfRequired(() => {
                lblViewingUser.Text = L.Get("ucKidHome.ReloadData._1s_View", "");
            });

            Utils.SetLoginClosePage("SetValue Exit when leaving kid home");
            Utils.ShowLongMessage(
                L.Get("msg.kid.get_back_to_OM"), L.Get("ucKidHome.LeaveToEmployeemode.Get_Back"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The Home icon leaves the kid view.
        /// </summary>
        private void pictureBox13_Click(object sender, EventArgs e)
        {
            LeaveToEmployeemode();
        }


        #region ---------------------------------- Tabs ----------------------------------

        /// <summary>
        /// Holds how to refresh the open tab's view. Each tab case sets it, and ReloadData calls it
        /// after all tabs are initialized.
        /// </summary>
        private Action _reloadActiveTab;

        /// <summary>
        /// Hides all tab panels, then shows the one named by tabName with its view, title text and
        /// colors, and finally sets the title layout through ResizeTabLabel. A name that matches no
        /// case leaves every tab hidden apart from the title bar. The filters below only look at
        /// direct children of this control, not at controls inside panels.
        /// </summary>
        private void ShowTabByName(string tabName)
        {
            // Hide all tabs
            IEnumerable<Panel> results = from c in this.Controls.OfType<Panel>()
                                         where c.Name.Contains("pnlTab")
                                         select c;
            // This loop also hides pnlTabTitle, since its name contains "pnlTab"; it is shown
            // again right after the loops.
            foreach (Panel c in results)
                c.Visible = false;

            // Titles go back to black; the chosen case sets its own color again.
            IEnumerable<Label> resultsLabel = from c in this.Controls.OfType<Label>()
                                              where c.Name.Contains("lbl")
                                              select c;
            foreach (Label c in resultsLabel)
                c.ForeColor = Color.Black;

            // Reset picture size mode
            IEnumerable<PictureBox> resultsPictureBox = from c in this.Controls.OfType<PictureBox>()
                                                        where c.Name.Contains("pb")
                                                        select c;
            // Picture boxes whose names contain "pb" get Normal sizing back before the new tab
            // sets StretchImage.
            foreach (PictureBox c in resultsPictureBox)
                c.SizeMode = PictureBoxSizeMode.Normal;


            // Show correct tab (with its view, which the constructor hid)
            pnlTabTitle.Visible = true;

            // Each case shows its panel and view, sets the title text that ResizeTabLabel and
            // pictureBox16_Click later switch on, and stores its reload action. If the view has
            // not loaded yet, it shows the overlay and starts Initialize on a pool thread without
            // awaiting it.
            switch (tabName)
            {
                // APPLICATIONS and TITLE share pnlTabApplication, so each case shows its own view
                // and hides the other.
                case "pnlTabApplication":
                    {
                        // The loading panel goes behind the docked panels; it is brought forward
                        // again below only if the view still needs to load.
                        pnlLoading.SendToBack();
                        pnlTabApplication.Visible = true;
                        ucAppTitle.Visible = false;
                        ucApplication.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "APPLICATIONS";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucApplication.ReloadData();
                        if (!ucApplication.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            // Task.Run calls Initialize off the UI thread and the result is not
                            // awaited, so the tab is already visible while loading goes on.
                            Task.Run(() => ucApplication.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabWebsite":
                    {
                        pnlTabWebsite.Visible = true;
                        ucWebsite.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "WEBSITES";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucWebsite.ReloadData();
                        if (!ucWebsite.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucWebsite.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabScreenshot":
                    {
                        pnlTabScreenshot.Visible = true;
                        ucScreenshot.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "SCREENSHOTS";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucScreenshot.ReloadData();
                        if (!ucScreenshot.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucScreenshot.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabRulesbroken":
                    {
                        pnlTabRulesbroken.Visible = true;
                        ucRulesBroken.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "RULE BROKEN";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucRulesBroken.ReloadData();
                        if (!ucRulesBroken.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucRulesBroken.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabDomain":
                    {
                        pnlTabDomain.Visible = true;
                        ucDomain.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "DOMAIN BLOCK";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucDomain.ReloadData();
                        if (!ucDomain.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucDomain.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabProfile":
                    {
                        pnlTabProfile.Visible = true;
                        ucProfile.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "RULE SETUP";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = null; // no reload needed, ucProfile auto-syncs on tab switch
                        if (!ucProfile.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucProfile.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabRestriction":
                    {
                        pnlTabRestriction.Visible = true;
                        ucMyRules.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "TIME LIMIT";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucMyRules.ReloadData();
                        // Unlike the other tabs, TIME LIMIT has no IsLoaded check. It shows the
                        // overlay and re-initializes every time it is opened, then hides the overlay.
                        pnlLoading.BringToFront();
                        pnlLoadingOverlay.Visible = true;
                        // Once Initialize completes, whether it succeeded or threw, the
                        // continuation calls HideLoading, which switches to the UI thread through
                        // InvokeIfRequired.
                        Task.Run(() => ucMyRules.Initialize(staticClassApplication.CurrentLoggedInUser)).ContinueWith(_ => HideLoading());
                        break;
                    }
                case "pnlTabMyUsage":
                    {
                        pnlTabMyUsage.Visible = true;
                        ucMyUsage.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "MY USAGE";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucMyUsage.ReloadData();
                        if (!ucMyUsage.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucMyUsage.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                // MY RULES has no side icon; it is reached only from the Back icon after the TITLE
                // view. It shows pnlTabZenMode and reloads ucMyRules.
                case "pnlTabMyRules":
                    {
                        pnlTabZenMode.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "MY RULES";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucMyRules.ReloadData();
                        if (!ucMyRules.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucMyRules.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                // Reached from the Back icon. It reuses pnlTabApplication with ucAppTitle in place
                // of ucApplication, and the only title drawn in black.
                case "pnlTabAppTitle":
                    {
                        pnlTabApplication.Visible = true;
                        ucApplication.Visible = false;
                        ucAppTitle.Visible = true;
                        lblTitle.ForeColor = Color.Black;
                        lblTitle.Text = "TITLE";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucAppTitle.ReloadData();
                        if (!ucAppTitle.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucAppTitle.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
                case "pnlTabZenMode":
                    {
                        pnlTabZenMode.Visible = true;
                        ucZenMode.Visible = true;
                        lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
                        lblTitle.Text = "ZEN MODE";
                        pbTitle.SizeMode = PictureBoxSizeMode.StretchImage;
                        pnlTabTitle.BackColor = Color.White;
                        _reloadActiveTab = () => ucZenMode.ReloadData();
                        if (!ucZenMode.IsLoaded)
                        {
                            pnlLoading.BringToFront();
                            pnlLoadingOverlay.Visible = true;
                            Task.Run(() => ucZenMode.Initialize(staticClassApplication.CurrentLoggedInUser));
                        }
                        break;
                    }
            }

            // Runs after the switch, so the layout follows the title text just set.
            ResizeTabLabel();
        }

        /// <summary>
        /// Back icon. It first moves focus to the open tab's icon, then steps one level back by
        /// title. From a side tab it goes to TITLE, from TITLE to MY RULES, and from MY RULES it
        /// leaves the kid home. For example, WEBSITES focuses pictureBox11 and then opens TITLE.
        /// </summary>
        private void pictureBox16_Click(object sender, EventArgs e)
        {
            // TITLE and MY RULES have no icon of their own, so no focus change is made for them.
            switch (lblTitle.Text)
            {
                case "APPLICATIONS":
                    {
                        pictureBox5.Focus();
                        break;
                    }
                case "WEBSITES":
                    {
                        pictureBox11.Focus();
                        break;
                    }
                case "SCREENSHOTS":
                    {
                        pictureBox12.Focus();
                        break;
                    }
                case "RULE BROKEN":
                    {
                        pictureBox4.Focus();
                        break;
                    }
                case "DOMAIN BLOCK":
                    {
                        pictureBox2.Focus();
                        break;
                    }
                case "RULE SETUP":
                    {
                        pictureBox10.Focus();
                        break;
                    }
                case "TIME LIMIT":
                    {
                        pictureBox8.Focus();
                        break;
                    }
                case "MY USAGE":
                    {
                        pictureBox6.Focus();
                        break;
                    }
                case "ZEN MODE":
                    {
                        pictureBox7.Focus();
                        break;
                    }
            }

            // Any title other than TITLE or MY RULES, including a side-tab title, leads to the
            // TITLE view.
            if (!lblTitle.Text.Equals("TITLE") && !lblTitle.Text.Equals("MY RULES"))
            {
                ShowTabByName("pnlTabAppTitle");
                _reloadActiveTab = () => ucAppTitle.ReloadData();
                return;
            }

            // Only TITLE reaches this test, and it moves on to MY RULES.
            if (!lblTitle.Text.Equals("MY RULES"))
            {
                ShowTabByName("pnlTabMyRules");
                _reloadActiveTab = () => ucMyRules.ReloadData();
                return;
            }

            // Only MY RULES reaches this point.
            LeaveToEmployeemode();
        }


        #region --- Title label ---
        /// <summary>
        /// Sets the title bar layout from lblTitle.Text; any text not listed leaves the layout
        /// unchanged. The underline panel1 follows lblTitle's X and sits 19 px below pbTitle's top.
        /// With the designer's pbTitle at Y 5, that gives Y 24.
        /// </summary>
        private void ResizeTabLabel()
        {
            // Resize the title and adjust the position
            switch (lblTitle.Text)
            {
                // The TITLE view shows the current user's own image, from
                // staticClassApplication.GetUserImage, as the title icon.
                case "TITLE":
                    {
                        pbTitle.Image = staticClassApplication.GetUserImage(staticClassApplication.CurrentLoggedInUser.Id);
                        pbTitle.Size = new Size(22, 22);
                        lblTitle.ForeColor = Color.Black;
                        lblTitle.Location = new Point(43, 4);
                        panel1.Visible = true;
                        // With lblTitle moved to (43, 4), the underline goes to (43, 24).
                        panel1.Location = new Point(lblTitle.Location.X, (pbTitle.Location.Y + 19));

                        lblTitleUserStats.Location = new Point(33, 3);
                        pictureBox4.Size = new Size(23, 21);
                        pictureBox4.Location = new Point(3, 5);

                        break;
                    }
                // All side tabs share one layout: a 22×25 icon, the title at (73, 5) and a 26×2
                // underline at (73, 24).
                case "APPLICATIONS":
                case "WEBSITES":
                case "SCREENSHOTS":
                case "RULE BROKEN":
                case "DOMAIN BLOCK":
                case "RULE SETUP":
                case "TIME LIMIT":
                case "MY USAGE":
                case "ZEN MODE":
                    {
                        pbTitle.Size = new Size(22, 25);
                        lblTitle.Location = new Point(73, 5);
                        panel1.Visible = true;
                        panel1.Size = new Size(26, 2);
                        panel1.Location = new Point(lblTitle.Location.X, (pbTitle.Location.Y + 19));

                        lblTitleUserStats.Location = new Point(29, 3);
                        pictureBox4.Size = new Size(23, 21);
                        pictureBox4.Location = new Point(3, 5);

                        break;
                    }
                // MY RULES hides the underline and paints the title bar orange with white header
                // text.
                case "MY RULES":
                    {
                        pbTitle.Image = global::SeldeTro.Properties.Resources.Rule2;
                        pbTitle.Size = new Size(22, 22);
                        lblTitle.Location = new Point(53, 3);
                        panel1.Visible = false;

                        lblTitleUserStats.Location = new Point(29, 3);
                        pictureBox4.Size = new Size(23, 21);
                        pictureBox4.Location = new Point(3, 5);

                        lblTitleUserStats.ForeColor = Color.White;
                        // This runs after ShowTabByName has set the bar to white, so the orange
                        // wins for MY RULES only; every other case leaves it white.
                        pnlTabTitle.BackColor = Color.FromArgb(224, 98, 0);

                        break;
                    }
            }
        }
        #endregion --- Title label ---

        #region --- Tabs click ---
        /// <summary>
        /// Each side-tab icon stretches itself as the selected icon and sets the title icon and
        /// text before ShowTabByName opens its panel. Focus moves to pictureBox4. The reload action
        /// set afterwards is the same one ShowTabByName has just stored.
        /// </summary>
        private void pictureBox5_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = global::SeldeTro.Properties.Resources.Application;
            lblTitle.Text = "APPLICATIONS";
            pictureBox4.Focus();
            ShowTabByName("pnlTabApplication");
            _reloadActiveTab = () => ucApplication.ReloadData();
        }

        private void pictureBox11_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.Web;
            lblTitle.Text = "WEBSITES";
            pictureBox4.Focus();
            ShowTabByName("pnlTabWebsite");
            _reloadActiveTab = () => ucWebsite.ReloadData();
        }

        private void pictureBox12_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.Screenshot;
            lblTitle.Text = "SCREENSHOTS";
            pictureBox4.Focus();
            ShowTabByName("pnlTabScreenshot");
            _reloadActiveTab = () => ucScreenshot.ReloadData();
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.Broke_Rule;
            lblTitle.Text = "RULE BROKEN";
            pictureBox4.Focus();
            ShowTabByName("pnlTabRulesbroken");
            _reloadActiveTab = () => ucRulesBroken.ReloadData();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.Domain;
            lblTitle.Text = "DOMAIN BLOCK";
            pictureBox4.Focus();
            ShowTabByName("pnlTabDomain");
            _reloadActiveTab = () => ucDomain.ReloadData();
        }

        /// <summary>
        /// RULE SETUP opens ucProfile and leaves no reload action.
        /// </summary>
        private void pictureBox10_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.Profile;
            lblTitle.Text = "RULE SETUP";
            pictureBox4.Focus();
            ShowTabByName("pnlTabProfile");
            _reloadActiveTab = null;
        }

        /// <summary>
        /// The TIME LIMIT icon opens pnlTabRestriction, which hosts ucMyRules.
        /// </summary>
        private void pictureBox8_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = global::SeldeTro.Properties.Resources.Time_Limit_Day;
            lblTitle.Text = "TIME LIMIT";
            pictureBox4.Focus();
            ShowTabByName("pnlTabRestriction");
            _reloadActiveTab = () => ucMyRules.ReloadData();
        }

        private void pictureBox6_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.User;
            lblTitle.Text = "MY USAGE";
            pictureBox4.Focus();
            ShowTabByName("pnlTabMyUsage");
            _reloadActiveTab = () => ucMyUsage.ReloadData();
        }

        private void pictureBox7_Click(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
            lblTitle.ForeColor = Color.FromArgb(224, 98, 0);
            pbTitle.Image = Properties.Resources.ZenMode;
            lblTitle.Text = "ZEN MODE";
            pictureBox4.Focus();
            ShowTabByName("pnlTabZenMode");
            _reloadActiveTab = () => ucZenMode.ReloadData();
        }


        /// <summary>
        /// Closing goes through Utils.AskConfirmBeforeExitApplication and is not done here.
        /// </summary>
        private void pictureBox15_Click(object sender, EventArgs e)
        {
            Utils.AskConfirmBeforeExitApplication();
        }

        #endregion --- Tabs click ---
        #endregion ---------------------------------- Tabs ----------------------------------


        /// <summary>
        /// The Back tooltip names where Back leads from the current title: TITLE goes to My Rules,
        /// a side tab goes back to Title, and MY RULES goes back to the account.
        /// </summary>
        private void pictureBox16_MouseEnter(object sender, EventArgs e)
        {
            string s = "";
            switch (lblTitle.Text)
            {
                case "TITLE":
                    {
                        s = "My Rules";
                        break;
                    }
                case "APPLICATIONS":
                case "WEBSITES":
                case "SCREENSHOTS":
                case "RULE BROKEN":
                case "DOMAIN BLOCK":
                case "RULE SETUP":
                case "TIME LIMIT":
                case "MY USAGE":
                case "ZEN MODE":
                    {
                        s = "Go Back Title";
                        break;
                    }
                case "MY RULES":
                    {
                        s = "Go Back to <username>'s Account";
                        break;
                    }
            }
            // For a title not listed, such as the designer's default "Title", no tooltip is shown.
            if (string.IsNullOrEmpty(s)) return;

            // The tooltip is placed 10 px right and 20 px below the cursor, in pictureBox16's
            // client coordinates.
            var point = pictureBox16.PointToClient(System.Windows.Forms.Cursor.Position);
            point.Offset(10, 20);
            toolTip1.Show(s, pictureBox16, point);
        }

        private void pictureBox15_MouseEnter(object sender, EventArgs e)
        {
            var point = pictureBox15.PointToClient(System.Windows.Forms.Cursor.Position);
            point.Offset(10, 20);
            toolTip1.Show("Close Application", pictureBox15, point);
        }

        private void pictureBox14_MouseEnter(object sender, EventArgs e)
        {
            var point = pictureBox14.PointToClient(System.Windows.Forms.Cursor.Position);
            point.Offset(10, 20);
            toolTip1.Show("Reload <username> Info", pictureBox14, point);
        }

        private void pictureBox13_MouseEnter(object sender, EventArgs e)
        {
            var point = pictureBox13.PointToClient(System.Windows.Forms.Cursor.Position);
            point.Offset(10, 20);
            toolTip1.Show("Go to <username>'s Home Page", pictureBox13, point);
        }

        #region ---------------------------------- Methods ----------------------------------

        /// <summary>
        /// Reload the kid home when the home button on bottom left is clicked.
        /// </summary>
        public async Task ReloadKidHomeAsync()
        {
            // Sets the current user back to the signed-in account stored in
            // LINQtoSQLClassesDataContext.fldstrLoggedInUserName, then reloads as if opening the
            // page.
            staticClassApplication.CurrentLoggedInUser = LINQtoSQLClassesDataContext.fldstrLoggedInUserName;

            await ReloadData(3);
        }


        /// <summary>
        /// Updates the visibility of various elements based on the employee mode.
        /// </summary>
        private void UpdateEmployeeModeVisibility()
        {
            User employeeUser = staticClassApplication.CurrentLoggedInUser;
            this.InvokeIfRequired(() =>
            {
                addControlsToTabPanel(employeeUser, employeeMode: true);
            });
        }

        /// <summary>
        /// Unlike the sync version, this returns at once when no user is set, and waits until the
        /// strip has been rebuilt on the UI thread.
        /// </summary>
        private async Task UpdateEmployeeModeVisibilityAsync()
        {
            User employeeUser = staticClassApplication.CurrentLoggedInUser;
            if (employeeUser == null) return;

            await this.InvokeAsync(() =>
            {
                addControlsToTabPanel(employeeUser, employeeMode: true);
            });
        }

        /// <summary>
        /// Updates the visibility of Controls based on a specified user together with the current logged in user.
        /// </summary>
        /// <param name="user">User to user.</param>
        private void addControlsToTabPanel(User user, bool employeeMode)
        {
            // The user is only checked for null here; ReorderTabs reads the current user itself.
            if (user == null) return;
            // No UI infrastructure to modify, exit method
            if (this.Controls == null)
                return;

            // Layout is suspended on both the control and the strip while the icons are removed
            // and added again, so they are laid out once at the end.
            SuspendLayout();

            pnlEmployeeMode.SuspendLayout();

            // Clearing removes every icon and lblTitle from the strip; ReorderTabs adds back the
            // ones that fit the current user.
            pnlEmployeeMode.Controls.Clear();

            ReorderTabs();

            pnlEmployeeMode.ResumeLayout();
            ResumeLayout();
        }

        /// <summary>
        /// Display tabs on kidhome panel in order.
        /// </summary>
        private void ReorderTabs()
        {
            // Shows the strip even if it was hidden before; with no current user, the method
            // returns before any icons are added.
            User currentLoggedInUser = staticClassApplication.CurrentLoggedInUser;
            if (currentLoggedInUser == null) return;
            SuspendLayout();

            // With no Employee record, or with Profile.HelpMeUse true, the strip also gets the MY
            // USAGE (pictureBox6) and ZEN MODE (pictureBox7) icons. Otherwise it gets the eight
            // shared items only.
            if (currentLoggedInUser.Employee == null || currentLoggedInUser.Profile.HelpMeUse == true)
            {
                // The FlowLayoutPanel places controls in the order they are added, so lblTitle
                // comes first, then the icons. Adding pictureBox4 and lblTitle here takes them out
                // of their designer parents, since a control can have only one parent.
                pnlEmployeeMode.Controls.Add(lblTitle);
                pnlEmployeeMode.Controls.Add(pictureBox2);
                pnlEmployeeMode.Controls.Add(pictureBox4);
                pnlEmployeeMode.Controls.Add(pictureBox5);
                pnlEmployeeMode.Controls.Add(pictureBox11);

                pnlEmployeeMode.Controls.Add(pictureBox12);
                pnlEmployeeMode.Controls.Add(pictureBox10);
                pnlEmployeeMode.Controls.Add(pictureBox8);
                pnlEmployeeMode.Controls.Add(pictureBox6);

                pnlEmployeeMode.Controls.Add(pictureBox7);
            }
            else
            {
                pnlEmployeeMode.Controls.Add(lblTitle);
                pnlEmployeeMode.Controls.Add(pictureBox2);
                pnlEmployeeMode.Controls.Add(pictureBox4);
                pnlEmployeeMode.Controls.Add(pictureBox5);
                pnlEmployeeMode.Controls.Add(pictureBox11);

                pnlEmployeeMode.Controls.Add(pictureBox12);
                pnlEmployeeMode.Controls.Add(pictureBox10);
                pnlEmployeeMode.Controls.Add(pictureBox8);
            }

            ResumeLayout();

            // The strip is hidden in the designer and is made visible only here, after its icons
            // are in place.
            pnlEmployeeMode.Visible = true;
        }

        #endregion ---------------------------------- Methods ----------------------------------
    }
}
