/*
 * Gives the timeline detail form's code short static helpers for reaching its controls, its _user
 * and view-mode fields, the shared logger and running-app list, and the context's DbSets. Other
 * helpers wrap common LINQ, WinForms and Color calls. Each member is a private static one-line
 * expression body and keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using NLog;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        private static DateTimePicker GetEndTimePicker(frmTimelineDetail form) => form.dtpEndTime;

        private static Microsoft.EntityFrameworkCore.DbSet<SeldeTro.BusinessLogic.DomainVisitedList> GetDomainVisitedLists(CustomDbContext dbcontext) => dbcontext.DomainVisitedLists;


        /// <summary>
        /// Reading Value throws InvalidOperationException when category is null; the ref parameter
        /// is only read, never assigned.
        /// </summary>
        private static ItemCategory GetCategoryValue(ref ItemCategory? category) => category.Value;


        /// <summary>
        /// The three-argument FromArgb gives an opaque colour (alpha 255), and each component must
        /// be 0 to 255 or it throws ArgumentException.
        /// </summary>
        private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static SeldeTro.BusinessLogic.User GetUser(frmTimelineDetail form) => form._user;

        private static void SetControlText(Control control, string text) => control.Text = text;

        /// <summary>
        /// Gives the element type's default, null for a class, when no app matches.
        /// </summary>
        private static SeldeTro.BusinessLogic.NewRunningApp FindRunningApp(IEnumerable<SeldeTro.BusinessLogic.NewRunningApp> apps, Func<SeldeTro.BusinessLogic.NewRunningApp, bool> predicate) => apps.FirstOrDefault(predicate);

        /// <summary>
        /// Where is deferred, so the predicate runs only when the result is enumerated, for example
        /// by ToActivityList.
        /// </summary>
        private static IEnumerable<RawActivityData> FilterActivities(IEnumerable<RawActivityData> activities, Func<RawActivityData, bool> predicate) => activities.Where(predicate);


        private static List<SeldeTro.BusinessLogic.NewRunningApp> GetRunningAppList() => staticClassApplication.liRunApps;

        private static Label GetStatusLabel(frmTimelineDetail form) => form.lblStatus;



        private static bool IsIndividualView(frmTimelineDetail form) => form._isIndividualView;

        private static Logger GetAppLogger() => staticClassApplication.logger;

        private static DateTime GetPickerValue(DateTimePicker picker) => picker.Value;

        /// <summary>
        /// Groups come out in the order their keys first appear in the input, and grouping is
        /// deferred like Where.
        /// </summary>
        private static IEnumerable<IGrouping<string, RawActivityData>> GroupActivities(IEnumerable<RawActivityData> activities, Func<RawActivityData, string> keySelector) => activities.GroupBy(keySelector);


        private static Size GetClientSize(Form form) => form.ClientSize;



        /// <summary>
        /// Reads the same _user field as GetUser and GetSelectedUser.
        /// </summary>
        private static SeldeTro.BusinessLogic.User GetCurrentUser(frmTimelineDetail form) => form._user;


        /// <summary>
        /// ToList runs any pending deferred query now and returns a new list.
        /// </summary>
        private static List<RawActivityData> ToActivityList(IEnumerable<RawActivityData> activities) => activities.ToList();

        private static SeldeTro.BusinessLogic.User GetSelectedUser(frmTimelineDetail form) => form._user;

        private static CheckBox GetShowDomainOnlyCheckBox(frmTimelineDetail form) => form.chkShowDomainOnly;

        private static string GetMessage(Exception exp) => exp.Message;

        private static List<RawActivityData> ToRawActivityList(IEnumerable<RawActivityData> activities) => activities.ToList();

        private static int GetAppId(SeldeTro.BusinessLogic.NewRunningApp app) => app.Id;


        private static void RunInitializeControls(frmTimelineDetail form) => form.InitializeControls();

        private static string GetExeName(SeldeTro.BusinessLogic.NewRunningApp app) => app.exename;

        /// <summary>
        /// An index of -1 clears the selection.
        /// </summary>
        private static void SetSelectedIndex(ListControl control, int index) => control.SelectedIndex = index;

        /// <summary>
        /// Returns the same logger as GetAppLogger.
        /// </summary>
        private static Logger GetSharedLogger() => staticClassApplication.logger;

        private static void SetVisible(Control control, bool visible) => control.Visible = visible;

        /// <summary>
        /// The bounds are in the parent's client coordinates.
        /// </summary>
        private static void SetControlBounds(Control control, int x, int y, int width, int height) => control.SetBounds(x, y, width, height);

        private static CheckBox GetDomainOnlyCheckBox(frmTimelineDetail form) => form.chkShowDomainOnly;



        private static void SetSlotEnd(TimeSlotData slot, DateTime slotEnd) => slot.SlotEnd = slotEnd;

        private static Microsoft.EntityFrameworkCore.DbSet<SeldeTro.BusinessLogic.AppUserCurrentUsageDayWiseFullDetails> GetUsageDetails(CustomDbContext dbcontext) => dbcontext.AppUserCurrentUsageDayWiseFullDetails;

        private static bool IsChecked(RadioButton radioButton) => radioButton.Checked;

        /// <summary>
        /// The indexer throws KeyNotFoundException when the category has no entry.
        /// </summary>
        private static int GetCategorySeconds(Dictionary<ItemCategory, int> secondsByCategory, ItemCategory category) => secondsByCategory[category];

        /// <summary>
        /// OrderByDescending is stable, so items with equal keys keep their input order.
        /// </summary>
        private static IOrderedEnumerable<ItemUsageInSlot> OrderItemsDescending(IEnumerable<ItemUsageInSlot> items, Func<ItemUsageInSlot, int> keySelector) => items.OrderByDescending(keySelector);
    }
}
