/*
 * Runs the main form's startup sequence and keeps its login-area controls in step with the current
 * user. InitializeApplicationAsync creates the two home user controls, runs InitializeApplication
 * on the UI thread, and then runs OneTimeInitialization alongside a thread-pool copy of the
 * database to a fallback location, finishing when both are done. OnCurrentLoggedInUserChangedAsync
 * reads staticClassApplication.CurrentLoggedInUser and either resets the controls to a logged-out
 * state and flushes pending usage entries, or shows the user's picture and links and updates
 * tracking for that user.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Security.Cryptography;
using SeldeTro.BusinessLogic;
using SeldeTro.Properties;
using Image = System.Drawing.Image;


namespace SeldeTro
{
    public partial class Main : Form
    {
        #region Struct
        public partial class AppUsageInfo
        {
            /// <summary>
            /// Total usage time for the app, counted in seconds.
            /// </summary>
            public int TotalDurationSeconds;
        }

        public class HourlyWebsiteUsage
        {
            /// <summary>
            /// Hour of the day that this group of website totals belongs to.
            /// </summary>
            public int Hour;
            public List<WebsiteUsageInfo> Total;
        }

        public class WebsiteUsageInfo
        {
            public string Url;
            /// <summary>
            /// Total time spent on Url, counted in seconds.
            /// </summary>
            public int TotalSeconds;
        }
        #endregion

        private async Task InitializeApplicationAsync()
        {
            if (staticClassApplication.DebugOn) { SeldeTro.BusinessLogic.Helper.Logger($"InitializeApplicationAsync",0); }

            // Invoke InitializeApplication on the UI thread
            if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("Initializing application on Initialization thread...", 0);
            // Both home controls are stored in shared static state before InitializeApplication is
            // invoked, so they already exist when it runs.
            staticClassApplication.ucHomeObj = new ucHome();
            staticClassApplication.ucKidHomeObj = new ucKidHome();
            // InvokeAsync marshals InitializeApplication onto the UI thread, and awaiting it means
            // OneTimeInitialization starts only after InitializeApplication has finished.
            await this.InvokeAsync(this.InitializeApplication);
            if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("Application initialization completed", 0);

            // The task is kept rather than awaited here, so it runs at the same time as the
            // database copy below.
            Task oneTimeInitializationTask = OneTimeInitialization();
            if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("OneTimeInitialization started...", 0);

            // Start background copy of baseuser.sqlite to fallback location
            Task copyTask = Task.Run(() =>
            {
                try
                {
                    if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("Start background copy to fallback location...", 0);
                    staticClassDataBaseInit.CopyToFallbackLocation();
                    if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("background copy to fallback location Done...", 0);

                }
                catch (Exception ex)
                {
                    // A copy failure is only written to debug output, so it never faults the
                    // WhenAll below, while an exception from OneTimeInitialization still does.
                    Debug.WriteLine("Background DB copy failed: " + ex.Message);
                }
            });
            if (staticClassApplication.DebugOn) SeldeTro.BusinessLogic.Helper.Logger("Background copy to fallback location started...", 0);

            await Task.WhenAll(oneTimeInitializationTask, copyTask);
        }

        /// <summary>
        /// Handles changes to the current logged-in user, updating the user interface and related state
        /// as needed.
        /// </summary>
        /// <remarks>This method updates user interface controls and ensures the correct image and access
        /// link are displayed for the current user. It should be called when the logged-in user changes, such as after
        /// a login or profile switch.</remarks>
        public async void OnCurrentLoggedInUserChangedAsync()
        {
            if (staticClassApplication.CurrentLoggedInUser == null)
            {
                lnklblLogin.Visible = true;
                lblLoggedUser.Visible = false;
                lnklblLogout.Visible = false;
                lnklblExit.Visible = true;
                lblLoggedUser.Text = string.Empty;
                pbLoggedUser.Visible = false;
                pbLoggedUser.Image = null;
                lnklblAskAccess.Visible = false;
                // Both ids are passed as null, so the flush is not limited to any particular user
                // or kid.
                int? userIdToFlushOut = null;
                int? kidIdToFlushOut = null;
                SeldeTro.BusinessLogic.UsageTrackingHelper.FlushPendingEntries(userIdToFlushOut, kidIdToFlushOut);
                return;
            }

            // Show logout and account management links
            lnklblLogin.Visible = false;
            lblLoggedUser.Visible = true;
            lnklblLogout.Visible = true;
            lnklblExit.Visible = true;

            if (!staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                // Adult users load their picture from the path in ImageName, while kids get the
                // embedded kid resource.
                pbLoggedUser.ImageLocation = staticClassApplication.CurrentLoggedInUser.ImageName;
            }
            else
            {
                pbLoggedUser.Image = Resources.kid; // Use sync load for small resource images
            }

            // The tracking manager is told about the new user id before ApplyTrackingState decides
            // whether tracking should be active.
            UtilityFolder.SeldeTro.TrackingNotificationManager.OnUserChanged(staticClassApplication.CurrentLoggedInUser.Id);
            ApplyTrackingState(staticClassApplication.ShouldTrackingBeActive());

            pbLoggedUser.Visible = true;

            RefreshAskAccessLink();

            // This also runs for kids, so a non-empty ImageName loads from that path and replaces
            // the kid resource image.
            if (!string.IsNullOrEmpty(staticClassApplication.CurrentLoggedInUser.ImageName))
                pbLoggedUser.ImageLocation = staticClassApplication.CurrentLoggedInUser.ImageName;
        }
    }
}
