/*
 * Refreshes the two application grids for the current user, filter and date range, then fills
 * static nint tables with function pointers to small static wrappers. LoadGrids bumps the _loadSeq
 * counter so that only the most recent call merges the other PCs' data and clears the loading
 * indicators. Each table gets a new array and its pointers when its Init method runs.
 */
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucApplicationTab : UserControl
    {
        private async void LoadGrids()
        {
            // Without a user, nothing loads and the loading indicators stay unchanged.
            if (this._user == null) return;

            // Supersede any in-flight load from a previous epoch.
            var mySeq = ++this._loadSeq;
            var perf = System.Diagnostics.Stopwatch.StartNew();

            // The indicators go on before the awaits, so they stay visible for the whole load.
            this._chrome?.SetLoading(true);
            ShowGridLoading(true);
            await utilityConfigure.LoadSfDataGridApplication(sfdgApplicationWithoutRestriction, sfdgApplicationWithRestriction, filterText, lblFilterStatus, lblSearchValidation, _user, dtStart, dtEnd);
            // Example: call A takes sequence 1, and call B takes 2 during A's await. A skips the
            // merge and returns at the next check, so only B turns the indicators off.
            if (mySeq == this._loadSeq)
                await this.MergeOtherPcsAsync(mySeq);
            if (mySeq != this._loadSeq) return; // superseded; let the newer load finish
            this._chrome?.SetLoading(false);
            ShowGridLoading(false);

            // Hooked for the next paint of the visible grid only.
            PaintEventHandler once = null;
            // The handler detaches itself, so it runs on the first paint only.
            once = (s, e) =>
            {
                ((Control)sfdgApplicationWithoutRestriction).Paint -= once;
            };
            ((Control)sfdgApplicationWithoutRestriction).Paint += once;
        }

        private static void RemoveCultureChangedHandler(EventHandler handler)
            => LocalizationManager.CultureChanged -= handler;

        private static unsafe void InitCultureChangedTable()
        {
            RemoveOngetFinalStringMapped = new nint[2];
            // The wrapper's address is cast to a native integer and stored at index 1.
            RemoveOngetFinalStringMapped[1] = (nint)(delegate *<EventHandler, void>)(&RemoveCultureChangedHandler);
        }

        private static void ForceMainReflow1(ucApplicationTab tab)
            => tab.ForceMainReflow();

        private static unsafe void InitReflowTable1()
        {
            CompletionStateGetRange = new nint[1];
            // Each of the three reflow tables holds a pointer to its own wrapper, and every
            // wrapper calls ForceMainReflow on the tab passed in.
            CompletionStateGetRange[0] = (nint)(delegate *<ucApplicationTab, void>)(&ForceMainReflow1);
        }

        private static void ForceMainReflow2(ucApplicationTab tab)
            => tab.ForceMainReflow();

        private static unsafe void InitReflowTable2()
        {
            DirectoryInitOnly = new nint[1];
            DirectoryInitOnly[0] = (nint)(delegate *<ucApplicationTab, void>)(&ForceMainReflow2);
        }

        private static void ForceMainReflow3(ucApplicationTab tab)
            => tab.ForceMainReflow();

        private static unsafe void InitReflowTable3()
        {
            FlagsUCOMIConnectionPointContainer = new nint[1];
            FlagsUCOMIConnectionPointContainer[0] = (nint)(delegate *<ucApplicationTab, void>)(&ForceMainReflow3);
        }

        private static string GetProcessExe(SeldeTro.BusinessLogic.DTO.ApplicationCombinedViewModel app)
            => app.ProcessExe;

        private static string GetFilterText(ucApplicationTab tab)
             => tab.filterText;

        /// <summary>
        /// Returns -1 when value is not found, as String.IndexOf does.
        /// </summary>
        private static int IndexOfText(string text, string value, StringComparison comparison)
            => text.IndexOf(value, comparison);

        private static unsafe void InitFilterTable()
        {
            GetObjRefForProxyPinvokeImpl = new nint[3];
            // A caller must cast each slot back to this exact signature before calling it.
            GetObjRefForProxyPinvokeImpl[0] = (nint)(delegate *<SeldeTro.BusinessLogic.DTO.ApplicationCombinedViewModel, string>)(&GetProcessExe);
            GetObjRefForProxyPinvokeImpl[1] = (nint)(delegate *<ucApplicationTab, string>)(&GetFilterText);
            GetObjRefForProxyPinvokeImpl[2] = (nint)(delegate *<string, string, StringComparison, int>)(&IndexOfText);
        }
    }
}
