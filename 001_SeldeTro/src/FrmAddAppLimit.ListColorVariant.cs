/*
 * Keeps the installed-applications list view in step with which applications are running, and
 * keeps the tab and label counts current. Each Refresh method runs its Apply counterpart on the
 * list's UI thread with BeginInvoke once the handle exists, and inline before then. The running
 * check drives both the red item colouring and the running-tab count. Checked items are unchecked
 * unless their APPLIST entry carries the AliasElement flag, and the selected item is restored by
 * its path afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
namespace SeldeTro
{
    public partial class FrmAddAppLimit : Form
    {
        private void BuildUI() { LocalizeUi(); }
        #region ── Installed / Running lists ──────────────────────────────────
/// <summary>
/// Callers need not be on the UI thread. Before the handle exists there is no message loop to post
/// to, so the work runs directly.
/// </summary>
private void RefreshRunningList()
        {
            if (IsDisposed) return;
            if (_lvInstalled.IsHandleCreated)
                _lvInstalled.BeginInvoke(() => ApplyRunningList());
            else
                ApplyRunningList();
        }

        private void ApplyRunningList()
        {
            // An empty list has nothing to recolour, so the method returns before any marshaling.
            if (_lvInstalled.Items.Count == 0) return;
            if (_lvInstalled.InvokeRequired) { _lvInstalled.BeginInvoke(ApplyRunningList); return; }

            // The selected path is saved here so the same item can be reselected at the end.
            var selectedPath = (_lvInstalled.SelectedItems.Count > 0)
                ? _lvInstalled.SelectedItems[0].Tag as string : null;

            _lvInstalled.BeginUpdate();

            foreach (ListViewItem item in _lvInstalled.Items)
            {
                // Items without a string path tag are skipped. Color.Empty restores the default
                // text colour.
                if (item.Tag is not string path) continue;
                item.ForeColor = staticClassApplication.ucAppListViews
                    .HasActiveAppWithPathOrProcessed(path) ? Color.Red : Color.Empty;
            }

            // The checked items are copied to a list first, because setting Checked below changes
            // CheckedItems.
            var appsInCheckedList = _lvInstalled.CheckedItems
                .Cast<ListViewItem>()
                .Where(ci => ci.Tag is string)
                .ToList();
            foreach (var appInCheckedList in appsInCheckedList)
            {
                var exePath = (string)appInCheckedList.Tag;
                // For example, C:\Apps\Tool.EXE becomes Tool, which matches an APPLIST exe entry
                // of tool without regard to case. The first matching entry supplies the flags.
                var name = Path.GetFileNameWithoutExtension(exePath);
                var flags = staticClassApplication.ucAppListViews
                    .EnumerateAPPLIST()
                    .Where(v => string.Equals(v.exe, name, StringComparison.OrdinalIgnoreCase))
                    .Select(v => v.flags)
                    .FirstOrDefault();
                if (flags != (int)SeldeTro.BusinessLogic.Environment.ApplicationFlags.AliasElement)
                    appInCheckedList.Checked = false;
            }

            // The index is -1 when no item's tag equals the saved path.
            var selIdx = _lvInstalled.Items
                .Cast<ListViewItem>()
                .Select((it, i) => new { it, i })
                .FirstOrDefault(x => string.Equals(x.it.Tag as string, selectedPath, StringComparison.OrdinalIgnoreCase))
                ?.i ?? -1;
            // An item that is already selected is left alone. Otherwise other selections are
            // cleared and the item is scrolled into view.
            if (selIdx >= 0 && !_lvInstalled.Items[selIdx].Selected)
            {
                if (_lvInstalled.SelectedIndices.Count > 0)
                    _lvInstalled.SelectedIndices.Clear();
                _lvInstalled.Items[selIdx].Selected = true;
                _lvInstalled.EnsureVisible(selIdx);
            }

            _lvInstalled.EndUpdate();
        }

        private void RefreshRunningStatusLabel()
        {
            if (IsDisposed) return;
            if (_lvInstalled.IsHandleCreated)
                _lvInstalled.BeginInvoke(() => ApplyRunningStatusLabel());
            else
                ApplyRunningStatusLabel();
        }

        private void ApplyRunningStatusLabel()
        {
            int running = 0;
            // This uses the same running test as the red colouring, so the count equals the number
            // of red items.
            foreach (ListViewItem item in _lvInstalled.Items)
                if (item.Tag is string path && staticClassApplication.ucAppListViews.HasActiveAppWithPathOrProcessed(path))
                    running++;
            _tabRunning.Text = L.Get("tab_running") + $" ({running})";
        }

        private void RefreshInstalledStatusLabel()
        {
            int installed = _lvInstalled.CheckedItems.Count;
            // When no items are checked, the label is left empty instead of showing 0.
            _lblApply.Text = installed > 0 ? $"{installed}" : "";
        }



        #endregion

        // ═══════════════════════════════════════════════════════════════════
        // LOCALIZATION
        // ═══════════════════════════════════════════════════════════════════
        void LocalizeUi()
        {
            // The title is shown without a count until ApplyRunningStatusLabel appends one.
            _tabRunning.Text = L.Get("tab_running");
        }

    }
}
