/*
 * Counts each user's SOS presses per local calendar day as DWORD values under one subkey of
 * HKEY_CURRENT_USER, one value per user and day, named from Prefix, the user id, an underscore and
 * the day as yyyyMMdd. LimitReached and Remaining read today's count through UsedToday and compare
 * it with the user's SosMaxPerDay, clamped at zero. MarkUsed adds one to today's count and then
 * asks for a prune. Pruning runs at most once per local day, gated by a stamp value kept in the
 * same key, and deletes prefixed counters dated more than seven days back. Registry errors are
 * swallowed, so reads fall back to zero and failed writes are lost without notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Counts usage per User per LOCAL DAY, persisted in a user-scoped HKCU key.
    /// No files, no DB.
    /// </summary>
    public static partial class SosDailyLimitStore
    {
        /// <summary>
        /// Subkey path under HKEY_CURRENT_USER, assembled at run time from XOR-ed character pairs;
        /// reads, writes and pruning all open this same path.
        /// </summary>
        private static readonly string RegPath = new string(new char[]
        {
                (char) (1853934397u ^ 1853934446u),
                (char) (683770007u ^ 683770104u),
                (char) (1525885447u ^ 1525885537u),
                (char) (1651150045u ^ 1651149993u),
                (char) (1494823245u ^ 1494823226u),
                (char) (1904803839u ^ 1904803742u),
                (char) (2088271587u ^ 2088271505u),
                (char) (267137392u ^ 267137301u),
                (char) (5575712u ^ 5575804u),
                (char) (1998441795u ^ 1998441736u),
                (char) (22380707u ^ 22380738u),
                (char) (158318775u ^ 158318814u),
                (char) (1752126128u ^ 1752126154u),
                (char) (1550636940u ^ 1550637033u),
                (char) (830150634u ^ 830150532u),
                (char) (1097662399u ^ 1097662447u),
                (char) (678734836u ^ 678734726u),
                (char) (699173176u ^ 699173207u),
                (char) (516999680u ^ 516999796u),
                (char) (953510393u ^ 953510300u),
                (char) (1606855452u ^ 1606855551u),
                (char) (212233001u ^ 212233053u)
        });

        /// <summary>
        /// Leading part of every counter value name; pruning only considers values whose names
        /// start with it, so changing it leaves existing counters unread and unpruned.
        /// </summary>
        private static readonly string Prefix = new string(new char[]
        {
                (char) (859796334u ^ 859796285u),
                (char) (175566014u ^ 175566033u),
                (char) (1299210899u ^ 1299210976u),
                (char) (1120495176u ^ 1120495133u),
                (char) (742756511u ^ 742756588u),
                (char) (2096167282u ^ 2096167191u),
                (char) (94620902u ^ 94620802u),
                (char) (1546619242u ^ 1546619177u),
                (char) (112316576u ^ 112316623u),
                (char) (1623931913u ^ 1623932028u),
                (char) (569917925u ^ 569917835u),
                (char) (272706610u ^ 272706630u),
                (char) (406507435u ^ 406507508u)
        });

        /// <summary>
        /// Name of the string value that holds the day of the last finished prune, in DayFormat.
        /// </summary>
        private static readonly string PruneStampValue = new string(new char[]
        {
                (char) (1953184704u ^ 1953184659u),
                (char) (972838455u ^ 972838488u),
                (char) (1501444795u ^ 1501444808u),
                (char) (944287893u ^ 944287936u),
                (char) (1264200271u ^ 1264200252u),
                (char) (1339825288u ^ 1339825389u),
                (char) (715614985u ^ 715615085u),
                (char) (1970743724u ^ 1970743791u),
                (char) (1304695147u ^ 1304695044u),
                (char) (1117316840u ^ 1117316765u),
                (char) (454645679u ^ 454645697u),
                (char) (2065820669u ^ 2065820553u),
                (char) (1953987636u ^ 1953987691u),
                (char) (204201757u ^ 204201805u),
                (char) (120045265u ^ 120045219u),
                (char) (1020706828u ^ 1020706937u),
                (char) (438042089u ^ 438041991u),
                (char) (2086132817u ^ 2086132788u),
                (char) (2035865351u ^ 2035865428u),
                (char) (615139619u ^ 615139671u),
                (char) (1641701396u ^ 1641701493u),
                (char) (1971457320u ^ 1971457349u),
                (char) (1350319433u ^ 1350319417u)
        });

        /// <summary>
        /// Shared by counter names, the prune stamp and the date parse in pruning, so all three
        /// must keep the same eight-digit form.
        /// </summary>
        private const string DayFormat = "yyyyMMdd";

        /// <summary>True when the user has used up today's SOS presses (a limit of 0 means SOS is off).</summary>
        public static bool LimitReached(User user)
        {
            // A null user is never reported as limited.
            if (user == null) return false;
            // A limit of 0, or a negative SosMaxPerDay clamped to 0, makes this true even with no
            // presses; with limit 3 it turns true at the third recorded press.
            return CheckUsedToday(CheckUserId(user)) >= CheckLimitFor(user);
        }

        /// <summary>
        /// Presses left today, never below zero.
        /// </summary>
        public static int Remaining(User user)
        {
            // A null user has no presses left.
            if (user == null) return 0;
            // With limit 5 and 2 used this gives 3; if the limit was lowered to 1 after 2 presses,
            // 1 - 2 = -1 is clamped to 0.
            return RemainingAtLeast(0, RemainingLimitFor(user) - RemainingUsedToday(RemainingUserId(user)));
        }

        /// <summary>
        /// Adds one press for the given user today, creating the subkey if it does not exist yet.
        /// </summary>
        public static void MarkUsed(int userId)
        {
            // Any registry error skips the increment silently; pruning below still runs.
            try
            {
                using RegistryKey key = CreateForWrite(WriteRoot(), RegPath);
                // The day is taken at write time, so a press just after midnight counts toward the
                // new day.
                string name = WriteValueName(userId, WriteNow());
                // A missing value, or one that is not an int, gives null and counts as 0, so the
                // first press of a day stores 1.
                int? count = WriteReadValue(key, name) as int?;
                // Stored as a DWORD, which reads back as an int, so the `is int` test in UsedToday
                // matches it.
                WriteValue(key, name, CountOrZero(ref count) + 1, RegistryValueKind.DWord);
            }
            catch { }
            // Runs outside the try because pruning has its own catch.
            RunPrune();
        }

        /// <summary>
        /// Today's press count for the user; 0 when the subkey or value is missing, the value is
        /// not an int, or reading throws.
        /// </summary>
        private static int UsedToday(int userId)
        {
            try
            {
                using RegistryKey key = OpenForRead(ReadRoot(), RegPath);
                // OpenSubKey yields null when the subkey has never been created, i.e. nothing was
                // recorded yet.
                if (key == null) return 0;
                return ReadValue(key, ReadValueName(userId, ReadNow())) is int n ? ReadAtLeast(0, n) : 0;
            }
            catch { return 0; }
        }

        /// <summary>
        /// The per-day limit, with negative settings clamped to 0.
        /// </summary>
        private static int LimitFor(User user) => ReadAtLeast(0, MaxPerDayOf(user));

        private static string ValueName(int userId, DateTime day)
        {
            // Dropping the time part makes every moment of the same local day map to the same
            // value name.
            DateTime date = DateOnly(ref day);
            // The underscore is what pruning searches for from the end to cut out the date text.
            return JoinParts(Prefix, UserIdText(ref userId), "_", DayText(ref date, DayFormat));
        }

        /// <summary>Once a day, removes the counters of days older than a week.</summary>
        private static void PruneOldDaysIfDue()
        {
            // An exception before the stamp is written leaves the old stamp, so the prune is tried
            // again on the next MarkUsed.
            try
            {
                using RegistryKey key = PruneCreateKey(PruneRoot(), RegPath);
                DateTime now = PruneNow();
                DateTime today = DateOnly(ref now);
                string stamp = PruneDayText(ref today, DayFormat);
                // The stamp lives in the registry, so the once-a-day check also holds across
                // process restarts; a missing stamp reads as null and never matches.
                if (IsSameText(PruneReadValue(key, PruneStampValue) as string, stamp)) return;
                // The comparison below is strict, so a counter dated exactly seven days back is
                // kept and one dated eight days back is deleted.
                DateTime cutoff = AddDaysTo(ref today, -7);
                // GetValueNames returns an array, so deleting values inside the loop does not
                // disturb the enumeration.
                foreach (string name in Filter(ValueNamesOf(key), n => n.StartsWith(Prefix, StringComparison.Ordinal)))
                {
                    // Placeholder only; TryParseExact overwrites it.
                    DateTime day = DateTime.MinValue;
                    // A name with no underscore gives index -1 + 1 = 0, so the whole name is
                    // parsed, fails, and the value is kept; any unparseable date is likewise kept.
                    if (TryParseDay(TextFrom(name, LastIndexOfChar(name, '_') + 1), DayFormat, InvariantCulture(), DateTimeStyles.None, ref day) && IsBefore(day, cutoff))
                        DeleteValue(key, name, false);
                }
                // Written only after the loop finishes, marking today's prune as done.
                PruneWriteValue(key, PruneStampValue, stamp, RegistryValueKind.String);
            }
            catch { }
        }

        private static string UserIdText(ref int userId) => userId.ToString();
        private static string DayText(ref DateTime day, string format) => day.ToString(format);
        private static string JoinParts(string first, string second, string third, string fourth) => first + second + third + fourth;
        private static RegistryKey ReadRoot() => Registry.CurrentUser;
        private static RegistryKey OpenForRead(RegistryKey key, string path) => key.OpenSubKey(path);
        private static DateTime ReadNow() => DateTime.Now;
        private static string ReadValueName(int userId, DateTime day) => ValueName(userId, day);
        private static object ReadValue(RegistryKey key, string name) => key.GetValue(name);
        private static int ReadAtLeast(int left, int right) => Math.Max(left, right);
        private static void ReadRelease(IDisposable disposable) => disposable.Dispose();
        private static int MaxPerDayOf(User user) => user.SosMaxPerDay;
        private static int RemainingLimitFor(User user) => LimitFor(user);
        private static int RemainingUserId(User user) => user.Id;
        private static int RemainingUsedToday(int userId) => UsedToday(userId);
        private static int RemainingAtLeast(int left, int right) => Math.Max(left, right);
        private static int CheckUserId(User user) => user.Id;
        private static int CheckUsedToday(int userId) => UsedToday(userId);
        private static int CheckLimitFor(User user) => LimitFor(user);
        private static RegistryKey WriteRoot() => Registry.CurrentUser;
        private static RegistryKey CreateForWrite(RegistryKey key, string path) => key.CreateSubKey(path);
        private static DateTime WriteNow() => DateTime.Now;
        private static string WriteValueName(int userId, DateTime day) => ValueName(userId, day);
        private static object WriteReadValue(RegistryKey key, string name) => key.GetValue(name);
        /// <summary>
        /// A null count becomes 0.
        /// </summary>
        private static int CountOrZero(ref int? count) => count.GetValueOrDefault();
        private static void WriteValue(RegistryKey key, string name, object value, RegistryValueKind kind) => key.SetValue(name, value, kind);
        private static void WriteRelease(IDisposable disposable) => disposable.Dispose();
        private static void RunPrune() => PruneOldDaysIfDue();
        private static RegistryKey PruneRoot() => Registry.CurrentUser;
        private static RegistryKey PruneCreateKey(RegistryKey key, string path) => key.CreateSubKey(path);
        private static DateTime PruneNow() => DateTime.Now;
        private static string PruneDayText(ref DateTime day, string format) => day.ToString(format);
        private static object PruneReadValue(RegistryKey key, string name) => key.GetValue(name);
        /// <summary>
        /// Ordinal comparison; null on either side only equals null.
        /// </summary>
        private static bool IsSameText(string left, string right) => left == right;
        private static void PruneWriteValue(RegistryKey key, string name, object value, RegistryValueKind kind) => key.SetValue(name, value, kind);
        private static DateTime DateOnly(ref DateTime moment) => moment.Date;
        private static DateTime AddDaysTo(ref DateTime moment, double days) => moment.AddDays(days);
        private static string[] ValueNamesOf(RegistryKey key) => key.GetValueNames();

        /// <summary>
        /// Lazy filter; names are tested as the loop pulls them.
        /// </summary>
        private static IEnumerable<string> Filter(IEnumerable<string> source, Func<string, bool> predicate) => System.Linq.Enumerable.Where<string>(source, predicate);

        private static IEnumerator<string> EnumeratorOf(IEnumerable<string> source) => source.GetEnumerator();
        private static string CurrentOf(IEnumerator<string> enumerator) => enumerator.Current;
        private static int LastIndexOfChar(string text, char value) => text.LastIndexOf(value);
        private static int LengthOf(string text) => text.Length;
        private static string TextFrom(string text, int start) => text.Substring(start);

        private static CultureInfo InvariantCulture() => CultureInfo.InvariantCulture;
        /// <summary>
        /// On a failed parse, result becomes DateTime.MinValue and the method returns false.
        /// </summary>
        private static bool TryParseDay(string text, string format, IFormatProvider provider, DateTimeStyles styles, ref DateTime result) => DateTime.TryParseExact(text, format, provider, styles, out result);
        /// <summary>
        /// Strictly earlier; equal days are not before.
        /// </summary>
        private static bool IsBefore(DateTime left, DateTime right) => left < right;
        private static void DeleteValue(RegistryKey key, string name, bool throwOnMissing) => key.DeleteValue(name, throwOnMissing);
        private static bool MoveNext(IEnumerator enumerator) => enumerator.MoveNext();
        private static void ReleaseEnumerator(IDisposable disposable) => disposable.Dispose();
        private static void ReleasePruneKey(IDisposable disposable) => disposable.Dispose();
    }
}
