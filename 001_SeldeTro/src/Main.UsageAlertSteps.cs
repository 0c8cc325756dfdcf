/*
 * Holds step methods that move a usage-tracking flow forward. Each step writes its results into
 * ref parameters and sets integer state codes that a caller uses to pick the next step. The file
 * also has one-line wrappers over Entity Framework sets, WinForms controls, strings and logging.
 * The step methods return default or empty values, because their real output is the shared state
 * passed by reference. Callers must therefore pass the same variables from step to step.
 */
namespace SeldeTro
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Linq;
	using System.Management;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using SeldeTro.BusinessLogic;
	using NLog;
	using Microsoft.Win32;
	using System.Windows;

	public partial class Main : Form
	{
		/// <summary>
		/// Stamps the shared last-alert time with the current clock and publishes foundUsage as
		/// currentUsage. It hands control back through returnState 4 and continueState 377, and the
		/// return value is always null.
		/// </summary>
		private static AppUserCurrentUsageDayWise RecordAlertShownStep(ref int state, ref int returnState, ref int continueState, Exception exception, ref ProcessClosure processClosure, ref object tempObject, ref bool flag1, ref DayClosure dayClosure, ref DateTime today, ref DayOfWeek dayOfWeek, ref AppUserDurationLimit durationLimit, ref bool flag2, ref bool flag3, ref string text1, ref string text2, ref object tempValue, ref string text3, ref List<WhiteList>.Enumerator whiteListEnumerator, ref WhiteList whiteListItem, ref string text4, ref string text5, ref string text6, ref DefaultInterpolatedStringHandler messageBuilder, ref ProcessNames processNameEntry, ref TimeSpan timeSpan, ref AppUserCurrentUsageDayWise currentUsage, string processName, Main form, ref AppUserCurrentUsageDayWise foundUsage)
		{
			staticClassApplication.lastAlertShownToUser = DateTime.Now;
			var usage = foundUsage;
			currentUsage = usage;
			returnState = 4;
			continueState = 377;
			return default;
		}

		private static AppUserCurrentUsageDayWise CreateCurrentUsage() => new AppUserCurrentUsageDayWise();


		private static EntityEntry<CategoryDailyUsage> AddCategoryDailyUsage(DbSet<CategoryDailyUsage> set, CategoryDailyUsage usage) => set.Add(usage);

		private static AppUserCurrentUsageDayWise LookupTodayUsageStep(ref int state, ref int returnState, ref int continueState, Exception exception, ref ProcessClosure processClosure, ref object tempObject, ref bool flag1, ref DayClosure dayClosure, ref DateTime today, ref DayOfWeek dayOfWeek, ref AppUserDurationLimit durationLimit, ref bool flag2, ref bool flag3, ref string text1, ref string text2, ref object tempValue, ref string text3, ref List<WhiteList>.Enumerator whiteListEnumerator, ref WhiteList whiteListItem, ref string text4, ref string text5, ref string text6, ref DefaultInterpolatedStringHandler messageBuilder, ref ProcessNames processNameEntry, ref TimeSpan timeSpan, ref AppUserCurrentUsageDayWise currentUsage, string processName, Main form, ref AppUserCurrentUsageDayWise foundUsage)
		{
			// A fresh closure for each lookup keeps the app id and day name from an earlier pass
			// out of these queries.
			dayClosure = new();
			// Takes the Id of the first running app that processClosure.matchesProcess accepts,
			// and stores it on dayClosure before the queries below filter with dayClosure's
			// methods.
			dayClosure.appId = staticClassApplication.liRunApps.Where(processClosure.matchesProcess).FirstOrDefault().Id;
			today = DateTime.Now.Date;
			dayOfWeek = today.DayOfWeek;
			// The day name is stored in upper case, so Monday becomes "MONDAY".
			dayClosure.curDay = dayOfWeek.ToString().ToUpperInvariant();
			// foundUsage and durationLimit stay null when nothing matches, and only the limit
			// drives the branch below.
			foundUsage = staticClassApplication.liAppUserCurrentUsageDayWises.Where(dayClosure.matchesUsage).FirstOrDefault();
			durationLimit = staticClassApplication.liAppUserDurationLimits.Where(dayClosure.matchesLimit).FirstOrDefault();
			// Picks the next state: a missing limit gives 1*30+343 = 373, and a found limit gives
			// 0*30+343 = 343.
			state = ((durationLimit == null) ? 1 : 0) * 30 + 343;
			return default;
		}

		private static DbSet<AppUserCurrentUsageDayWise> GetCurrentUsageSet(CustomDbContext context) => context.AppUserCurrentUsageDayWises;

		private static void SetLinkColor(LinkLabel label, System.Drawing.Color color) => label.LinkColor = color;

		/// <summary>
		/// Copies the sequence into a new list, so later changes to the source do not show in the
		/// result.
		/// </summary>
		private static List<object> ToObjectList(IEnumerable<object> items) => items.ToList();

		private static string ReplaceText(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);

		/// <summary>
		/// Sets returnState to 0 and returns an empty string without reading the process or
		/// changing any other ref.
		/// </summary>
		private static string ProcessOwnerLookupStep(ref int state, ref int returnState, ref int continueState, Exception exception, ref DefaultInterpolatedStringHandler queryBuilder, ref object tempObject, ref ManagementObjectSearcher searcher, ref ManagementObjectCollection results, ref ManagementObjectCollection.ManagementObjectEnumerator resultEnumerator, ref ManagementObject item, ref string[] ownerParts, ref object[] arguments, ref string text1, ref string text2, Process process)
		{
			returnState = 0;
			return string.Empty;
		}

		private static void SetAppId(AppUserCurrentUsageDayWise usage, int appId) => usage.AppId = appId;

		/// <summary>
		/// Boxes the value as a one-element nullable long array, so 7 gives an array holding 7.
		/// </summary>
		private static object WrapAsNullableArray(long value) => new long?[] { value };

		private static int GetDurationInSecUsage(AppUserCurrentUsageDayWise usage) => usage.DurationInSecUsage;

		private static Control GetControlAt(Control.ControlCollection controls, int index) => controls[index];

		private static void LogWarning(Logger logger, string message) => logger.Warn(message);
	}
}
