/*
 * Runs the domain tab's actions against the shared context
 * staticClassApplication.ucCustomDbContextObj: toggling the "other" category, deleting visit
 * records, and changing a website's category. Each action shows the grid loading overlay first and
 * hides it in a finally block, so the overlay clears even when a call throws. The database work
 * runs either awaited or inside Task.Run, while the UI updates stay in the handlers. Category
 * edits end by calling ReSyncDomainList, and successful cleans end by running fkw.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class ucDomainTab : UserControl
    {
        public ucDomainTab()
        {
            InitializeComponent();

            // Stretches the filter panel so its right edge meets the left edge of the validation
            // label; this needs the controls that InitializeComponent has just created.
            flpFilter.Width = lblSearchValidation.Left - flpFilter.Left;

            flpSearch.Width = Width;
        }

        private async void chkOtherCat_CheckedChanged(object sender, EventArgs e)
        {
            ShowGridLoading("Loading...");
            var chk = (SeldeTro.CustomControl.OtherCheckBox)sender;
            try
            {
                // Nothing happens unless a grid row is selected, but the website name passed on
                // comes from txtFilter rather than from the selected row.
                if (sfdgvDomain.SelectedItem != null)
                {
                    // The checkbox's IsOtherSetForThisDomain flag chooses the direction: when the
                    // flag is false the "other" mark is added, and when it is true the mark is
                    // removed.
                    if (!chk.IsOtherSetForThisDomain)
                        await WebsiteCategoryManager.AddOtherAsync(txtFilter.Text, staticClassApplication.ucCustomDbContextObj);
                    else
                        await WebsiteCategoryManager.RemoveOtherAsync(txtFilter.Text, staticClassApplication.ucCustomDbContextObj);
                }
            }
            finally
            {
                HideGridLoading();
            }
        }

        public async Task CleanDomain()
        {
            // Nothing is deleted unless the date range passes validation and the user confirms
            // with OK.
            if (ValidateDateRange(dtStartDate.Value, dtEndDate.Value, lblSearchValidation))
            {
                if (MessageBox.Show("Are you sure you want to delete selected visited domains?", "Clean Domain", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    ShowGridLoading("Deleting...");
                    try
                    {
                        // Copies the control values into locals before Task.Run so the background
                        // work does not read the controls.
                        var startDate = dtStartDate.Value;
                        var endDate = dtEndDate.Value;
                        var filterText = txtFilter.Text;
                        var result = await Task.Run(() =>
                        {
                            int savedCount = 0;
                            int deletedCount;
                            // Deletes in passes of up to 1024 domain rows and 1024 URL rows until
                            // a pass finds none. For example, 1500 matching domains and 200 URLs
                            // take three passes: 1024+200 rows, then 476+0, then 0+0, which ends
                            // the loop. Each SaveChanges commits the removals, so the next query
                            // returns rows that are still left.
                            do
                            {
                                // The match is an exact full-URL comparison made case-insensitive
                                // by upper-casing both sides, with both date bounds inclusive.
                                var domains = staticClassApplication.ucCustomDbContextObj.DomainVisitedLists
                                    .Where(x => x.VisitedDateTime >= startDate && x.VisitedDateTime <= endDate && x.FullVisitedUrl.ToUpper() == filterText.ToUpper()).Take(1024).ToList();

                                staticClassApplication.ucCustomDbContextObj.DomainVisitedLists.RemoveRange(domains);

                                var urls = staticClassApplication.ucCustomDbContextObj.UrlVisitedLists
                                    .Where(x => x.VisitedDateTime >= startDate && x.VisitedDateTime <= endDate && x.FullVisitedUrl.ToUpper() == filterText.ToUpper()).Take(1024).ToList();

                                staticClassApplication.ucCustomDbContextObj.UrlVisitedLists.RemoveRange(urls);

                                deletedCount = domains.Count + urls.Count;

                                savedCount += staticClassApplication.ucCustomDbContextObj.SaveChanges();
                            } while (deletedCount > 0);

                            return savedCount;
                        });

                        // savedCount adds up what each SaveChanges returned.
                        if (result >= 0)
                        {
                            ShowTemporaryMessage("Domains successfully deleted!");

                            await System.Threading.Tasks.Task.Run(fkw);
                        }
                        else
                        {
                            MessageBox.Show(result.ToString() + " error(s) occured.\r\nPlease try again. If error continue report Bug!", "Clean Domain", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    finally
                    {
                        HideGridLoading();
                    }
                }
            }
        }

        private async void btnChange_Click(object sender, EventArgs e)
        {
            // Returns quietly when no row is selected or the selection is not a WebsiteCategory.
            var selectedItem = sfdgvDomain.SelectedItem as WebsiteCategory;
            if (selectedItem == null)
                return;

            // Loads the category list before opening the dialog, which receives it as selectr.
            var selectr = await WebsiteCategoryManager.GetCategories(staticClassApplication.ucCustomDbContextObj);

            Debug.WriteLine($"--> {selectedItem.WebsiteName}");

            using (var frm = new frmChangeWebCategory(selectedItem.WebsiteName, selectr))
            {
                var frmDlgResult = frm.ShowDialog();

                Debug.WriteLine($"dresult {frmDlgResult} ");

                if (frmDlgResult == DialogResult.OK)
                {

                    ShowGridLoading("Updating...");

                    var dc = staticClassApplication.ucCustomDbContextObj;
                    try
                    {
                        Debug.WriteLine($"proceed loading snchg");

                        // Looks the record up again in the shared context by website name, so the
                        // change is saved through the tracked entity.
                        var category = await Task.Run(() => dc.WebsiteCategories
                            .FirstOrDefault(x => x.WebsiteName == selectedItem.WebsiteName));

                        Debug.WriteLine($"category loaded {category}");

                        category.WebsiteCategory = frm.SelectedCategory;
                        int i = await dc.SaveChangesAsync();

                        Debug.WriteLine($"dc.SaveChangesAsync returns {i}");

                        // A return of zero saved rows is reported as "not changed".
                        if (i > 0)
                        {
                            // Re-selects the row from the context so the grid points at the
                            // updated entity.
                            sfdgvDomain.SelectedItem = dc.WebsiteCategories.FirstOrDefault(x => x.WebsiteName == selectedItem.WebsiteName);

                            ShowTemporaryMessage("Category successfully changed!");

                            // Resyncs the domain list on a background thread with consLogs set to
                            // false.
                            await Task.Run(() => staticClassApplication.ReSyncDomainList(consLogs: false));

                        }
                        else
                            MessageBox.Show("Category is not changed", "No Change", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    finally
                    {
                        HideGridLoading();
                    }
                }
            }
        }

        private async void btnClean_Click(object sender, EventArgs e)
        {
            await CleanDomain();
        }

        public async Task chkOtherCat()
        {
            // Passes the shared context, the checkbox handler above, the grid and the filter box
            // to OtherCheckboxCheckedChangedProcess.
            await staticClassApplication.OtherCheckboxCheckedChangedProcess(
                staticClassApplication.ucCustomDbContextObj,
                chkOtherCat_CheckedChanged, sfdgvDomain, txtFilter);
        }
    }
}
