/*
 * Sends per-user report mails, limited to an hour window between a start hour and an end hour.
 * TrySendReports loads every user and passes each one in turn to
 * CheckAndSendMissingDailyReportsAsync. That method works out the previous week's date range and
 * asks IsWeeklyEmailSent whether that week is already recorded; if not, it calls
 * SendWeeklyReportAsync. After a send that does not throw, MarkWeeklyEmailAsSent writes
 * "week|year" into the user's ApplicationSettings row, and later checks read that value to skip
 * the same week. Building and delivering the mail is left to ModuleMail, which runs on the thread
 * pool.
 */
using System.Diagnostics;
using KaizenLicenseUtility;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.Services;
using SeldeTro.BusinessLogic.Models;

namespace SeldeTro
{
    public class AutomaticReportSender
    {
        /// <summary>
        /// Windows Forms timer, so its Tick handler runs on the UI thread; it is never started in
        /// the constructor.
        /// </summary>
        private readonly System.Windows.Forms.Timer _rescheduleTimer;
        private readonly TimeSpan _interval;
        /// <summary>
        /// Re-entrancy flag for TrySendReports. It is set before the first await, so a second call
        /// that starts while the first is suspended returns at once.
        /// </summary>
        private bool _isSending = false;
        private readonly int _startHour;
        private readonly int _startMinute;
        private readonly int _endHour;
        private readonly int _endMinute;
        /// <summary>
        /// Written by RescheduleTimer_Tick as the next planned run time.
        /// </summary>
        private DateTime _nextReportTime;
        /// <summary>
        /// The tick interval is fixed at one hour (60 × 60 × 1000 ms), whatever value is passed as
        /// interval. Only the start and end hours are read by the window checks.
        /// </summary>
        public AutomaticReportSender(TimeSpan interval, int startHour, int startMinute, int endHour, int endMinute)
        {
            _interval = interval;
            _startHour = startHour;
            _startMinute = startMinute;
            _endHour = endHour;
            _endMinute = endMinute;
            _rescheduleTimer = new System.Windows.Forms.Timer();
            _rescheduleTimer.Interval = 60 * 60 * 1000;
            _rescheduleTimer.Tick += RescheduleTimer_Tick;
        }
        private async Task TrySendReports()
        {
            // The flag is reset in the finally block, so an early return outside the window or an
            // exception does not leave it set.
            if (_isSending) return;
            _isSending = true;
            try
            {
                var now = DateTime.Now;
                // The end hour is exclusive: with start 8 and end 18, a call at 17:59 proceeds and
                // one at 18:00 returns.
                if (now.Hour < _startHour || now.Hour >= _endHour)
                    return;
                var users = new List<User>();
                using (var context = new AppDBContext())
                {
                    users = await context.GetAllUsers();
                }
                Debug.WriteLine($"[Timer] Nombre d'utilisateurs chargés: {users.Count}");

                // Users are processed one after another, and each is awaited before the next
                // starts. A failure for one user is caught inside the callee, so the loop
                // continues.
                foreach (var user in users)
                {
                    await CheckAndSendMissingDailyReportsAsync(user);
                }
            }
            finally
            {
                _isSending = false;
            }
        }
   private async Task CheckAndSendMissingDailyReportsAsync(User user)
{
    var now = DateTime.Now;
    if (now.Hour >= _startHour && now.Hour < _endHour)
    {
        var today = DateTime.Today;
        // No weekly send happens on Sundays in this path.
        if (today.DayOfWeek == DayOfWeek.Sunday) return;
        using (var context = new AppDBContext())
        {
            await context.GetAllUsers();
        }
        // A user with no parental address is skipped and only logged; nothing is marked as sent.
        if (string.IsNullOrEmpty(user.ParentaleEmail))
        {
            Debug.WriteLine($"[ERROR] Utilisateur {user.Id} sans email parental configuré !");
            return;
        }
        try
        {
            int currentDayOfWeek = (int)today.DayOfWeek;
            // DayOfWeek counts Sunday as 0, so this is the Sunday on or before today. For a
            // Wednesday (3) it goes back 3 days.
            var lundiSemaine = today.AddDays(-currentDayOfWeek);
            // Six days before that Sunday is the Monday of the previous week. With the end date
            // passed below (that Sunday minus one), the range runs Monday through Saturday.
            var dimanche = lundiSemaine.AddDays(-6);
            var (weekNumber, weekYear) = GetWeekInfo(dimanche);
            bool weeklySent = IsWeeklyEmailSent(user.Id, weekNumber, weekYear);
            Debug.WriteLine($"Envoi vérification email: user={user.Id}, weekNumber={weekNumber}, weekYear={weekYear}, weeklySent={weeklySent}");
            if (weeklySent)
            {
                Debug.WriteLine($"[INFO] Email déjà envoyé pour la semaine {weekNumber} de {weekYear} pour l'utilisateur {user.Id}. Envoi ignoré.");
                return;
            }
            // Any exception from SendWeeklyReportAsync is caught there; this catch covers failures
            // in the lookup steps above.
            await SendWeeklyReportAsync(user, dimanche, lundiSemaine.AddDays(-1), user.ParentaleEmail, user.PersonnelleEmail, weekNumber, weekYear);
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"[ERROR] Rapport hebdomadaire utilisateur {user.Id} échoué: {ex.Message}");
        }
    }
}
        private async Task SendReportForUser(User user, DateTime date)
        {
            using (var context = new AppDBContext())
            {
                await context.GetAllUsers();
            }
            string email = user.ParentaleEmail;
            if (string.IsNullOrEmpty(user.ParentaleEmail))
            {
                Debug.WriteLine($"[AUTO EMAIL][ERREUR] Utilisateur {user.Id} sans email parental configuré !");
                return;
            }
            try
            {
                string kidEmail = null;
                try
                {
                    string company = KaizenLicenseManager.Instance.GetOneInformation(KaizenLicenseInformations.ClientCompany);
                    string mailKey = $"{company}_DailyReportMailing";
                    var nightConfigMail = NightRecapMailService.LoadFromRegistry(mailKey);
                    if (nightConfigMail != null && nightConfigMail.SelectedDestinationsP1 != null)
                    {
                        // Destinations are stored as values that are cast to the destination enum.
                        // Only the presence of Kid adds the user's personal address as a second
                        // recipient.
                        var enumList = nightConfigMail.SelectedDestinationsP1.Cast<ShiftReporting.Window_selectMail.DestinationType>().ToList();
                        if (enumList.Contains(ShiftReporting.Window_selectMail.DestinationType.Kid))
                        {
                            kidEmail = user.PersonnelleEmail;
                        }
                    }
                }
                catch { }
                // The synchronous send runs on the thread pool so the awaiting caller is not
                // blocked during delivery.
                await Task.Run(() => ModuleMail.SendMail(user, date, email, kidEmail));
                Debug.WriteLine($"[AUTO EMAIL][OK] Rapport envoyé automatiquement pour user {user.Id} à {email} pour {date:dd/MM/yyyy}");
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[AUTO EMAIL][ERREUR] Envoi rapport auto user {user.Id} à {email} pour {date:dd/MM/yyyy} : {ex.Message}");
            }
        }
        private async Task SendDailyReportAsync(User user, DateTime date, string parentEmail, string kidEmail)
        {
            await Task.Run(() => ModuleMail.SendMail(user, date, parentEmail, kidEmail));
        }
        private async Task CheckAndSendWeeklyReportsAsync(User user)
        {
            try
            {
                DateTime today = DateTime.Today;
                DateTime lundiSemaine;
                DateTime dimanche;
                // On Sunday the reference point steps back a full week, so the week that ends
                // today is not chosen.
                if (today.DayOfWeek == DayOfWeek.Sunday)
                {
                    lundiSemaine = today.AddDays(-7);
                    dimanche = lundiSemaine.AddDays(-6);
                }
                else
                {
                    int currentDayOfWeek = (int)today.DayOfWeek;
                    // On other days this is the Sunday on or before today, which is always earlier
                    // than today. In both branches the range is the Monday-to-Sunday week ending
                    // on the last Sunday before today.
                    lundiSemaine = today.AddDays(-currentDayOfWeek);
                    dimanche = lundiSemaine.AddDays(-6);
                }
                int weekNumber, weekYear;
                (weekNumber, weekYear) = GetWeekInfo(dimanche);
                 bool weeklySent = IsWeeklyEmailSent(user.Id, weekNumber, weekYear);
                Debug.WriteLine($"[WeeklySend] Check: user={user.Id}, weekNumber={weekNumber}, weekYear={weekYear}, weeklySent={weeklySent}");
                if (weeklySent)
                {
                    Debug.WriteLine($"[INFO] Email déjà envoyé pour la semaine {weekNumber} de {weekYear} pour l'utilisateur {user.Id}. Envoi ignoré.");
                    return;
                }
                // Unlike the Sunday-skipping path, the end date here is the Sunday itself rather
                // than the Saturday before it.
                await SendWeeklyReportAsync(user, dimanche, lundiSemaine, user.ParentaleEmail, user.PersonnelleEmail, weekNumber, weekYear);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[ERROR] Rapport hebdomadaire utilisateur {user.Id} échoué: {ex.Message}");
            }
        }
        private async Task SendWeeklyMailAsync(User user, DateTime startDate, DateTime endDate, string parentEmail, string kidEmail, int month, int year)
        {
            // Month and year are supplied by the caller and passed both to GetMonthHeurSup and to
            // the mail.
            await Task.Run(() => ModuleMail.SendMailWeekly(user, startDate, endDate, parentEmail, kidEmail, GetMonthHeurSup(month, year), month, year));
        }
        private async Task SendWeeklyReportAsync(User user, DateTime startDate, DateTime endDate, string parentEmail, string kidEmail, int weekNumber, int weekYear)
        {
            try
            {
                // The month and year come from the current clock, not from startDate or endDate.
                await Task.Run(() => ModuleMail.SendMailWeekly(user, startDate, endDate, parentEmail, kidEmail, GetMonthHeurSup(DateTime.Now.Month, DateTime.Now.Year), DateTime.Now.Month, DateTime.Now.Year));
                Debug.WriteLine($"[WEEKLY EMAIL][OK] Rapport hebdomadaire envoyé pour user {user.Id} du {startDate:dd/MM/yyyy} au {endDate:dd/MM/yyyy} à parental: {parentEmail}, kid: {kidEmail})");
                // The week is marked only after SendMailWeekly returns without throwing. A failed
                // send leaves the record unchanged, so the next run tries again.
                MarkWeeklyEmailAsSent(user.Id, weekNumber, weekYear);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[WEEKLY EMAIL][ERREUR] Envoi rapport hebdo user {user.Id} du {startDate:dd/MM/yyyy} au {endDate:dd/MM/yyyy} à parental: {parentEmail}, kid: {kidEmail} : {ex.Message}");
            }
        }
        private void MarkWeeklyEmailAsSent(int userId, int weekNumber, int weekYear)
        {
            using var db = new AppDBContext();
            var settings = db.ApplicationSettings.FirstOrDefault(s => s.UserId == userId);
            if (settings == null)
                return;
            // A missing value is treated as "-1|0", so the first real week always compares as
            // newer.
            string lastWeekly = string.IsNullOrEmpty(settings.LastWeeklyEmailSent) ? "-1|0" : settings.LastWeeklyEmailSent;
            var parts = lastWeekly.Split('|');
            int lastWeekNumber = int.TryParse(parts[0], out var wn) ? wn : -1;
            int lastWeekYear = parts.Length > 1 && int.TryParse(parts[1], out var wy) ? wy : 0;
            // Years are compared first, and weeks only within the same year. For example, stored
            // 52|Y and new 1|Y+1 give a diff of 1, while stored 10|Y and new 12|Y give a diff of
            // 2.
            int weekDiff = weekYear != lastWeekYear ? weekYear - lastWeekYear : weekNumber - lastWeekNumber;
            // The record only moves forward. An equal week leaves it unchanged, and an older week
            // is logged but not written.
            if (weekDiff > 0)
            {
                settings.LastWeeklyEmailSent = $"{weekNumber}|{weekYear}";
                db.ApplicationSettings.Update(settings);
                db.SaveChanges();
            }
            else if (weekDiff < 0)
            {
                Debug.WriteLine($"[WEEKLY SEND GUARD][ANOMALY] Tentative de marquer un email hebdo déjà envoyé dans un passé plus ancien ! user={userId}, {weekNumber}/{weekYear} vs dernier {lastWeekNumber}/{lastWeekYear}");
            }
            Debug.WriteLine($"[WEEKLY SEND GUARD][MARK] MarkWeeklyEmailAsSent: user={userId}, weekNumber={weekNumber}, weekYear={weekYear}, LastWeeklyEmailSent={settings.LastWeeklyEmailSent}");
        }
        /// <summary>
        /// Returns the same constant string for every month and year; the string is passed on to
        /// SendMailWeekly.
        /// </summary>
        private string GetMonthHeurSup(int month, int year)
        {
            return "[{\"Date\":\"2025-09-02T00:00:00\",\"CodeHeurSup\":\"70\",\"DureeHS\":3600,\"VueHS\":false},{\"Date\":\"2025-09-12T00:00:00\",\"CodeHeurSup\":\"200\",\"DureeHS\":4320,\"VueHS\":false},{\"Date\":\"2025-09-15T00:00:00\",\"CodeHeurSup\":\"100\",\"DureeHS\":14400,\"VueHS\":false},{\"Date\":\"2025-09-16T00:00:00\",\"CodeHeurSup\":\"100\",\"DureeHS\":18000,\"VueHS\":false},{\"Date\":\"2025-09-29T00:00:00\",\"CodeHeurSup\":\"200\",\"DureeHS\":28800,\"VueHS\":false},{\"Date\":\"2025-09-30T00:00:00\",\"CodeHeurSup\":\"70\",\"DureeHS\":11520,\"VueHS\":false}]";
        }
        private void RescheduleTimer_Tick(object sender, EventArgs e)
        {
            // Returns without planning a run when the timer is disabled.
            if (!_rescheduleTimer.Enabled)
                return;
            var now = DateTime.Now;
            var time1 = new DateTime(now.Year, now.Month, now.Day, _startHour, 0, 0);
            var time2 = new DateTime(now.Year, now.Month, now.Day, _endHour, 0, 0);
            // Before the start hour, the next run is today at the start hour. Inside the window,
            // it is now plus the interval. At or after the end hour, it is tomorrow at the start
            // hour. For example, with start 8 and end 18, a tick at 19:00 gives 8:00 the next day.
            _nextReportTime = (now.Hour < _startHour) ? time1 : (now.Hour < _endHour) ? now.AddMinutes(_interval.TotalMinutes) : time1.AddDays(1);
            Debug.WriteLine($"[TIMER] Réglage prochaine exécution à {_nextReportTime}");
        }
        private DateTime CalculateNextReportTime()
        {
            var now = DateTime.Now;
            var nextA = new DateTime(now.Year, now.Month, now.Day, _startHour, 0, 0);
            var nextB = now.AddMinutes(_interval.TotalMinutes);
            // Only the before-start case is handled separately; at any later hour the result is
            // now plus the interval.
            return (now.Hour < _startHour) ? nextA : nextB;
        }
        private bool IsWeeklyEmailSent(int userId, int weekNumber, int weekYear)
        {
            using var db = new AppDBContext();
            var settings = db.ApplicationSettings.FirstOrDefault(s => s.UserId == userId);
            if (settings == null || string.IsNullOrEmpty(settings.LastWeeklyEmailSent))
                return false;
            var parts = settings.LastWeeklyEmailSent.Split('|');
            // A value must be exactly "week|year". Any other shape counts as not sent.
            if (parts.Length != 2)
                return false;
            // True only when both the week and the year match exactly. An older or newer stored
            // week returns false.
            return int.TryParse(parts[0], out var w) && int.TryParse(parts[1], out var y) && w == weekNumber && y == weekYear;
        }
        private (int weekNumber, int weekYear) GetWeekInfo(DateTime date)
        {
            // La semaine commence le dimanche 
            var dimanche = date.AddDays(-6);
            // The week is counted against the year of the shifted date, not the year of the date
            // passed in.
            var jan1 = new DateTime(dimanche.Year, 1, 1);
            var daysOffset = (int)jan1.DayOfWeek;
            // On calcule le dimanche de la première semaine de l'année
            var firstWeekDimanche = jan1.AddDays(-daysOffset);
            // The first week is the Sunday-started week containing January 1. For example, if
            // January 1 is a Wednesday, the offset is 3 and the first Sunday is 3 days earlier. A
            // shifted date of January 1 then gives 3/7 → 0, plus 1, which is week 1.
            var weekNum = (int)((dimanche - firstWeekDimanche).TotalDays / 7) + (dimanche < firstWeekDimanche ? 0 : 1);
            return (weekNum, dimanche.Year);
        }
    }
}
