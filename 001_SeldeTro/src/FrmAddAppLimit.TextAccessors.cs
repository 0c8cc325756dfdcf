/*
 * Static one-line helpers for the add-app-limit form that forward to localization lookups, string
 * and path calls, the form's list, search box, label and button fields, and simple control
 * setters. Several pairs, such as Localize and LocalizeText or IsBlank and IsMissing, run
 * identical code.
 */
using System.IO;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

public partial class FrmAddAppLimit : Form
{
    /// <summary>
    /// Passes the executable path straight to ToDisplayName without changing it.
    /// </summary>
    private static string GetDisplayName(string exePath) => ToDisplayName(exePath);

    /// <summary>
    /// Localize, LocalizeText, LocalizeLabel and LocalizeCaption all return the same L.Get(key)
    /// result.
    /// </summary>
    private static string Localize(string key) => L.Get(key);

    private static string LocalizeText(string key) => L.Get(key);

    private static string LocalizeLabel(string key) => L.Get(key);

    private static string LocalizeCaption(string key) => L.Get(key);

    /// <summary>
    /// Both format helpers pass the whole args array to L.Get along with the key.
    /// </summary>
    private static string LocalizeFormat(string key, object[] args) => L.Get(key, args);

    private static string LocalizeFormatted(string key, object[] args) => L.Get(key, args);

    /// <summary>
    /// Returns true for null or "", but whitespace-only input such as "  " returns false.
    /// </summary>
    private static bool IsBlank(string value) => string.IsNullOrEmpty(value);

    private static bool IsMissing(string value) => string.IsNullOrEmpty(value);

    /// <summary>
    /// Throws NullReferenceException on null, as does ToLowerKey.
    /// </summary>
    private static string TrimText(string value) => value.Trim();

    /// <summary>
    /// Uses the invariant culture, so "Chrome.EXE" becomes "chrome.exe" on any system locale.
    /// </summary>
    private static string ToLowerKey(string value) => value.ToLowerInvariant();

    /// <summary>
    /// Only the last extension is dropped: "C:\Apps\a.b.exe" gives "a.b".
    /// </summary>
    private static string GetExeName(string path) => Path.GetFileNameWithoutExtension(path);

    /// <summary>
    /// EndsWithText and HasSuffix behave the same, with case handling set by the caller's
    /// StringComparison.
    /// </summary>
    private static bool EndsWithText(string value, string suffix, StringComparison comparison) => value.EndsWith(suffix, comparison);

    private static bool HasSuffix(string value, string suffix, StringComparison comparison) => value.EndsWith(suffix, comparison);

    /// <summary>
    /// Returns -1 when part is absent and 0 when part is "".
    /// </summary>
    private static int IndexOfText(string value, string part, StringComparison comparison) => value.IndexOf(part, comparison);

    /// <summary>
    /// Static accessors take the form instance so static code can reach its private controls.
    /// </summary>
    private static ListView GetInstalledList(FrmAddAppLimit form) => form._lvInstalled;

    private static ListView GetRunningList(FrmAddAppLimit form) => form._lvRunning;

    private static TextBox GetInstalledSearchBox(FrmAddAppLimit form) => form._txtSearchInstalled;

    private static TextBox GetRunningSearchBox(FrmAddAppLimit form) => form._txtSearchRunning;

    private static Label GetRunningStatusLabel(FrmAddAppLimit form) => form._lblStatusRunning;

    private static Label GetSelectedLabel(FrmAddAppLimit form) => form._lblSelected;

    private static Label GetSubtitle(FrmAddAppLimit form) => form._subtitle;

    private static Button GetCancelButton(FrmAddAppLimit form) => form._btnCancel;

    private static void ClearItems(ListView.ListViewItemCollection items) => items.Clear();

    private static ListViewItem CreateListItem(string text) => new ListViewItem(text);

    private static void SetImageKey(ListViewItem item, string key) => item.ImageKey = key;

    private static void SetItemTag(ListViewItem item, object tag) => item.Tag = tag;

    private static ListViewItem.ListViewSubItem AddSubItem(ListViewItem.ListViewSubItemCollection subItems, string text) => subItems.Add(text);

    private static void SetColumnText(ColumnHeader column, string text) => column.Text = text;

    private static void SetPlaceholder(TextBox box, string text) => box.PlaceholderText = text;

    private static void SetEnabled(Control control, bool enabled) => control.Enabled = enabled;

    private static void SetText(Control control, string text) => control.Text = text;

    private static void SetControlText(Control control, string text) => control.Text = text;

    private static bool HasImage(ImageList.ImageCollection images, string key) => images.ContainsKey(key);

    /// <summary>
    /// Image.FromFile keeps the file locked until the returned image is disposed.
    /// </summary>
    private static Image LoadImage(string path) => Image.FromFile(path);

    private static int GetComboItemCount(ComboBox.ObjectCollection items) => items.Count;

    private static string GetRunningExeName(NewRunningApp app) => app.exename;

    /// <summary>
    /// Takes the struct enumerator by ref so Current is read from the caller's own enumerator, not
    /// a copy.
    /// </summary>
    private static NewRunningApp GetCurrentRunningApp(ref List<NewRunningApp>.Enumerator enumerator) => enumerator.Current;
}
