/*
 * Keeps persistent send counters as QWORD values under one HKEY_CURRENT_USER key: a running total,
 * a running total per user SyncId, a day count reset whenever the stored date stamp changes, and
 * per-user per-day counts. RecordOne updates all of them and, at most once per calendar day,
 * deletes per-user day values older than 40 days. Readers return 0 when the key or value is
 * missing, unreadable or not numeric. Every failure is swallowed, so a broken registry loses
 * counts silently instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Globalization;

namespace SeldeTro.BusinessLogic
{
	public static class EmailSentTracker
	{
		/// <summary>
		/// Lives under HKEY_CURRENT_USER, so every count is kept separately for each Windows
		/// account.
		/// </summary>
		private const string RegPath = "Software\\BrimeRex";

		private const string PcKey = "EmailSentTotal";

		private const string UserPrefix = "EmailSent_";

		private const string DayCountKey = "EmailSentDayCount";

		private const string DayStampKey = "EmailSentDayStamp";

		private const string UserDayPrefix = "ESUD_";

		/// <summary>
		/// Shares the ESUD_ prefix with the per-user day values, so the prune loop must skip it by
		/// name.
		/// </summary>
		private const string PruneStampKey = "ESUD_PruneStamp";

		public static void RecordOne()
		{
			try
			{
				Inc(PcKey);
				string syncId = staticClassApplication.CurrentLoggedInUser?.SyncId;
				if (!string.IsNullOrEmpty(syncId))
				{
					Inc(UserPrefix + syncId);
				}
				string today = DateTime.Now.ToString("yyyy-MM-dd");
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath))
				{
					// A stamp from an earlier day, or none at all, resets the day count to 0
					// before it is incremented, so the first send of a day stores 1.
					if (key.GetValue(DayStampKey) as string != today)
					{
						key.SetValue(DayStampKey, today);
						key.SetValue(DayCountKey, 0L, RegistryValueKind.QWord);
					}
					key.SetValue(DayCountKey, ToLong(key.GetValue(DayCountKey)) + 1L, RegistryValueKind.QWord);
					if (!string.IsNullOrEmpty(syncId))
					{
						// Value name is ESUD_, the SyncId, an underscore, then the eight-digit
						// yyyyMMdd day.
						string dayKey = UserDayPrefix + syncId + "_" + DateTime.Now.ToString("yyyyMMdd");
						key.SetValue(dayKey, ToLong(key.GetValue(dayKey)) + 1L, RegistryValueKind.QWord);
					}
					PruneUserDaysIfDue(key);
				}
			}
			catch
			{
			}
		}

		public static int SentByUserOnDay(string syncId, DateTime day)
		{
			if (string.IsNullOrEmpty(syncId))
			{
				return 0;
			}
			// Clamped to int.MaxValue before the cast, so a larger stored count cannot wrap to a
			// negative number.
			return (int)Math.Min(int.MaxValue, Get(UserDayPrefix + syncId + "_" + day.ToString("yyyyMMdd")));
		}

		private static void PruneUserDaysIfDue(RegistryKey key)
		{
			try
			{
				string today = DateTime.Now.ToString("yyyy-MM-dd");
				if (key.GetValue(PruneStampKey) as string == today)
				{
					return;
				}
				key.SetValue(PruneStampKey, today);
				// Values dated strictly before midnight 40 days ago are removed; the day at the
				// cutoff itself is kept.
				DateTime cutoff = DateTime.Now.Date.AddDays(-40.0);
				foreach (string name in key.GetValueNames())
				{
					if (name == null || !name.StartsWith(UserDayPrefix) || name == PruneStampKey)
					{
						continue;
					}
					// Taking the last underscore still isolates the date when the SyncId itself
					// contains underscores.
					int separator = name.LastIndexOf('_');
					if (separator >= 0
						&& DateTime.TryParseExact(name.Substring(separator + 1), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)
						&& day < cutoff)
					{
						key.DeleteValue(name, false);
					}
				}
			}
			catch
			{
			}
		}

		public static long PcTotal => Get(PcKey);

		public static long ForUser(string syncId)
		{
			if (!string.IsNullOrEmpty(syncId))
			{
				return Get(UserPrefix + syncId);
			}
			return 0L;
		}

		public static int SentToday()
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath))
				{
					if (key == null)
					{
						return 0;
					}
					// A stale stamp means the stored count belongs to an earlier day and has not
					// yet been reset by RecordOne, so today counts as 0.
					if (key.GetValue(DayStampKey) as string != DateTime.Now.ToString("yyyy-MM-dd"))
					{
						return 0;
					}
					return (int)Math.Min(int.MaxValue, ToLong(key.GetValue(DayCountKey)));
				}
			}
			catch
			{
				return 0;
			}
		}

		private static void Inc(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath))
			{
				key.SetValue(name, ToLong(key.GetValue(name)) + 1L, RegistryValueKind.QWord);
			}
		}

		private static long Get(string name)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath))
				{
					return ToLong(key?.GetValue(name));
				}
			}
			catch
			{
				return 0L;
			}
		}

		private static long ToLong(object value)
		{
			try
			{
				// Null gives 0, and a value Convert.ToInt64 cannot convert falls to the catch and
				// also gives 0.
				return value == null ? 0L : Convert.ToInt64(value);
			}
			catch
			{
				return 0L;
			}
		}
	}
}
