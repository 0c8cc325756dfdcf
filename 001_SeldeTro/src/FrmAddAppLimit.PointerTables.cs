/*
 * Helpers for the app-limit form: a table of raw function pointers, thin static wrappers over
 * control and property access, and two families of step methods. One family builds a list of
 * installed apps and the other saves picked apps and user limits. Each step reads and writes
 * working variables passed by ref, and picks what runs next by setting state. Some steps set
 * leaveState and handlerState as a pair instead. Scan steps return default, except ScanStepReturn,
 * which hands back the collected list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
	public partial class FrmAddAppLimit : Form
	{
		/// <summary>
		/// Fills a ten-entry table of raw function pointers, each cast to nint from its exact
		/// delegate* signature. A caller must cast an entry back to that same signature before
		/// invoking it, so the index of each entry is fixed. This must run before any entry is
		/// read, and calling it again replaces the whole array.
		/// </summary>
		private static unsafe void InitializeMethodTable()
		{
			// The size of 10 matches the highest index used below, 9; adding an entry needs a
			// larger array.
			PrefixCodeParallelFork = new nint[10];
			// Entries 0 and 1 take no arguments and return lists: installed-app records and
			// database running-app rows.
			PrefixCodeParallelFork[0] = (nint)(delegate*<List<SeldeTro.FrmAddAppLimit.InstalledAppInfo>>)(&RoamingAuthentication);
			PrefixCodeParallelFork[1] = (nint)(delegate*<List<SeldeTro.BusinessLogic.NewRunningApp>>)(&ObjectWithMapTypedYellow);
			// Entries 2, 4 and 5 take a form and return nothing; entry 3 maps a user to its
			// integer Id.
			PrefixCodeParallelFork[2] = (nint)(delegate*<Form, void>)(&ExactBindingAssemblyIsolationByMachine);
			PrefixCodeParallelFork[3] = (nint)(delegate*<SeldeTro.BusinessLogic.User, int>)(&GetUserId);
			PrefixCodeParallelFork[4] = (nint)(delegate*<SeldeTro.FrmAddAppLimit, void>)(&getSchemeMultiByte);
			PrefixCodeParallelFork[5] = (nint)(delegate*<SeldeTro.FrmAddAppLimit, void>)(&getHasPropertiesApplicationUrl);
			// Entries 6 and 8 take an object and a native-sized integer and return an event
			// handler; entries 7 and 9 consume handlers.
			PrefixCodeParallelFork[6] = (nint)(delegate*<object, nint, EventHandler>)(&DialupSidGetAbbreviatedEraName);
			PrefixCodeParallelFork[7] = (nint)(delegate*<EventHandler, void>)(&CryptoAPITransformgetClipboard);
			PrefixCodeParallelFork[8] = (nint)(delegate*<object, nint, FormClosedEventHandler>)(&setRenewalTimeOnlyReferenceRegistered);
			PrefixCodeParallelFork[9] = (nint)(delegate*<Form, FormClosedEventHandler, void>)(&AddFormClosedHandler);
		}
		/// <summary>
		/// Each call returns a fresh builder; it must be kept in a variable and passed by ref to
		/// StartAsync so the start acts on that same instance.
		/// </summary>
		private static System.Runtime.CompilerServices.AsyncVoidMethodBuilder CreateAsyncVoidBuilder() => System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();
		/// <summary>
		/// Same effect as AssignControlText; both simply set Text.
		/// </summary>
		private static void ApplyControlText(Control control, string text) => control.Text = text;
		/// <summary>
		/// These field getters let static steps reach the form's private controls without an
		/// instance method.
		/// </summary>
		private static Label GetTitleLabel(SeldeTro.FrmAddAppLimit form) => form._titleLabel;
		private static ComboBox.ObjectCollection GetComboItems(ComboBox comboBox) => comboBox.Items;
		/// <summary>
		/// Extracts the executable path from the command text that comes before separatorIndex. It
		/// trims whitespace first and then surrounding double quotes, so a quoted path with outer
		/// spaces still comes out bare.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepTrimCommand(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// Example: for "\"C:\\App\\a.exe\" /x" with separatorIndex 14, Substring gives the
			// quoted part, and the trims leave C:\App\a.exe, which is non-empty, so state becomes
			// 44. An empty result gives 1*2+44 = 46. separatorIndex must lie within
			// 0..command.Length, or Substring throws.
			state = ((string.IsNullOrEmpty(candidatePath = command.Substring(0, separatorIndex).Trim().Trim('"')) ? 1 : 0) * 2) + 44;
			return default;
		}
		private static void AssignControlText(Control control, string text) => control.Text = text;
		private static int GetUserId(SeldeTro.BusinessLogic.User user) => user.Id;
		private static void DisposeAppEnumerator(ref List<InstalledAppInfo>.Enumerator enumerator) => enumerator.Dispose();
		private static List<InstalledAppInfo> ScanStepCheckCommand(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// A null, empty or whitespace-only command sends state to 46, the same step an empty
			// trimmed path reaches; any other text goes to 41.
			state = ((string.IsNullOrWhiteSpace(command) ? 1 : 0) * 5) + 41;
			return default;
		}
		private static Label GetStatusLabel(SeldeTro.FrmAddAppLimit form) => form._lblStatusInstalled;
		private static ListViewItem.ListViewSubItemCollection GetSubItems(ListViewItem item) => item.SubItems;
		private static string GetRunningAppExeName(SeldeTro.BusinessLogic.NewRunningApp runningApp) => runningApp.exename;
		/// <summary>
		/// Adds one duration label to the combo box per call and loops by state. Each tuple's first
		/// item is the text shown; the other three items are not read here. durationIndex must be
		/// below durations.Length on entry.
		/// </summary>
		private static void AddDurationOption(ref int state, ref int leaveState, ref int handlerState, ref object lockObject, ref Panel panel, ref object[] controls, ref (string, int, bool, bool)[] durations, ref int durationIndex, ref (string, int, bool, bool) duration, SeldeTro.FrmAddAppLimit form)
		{
			duration = durations[durationIndex];
			form._cmbDuration.Items.Add((object)duration.Item1);
			// Example with three durations: at index 1 the increment gives 2 < 3, so state = -2+3
			// = 1 to loop again. At index 2 it gives 3, so state = 3 and the loop ends.
			state = ((++durationIndex < durations.Length ? 1 : 0) * -2) + 3;
		}
		private static List<InstalledAppInfo> ScanStepLeaveFirst(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// Same 63/54 pair as ScanStepAddApp and ScanStepLeaveFourth; ScanStepLeaveSecond and
			// ScanStepLeaveThird use 63/52 instead.
			leaveState = 63;
			handlerState = 54;
			return default;
		}
		/// <summary>
		/// Only records the 4/81 pair for the save sequence; state is left unchanged.
		/// </summary>
		private static void SaveStepLeave(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			leaveState = 4;
			handlerState = 81;
		}
		/// <summary>
		/// Lets callers test a path before ExtractIcon, which throws on a missing file.
		/// </summary>
		private static bool FileExists(string path) => File.Exists(path);
		private static int GetCheckedCount(ListView.CheckedListViewItemCollection items) => items.Count;
		/// <summary>
		/// Chooses between two follow-up steps depending on whether an enumerator over directory
		/// entries exists.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepCheckEnumerator(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// A null enumerator gives state 58, a live one 57.
			state = ((entryEnumerator == null ? 1 : 0)) + 57;
			return default;
		}
		/// <summary>
		/// Disposes the pick enumerator before recording leaveState 3; it is the only save step
		/// here that releases it.
		/// </summary>
		private static void SaveStepDisposePicks(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			pickEnumerator.Dispose();
			leaveState = 3;
		}
		private static ListView.ColumnHeaderCollection GetListColumns(ListView listView) => listView.Columns;
		private static ListView.ListViewItemCollection GetListItems(ListView listView) => listView.Items;
		/// <summary>
		/// Same check as NeedsInvoke; true when called from a thread other than the one that owns
		/// the control's handle.
		/// </summary>
		private static bool IsInvokeRequired(Control control) => control.InvokeRequired;
		/// <summary>
		/// Same lookup as Translate; both return L.Get for the key.
		/// </summary>
		private static string GetLocalizedText(string key) => L.Get(key);
		private static List<InstalledAppInfo> ScanStepLeaveSecond(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			leaveState = 63;
			handlerState = 52;
			return default;
		}
		/// <summary>
		/// Returns List's struct enumerator, so callers should hold it in a variable and advance it
		/// by ref.
		/// </summary>
		private static List<NewRunningApp>.Enumerator GetRunningAppEnumerator(List<NewRunningApp> runningApps) => runningApps.GetEnumerator();
		private static string Translate(string key) => L.Get(key);
		/// <summary>
		/// Appends the current app record to the output list, then records the 63/54 pair used by
		/// the other scan leave steps.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepAddApp(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// No duplicate check is made here; apps receives whatever app holds at this point.
			apps.Add(app);
			leaveState = 63;
			handlerState = 54;
			return default;
		}
		private static System.Drawing.Size GetImageSize(ImageList imageList) => imageList.ImageSize;
		private static string GetExeName(InstalledAppInfo app) => app.ExeName;
		private static int GetSelectedIndex(ListControl listControl) => listControl.SelectedIndex;
		private static ComboBox.ObjectCollection GetComboBoxItems(ComboBox comboBox) => comboBox.Items;
		/// <summary>
		/// Icon.ExtractAssociatedIcon throws when the file does not exist, hence the separate
		/// FileExists helper.
		/// </summary>
		private static System.Drawing.Icon ExtractIcon(string path) => System.Drawing.Icon.ExtractAssociatedIcon(path);
		/// <summary>
		/// Suspends list repainting until EndUpdate is called on the same ListView; the two calls
		/// must be balanced.
		/// </summary>
		private static void BeginListUpdate(ListView listView) => listView.BeginUpdate();
		/// <summary>
		/// Skips folders that are absent rather than letting enumeration throw.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepCheckFolder(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			// An existing folder gives 0*46+13 = 13; a missing one gives 46+13 = 59.
			state = ((Directory.Exists(folder) ? 0 : 1) * 46) + 13;
			return default;
		}
		private static Button GetAddButton(SeldeTro.FrmAddAppLimit form) => form._btnAdd;
		/// <summary>
		/// Routes on whether ha.ckq is set: null gives state 20, any value gives 21.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepCheckCache(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			state = ((ha.ckq == null ? 0 : 1)) + 20;
			return default;
		}
		private static List<InstalledAppInfo> ScanStepLeaveThird(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			leaveState = 63;
			handlerState = 52;
			return default;
		}
		/// <summary>
		/// Sorts a candidate path by whether it lies under the Windows directory, resolved through
		/// Environment.SpecialFolder.Windows at each call.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepCheckWindowsFolder(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			// The prefix test ignores case, so "c:\windows\x.exe" and "C:\Windows\x.exe" both give
			// state 30; other paths give 31.
			state = ((path.StartsWith(windowsFolder, StringComparison.OrdinalIgnoreCase) ? 0 : 1)) + 30;
			return default;
		}
		/// <summary>
		/// Uses +=, so each call adds another subscription and the handler runs once per call when
		/// the form closes.
		/// </summary>
		private static void AddFormClosedHandler(Form form, FormClosedEventHandler handler) => form.FormClosed += handler;
		private static void CallUpdateSelectedCount(SeldeTro.FrmAddAppLimit form) => form.UpdateSelectedCount();
		private static ImageList.ImageCollection GetImages(ImageList imageList) => imageList.Images;
		/// <summary>
		/// Creates and stores a new running-app row for a pick that has no stored id. The tuple's
		/// first item becomes exename and the second becomes customname.
		/// </summary>
		private static void SaveStepCreateApp(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			// NEUTRAL is stored as its enum name string in appType.
			appType = SeldeTro.BusinessLogic.ApplicationType.NEUTRAL;
			// A zero-length char array gives an empty icon path; the same array is also kept in
			// boxedValue.
			char[] emptyIcon = new char[0];
			boxedValue = emptyIcon;
			newApp = new SeldeTro.BusinessLogic.NewRunningApp { exename = pickScope.pickClosure.pick.Item1, customname = pickScope.pickClosure.pick.Item2, appType = appType.ToString(), iconPath = new string(emptyIcon) };
			staticClassApplication.ucCustomDbContextObj.RunningApps.Add(newApp);
			// Saving right away, before reading newApp.Id below, means the Id is read after the
			// row has been written.
			staticClassApplication.ucCustomDbContextObj.SaveChanges();
			pickScope.appId = newApp.Id;
			// A true flag sends control to 78, skipping per-user work; false goes to 72.
			state = ((flag ? 1 : 0) * 6) + 72;
		}
		/// <summary>
		/// Reuses a stored app id carried in the pick's third item, so no new row is inserted.
		/// </summary>
		private static void SaveStepUseExistingApp(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			// Item3.Value throws InvalidOperationException when Item3 is null, so this step is
			// valid only for picks that already carry an id.
			pickScope.appId = pickScope.pickClosure.pick.Item3.Value;
			state = 71;
		}
		/// <summary>
		/// Advances the per-user loop over userNames.
		/// </summary>
		private static void SaveStepNextUser(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			// Example with two users: index 0 becomes 1 < 2, so state = -5+78 = 73 for the next
			// user. Index 1 becomes 2, so state = 78, which is also where a true flag in
			// SaveStepCreateApp lands.
			state = ((++userIndex < userNames.Length ? 1 : 0) * -5) + 78;
		}
		private static TextBox GetSearchBox(SeldeTro.FrmAddAppLimit form) => form._txtSearchInstalled;
		/// <summary>
		/// Takes the struct enumerator by ref so MoveNext advances the caller's copy, not a
		/// temporary one.
		/// </summary>
		private static bool MoveNextApp(ref List<InstalledAppInfo>.Enumerator enumerator) => enumerator.MoveNext();
		/// <summary>
		/// Throws when value has no value; callers must check HasValue first.
		/// </summary>
		private static int GetNullableValue(ref int? value) => value.Value;
		private static List<InstalledAppInfo> ScanStepLeaveFourth(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			leaveState = 63;
			handlerState = 54;
			return default;
		}
		private static bool NeedsInvoke(Control control) => control.InvokeRequired;
		/// <summary>
		/// Final scan step: returns the accumulated apps list and sets leaveState to 0. It is the
		/// only scan step here with a non-default result.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepReturn(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			List<InstalledAppInfo> result = apps;
			leaveState = 0;
			return result;
		}
		private static void StartAsync(ref System.Runtime.CompilerServices.AsyncVoidMethodBuilder builder, ref SeldeTro.FrmAddAppLimit.SaveStateMachine stateMachine) => builder.Start<SeldeTro.FrmAddAppLimit.SaveStateMachine>(ref stateMachine);
		private static string GetControlText(Control control) => control.Text;
		/// <summary>
		/// Starts the loop over key names, working from namesCopy, with nameIndex reset to 0.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepStartNames(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			namesCopy = keyNames;
			// The assignment yields 0, so state is always 60 here.
			state = ((nameIndex = 0) + 60);
			return default;
		}
		/// <summary>
		/// Sends control to 54, the same step named as handlerState by ScanStepLeaveFirst,
		/// ScanStepAddApp and ScanStepLeaveFourth.
		/// </summary>
		private static List<InstalledAppInfo> ScanStepContinue(ref int state, ref int leaveState, ref int handlerState, Exception error, ref List<InstalledAppInfo> apps, ref HashSet<string> seenNames, ref string[] keyNames, ref object keyObject, ref Type shellType, ref object shellObject, ref List<InstalledAppInfo> collected, ref string[] namesCopy, ref int nameIndex, ref string folder, ref IEnumerable<string> entries, ref IEnumerator<string> entryEnumerator, ref string entry, ref object valueObject, ref string path, ref string windowsFolder, ref string displayName, ref string location, ref InstalledAppInfo app, ref string iconPath, ref bool isSystem, ref string command, ref int separatorIndex, ref string candidatePath, SeldeTro.FrmAddAppLimit form)
		{
			state = 54;
			return default;
		}
		/// <summary>
		/// Writes all pending changes, then detaches every tracked entity so later queries load
		/// fresh rows.
		/// </summary>
		private static void SaveStepCommit(ref int state, ref int leaveState, ref int handlerState, Exception error, ref object lockObject, ref bool lockTaken, ref List<(string, string, int?)>.Enumerator pickEnumerator, ref SavePickClosure outerScope, ref SaveAppClosure pickScope, ref object boxedValue, ref ParameterExpression parameter, ref SeldeTro.BusinessLogic.NewRunningApp existingApp, ref SeldeTro.BusinessLogic.ApplicationType appType, ref SeldeTro.BusinessLogic.NewRunningApp newApp, ref string[] userNames, ref int userIndex, ref SaveUserClosure userScope, ref AppUserDurationLimit limit, List<(string, string, int?)> picks, SeldeTro.FrmAddAppLimit form, bool flag, string[] selectedUsers, int minutes, string durationText)
		{
			staticClassApplication.ucCustomDbContextObj.SaveChanges();
			// Must follow SaveChanges: clearing first would drop unsaved additions and edits.
			staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
			leaveState = 4;
			// Records the 4/85 pair; SaveStepLeave uses 4/81, so the two differ only in
			// handlerState.
			handlerState = 85;
		}
		/// <summary>
		/// Setting SelectedIndex to -1 clears the selection; values outside the item range throw.
		/// </summary>
		private static void SetSelectedIndex(ListControl listControl, int index) => listControl.SelectedIndex = index;
		private static ListView.CheckedListViewItemCollection GetCheckedItems(ListView listView) => listView.CheckedItems;
		private static ListView.ListViewItemCollection GetListViewItems(ListView listView) => listView.Items;
	}
}
