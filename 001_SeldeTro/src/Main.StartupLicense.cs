/*
 * Decides at startup whether the app runs with full features, stays locked, or falls back to an
 * offline grace. It makes sure a local logged-user record exists, runs a license check, then
 * branches on the status string the server returns. Outcomes that touch the UI run on the form's
 * thread through Invoke.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using KaizenLicenseUtility;
using KaizenModel;
using Newtonsoft.Json;

namespace SeldeTro
{
    public partial class Main : Form
    {
        private async Task CheckLicenseAtStartup()
        {
            InitializeMidnightResetTimer();
            // The shared static lock serializes this database access with other code that locks
            // the same object.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                using (var context = new CustomDbContext())
                {
                    // Reuses the stored row for this fixed email, or creates and saves one, so
                    // later reads of the key and email never hit a null object.
                    staticClassApplication.loggedUserObj = context.loggedUsers?.FirstOrDefault(user => user.LoggedUserEmail == "");
                    if (staticClassApplication.loggedUserObj == null)
                    {
                        staticClassApplication.loggedUserObj = new loggedUser { LoggedUserEmail = "" };
                        context.loggedUsers.Add(staticClassApplication.loggedUserObj);
                        context.SaveChanges();
                    }
                    // Detaches tracked entities before the context is disposed.
                    context.ChangeTracker.Clear();
                }
            }

            MagicString magicString = MagicString.WORDPRESS_CONSUMERSECRET;
            LicUtilityCl.ProductName = magicString.ToString();
            LicUtilityCl.ClientEmail = staticClassApplication.loggedUserObj.ClientEmail;
            string payload = JsonConvert.SerializeObject(new Payload()
            {
                MachineInfo = LicUtilityCl.MachineInfo, ProductName = this.ProductName, UniqueId = LicUtilityCl.UniqueId,
                LicenseKey = staticClassApplication.loggedUserObj.LicenseKey, IpAddress = LicUtilityCl.IpAddress, ProductInstalledVersion = LicUtilityCl.ProductInstalledVersion,
                ClientEmail = staticClassApplication.loggedUserObj.ClientEmail
            });
            //Now Make a call to Azure function with License & Email & trialUpto to confirm subscription and get the license validity.
            AzureResp azureResp = null;
            string responseResult = await LicUtilityCl.CheckLicense(LicUtilityCl.azFnLicCheckV2);
            azureResp = new AzureResp() { ResponseResult = responseResult };

            // A response counts only if the check reached the server; otherwise the status stays
            // null and the offline path runs.
            string licenseStatus = LicUtilityCl.LastCheckReachedServer ? azureResp?.ResponseResult : null;

            if (licenseStatus == null) // Product Check did not reach server or no response
            {
                // The UI is locked only when no offline grace applies.
                if (!TryApplyOfflineLicenseGrace())
                    Invoke(new Action(ApplyLicenseLock));
            }
            else if (licenseStatus == MagicString.Valid.ToString())
            {
                staticClassApplication.isUserPro = true;
                LicUtilityCl.LicenseCheckResponse = MagicString.Valid.ToString();
                // Features come from the product name, license type and expiry reported by the
                // last server check.
                staticClassApplication.CurrentFeatures = LicenseFeatures.GetFeatures(LicUtilityCl.ProductName, LicUtilityCl.LicenseTypeFromServer, LicUtilityCl.LicenseValidUptoFromServer);
                Invoke(new Action(_Main_Shown_DML_SaveChanges_InitProchosting));
            }
            else if (licenseStatus == MagicString.WasValid.ToString())
            {
                // A lapsed license is cached, but pro status is not granted.
                PersistLicenseCache(licenseStatus);
                LicUtilityCl.LicenseKey = staticClassApplication.loggedUserObj.LicenseKey;
            }
            else
            {
                // Any other status keeps the key but leaves pro status unset.
                LicUtilityCl.LicenseKey = staticClassApplication.loggedUserObj.LicenseKey;
            }
        }
    }
}
