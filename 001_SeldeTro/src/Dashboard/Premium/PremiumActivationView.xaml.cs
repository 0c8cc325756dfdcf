/*
 * Code-behind for a WPF panel where a license key is entered, activated against a remote service
 * and saved for the logged-in user, with the stored key and the device ID shown and copyable. On
 * load it fills the info panel, shows the active plan if the shared application state already
 * marks the user as pro, and, if a key is already stored, puts it in the box and re-runs
 * activation silently. Activation, in order, deregisters any different old key, posts the new one,
 * maps the result string to a status message, saves the key to the database and then re-checks the
 * license. State is shared through static members of staticClassApplication and LicUtilityCl,
 * which this view both reads and updates.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using KaizenLicenseUtility;
using KaizenModel;
using Newtonsoft.Json;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;
using Clipboard = System.Windows.Clipboard;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.Premium
{
    /// <summary>
    /// Premium Activation tab. Enter a license key and Activate; shows the activation status,
    /// the key stored on this device and the device ID.
    /// </summary>
    public partial class PremiumActivationView : UserControl
    {
        private const string PricingPageUrl = "https://software-vendor.example/pricing.html#Pricing";

        /// <summary>
        /// Freezing makes each brush immutable, so one static instance can be shared by every view
        /// and thread without copying.
        /// </summary>
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }
        /// <summary>
        /// OkFg marks success statuses, ErrFg marks failures and InfoFg marks the in-progress
        /// message.
        /// </summary>
        private static readonly Brush OkFg   = Freeze(new SolidColorBrush(Color.FromArgb(255, 21, 128, 61)));
        private static readonly Brush ErrFg  = Freeze(new SolidColorBrush(Color.FromArgb(255, 220, 53, 69)));
        private static readonly Brush InfoFg = Freeze(new SolidColorBrush(Color.FromArgb(255, 37, 99, 235)));

        public PremiumActivationView()
        {
            InitializeComponent();
            // Loaded can fire again when the control is re-added to the visual tree, so the
            // refresh and silent re-activation repeat each time.
            Loaded += OnLoadedAsync;
        }

        /// <summary>
        /// async void because it is an event handler; an exception thrown after the await would not
        /// come back to the caller.
        /// </summary>
        private async void OnLoadedAsync(object sender, RoutedEventArgs e)
        {
            PopulateLicenseInfo();
            // Both checks must pass, since GetDisplayType is called on CurrentFeatures.
            if (staticClassApplication.isUserPro && staticClassApplication.CurrentFeatures != null)
            {
                string planType = staticClassApplication.CurrentFeatures.GetDisplayType();
                StatusText.Text = L.Get("Premium_Status_LicenseActive", planType);
                StatusText.Foreground = OkFg;
            }
            if (staticClassApplication.loggedUserObj != null && !string.IsNullOrWhiteSpace(staticClassApplication.loggedUserObj.LicenseKey))
            {
                LicenseKeyBox.Text = staticClassApplication.loggedUserObj.LicenseKey;
                // Awaiting lets the Loaded handler return to the dispatcher before activation
                // starts.
                await Task.Delay(50);
                // Activation overwrites the plan status set above with its own progress and result
                // messages.
                ActivateInternal(silent: true);
            }
        }

        private void OnBuyNowClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = PricingPageUrl,
                    UseShellExecute = true
                });
                // Errors from the stat call are swallowed so they can't reach the outer catch and
                // show an open-link error after the page has opened.
                try { ActivityStat.AddData("BuyNowClicked", 1, 0, 0); } catch { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    L.Get("Premium_OpenLinkError_Body", PricingPageUrl, ex.Message),
                    L.Get("Premium_OpenLinkError_Title"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void OnActivateClicked(object sender, RoutedEventArgs e) => ActivateInternal(false);

        /// <summary>
        /// silent only suppresses the unexpected-result message; empty key, invalid, expired,
        /// conflict, success and exception paths still write their status.
        /// </summary>
        private async void ActivateInternal(bool silent)
        {
            // Null text and whitespace-only keys both end up empty and are rejected before any
            // network call.
            string key = LicenseKeyBox.Text?.Trim();
            if (string.IsNullOrEmpty(key))
            {
                StatusText.Text = L.Get("Premium_Status_EnterKey");
                StatusText.Foreground = ErrFg;
                return;
            }
            try
            {
                // The button is disabled for the whole run, so a second click can't start a
                // parallel activation; the finally block re-enables it.
                ActivateButton.IsEnabled = false;
                BusyDot.Visibility = System.Windows.Visibility.Visible;
                StatusText.Text = L.Get("Premium_Status_Activating");
                StatusText.Foreground = InfoFg;
                staticClassApplication.logger?.Info("=== One-Time License Activation started (WPF) ===");

                // The Windows user name goes into both the revoke and the activate payloads.
                string licUserOnDevice = Environment.UserName;

                // De-register the device from the OLD key first so re-activating with a new key doesn't leave the old
                // key consuming its device-bind limit. Best-effort.
                try
                {
                    string oldKey = staticClassApplication.loggedUserObj?.LicenseKey;
                    // When the same key is re-activated, no revoke is sent, so the device isn't
                    // unbound from the key it is about to bind again.
                    if (!string.IsNullOrEmpty(oldKey) && oldKey != key)
                    {
                        string revokePayload = JsonConvert.SerializeObject(new { LicenseKey = oldKey, UniqueId = KaizenLicenseUtility.LicUtilityCl.UniqueId, ProductName = KaizenLicenseUtility.LicUtilityCl.ProductName, UserNameOnDevice = licUserOnDevice });
                        await KaizenLicenseUtility.LicUtilityCl.CallAzureFunctionUsingHttpPollyAzureResp(KaizenLicenseUtility.LicUtilityCl.azFnRevokeLicenseV2, revokePayload, "");
                    }
                }
                catch (Exception revEx) { staticClassApplication.logger?.Warn("Old key revoke best-effort: " + revEx.Message); }

                // This payload names the product with MagicString.ProductName, while the revoke
                // payload uses LicUtilityCl.ProductName.
                var payload = JsonConvert.SerializeObject(new Payload
                {
                    UniqueId = KaizenLicenseUtility.LicUtilityCl.UniqueId,
                    LicenseKey = key,
                    ProductName = MagicString.ProductName.ToString(),
                    UniqueIdUninc = KaizenLicenseUtility.LicUtilityCl.UniqueIdUninc,
                    UserNameOnDevice = licUserOnDevice
                });

                var activationResponse = await KaizenLicenseUtility.LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(
                    KaizenLicenseUtility.LicUtilityCl.azFnProductActivation, payload, "");

                // A null response, for example when the call returns nothing, is reported the same
                // way as a rejected key.
                if (activationResponse == null || activationResponse.ResponseResult == MagicString.Failure.ToString())
                {
                    StatusText.Text = L.Get("Premium_Status_KeyInvalid");
                    StatusText.Foreground = ErrFg;
                    return;
                }
                if (activationResponse.ResponseResult == MagicString.Expired.ToString())
                {
                    StatusText.Text = L.Get("Premium_Status_KeyExpired");
                    StatusText.Foreground = ErrFg;
                    return;
                }
                if (activationResponse.ResponseResult == MagicString.Conflict.ToString())
                {
                    StatusText.Text = L.Get("Premium_Status_KeyAlreadyUsed");
                    StatusText.Foreground = ErrFg;
                    return;
                }
                // The result is compared with the string form of each MagicString value; for
                // example, a result equal to MagicString.Expired.ToString() stops at the expired
                // branch before this one.
                if (activationResponse.ResponseResult == MagicString.Success.ToString())
                {
                    StatusText.Text = L.Get("Premium_Status_ActivationSuccess");
                    StatusText.Foreground = OkFg;

                    // The key is saved to the database before the license re-check, so it stays
                    // stored even if that check does not return "PRO".
                    using (var context = new CustomDbContext())
                    {
                        staticClassApplication.loggedUserObj.LicenseKey = key;
                        context.Update(staticClassApplication.loggedUserObj);
                        context.SaveChanges();
                    }
                    // LicUtilityCl.LicenseKey is set from the saved user object so that
                    // CheckLicense, which is called next, has the new key available.
                    KaizenLicenseUtility.LicUtilityCl.LicenseKey = staticClassApplication.loggedUserObj.LicenseKey;

                    var licenseCheckResponse = await KaizenLicenseUtility.LicUtilityCl.CheckLicense(
                        KaizenLicenseUtility.LicUtilityCl.azFnLicCheckV2);
                    // Only "PRO" flips isUserPro and rebuilds CurrentFeatures; any other answer
                    // leaves the generic success message and the previous plan state.
                    if (licenseCheckResponse == "PRO")
                    {
                        staticClassApplication.isUserPro = true;
                        KaizenLicenseUtility.LicUtilityCl.LicenseCheckResponse = MagicString.NoNeedToUpdatePersonalSingle.ToString();
                        staticClassApplication.CurrentFeatures = KaizenLicenseUtility.LicenseFeatures.GetFeatures(
                            KaizenLicenseUtility.LicUtilityCl.ProductName,
                            KaizenLicenseUtility.LicUtilityCl.LicenseTypeFromServer,
                            KaizenLicenseUtility.LicUtilityCl.LicenseValidUptoFromServer);
                        // If GetFeatures returns null, the message shows "PRO" as the plan name.
                        string planType = staticClassApplication.CurrentFeatures?.GetDisplayType() ?? "PRO";
                        StatusText.Text = L.Get("Premium_Status_ActivationSuccessType", planType);
                        StatusText.Foreground = OkFg;
                        try
                        {
                            // The main window is a WinForms form, so it is found through
                            // OpenForms; if it isn't open, nothing is updated.
                            var mainForm = System.Windows.Forms.Application.OpenForms
                                .OfType<System.Windows.Forms.Form>()
                                .FirstOrDefault(f => f is Main);
                            if (mainForm is Main main)
                            {
                                main.pbGoPro.Image = SeldeTro.Properties.Resources.proActive;
                                main.UpdatePlanTypeDisplay(true);
                            }
                        }
                        catch { }
                    }
                    // This runs on every success result, whether or not the license check returned
                    // "PRO".
                    try { ActivityStat.AddData("LicenseActivated", 1, 0, 0); } catch { }
                    return;
                }

                // Reached only when ResponseResult matches none of Failure, Expired, Conflict or
                // Success.
                if (!silent)
                {
                    StatusText.Text = L.Get("Premium_Status_Unexpected", activationResponse.ResponseResult);
                    StatusText.Foreground = ErrFg;
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the log, while the status line shows only its
                // message.
                staticClassApplication.logger?.Fatal($"License activation failed (WPF): {ex}");
                StatusText.Text = L.Get("Premium_Status_ActivationFailed", ex.Message);
                StatusText.Foreground = ErrFg;
            }
            finally
            {
                // This runs on early returns as well, so every path clears the busy state.
                ActivateButton.IsEnabled = true;
                BusyDot.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        // ---------- License info panel ----------

        private void PopulateLicenseInfo()
        {
            try
            {
                var key = staticClassApplication.loggedUserObj?.LicenseKey;
                // A blank stored key disables copying and shows a placeholder text in the key box
                // instead.
                if (string.IsNullOrWhiteSpace(key))
                {
                    CurrentKeyBox.Text = L.Get("Premium_NoKeyOnDevice");
                    CopyKeyButton.IsEnabled = false;
                }
                else
                {
                    CurrentKeyBox.Text = key;
                    CopyKeyButton.IsEnabled = true;
                }
                // A null device ID is shown as an empty box.
                DeviceIdBox.Text = LicUtilityCl.UniqueId ?? "";
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("PopulateLicenseInfo: " + ex.Message); }
        }

        private void OnCopyKeyClicked(object sender, RoutedEventArgs e)
        {
            var key = staticClassApplication.loggedUserObj?.LicenseKey;
            // ShowCopied runs only when the clipboard write succeeded.
            if (!string.IsNullOrWhiteSpace(key) && TrySetClipboard(key))
                ShowCopied();
        }

        private void OnCopyDeviceIdClicked(object sender, RoutedEventArgs e)
        {
            var id = LicUtilityCl.UniqueId;
            if (!string.IsNullOrWhiteSpace(id) && TrySetClipboard(id))
                ShowCopied();
        }

        // WPF's Clipboard.SetText needs an STA thread and can throw CLIPBRD_E_CANT_OPEN; swallow + log
        // rather than crash the user out of a simple copy action.
        private bool TrySetClipboard(string text)
        {
            // Returning false lets callers skip the "copied" feedback when the write fails.
            try { Clipboard.SetText(text); return true; }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Clipboard set failed: " + ex.Message); return false; }
        }

        /// <summary>
        /// Each call clears the text 2.5 s after its own start; copies at 0 s and 2 s clear the
        /// feedback at 2.5 s, and then again at 4.5 s.
        /// </summary>
        private async void ShowCopied()
        {
            CopyFeedback.Text = L.Get("Premium_Copied");
            await Task.Delay(2500);
            CopyFeedback.Text = "";
        }
    }
}
