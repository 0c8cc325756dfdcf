/*
 * Builds the lock form's questionnaire state in one async pass that may close the form early at
 * several checkpoints. It first checks for an active downtime SOS occurrence, a pending SignalR
 * disconnect flag, a missing token, a successful auto-reconnect, a missing user, or a
 * repeated-attempt threshold with a matching nonce. Each of these closes the form, and some also
 * call RequireSignalRReconnection and ScannerAgentManager.StopAll. If the form survives, it fills
 * the reason combo, copies first and last names from tagged Panel1 text boxes into the user
 * object, resets the question combos and scans tags. Then it records the session start time,
 * starts the Next-button blink, and flashes the window according to the attempt count. Session
 * data lives in staticClassApplication: the token, timer, nonce, startTime, cache and template
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Extensions.Caching.Memory;
using SeldeTro.BusinessLogic;
using static SeldeTro.staticClassApplication;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions. The three
        /// middle sections each catch their own exceptions, show them in a MessageBox and carry on
        /// to the next section.
        /// </summary>
        private async void LoadQuestionaire()
        {

            #region "Get and Loads the ReasonEntries"
            string token = staticClassApplication.AccessToken;
            User userInfo = staticClassApplication.FetchUserInfo(token);
            DateTime _occ_start;
            DateTime _occ_ts;

            // If an active occurrence is reported, the form is torn down before any UI is loaded.
            // The out values are filled by the call.
            bool sos_exits_within_30sec = SeldeTro.BusinessLogic.DowntimeSosStore.TryGetActiveOccurrence(userInfo, out _occ_start, out _occ_ts);

            if (sos_exits_within_30sec==true)
            {
                // Stopping, disposing and nulling the shared timer keeps it from ticking for a
                // closed form. The null-conditional calls make this a no-op when no timer exists.
                staticClassApplication.Lockform_Timer?.Stop();
                staticClassApplication.Lockform_Timer?.Dispose();
                staticClassApplication.Lockform_Timer = null;

                SeldeTro.BusinessLogic.ClockTamperGuard.TryLatch();
                this.Close();
                staticClassApplication.RequireSignalRReconnection();
                ScannerAgentManager.StopAll();
                return;
            }
            #endregion
            #region "Try Auto-Connect and check quest attempt"
            try
            {
                // Keeps the token itself out of the log. Null or whitespace gives
                // "<null-or-empty>", ten or more characters give "<redacted>", and anything
                // shorter, e.g. a 6-character token, gives "<too-short>".
                var _id = string.IsNullOrWhiteSpace(token)
    ? "<null-or-empty>"
    : token.Length >= 10
        ? "<redacted>"
        : "<too-short>";


                staticClassApplication.dev_log(
    $"LOCKFORM.CS: In LoadQuestionaire(),Token id -> {_id}," +
    $"The Token is-> {(string.IsNullOrWhiteSpace(token)? "Null or Empty": "Exists")}," +
    $"isSigalRDisconnected-> {staticClassApplication.isSigalRDisconnected}," +
    $"hubaliveChecker -> {staticClassApplication.hubAliveChecker}" +
    $"UserInfo is null {(userInfo==null ? "Yes" : "No")}"
    );

                if (staticClassApplication.isSigalRDisconnected == true)
                {
                    // The flag is cleared before returning, so the next load does not exit again
                    // on the same stale value.
                    staticClassApplication.isSigalRDisconnected = false;
                    this.Close();
                    SeldeTro.BusinessLogic.ScannerAgentManager.StopAll();
                    staticClassApplication.RequireSignalRReconnection();
                    return;
                }
                // An empty token also clears the flag, then closes the form and asks for
                // reconnection. Because of this check, TryReconnectAsync below is only reached
                // with a non-blank token.
                if (string.IsNullOrWhiteSpace(token))
                {
                    staticClassApplication.isSigalRDisconnected = false;
                    this.Close();
                    SeldeTro.BusinessLogic.ScannerAgentManager.StopAll();
                    staticClassApplication.RequireSignalRReconnection();
                    return;
                }


                // Called with 2 and a 3-second TimeSpan. On success the form simply closes, and
                // none of the reason or question controls are filled.
                bool AutoConn_work =await staticClassApplication.TryReconnectAsync(2, TimeSpan.FromSeconds(3), token);
                staticClassApplication.dev_log($"LOCKFORM.CS: In LoadQuestionaire(),AutoConn_work is-> {AutoConn_work}");
                if (AutoConn_work == true) {
                    this.Close();
                    return;
                }

                // userInfo is only checked after the reconnect attempt. Every later step reads its
                // fields.
                if (userInfo == null)
                {
                    this.Close();
                    staticClassApplication.RequireSignalRReconnection();
                    return;
                }

                staticClassApplication.dev_log($"User info: {userInfo.FirstName} {userInfo.LastName } Login attempt is: {userInfo.NoOfAttempt}.");


                // A null NoOfAttempt counts as 0 here.
                var noOfAttempt = userInfo.NoOfAttempt ?? 0;
                staticClassApplication.log_filewriter(
$@">>>>>>>>>>>>>
 >>>>>>>>User {userInfo.FirstName}, {userInfo.LastName}<<<<<<<<
 >>>>>>>>isGreter {noOfAttempt > 7}<<<<<<<<
 >>>>>>>>previousNonceValue {staticClassApplication.LockForm_nonce}<<<<<<<<
 >>>>>>>>currentNonceValue {userInfo.Nonce}<<<<<<<<"
                                );

                // Taken only when the count is at least 7 and the stored LockForm_nonce equals the
                // user's current Nonce. For example, 9 attempts with equal nonces resets the count
                // to 0, persists the user and shows the restart confirmation modally.
                if (noOfAttempt >= 7 && staticClassApplication.LockForm_nonce==userInfo.Nonce)
                {
                    userInfo.NoOfAttempt = 0;
                    List<KeyValuePair<int, string>> listAttempts = new List<KeyValuePair<int, string>>();
                    // Each cmbQ1 item is cast to ComboBoxItem, so any other item type throws and
                    // is reported by the catch below.
                    foreach (ComboBoxItem item in cmbQ1.Items)
                        listAttempts.Add(new KeyValuePair<int, string>(item.Value, item.Text));

                    // Pick one at random
                    Random random = new Random();
                    // If cmbQ1 is empty, Next(0) returns 0 and indexing the empty list throws,
                    // which the catch reports.
                    int randomIndex = random.Next(listAttempts.Count);
                    var randomAttempt = listAttempts[randomIndex];
                    // KeyValuePair.Value is the item's Text, so Attemp receives the display text,
                    // not the numeric ComboBoxItem.Value.
                    userInfo.Attemp = randomAttempt.Value;
                    UserBLL userbll = new UserBLL();
                    userbll.UpdateUser(userInfo);
                    using (frmSosConfirm frmSosConfirm = new frmSosConfirm())
                    {
                        frmSosConfirm.RestartApp = true;
                        frmSosConfirm.ShowDialog();
                    }
                    this.Close();
                    return;
                }

                // Attemp wins when it is non-blank, otherwise Attempt is used. Example: Attemp ""
                // and Attempt null gives "N/A".
                var reasonToShow = !string.IsNullOrWhiteSpace(userInfo.Attemp) ? userInfo.Attemp : (userInfo.Attempt ?? "N/A");
                staticClassApplication.dev_log($"LOCKFORM.CS: In LoadQuestionaire(),the reason is -> {reasonToShow}");
                // cmbReason always ends with the reason at index 0 and value 1. If the existing
                // first item is not a ComboBoxItem, only the combo's Text is set.
                if (cmbReason.Items.Count == 0)
                {
                    cmbReason.Items.Add(new ComboBoxItem { Text = reasonToShow, Value = 1 });
                    cmbReason.SelectedIndex = 0;
                }
                else
                {
                    if (cmbReason.Items[0] is ComboBoxItem first)
                    {
                        first.Text = reasonToShow;
                        first.Value = 1;
                        cmbReason.SelectedIndex = 0;

                        dev_log("setting text");
                    }
                    else
                    {
                        cmbReason.Text = reasonToShow;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"LockForm.cs: In LoadQuestionaire(), code runs, Exception:- \n{ex}");
            }


            #endregion
            // Copies names from Panel1 text boxes into userInfo. A null userInfo at this point
            // throws and is reported by the catch.
            try
            {
                string? firstName = null;
                string? lastName = null;
                foreach (Control c in this.Panel1.Controls)
                {
                    // Group 1 of tagToButton is the family and group 2 the role. Only role "1"
                    // controls continue.
                    var match = SeldeTro.BusinessLogic.utbSyncHelper.tagToButton.Match(c.Tag?.ToString() ?? "");
                    if (!match.Success) continue;
                    var family = match.Groups[1].Value;
                    var role = match.Groups[2].Value;
                    if (role != "1") continue;
                    if (family.Contains("could_not_click_q3")) continue;
                    // A non-blank family passes only if it contains could_not_click_q4 and not
                    // could_not_click_q3. A blank family passes but cannot end with f_name or
                    // l_name, so it sets nothing.
                    if (!string.IsNullOrWhiteSpace(family) && !family.Contains("could_not_click_q4")) continue;
                    if (c is System.Windows.Forms.TextBox tb && !string.IsNullOrWhiteSpace(tb.Text))
                    {
                        string[] partsField = null;
                        if (family.EndsWith("f_name"))
                        {
                            firstName = tb.Text;
                            string partsFieldtag = tb.Tag?.ToString() ?? "";
                            // The tag needs at least five underscore-separated parts. Fewer throws
                            // IndexOutOfRangeException, which the catch reports. The rebuilt tag
                            // keeps those five parts and replaces the family.
                            partsField = partsFieldtag.Split('_');
                            c.Tag = familyValueTagWriteClassApplication.BuildFamilyValueTag(
                                partsField[0],partsField[1],partsField[2],partsField[3],partsField[4],"family_f_name");
                        }
                        // If last name tag matches, store it
                        if (family.EndsWith("l_name"))
                        {
                            lastName = tb.Text;
                            string partsFieldtag = tb.Tag?.ToString() ?? "";
                            partsField = partsFieldtag.Split('_');
                            c.Tag = familyValueTagWriteClassApplication.BuildFamilyValueTag(
                                    partsField[0], partsField[1], partsField[2], partsField[3], partsField[4], "family_l_name");
                        }
                    }
                }
                
                 // When no matching box is found, both names stay null and fullName is a single
                 // space. Those nulls still overwrite userInfo's names.
                 string fullName = $"{firstName} {lastName}";
                userInfo.FirstName = firstName;
                userInfo.LastName = lastName;
                userInfo.FullName = fullName;

                staticClassApplication.dev_log($"LOCKFORM.CS: In LoadQuestionaire(),the updated userInfo at 2000 line -> {userInfo.ToString()}");


            }
            catch (Exception ex)
            {
                MessageBox.Show($"LockForm.cs: In LoadQuestionaire(), updating userInfo, Exception:- \n{ex}");
            }

            
            try
            {
                
                if (cmbQ1.Items.Count > 0)
                {
                    // idx is always 0, so each non-empty question combo resets to its first entry.
                    var idx = 0;
                        cmbQ1.SelectedIndex = idx == -1 ? 0 : idx;

                    // With index 0 the test is false, so lnkSos is hidden here. The cmbQ3 block
                    // below runs later, and its result is the one that stands.
                    if ((cmbQ1.SelectedIndex == 3 || cmbQ1.SelectedIndex == 5) && isDowntime == false)
                        lnkSos.Visible = true;
                    else
                        lnkSos.Visible = false;
                }

                if (cmbQ2.Items.Count > 0)
                {
                    var idx = 0;
                        cmbQ2.SelectedIndex = idx == -1 ? 0 : idx;
                }
                if (cmbQ3.Items.Count > 0)
                {
                    var idx = 0;
                        cmbQ3.SelectedIndex = idx == -1 ? 0 : idx;

                    if ((cmbQ3.SelectedIndex == 3 || cmbQ3.SelectedIndex == 5) && isDowntime == false)
                        lnkSos.Visible = true;
                    else
                        lnkSos.Visible = false;
                }
                if (cmbQ4.Items.Count > 0)
                {
                    var idx = 0;
                        cmbQ4.SelectedIndex = idx == -1 ? 0 : idx;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show($"LockForm.cs: In LoadQuestionaire(), code runs, Exception:- \n{ex}");
            }

            staticClassApplication.dev_log($"About to get in ScanAllTagsAsync");

            // The scan completes before startTime is taken, so the session clock starts after
            // scanning.
            await ScanAllTagsAsync(pbprogressBar);
            staticClassApplication.dev_log($"Just got out ScanAllTagsAsync");





            // The form's startTime and the shared staticClassApplication.startTime get the same
            // UTC value.
            startTime = DateTime.UtcNow; staticClassApplication.startTime = startTime;

            staticClassApplication.dev_log(
                $"DEBUG[LoadQuestionaire] startTime {startTime}");
            await Task.Delay(600);

            // The label and the blink start about 600 ms after startTime.
            lblmsgFirst.Text = "This session expires at ";
            string allRowTest = "";
            foreach (object controls in this.Panel1.Controls)
            {
                // Concatenates each control's ToString only for the log line below.
                allRowTest += controls.ToString();
            }
            staticClassApplication.dev_log($"LOCKFORM.CS: In LoadQuestionaire(),this panel content-> {allRowTest}");
            mid = new SignatureHelper(CaptureDevice.Mid).ToString();

            btnNext.Select();

            // The blink task is discarded, so its exceptions are not observed here. It polls the
            // four combos every 16 ms.
            _ = MakeNextButtonBlinkAsync(
      comboBoxes: [cmbQ1, cmbQ2, cmbQ3, cmbQ4],
      nextButton: btnNext,
      yellow: Color.Yellow,
      pollMs: 16
  );


            // True when req_kill_job equals "Local error" ignoring case, with null treated as
            // empty, or when either template counter is nonzero.
            var io_access_failed =
    string.Equals(staticClassApplication.req_kill_job ?? string.Empty, "Local error", StringComparison.OrdinalIgnoreCase)
 || staticClassApplication.template_d.IO_access_failed_13_or_14 != 0
 || staticClassApplication.template_d.Magic_number_mismatch_15 != 0;

            if (!io_access_failed && userInfo != null)
            {
                // The cache is read here, before the Set below overwrites it, so the log shows the
                // previous session count.
                staticClassApplication.log_filewriter($"Value of user NoOfAttempt: {userInfo.NoOfAttempt} and in and in" +
                    $" the cache memeory {staticClassApplication._Usercache.Get(token + "_Sessioncount")}");
                staticClassApplication.dev_log(
        $"DEBUG[LoadQuestionaire] " +
        $"get_req_kill_job: {staticClassApplication.req_kill_job}\t templateD.IO_access_failed_10_or_11 " +
        $"{staticClassApplication.template_d.IO_access_failed_10_or_11}\t " +
        $"LocalTemplate.IO_access_failed_13_or_14 {staticClassApplication.template_d.IO_access_failed_13_or_14}\t " +
        $"userInfo.NoOfAttempt {userInfo.NoOfAttempt}" +
        $"startTime {startTime}"
    );
                // Convert.ToInt32 on a null NoOfAttempt gives 0.
                Attempt = Convert.ToInt32(userInfo.NoOfAttempt);

                staticClassApplication._Usercache.Set((token + "_Sessioncount"), (userInfo.NoOfAttempt));
                // The flash count is chosen as follows: 8 or more flashes 8; the "3. Just received
                // device" reason with fewer than 3 attempts flashes 3; a count that is not a
                // multiple of 3 flashes that count, e.g. 5 gives 5; otherwise count + 1 is used,
                // e.g. 6 gives 7 and 0 or null gives 1.
                if(Attempt>=8)
                {
                    FlashWindow.Flash(this, 8);
                }
                else if (userInfo.Attemp == "3. Just received device" && Convert.ToInt32(Attempt) < 3)
                {
                    FlashWindow.Flash(this, 3);
                }
                else if (userInfo.NoOfAttempt != null && Convert.ToInt32(Attempt) % 3 != 0)
                {
                    FlashWindow.Flash(this, Convert.ToInt32(userInfo.NoOfAttempt));
                }
                else
                {
                    var newNoOfAttempt1 = Convert.ToInt32(userInfo.NoOfAttempt) + 1;
                    FlashWindow.Flash(this, newNoOfAttempt1);

                }
                staticClassApplication.dev_log($"In the else clause and the attempt is  {userInfo.NoOfAttempt}");
            }


        }
    }
}
