/*
 * Checks the license server for this workstation and refreshes the application's license state,
 * falling back to locally stored settings when the server cannot be reached. A trivial query
 * decides online versus offline. Online, the code writes a heartbeat and security flags, then
 * reads subscription, workstation and process rows into shared staticClassApplication fields and
 * passes them to LicenseGatekeeper. Offline, it switches on the status string from licenseRegHcm,
 * persisting flags through SettingsFile and starting or stopping the monitoring service.
 * EscapeSqlLiteral prepares the address, machine name and key values that the statements embed
 * between single quotes.
 */
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using NLog;
using NLog.Config;
using NLog.Targets;
using StackExchange.Redis;
using SautinSoft.PdfVision;
using SeldeTro.BusinessLogic;
using SeldeTro.UsageTracking;
using Syncfusion.WinForms.DataGrid.Enums;
using SeldeTro.UsageTracking.Collections;
using SeldeTro.UsageTracking.UI;
using Windows.Win32;
using Windows.Win32.System.Threading;
using Windows.Win32.UI.WindowsAndMessaging;
using Process = System.Diagnostics.Process;
using ServiceController = System.ServiceProcess.ServiceController;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>
        /// Doubles backslashes and then single quotes for use inside a quoted SQL literal, so it's
        /// becomes it''s and a\b becomes a\\b. Convert.ToString turns a null object into an empty
        /// string, so null input gives an empty literal rather than null.
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            return Convert.ToString(value)?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// The online and offline paths are exclusive: a failed probe skips every server write and
        /// read, and a successful probe skips the local status switch entirely.
        /// </summary>
        private async Task CheckRemoteLicenseAndPing()
        {
            bool isOnline = false;

            // STEP 1: Check if the license SERVER IS REACHABLE
            try
            {
                // Probe only: any exception while connecting or running SELECT 1 marks the machine
                // offline. The context is disposed before the real work opens its own context.
                using var lPingCheckDbContext = new CustomDbContext();
                lPingCheckDbContext._serverName = staticClassApplication.licenseHost;
                lPingCheckDbContext._databaseName = "TenantKaizenDb";
                lPingCheckDbContext._dbmodel = staticClassApplication.dbModelLicense;
                lPingCheckDbContext._Port = "3306";
                lPingCheckDbContext._uid = staticClassApplication.dbLicuid;
                lPingCheckDbContext._pwd = staticClassApplication.dbLicpwd;
                await lPingCheckDbContext.sqlSelectToDataTable("Select 1");                
                isOnline = true;
            }
            catch (Exception ex)
            {
                isOnline = false;
                staticClassApplication.logger.Debug($"[OFFLINE] License server is unreachable: {ex.Message}");
            }           

            if (isOnline)
            {

                // STEP 2: Attempt to UPDATE the heartbeat.
                try
                {
                    using var custdContext = new CustomDbContext();
                    custdContext._serverName = staticClassApplication.licenseHost;
                    custdContext._databaseName = "TenantKaizenDb";
                    custdContext._dbmodel = staticClassApplication.dbModelLicense;
                    custdContext._Port = "3306";
                    custdContext._uid = staticClassApplication.dbLicuid;
                    custdContext._pwd = staticClassApplication.dbLicpwd;
                    // Falls back to the current Windows account name when no server user email is
                    // configured, so the context always carries some user identity.
                    custdContext.CurrentUserEmail = string.IsNullOrWhiteSpace(staticClassApplication.svrUserEmail) ? WindowsIdentity.GetCurrent().Name : staticClassApplication.svrUserEmail;

                    // EXECUTE the UPDATE
                    string hbSQL = $"UPDATE " +
                        $"tbl_norvilioClientWorkstation " +
                        $"SET " +
                        $"LastActivityDate=UTC_TIMESTAMP() " +
                        $"WHERE " +
                        $"dbIpv4AddressClient = '{EscapeSqlLiteral(staticClassApplication.Ipv4AddressClient)}' AND " +
                        $"MachineName = '{EscapeSqlLiteral(staticClassApplication.MachineName)}' AND " +
                        $"Hckapplication = 'BrimeRex'";
                    // The non-query calls write their error code and text into these locals
                    // through out parameters; the second update reuses the same locals.
                    int _sqlErr;
                    string _sqlErrText;
                    await custdContext.sqlExecuteNonQueryTask(hbSQL, out _sqlErr, out _sqlErrText);

                    // Timed from after the heartbeat to the end of the selects; the elapsed
                    // milliseconds are logged once all reads finish.
                    Stopwatch uSageStopWatch = Stopwatch.StartNew();
                    
                    //STEP 2: Reset Session and Fetch Data  
                    custdContext._serverName = staticClassApplication.licenseHost;
                    custdContext._databaseName = "TenantKaizenDb";
                    custdContext._dbmodel = staticClassApplication.dbModelLicense;
                    custdContext._Port = "3306";
                    custdContext._uid = staticClassApplication.dbLicuid;
                    custdContext._pwd = staticClassApplication.dbLicpwd;

                    // Turns security on for this workstation's row and sets EnableIpCheck to 1 or
                    // 0 from the EnableIpCheckEdit flag. It targets tbl_hckclientworkstation, a
                    // different table from the heartbeat update.
                    string enableSecuritySql = $"UPDATE " +
                        $"tbl_hckclientworkstation " +
                        $"SET " +
                        $"EnableSecurity = '1', EnableIpCheck = '{(staticClassApplication.EnableIpCheckEdit ? 1 : 0)}' " +
                        $"WHERE " +
                        $"dbIpv4AddressClient = '{EscapeSqlLiteral(staticClassApplication.Ipv4AddressClient)}' AND " +
                        $"MachineName = '{EscapeSqlLiteral(staticClassApplication.MachineName)}' AND " +
                        $"Hckapplication = 'BrimeRex'";
                    await custdContext.sqlExecuteNonQueryTask(enableSecuritySql, out _sqlErr, out _sqlErrText);

                    // Looks up this workstation's Id by the same three-part key. The Id feeds both
                    // later queries through licDbKeyId.
                    string getIdSql = $"SELECT Id FROM " +
                        $"tbl_hckclientworkstation " +
                        $"WHERE " +
                        $"dbIpv4AddressClient = '{EscapeSqlLiteral(staticClassApplication.Ipv4AddressClient)}' AND " +
                        $"MachineName = '{EscapeSqlLiteral(staticClassApplication.MachineName)}' AND " +
                        $"Hckapplication = 'BrimeRex'";
                    DataTable workstationDataTable = await custdContext.sqlSelectToDataTable(getIdSql);

                    // When no row matches, licDbKeyId keeps whatever value it already held, and
                    // the subscription and workstation queries run against that earlier key.
                    if (workstationDataTable != null && workstationDataTable.Rows.Count > 0)
                    {
                        staticClassApplication.licDbKeyId = workstationDataTable.Rows[0]["Id"].ToString();
                    }

                    //STEP 3: Perform ONLY SELECT Queries to Fetch Current Server State
                    custdContext._serverName = staticClassApplication.licenseHost;
                    custdContext._databaseName = "TenantKaizenDb";
                    custdContext._dbmodel = staticClassApplication.dbModelLicense;
                    custdContext._Port = "3306";
                    custdContext._uid = staticClassApplication.dbLicuid;
                    custdContext._pwd = staticClassApplication.dbLicpwd;

                    string subscriptionLicenseSql = $"SELECT * FROM tbl_hcksubscriptions WHERE log_kaizenid = '{EscapeSqlLiteral(staticClassApplication.licDbKeyId)}'";
                    // Defaults the pre-activation period to "14" days and replaces it with the
                    // stored PreActivationDays only when SettingsFile returns 0 for the read. For
                    // example, a stored 30 gives "30"; a null read value would give an empty
                    // string, since a null nullable formats as empty.
                    UInt16? preActivationDays = 0;
                    string preActivationInAppDays = "14";
                    if (staticClassApplication.SettingsFile("PreActivationDays", "Get", ref preActivationDays) == 0)
                        preActivationInAppDays = preActivationDays.ToString();

                    // The first matching subscription row becomes the shared license row and is
                    // evaluated by ExecuteLicenseLogic together with two form labels. With no row,
                    // HandleInactiveState receives a fixed message and the same labels.
                    DataTable subscriptionLicenseDataTable = await custdContext.sqlSelectToDataTable(subscriptionLicenseSql);

                    if (subscriptionLicenseDataTable.Rows.Count > 0)
                    {
                        staticClassApplication.dataRowFoxitLicense = subscriptionLicenseDataTable.Rows[0];                        

                        LicenseParameters parameters = new LicenseParameters
                        {
                            DataRowFoxitLicense = staticClassApplication.dataRowFoxitLicense,
                            StartedLicense = staticClassApplication.seldeTroStats.Started,
                            PreActivationInAppDays = preActivationInAppDays,
                            CurrentDateTime = staticClassApplication.CurrentTime?? DateTime.UtcNow,
                            TrialPeriod = staticClassApplication.TrialPeriod
                        };

                        LicenseGatekeeper.ExecuteLicenseLogic(parameters, this.label9, this.label11);
                    }
                    else
                    {
                        // No subscription record found
                        LicenseGatekeeper.HandleInactiveState("NO LICENSE SUBSCRIPTION FOUND", this.label9, this.label11);
                    }


                    // Runs after the subscription check and overwrites dataRowFoxitLicense with
                    // the workstation row. Code reading that field afterwards sees the workstation
                    // row, not the subscription row. The rebuilt parameters go to
                    // ApplySecurityToggles.
                    string uAdminSql = $"SELECT * FROM tbl_hckclientworkstation WHERE Id = '{EscapeSqlLiteral(staticClassApplication.licDbKeyId)}'";
                    DataTable uAdminDataTable = await custdContext.sqlSelectToDataTable(uAdminSql);
                    if (uAdminDataTable.Rows.Count > 0)
                    {
                        staticClassApplication.dataRowFoxitLicense = uAdminDataTable.Rows[0];
                        
                        LicenseParameters parameters = new LicenseParameters
                        {
                            DataRowFoxitLicense = staticClassApplication.dataRowFoxitLicense,
                            StartedLicense = staticClassApplication.seldeTroStats.Started,
                            PreActivationInAppDays = preActivationInAppDays,
                            CurrentDateTime = staticClassApplication.CurrentTime ?? DateTime.UtcNow,
                            TrialPeriod = staticClassApplication.TrialPeriod
                            };
                        LicenseGatekeeper.ApplySecurityToggles(parameters);
                    }

                    // Reads the whole process list, but only its first row is kept in
                    // dataRowExceptedProcessName; extra rows are dropped, and an empty table
                    // leaves the previous value in place.
                    string exceptedProcessSql = $"SELECT * FROM tbl_hckprocesslist";
                    DataTable exceptedProcessDataTable = await custdContext.sqlSelectToDataTable(exceptedProcessSql);

                    if (exceptedProcessDataTable.Rows.Count > 0)
                        staticClassApplication.dataRowExceptedProcessName = exceptedProcessDataTable.Rows[0];

                    staticClassApplication.logger.Debug($"[API PROCESSING TIME] {uSageStopWatch.ElapsedMilliseconds} ms");

                    staticClassApplication.logger.Debug($"[ONLINE] License and Ping successful.");
                }
                catch (Exception ex)
                {
                    // Any failure after the probe lands here. Updates and assignments that already
                    // ran are not undone, so license state can be partly refreshed.
                    staticClassApplication.logger.Error($"[ERROR] Failed to submit ping: {ex.Message}");
                }
            }
            else
            {
                // === OFFLINE VALIDATION & OFFLINE LOCK ===

                string licystem = staticClassApplication.licenseRegHcm();
                // Offline path: the status string from licenseRegHcm selects which flags and
                // settings are written and whether the monitoring service is started or stopped.
                // Each branch sets activatedApp to true.
                switch (licystem)
                {

                    // No local license history: a new hash is generated, HCKM is stored as
                    // Disabled, the license is marked not enabled, and the registration time and
                    // both license flags are saved.
                    case "NEW_INSTALLATION":
                        // === TRUE FRESH INSTALL (Step 1) ===
                        staticClassApplication.licLogText += "Offline machine but no license history found - setting as Disabled .";
                        staticClassApplication.LicHash256 = LicenseGatekeeper.GenerateSecureHash();

                        string freshSetting = "Disabled";
                        staticClassApplication.SettingsFile("HCKM", "Set", ref freshSetting);

                        staticClassApplication.licEnabled = false;
                        staticClassApplication.activatedApp = true;

                        staticClassApplication.SettingsFile("RegisterDateTimeUTC", "Set", DateTime.UtcNow, true);
                        staticClassApplication.SettingsFile("LicenseStarted", "Set", staticClassApplication.licStartedFlag, true);
                        staticClassApplication.SettingsFile("LicenseEnabled", "Set", staticClassApplication.licEnabled, true);

                        break;

                    // Expired while offline: the license is disabled and the reason is stored in
                    // HCKM, followed by a 1000 ms pause before leaving the switch.
                    case "EXPIRED": // Status is Expired

                        // === LICENSE EXPIRED & OFFLINE ===
                        staticClassApplication.licLogText += "License is Expired and Machine is Offline - LOCKING FOR 60 SECONDS!.";

                        staticClassApplication.licEnabled = false;
                        staticClassApplication.activatedApp = true;

                        string disabled261 = "Subscription Ended while Offline";
                        staticClassApplication.SettingsFile("HCKM", "Set", ref disabled261, true);
                        await Task.Delay(1000);

                        break;


                    // ============================ EXISTING ENABLED OFFLINE LOGIC ===========================
                    case "EXISTING_LICENSE":   // case 1: Status is Enabled.

                        DateTime? svrDateTimeUtc = null;
                        DateTime? licenseEndDateNullable = null;

                        // The expiry check runs only when both the stored server time and the plan
                        // expiration date are read with a return of 0. Otherwise the code goes
                        // straight to the validation switch below.
                        if (staticClassApplication.SettingsFile("ServerDateTimeUTC", "Get", ref svrDateTimeUtc) == 0 &&
                            staticClassApplication.SettingsFile("ExpirationPlanDate", "Get", ref licenseEndDateNullable) == 0)
                        {
                            // Subtracting the elapsed gap from now leaves the stored server time,
                            // shifted only by the instant between the two clock reads. An
                            // expiration date on or before that moment counts as ended.
                            DateTime updatedSvrDateTimeUtc = DateTime.UtcNow - (DateTime.UtcNow - (DateTime)svrDateTimeUtc);
                            if (licenseEndDateNullable.HasValue && licenseEndDateNullable.Value <= updatedSvrDateTimeUtc)
                            {

                                // CODE 260
                                // Status Changed during offline so set as disabled
                                staticClassApplication.licLogText += "Status changed from Enabled to Expired - DISABLED SECURITY MODE turned ON!.";

                                staticClassApplication.licEnabled = false;
                                staticClassApplication.licDisabled260 = true;
                                staticClassApplication.activatedApp = true;

                                string disabled260 = "Subscription Ended while Offline";
                                staticClassApplication.SettingsFile("HCKM", "Set", ref disabled260);

                                staticClassApplication.SettingsFile("LicenseStarted", "Set", staticClassApplication.licStartedFlag, true);
                                staticClassApplication.SettingsFile("LicenseEnabled", "Set", staticClassApplication.licEnabled, true);

                                // This break leaves the outer switch, so an expired plan skips the
                                // validation switch and the debug logging below.
                                break;
                            }

                        }

                        // Offline License Validation (Enabled)
                        switch (licystem)
                        {
                            // Both statuses disable the license. licStartedFlag copies licEnabled
                            // before licEnabled is cleared, so the started flag keeps the prior
                            // enabled state. The server is notified only when InternetYesNo reads
                            // "Online", and StartServiceDAM runs in either case.
                            case"NO_GOOD":
                            case "NO_CHANGE": // Status Unchanged
                                staticClassApplication.licStartedFlag = staticClassApplication.licEnabled;
                                staticClassApplication.activatedApp = true;
                                string disabled256 = "License or System Changed";
                                staticClassApplication.SettingsFile("HCKM", "Set", ref disabled256);
                                staticClassApplication.licEnabled = false;

                                // If online, Update the License in server
                                if (staticClassApplication.InternetYesNo == "Online")
                                    ((IDatabaseService)new DatabaseService()).UpdateLicenseWorkstation(" HCKM BAD or Changed System", 2);


                                staticClassApplication.StartServiceDAM();
                                staticClassApplication.logger.Debug($"[DEBUG CreateHandle] LICENSE is set tro Disabled = {staticClassApplication.licEnabled}");
                                break;

                            // Both statuses mark the license started and enabled, persist those
                            // values with HCKM set to Enabled, report the workstation state, and
                            // start the monitoring service.
                            case "ENABLED": // Status is Enabled
                            case "LICENSE_ENABLED":
                                staticClassApplication.licStartedFlag = true;
                                staticClassApplication.licEnabled = true;
                                staticClassApplication.activatedApp = true;

                                staticClassApplication.licLogText += "Status is still Enabled and Started.";

                                string enabled = "Enabled";
                                staticClassApplication.SettingsFile("HCKM", "Set", ref enabled, true);
                                staticClassApplication.SettingsFile("LicenseStarted", "Set", true, true);
                                staticClassApplication.SettingsFile("LicenseEnabled", "Set", true, true);
                                                                
                                ((IDatabaseService)new DatabaseService()).UpdateLicenseWorkstation(" Offline Still Enabled");
                                this.ServiceStart(); // Start the monitoring service
                                break;

                        }
                        // Both log lines run after the validation switch whichever inner case
                        // matched, including when none did.
                        staticClassApplication.logger.Debug($"\n\n[DEBUG - LICENSE validation] LICENSE LogText => {staticClassApplication.licLogText}");
                        staticClassApplication.logger.Debug($"\n\n[DEBUG - LICENSE validation] statuscheck =>  statuscheck={licystem}\n\n");
                        break;



                    // == ENABLED but MICROSERVICE STOPPED (Status ===  Enabled) ===
                    case "GOOD_BUT_SERVICE_ENDED": // Status is Enabled

                        staticClassApplication.licStartedFlag = false;
                        staticClassApplication.licEnabled = true;      // Keep true because license itself is valid
                        staticClassApplication.licDisabled261 = true;
                        staticClassApplication.activatedApp = true;

                        string disabled261etc = "UAdmin was stopped while Offline";
                        staticClassApplication.SettingsFile("HCKM", "Set", ref disabled261etc);
                        staticClassApplication.SettingsFile("LicenseStarted", "Set", false, true);
                        staticClassApplication.SettingsFile("LicenseEnabled", "Set", true, true);


                        // Try Start Service
                        uint uAdminSrvStatusNumber = (new StartupService()).getUadminStatusNumber();
                        // A status number of 0 or 1 is logged as not running or not installed. The
                        // license is then disabled, the reason is stored in HCKM, code 2 is
                        // reported, and the monitoring service is stopped.
                        if (uAdminSrvStatusNumber <= 1)
                        {

                            staticClassApplication.logger.Debug($"[DEBUG] === UADMIN === Status is [Not running or installed] ===2 with uAdminSrvStatus Number = {uAdminSrvStatusNumber}\n\n");
                            staticClassApplication.licDisabled261 = false;
                            staticClassApplication.licEnabled = false;
                            staticClassApplication.activatedApp = true;

                            string BadUDiasbled = "BAD UAdmin Service Status";
                            staticClassApplication.SettingsFile("HCKM", "Set", ref BadUDiasbled);

                            ((IDatabaseService)new DatabaseService()).UpdateLicenseWorkstation(" Bad UAdmin Service Status", 2);
                            this.ServiceStopReal();
                        }


                        // Start Service when license is enabled
                        staticClassApplication.logger.Debug($"[DEBUG] After the 261 & 2: UAdmin Service Status returns that it has started at update 2");

                        ((IDatabaseService)new DatabaseService()).UpdateLicenseWorkstation(" 261 or 2 IF Service Started", 2);
                        this.ServiceStart(); // Start the monitoring service
                        break;

                    // Invalid or Inactive State
                    default:
                        staticClassApplication.logger.Error($"[default] License gatekeeper returned an unexpected status: statuscheck={licystem}");

                        staticClassApplication.licStartedFlag = false;
                        staticClassApplication.licEnabled = false;
                        staticClassApplication.activatedApp = true;
                        string BadStatusDiasbled = "Unexpected License Status";
                        staticClassApplication.SettingsFile("HCKM", "Set", ref BadStatusDiasbled);

                        this.ServiceStopReal();
                        break;
                }
            }
        }
    }
}
