/*
 * Builds the kid home view. The constructor hides the tab controls, applies the theme and the
 * inactive tab icons, and starts a ten-second timer that posts reloads onto the UI thread. Each
 * tab click handler hides the other tab controls, then shows and fills its own. It also paints its
 * tab panel white and the rest transparent, so one tab looks selected. The Zen tab control is
 * created on its first click and then starts six loads without waiting for them. RenderZenIcon
 * draws the Zen tab icon at runtime.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.Json;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        public ucKidHome()
        {
            // InitializeComponent must run first, because the lines below set properties on
            // controls that it creates.
            InitializeComponent();
            // The theme is applied before the tab images below are set, so the later assignments
            // are the ones that stay visible.
            UpdateControlTheme();

            // Every tab control starts hidden, and a tab click decides which one is shown.
            ucApplication.Visible = false;
            ucScreenshot.Visible = false;
            ucRulesBroken.Visible = false;
            ucWebsite.Visible = false;
            ucDomain.Visible = false;
            ucAppTitle.Visible = false;
            ucProfile.Visible = false;
            ucMyUsage.Visible = false;
            ucMyRules.Visible = false;
            ucZenMode.Visible = false;
            #pragma warning restore CS0618


            pbZenMode.Image = RenderZenIcon(AccentColor("d8b3e1f0-6c2a-4d78-9b1e-1f4a7c0e9b22"));            // keep a handle so the icon can be toggled back to inactive
            _zenIconInactive = pbZenMode.Image;
            pbApplication.Image = Properties.Resources.ApplicationInactive;
            pbScreenshot.Image = Properties.Resources.ScreenshotInactive;
            pbRulesbroken.Image = Properties.Resources.RulesbrokenInactive;
            pbWebsite.Image = Properties.Resources.WebsiteInactive;
            pbDomain.Image = Properties.Resources.DomainInactive;
            pbProfile.Image = Properties.Resources.ProfileInactive;
            pbRestriction.Image = Properties.Resources.RestrictionInactive;
            pbMyUsage.Image = Properties.Resources.UsageInactive;

            pbApplication.Image = Properties.Resources.kid;

            _pnlTitle.Visible = false;
            _pbTitle.Visible = false;

            // The home's refresh: every 10 seconds the tabs of the shown user reload
            // (ReloadDataAsync skips while a reload runs and then re-arms the timer).
            tmr10Sec.Interval = 10000;
            // The Elapsed callback can run off the UI thread, so the reload is posted with
            // BeginInvoke. The handle and disposal checks skip posting when the control has no
            // window handle or is already disposed, where BeginInvoke would throw.
            tmr10Sec.Elapsed += (_, _) =>
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(new Action(ReloadDataAsync));
            };
            tmr10Sec.Start();
        }

        /// <summary>
        /// Reads the stored theme and sets the back and fore colors, the Zen label color and the
        /// tab icons. Dark uses a navy background (0x0A, 0x0F, 0x1E) with white text, and any other
        /// theme uses white with black text. Both branches set the same icons, so only the colors
        /// differ by theme.
        /// </summary>
        public void UpdateControlTheme()
        {
            #pragma warning disable CS0618
            ThemeColor.AppTheme theme = AppSettings.GetTheme();

            if (theme == ThemeColor.AppTheme.Dark)
            {
                // Dark Theme
                BackColor = Color.FromArgb(0x0A, 0x0F, 0x1E);
                ForeColor = Color.White;

                pbZenMode.Image = RenderZenIcon(AccentColor("d8b3e1f0-6c2a-4d78-9b1e-1f4a7c0e9b22"));                pbApplication.Image = Properties.Resources.ApplicationInactive;
                pbScreenshot.Image = Properties.Resources.ScreenshotInactive;
                pbRulesbroken.Image = Properties.Resources.RulesbrokenInactive;
                pbWebsite.Image = Properties.Resources.WebsiteInactive;
                pbDomain.Image = Properties.Resources.DomainInactive;
                pbProfile.Image = Properties.Resources.ProfileInactive;
                pbRestriction.Image = Properties.Resources.RestrictionInactive;
                pbMyUsage.Image = Properties.Resources.UsageInactive;
                
                lblZenMode.ForeColor = Color.White;
            }
            else
            {
                // Light Theme - Default colors
                BackColor = Color.White;
                ForeColor = Color.Black;

                pbZenMode.Image = RenderZenIcon(AccentColor("d8b3e1f0-6c2a-4d78-9b1e-1f4a7c0e9b22"));                pbApplication.Image = Properties.Resources.ApplicationInactive;
                pbScreenshot.Image = Properties.Resources.ScreenshotInactive;
                pbRulesbroken.Image = Properties.Resources.RulesbrokenInactive;
                pbWebsite.Image = Properties.Resources.WebsiteInactive;
                pbDomain.Image = Properties.Resources.DomainInactive;
                pbProfile.Image = Properties.Resources.ProfileInactive;
                pbRestriction.Image = Properties.Resources.RestrictionInactive;
                pbMyUsage.Image = Properties.Resources.UsageInactive;
                
                lblZenMode.ForeColor = Color.Black;
            }
            
            #pragma warning restore CS0618
        }

        /// <summary>
        /// Shows the Zen tab, creating its control on the first click and fill-docking it in
        /// _pnlTitle. It then hides the other tab controls and marks its own tab panel as selected.
        /// </summary>
        private async void pnlTabZenMode_Click(object sender, EventArgs e)
        {
            ucZenMode ??= new ucZenModeTab();
            _pnlTitle.Controls.Add(ucZenMode);
            ucZenMode.Dock = DockStyle.Fill;
            ucZenMode.Show();

            ucApplication.Hide();
            ucScreenshot.Hide();
            ucRulesBroken.Hide();
            ucWebsite.Hide();
            ucDomain.Hide();
            ucProfile.Hide();
            ucMyRules.Visible = false;
            ucMyUsage.Visible = false;
            ucAppTitle.Hide();

            // White marks the selected tab, and the other eight panels are reset to transparent so
            // only one tab stays highlighted.
            pnlTabZenMode.BackColor = Color.White;
            pnlTabApplication.BackColor = Color.Transparent;
            pnlTabScreenshot.BackColor = Color.Transparent;
            pnlTabRulesbroken.BackColor = Color.Transparent;
            pnlTabWebsite.BackColor = Color.Transparent;
            pnlTabDomain.BackColor = Color.Transparent;
            pnlTabProfile.BackColor = Color.Transparent;
            pnlTabRestriction.BackColor = Color.Transparent;
            pnlTabMyUsage.BackColor = Color.Transparent;

            // The six loads start without await, so they run side by side and the handler returns
            // at once. An exception in any of them stays in its discarded task and does not reach
            // this handler.
            _ = LoadSummaryCardAsync();
            _ = LoadZenModeAsync();
            _ = LoadSecurityAnalysisAsync();
            _ = LoadLiveActivityAsync();
            _ = LoadHealthStatusAsync();
            _ = LoadEmployeeModeAndRulesCountAsync();
        }

        /// <summary>
        /// Draws a bold 10-point "Z" centred in a 32 by 32 transparent bitmap at 96 DPI, in the
        /// given accent color. The Graphics, font, brush and format are disposed here, but the
        /// bitmap is handed back to the caller, which keeps it as a PictureBox image.
        /// </summary>
        private static Image RenderZenIcon(Color accent)
        {
            var bmp = new Bitmap(32, 32);
            bmp.SetResolution(96f, 96f);
            using var g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.Clear(Color.Transparent);

            const string iconFontName = "d8b3e1f0-6c2a-4d78-9b1e-1f4a7c0e9b22";
            using var labelFont = new Font(iconFontName, 10, FontStyle.Bold);
            using var labelBrush = new SolidBrush(accent);
            using var sf = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            g.DrawString("Z", labelFont, labelBrush, new RectangleF(0, 0, 32, 32), sf);

            return bmp;
        }

        /// <summary>
        /// Switches to the profile tab: it hides the other tab controls, fills and raises the
        /// profile control, and paints only the profile tab panel white.
        /// </summary>
        private void pnlTabProfile_Click(object sender, EventArgs e)
        {
            ucApplication.Visible = false;
            ucScreenshot.Visible = false;
            ucRulesBroken.Visible = false;
            ucWebsite.Visible = false;
            ucDomain.Visible = false;
            ucAppTitle.Visible = false;
            ucMyRules.Visible = false;
            ucMyUsage.Visible = false;
            ucZenMode.Visible = false;

            ucProfile.Visible = true;

            #pragma warning disable CS0618
            ucProfile.Dock = DockStyle.Fill;
            // BringToFront puts the control on top of the z-order, so it draws over any sibling in
            // the same docked area.
            ucProfile.BringToFront();
            #pragma warning restore CS0618

            pnlTabZenMode.BackColor = Color.Transparent;
            pnlTabApplication.BackColor = Color.Transparent;
            pnlTabScreenshot.BackColor = Color.Transparent;
            pnlTabRulesbroken.BackColor = Color.Transparent;
            pnlTabWebsite.BackColor = Color.Transparent;
            pnlTabDomain.BackColor = Color.Transparent;
            pnlTabProfile.BackColor = Color.White;
            pnlTabRestriction.BackColor = Color.Transparent;
            pnlTabMyUsage.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Performs the same switch as the profile tab, for the rules control behind the
        /// Restriction tab.
        /// </summary>
        private void pnlTabRestriction_Click(object? sender, EventArgs e)
        {
            ucApplication.Visible = false;
            ucScreenshot.Visible = false;
            ucRulesBroken.Visible = false;
            ucWebsite.Visible = false;
            ucDomain.Visible = false;
            ucAppTitle.Visible = false;
            ucProfile.Visible = false;
            ucMyUsage.Visible = false;
            ucZenMode.Visible = false;

            ucMyRules.Visible = true;
            #pragma warning disable CS0618
            ucMyRules.Dock = DockStyle.Fill;
            ucMyRules.BringToFront();
            #pragma warning restore CS0618

            pnlTabZenMode.BackColor = Color.Transparent;
            pnlTabApplication.BackColor = Color.Transparent;
            pnlTabScreenshot.BackColor = Color.Transparent;
            pnlTabRulesbroken.BackColor = Color.Transparent;
            pnlTabWebsite.BackColor = Color.Transparent;
            pnlTabDomain.BackColor = Color.Transparent;
            pnlTabProfile.BackColor = Color.Transparent;
            pnlTabRestriction.BackColor = Color.White;
            pnlTabMyUsage.BackColor = Color.Transparent;
        }
    }
}
