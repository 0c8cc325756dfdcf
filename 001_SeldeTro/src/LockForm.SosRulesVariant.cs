/*
 * Handles the lock screen's SOS button, which lifts the user's currently broken rules once per
 * cooldown and once per downtime occurrence. After the cooldown, downtime-usage and
 * confirmation-dialog checks pass, it loads the broken-rule log, keeps the entries still in force,
 * and clones them with their cutoffs cleared. A technical-cutoff pass then runs at the current
 * time, and possibly also at an earlier date stepped forward from the downtime start. If neither
 * pass produces an update, a plain SOS cutoff change is applied instead. In both cases the rule
 * list is reloaded and the lock forms are closed, and this form tears itself down.
 */
using System.Windows.Forms;
using NLog;

using SeldeTro.Utility;
using Kaizen.LicenseSecurity;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        /// <summary>
        /// Each early return leaves the button disabled or the dialog cancelled, without touching
        /// any rule state.
        /// </summary>
        private async void btnSaveOurSoul_Click_1(object sender, EventArgs e)
        {
            if (staticClassApplication.SosCooldownRemainingSeconds() > 0)
            {
                this.btnSaveOurSoul.Enabled = false;
                return;
            }

            if (DowntimeSosStore.TryGetActiveOccurrence(user, out var downtimeId, out var downStart) &&
                DowntimeSosStore.IsUsed(user.Id, downtimeId))
            {
                this.btnSaveOurSoul.Enabled = false;
                return;
            }

            using (frmSosConfirm confirm = new frmSosConfirm())
            {
                if (confirm.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            DbTitanium db = DbTitanium.getInstance();
            var rulesList = db.GetListOfRulesBroken(user.Id);

            // An entry counts as active if it has no up time, or the current time is before up or
            // before a non-null up2. For example, up = 10:00, up2 = 12:00 and now = 11:00 keeps
            // the entry.
            var activeRules = rulesList.Where(r =>
                r.up == null ||
                TimeHelper.GetCurrentTime() < r.up ||
                (r.up2 != null && TimeHelper.GetCurrentTime() < r.up2)).ToList();

            // With nothing active, the handler only shows a message, turns label3 green and
            // returns without changing any rules.
            if (activeRules.Count == 0)
            {
                MessageBox.Show(ResourcesLogic_CS.Contracts.ReadCurrentVerseFromUrl('p'),
                    ResourcesLogic_CS.Contracts.ReadCurrentVerseFromUrl('i'), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.btnSaveOurSoul.Enabled = false;
                this.label3.Text = ResourcesLogic_CS.Contracts.ReadCurrentVerseFromUrl('v');
                this.label3.ForeColor = Color.Green;
                return;
            }

            // ReadRules can yield the same Id more than once, so entries are grouped by Id and the
            // first is kept. Otherwise ToDictionary would throw on the duplicate key.
            var allAvailableRulesById = db.ReadRules(user.Id)
                .GroupBy(r => r.Id)
                .Select(g => g.First())
                .ToDictionary(r => r.Id);

            var remainingAfterSos = CloneRuleLogInfos(activeRules);
            for (int i = 0; i < remainingAfterSos.Count; i++)
            {
                if (!allAvailableRulesById.TryGetValue(remainingAfterSos[i].RuleId, out var matchedRule))
                    continue;

                remainingAfterSos[i].up = CalculateEffectiveCutoff(matchedRule, user.PeriodUnit, user.PeriodValue,
                    matchedRule.maxCountPeriodUnit, matchedRule.maxCountPeriodValue);
            }

            // The clone was built from activeRules, so each entry here has a RuleId in this set,
            // and its up and up2 are cleared.
            var selectedRuleIds = activeRules.Select(r => r.RuleId).ToHashSet();
            for (int i = 0; i < remainingAfterSos.Count; i++)
            {
                if (selectedRuleIds.Contains(remainingAfterSos[i].RuleId))
                {
                    remainingAfterSos[i].up = null;
                    remainingAfterSos[i].up2 = null;
                }
            }

            TechnicalCutoffResult? bypassUpdate = null;
            bool usedDowntimeExceptional = DowntimeSosStore.IsUsed(user.Id, downtimeId);
            // The bypass pass only runs when the clone carries no effective cutoff, a downtime
            // start is known, and this occurrence's SOS is still unused.
            if (!TechnicalCutoffRunner.AnyEffectiveCutoff(remainingAfterSos)
                && downStart != null
                && !usedDowntimeExceptional)
            {
                // The step size is BipAfterRuleCanby seconds. With a value of 300, checkDate moves
                // from the downtime start in 5-minute steps.
                var s = TimeSpan.FromSeconds(user.BipAfterRuleCanby);
                var checkDate = downStart;
                var scopeRules = allAvailableRulesById.Values.ToList();

                bool anyOver = scopeRules.Any(r =>
                    !string.IsNullOrEmpty(r.periodUnit) && r.periodValue > 0 &&
                    UtilityCl.IsPeriodExceeded(db, user.Id, r.Id, r.periodUnit, r.periodValue, checkDate));

                if (anyOver)
                {
                    // Step forward one BipAfterRuleCanby interval at a time until no rule's period is
                    // exceeded at checkDate or checkDate reaches the current time; a zero interval
                    // never moves checkDate, so the loop ends after the first step.
                    do
                        checkDate += s;
                    while (s > TimeSpan.Zero && checkDate < TimeHelper.GetCurrentTime() &&
                           scopeRules.Any(r => !string.IsNullOrEmpty(r.periodUnit) && r.periodValue > 0 &&
                               UtilityCl.IsPeriodExceeded(db, user.Id, r.Id, r.periodUnit, r.periodValue, checkDate)));

                    bypassUpdate = TechnicalCutoffRunner.Apply(remainingAfterSos, allAvailableRulesById, db, user, checkDate);
                }
            }

            var tcResult = TechnicalCutoffRunner.Apply(remainingAfterSos, allAvailableRulesById, db, user, TimeHelper.GetCurrentTime());
            // The current-time result's allowance is applied before the rule list is written, and
            // the bypass result's allowance is applied after it.
            if (tcResult.HasUpdate || bypassUpdate?.HasUpdate == true)
            {
                if (tcResult.HasUpdate)
                    UtilityCl.ApplyTechnicalAllowanceFromCutoff(tcResult, downStart);

                UtilityCl.ApplyActiveRulesListOfUser(user, remainingAfterSos);
                if (bypassUpdate != null && bypassUpdate.HasUpdate)
                    UtilityCl.ApplyTechnicalAllowanceFromCutoff(bypassUpdate, downStart);
                UtilityCl.LoadListOfRulesBrokenFromDb();
                UtilityCl.CloseAllLockForms();
            }
            else
            {
                // Without a technical-cutoff update, the original active entries, not the cleared
                // clone, are handed to the SOS cutoff change.
                UtilityCl.ChangeCuttOffTimeWithSoS(user, activeRules);
                UtilityCl.LoadListOfRulesBrokenFromDb();
                UtilityCl.CloseAllLockForms();
            }

            DowntimeSosStore.TryMarkUsed(user.Id, downtimeId);

            label3.Text = ResourcesLogic_CS.Contracts.ReadCurrentVerseFromUrl('w');
            // After 5000 ms the timer's tick hides this form.
            System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
            tm.Interval = 5000;
            this.btnSaveOurSoul.Enabled = false;
            staticClassApplication.LocalizeForm(this);

            tm.Tick += new EventHandler((o, a) =>
            {
                this.Hide();
            });
            tm.Start();

            staticClassApplication.LocalizeForm(this);

            btnSaveOurSoul.BackColor = Color.Gray;
            btnSaveOurSoul.ForeColor = Color.White;
            SetSaveOurSoulToolTip();



            StoppingIntegrityMonitor();
            Explorer.ToggleDisplayTask(taskbarvisible);
            // When wasHiiden is set, the handler stops here, so the form is neither unregistered
            // nor closed.
            if (wasHiiden)
            {
                return;
            }
            if (logMessages == true)
            {
                UtilityCl.setLog("BeginButtonClick -LockForm normaltermination");
            }
            TimerRefresher.ReleaseInstance();
            UtilityCl.FreeResourcesSuspious("btnSaveOurSoul_Click");

            EnforcementEngine.UnregisterLockForm(this);
            this.Close();

            // The engine is pumped only when forceLimit is false, and only after this form has
            // been unregistered and closed.
            if (forceLimit == false)
            {
                EnforcementEngine.PumpFromExternal();
            }
            return;
        }
    }
}
