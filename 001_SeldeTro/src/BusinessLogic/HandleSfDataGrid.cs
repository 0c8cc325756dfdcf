/*
 * Builds today's per-application usage rows for one user and binds them to a Syncfusion data grid.
 * It also supplies a comparer for custom sorting of grid values and group keys. The report method
 * filters shared usage, limit and application lists on a background task, then hands the finished
 * list to the UI thread. The comparer orders dates by their Unix seconds and everything else by
 * text, and flips the sign for descending order.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.Core.Interactivity;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using Syncfusion.WinForms.Input;
using Syncfusion.WinForms.Input.Enums;
using Syncfusion.DataSource;
using System.ComponentModel;
using Syncfusion.DataSource.Extensions;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;


using System.Windows.Forms;

namespace SeldeTro.BusinessLogic
{
    public static class HandleSfDataGrid
    {
        #region Custom Filter
        /// <summary>
        /// Returns at once, because the grid and label are filled later when the background work
        /// finishes, so callers cannot rely on the grid being populated when this returns.
        /// </summary>
        public static void AllCurrentAppUsageTodayForReport(User usr, Syncfusion.WinForms.DataGrid.SfDataGrid sfDataGrid, Label status)
        {


            Task.Run(() =>
            {
                // Start and end are both today's date, so the filter keeps only today's records
                // for this user's Id.
                var dtStart = DateTime.Now.Date;
                var dtEnd = DateTime.Now.Date; ;


                List<AppUserCurrentUsageDayWise> liAppUsages = staticClassApplication.liAppUserCurrentUsageDayWises.Where(x => x.DtTimestamp.Date >= dtStart.Date && x.DtTimestamp.Date <= dtEnd && x.UserId == usr.Id).ToList();

                List<ApplicationTodayViewModel> lidaily = new List<ApplicationTodayViewModel>();


                // Kid users also get the allowed duration for today's weekday and the time
                // remaining, while other users get only name, process and used duration.
                if (usr.IsKid)
                {
                    foreach (var item in liAppUsages)
                    {
                        int apId = item.AppId;

                        // The weekday is matched as the upper-case English day name, for example
                        // "MONDAY". FirstOrDefault yields null when no limit exists for this app,
                        // user and day.
                        var limit = staticClassApplication.liAppUserDurationLimits.Where(x => x.AppId == apId && x.UserId == item.UserId && x.Weekday == DateTime.Now.DayOfWeek.ToString().ToUpperInvariant()).FirstOrDefault();

                        ApplicationTodayViewModel todayUsage = new ApplicationTodayViewModel();
                        // If no running-app entry has this Id, name and process stay null.
                        todayUsage.CustomName = staticClassApplication.liRunApps.Where(x => x.Id == apId).FirstOrDefault()?.customname;
                        todayUsage.Process = staticClassApplication.liRunApps.Where(x => x.Id == apId).FirstOrDefault()?.exename;
                        todayUsage.Duration = item.DurationInSecUsage;
                        todayUsage.DurationAllowed = limit?.DurationInSecAllowed;
                        // With no matching limit, DurationAllowed is null and so is TimeRemaining.
                        // A usage over the limit gives a negative value, for example 1800 allowed
                        // minus 2400 used gives -600.
                        todayUsage.TimeRemaining = todayUsage.DurationAllowed - todayUsage.Duration;
                        lidaily.Add(todayUsage);
                    }
                }
                else
                {
                    foreach (var item in liAppUsages)
                    {
                        int apId = item.AppId;

                        ApplicationTodayViewModel todayUsage = new ApplicationTodayViewModel();
                        todayUsage.CustomName = staticClassApplication.liRunApps.Where(x => x.Id == apId).FirstOrDefault()?.customname;
                        todayUsage.Process = staticClassApplication.liRunApps.Where(x => x.Id == apId).FirstOrDefault()?.exename;
                        todayUsage.Duration = item.DurationInSecUsage;
                        lidaily.Add(todayUsage);
                    }
                }

                // The work runs on a thread-pool thread, so the label's Invoke moves the grid
                // binding and status update onto the thread that owns the controls.
                status.Invoke(new Action(() =>
                {
                    status.Text = ".";
                    sfDataGrid.DataSource = lidaily;

                }));


            });
        }
        #endregion

        #region Grid Manupulations

        #region row Colour 

        /// <summary>
        /// Sort comparer with a settable direction, where descending simply negates each ascending
        /// result.
        /// </summary>
        public class CustomComparer : IComparer<object>, ISortDirection
        {
            private Syncfusion.DataSource.ListSortDirection _SortDirection;


            /// <summary>
            /// Gets or sets the value for ListSortDirection.
            /// </summary>
            public Syncfusion.DataSource.ListSortDirection SortDirection
            {
                get 
                {  
                    return _SortDirection;
                }
                set
                {
                    _SortDirection = value;
                }
            }

            /// <summary>
            /// Compares the specified values x and y.
            /// </summary>
            /// <param name="x">The x.</param>
            /// <param name="y">The y.</param>
            /// <returns> Returns the compared results.</returns>
            public int Compare(object x, object y)
            {
                // Group keys are compared when the grid groups rows, and both arguments are
                // treated as groups here.
                if (x is Group)
                {
                    object val1, val2;
                    val1 = (x as Group).Key;
                    val2 = (y as Group).Key;
                    if (val1.GetType() == typeof(DateTime) && val2.GetType() == typeof(DateTime))
                    {
                        // Dates are reduced to whole Unix seconds, so two values less than a
                        // second apart compare equal. A DateTimeOffset built from a local or
                        // unspecified DateTime uses the local offset.
                        var dateValue1 = new DateTimeOffset((DateTime)val1).ToUnixTimeSeconds();
                        var dateValue2 = new DateTimeOffset((DateTime)val2).ToUnixTimeSeconds();
                        int compareDate = dateValue1.CompareTo(dateValue2);



                        return _SortDirection == Syncfusion.DataSource.ListSortDirection.Descending ? -compareDate : compareDate;
                    }

                    // Non-date group keys use the culture-sensitive string comparison, unlike the
                    // ordinal comparison used for plain values below.
                    int compareText = string.Compare(val1.ToString(), val2.ToString());
                    return _SortDirection == Syncfusion.DataSource.ListSortDirection.Descending ? -compareText : compareText;
                }
                else
                {
                    object val1, val2;
                    val1 = x;
                    val2 = y;
                    if (val1 is DateTime && val2 is DateTime)
                    {
                        var dateValue1 = new DateTimeOffset((DateTime)val1).ToUnixTimeSeconds();
                        var dateValue2 = new DateTimeOffset((DateTime)val2).ToUnixTimeSeconds();
                        var compareDate = dateValue1.CompareTo(dateValue2);

                        return _SortDirection == Syncfusion.DataSource.ListSortDirection.Descending ? -compareDate : compareDate;
                    }
                    // Convert.ToString turns null into an empty string, so null sorts before any
                    // text in ascending order. Ordinal comparison puts "B" before "a" because
                    // upper-case letters have lower code points.
                    int compareValue = string.Compare(Convert.ToString(val1), Convert.ToString(val2), StringComparison.Ordinal);
                    return _SortDirection == Syncfusion.DataSource.ListSortDirection.Descending ? -compareValue : compareValue;
                }
                
            }


        }


        #endregion












        #endregion
    }
}
