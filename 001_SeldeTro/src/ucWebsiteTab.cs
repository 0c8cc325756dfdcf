/*
 * Shows one user's recorded website visits and their categories in a Syncfusion SfDataGrid,
 * filtered by a date range and a URL text, with per-row buttons to delete an entry, change its
 * category or toggle its importance. The constructor runs ConfigureGrid, which sets grid behaviour
 * and the button handlers once. applySearch then copies the pickers and filter box into the shared
 * fields dtStart, dtEnd and filterText, which the SQLite query in PopulateListsAsyncFilter and the
 * row highlighting in SfdgvWebsite_QueryCellStyleInfo both read. After each rebind,
 * WebsiteTemplateReflection sets the per-row button delegates again. RelayoutGridForAvailableSpace
 * adjusts column widths and keeps any width the user set by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.Controls.Styles;
using SeldeTro.Utility;
using SeldeTro.BusinessLogic.DTO;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Http.Connections;
using System.Text.Json;
using static System.Net.Mime.MediaTypeNames;
using StackExchange.Redis;
using System.Diagnostics;
using NLog;
using SeldeTro.BusinessLogic;
using System.Runtime;
using System.Windows.Forms.VisualStyles;
using System.Reflection;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
namespace SeldeTro
{
    using Dashboard.Tabs;
    public partial class ucWebsiteTab : UserControl
    {
        /// <summary>
        /// Starts as an empty lambda, so it can be invoked without a null check.
        /// </summary>
        Action _afterLoadAction = () => { };

        // A Control, not an ElementHost: a WPF-typed field stops the tab loading under Mono.
        System.Windows.Forms.Control _chromeHost = null;

        /// <summary>
        /// _user is stored before InitializeComponent and ConfigureGrid because ConfigureGrid
        /// passes it to the template manager and the button handlers read it. dtStart and dtEnd
        /// start at the same instant, so until applySearch runs the query range covers only that
        /// moment.
        /// </summary>
        public ucWebsiteTab(User user)
        {
            _user = user;
            InitializeComponent();
            ConfigureGrid(); // تنظیمات SyncFusion
            SetupRowMenu();

            dtStart = DateTime.Now;
            dtEnd = DateTime.Now;

        }

        /// ✔️ بازچیدمان خودکار گرید بر اساس اندازه و دسترس‌پذیری ستون‌ها
        private void RelayoutGridForAvailableSpace()
        {
            // Returns when there are no columns, because every later step loops over columns and
            // there is nothing to size.
            if (sfdgvWebsite == null || sfdgvWebsite.Columns == null || sfdgvWebsite.Columns.Count == 0)
                return;

            // تابع کمکی برای تشخیص اینکه کاربر دستی عرض را تغییر داده است یا نه
            static bool UserSetWidth(Syncfusion.WinForms.DataGrid.GridColumn col)
            {
                // نمایش برای دیباگ
                System.Diagnostics.Debug.WriteLine($"[UserSetWidth Check] {col.MappingName}, Width={col.Width}, AutoFitMode={col.AutoFitMode}, LastAutoSizedWidth={col.LastAutoSizedWidth}");

                // 1) اگر ستون خاصیتی برای ذخیره عرض کاربر داشت (اگر وجود دارد)
                try
                {
                    // Looks up a method and then a property with one of the listed names on the
                    // column's runtime type; a true result from either marks the column as
                    // user-sized. Any reflection exception is swallowed so the check falls through
                    // to the width heuristic below.
                    var t = col.GetType();
                    var m = t.GetMethod("HasUserSetWidth") ?? t.GetMethod("GetHasUserSetWidth");
                    if (m != null)
                    {
                        // The `as bool?` cast gives null for a non-bool return value, and that
                        // does not count as user-set.
                        var v = m.Invoke(col, null) as bool?;
                        if (v == true) return true;
                    }

                    // The ?? chain uses the first property name that exists, in the order written.
                    var p = t.GetProperty("HasUserSetWidth") ?? t.GetProperty("IsUserSetWidth") ?? t.GetProperty("UserSetWidth");
                    if (p != null)
                    {
                        var v = p.GetValue(col) as bool?;
                        if (v == true) return true;
                    }
                }
                catch { }

                // 2) اگر کاربر عرض را دستی تغییر داده باشد، AutoFitMode به None می‌رود در Syncfusion
                //    همچنین اگر کاربر عرض را تغییر کند، LastAutoSizedWidth تغییر می‌کند
                //    اگر هر دو فعال باشند، ستون توسط کاربر تغییر داده شده است
                if ((col.AutoFitMode is Syncfusion.WinForms.DataGrid.Enums.AutoFitMode.None
                    || col.LastAutoSizedWidth != col.Width)
                    && col.Width != null)
                {
                    // Reached when AutoFitMode is None or the width differs from the last
                    // auto-sized width. For example, Width 150 with LastAutoSizedWidth 120 counts
                    // as user-resized.
                    System.Diagnostics.Debug.WriteLine($"[UserSetWidth Check] {col.MappingName} is considered user-resized.");
                    return true;
                }

                // Neither the reflection probe nor the heuristic matched, so the column is treated
                // as auto-sized.
                return false;
            }

            // Reads MappingName through the base type and turns null into an empty string, so the
            // Array.IndexOf lookups below always get a string.
            static string GetMapping(Syncfusion.WinForms.DataGrid.GridColumn col)
                => ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).MappingName ?? string.Empty;

            // ستون‌هایی که باید در اولویت باشند
            var priorityColName = new[] { nameof(WebsiteViewModel.Title), nameof(WebsiteViewModel.Category) };
            // Url and DtTimestamp form a second group that step 2 uses only when a Title or
            // Category column was sized by the user.
            var priorityJustificationColName = new[] { nameof(WebsiteViewModel.Url), nameof(WebsiteViewModel.DtTimestamp) };
            // Columns are matched by mapping name, so the lists follow the grid's column order,
            // not the order of the name arrays.
            var priorityCols = sfdgvWebsite.Columns.Where(c => 0 <= Array.IndexOf(priorityColName, GetMapping(c))).ToList();
            var priorityJustificationCols = sfdgvWebsite.Columns.Where(c => 0 <= Array.IndexOf(priorityJustificationColName, GetMapping(c))).ToList();

            // اگر ستون‌های اولویت‌دار نبودند، از همه ستون‌ها استفاده کن
            if (priorityCols.Count == 0)
            {
                // With neither Title nor Category present, every column becomes a priority column,
                // and allOtherCols below then ends up empty because of the Except.
                priorityCols = sfdgvWebsite.Columns.ToList();
            }


            // ------------------------------
            // مرحله ۱ — تثبیت عرض ستون‌هایی که کاربر دستی تغییر داده است
            // ------------------------------
            bool hasPriorityUserSetWidth = false;
            // Step 1 turns CanAutoSize off on each user-sized priority column so later auto-fit
            // passes leave its width alone, and records that at least one such column exists.
            foreach (var col in priorityCols)
            {
                if (!UserSetWidth(col)) continue;
                hasPriorityUserSetWidth = true;

                // فقط در صورتی که قبلاً تنظیم نشده باشد، CanAutoSize را خاموش می‌کنیم
                if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize)
                    ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = false;

                System.Diagnostics.Debug.WriteLine($"[Stabilize Width] {col.MappingName} kept at {col.Width}");
            }


            // ------------------------------
            // مرحله ۲ — اگر ستون‌های تغییر داده شده وجود داشتند، ستون‌های دیگر خودکار عرض پیدا کنند
            // ------------------------------
            var allOtherCols = priorityCols.Any()
                ? sfdgvWebsite.Columns.Except(priorityCols).ToList()
                : sfdgvWebsite.Columns.ToList();
            // If the user sized a priority column, that width is kept and the other columns are
            // fitted around it. Otherwise the priority columns themselves are fitted.
            if (hasPriorityUserSetWidth)
            {
                // Uses the Url and DtTimestamp columns, or every column if neither exists.
                var allOtherUserSetCols = priorityJustificationCols.Any()
                    ? priorityJustificationCols
                    : sfdgvWebsite.Columns.ToList();

                // For each visible user-sized column whose last auto width is at least its current
                // width, the width is set back to the auto width. For example, Width 100,
                // LastAutoSizedWidth 140 and CanAutoSize on give Width 140.
                foreach (var col in allOtherUserSetCols)
                {
                    if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Visible == false) continue;
                    //اگر عرض ستون دستی تغییر داده شده و کاربر ستون را بزرگ نموده باشد تمام مقادیر ستونهای اتو بر حسب بزرگ ترین عرض داده می شوند
                    if (UserSetWidth(col) && col.LastAutoSizedWidth >= col.Width && ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize == true)
                    {
                        ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Width = col.LastAutoSizedWidth;
                    }
                    else if (UserSetWidth(col) && col.LastAutoSizedWidth == col.Width && ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize == false)
                    {
                        ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Width = col.LastAutoSizedWidth;
                    }
				}

                // Each visible non-priority column is fitted once. CanAutoSize is switched on only
                // for the AutoFitColumn call and then restored, so a column that had auto-size off
                // keeps it off.
                foreach (var col in allOtherCols)
                {
                    if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Visible == false) continue;

                    if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize == false)
                    {
                        ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = true; // ⬅️ ممکنه لازم باشه فعلاً برگردانی
                        sfdgvWebsite.AutoFitColumn(col);          // یک بار اعمال
                        ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = false; // و سریع خاموش کن
                    }
                    else
                    {
                        // The column already allows auto-size, so it is fitted directly.
                        sfdgvWebsite.AutoFitColumn(col);          // یک بار اعمال
                    }
                }
            }
            else
            {
                // غیر از این صورت، ستون‌های تغییر داده شده برای Autofit در اولویت هستند
                foreach (var col in priorityCols)
                {
                    // In the no-user-width path, each visible priority column is fitted once while
                    // CanAutoSize is forced on, then switched off.
                    if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Visible == false) continue;

                    ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = true; // ⬅️ ممکنه لازم باشه فعلاً برگردانی
                    sfdgvWebsite.AutoFitColumn(col);          // یک بار اعمال
                    ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = false; // و سریع خاموش کن
                }

                // دو بعد از تغییر عرض ستونبه حالت پیش فرض برگردان
                // تا کاربر بتواند تغییرات دلخواه خود را اعمال کند
                foreach (var col in priorityCols)
                {
                    // This second pass turns CanAutoSize back on for the same visible columns. The
                    // net result is fitted widths with auto-size enabled, so later manual resizing
                    // is detected again.
                    if (((Syncfusion.WinForms.DataGrid.GridColumnBase)col).Visible == false) continue;

                    ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).CanAutoSize = true; // ⬅️ ممکنه لازم باشه فعلاً برگردانی
                }
            }
        }



        // ⬅️ هایلایت ردیف‌هایی که آدرس آن‌ها با متن فیلتر منطبق است
        private void SfdgvWebsite_QueryCellStyleInfo(object? sender, QueryCellStyleInfoEventArgs e)
        {
            // ⛔️ جلوگیری از Style روی هدر، Summary و سطرهای خالی
            if (e.DataRow is null || e.RowType != RowType.DefaultRow)
                return;

            // ✅ اگر متن وارد فیلتر شده بود — هایلایت کن
            if (!string.IsNullOrEmpty(filterText))
            {
                // Rows whose data is not a WebsiteViewModel are left unstyled.
                var url = e.DataRow.RowData as WebsiteViewModel;
                if (url != null &&
                    url.Url.Contains(filterText, StringComparison.OrdinalIgnoreCase))
                {
                    // The match is a case-insensitive substring test, so filterText "news"
                    // highlights a row whose Url contains "NEWS". The event fires for each cell,
                    // so every cell of a matching row gets yellow with black text.
                    e.Style.CellStyle.BackColor = Color.FromArgb(255, 230, 50);
                    e.Style.CellStyle.ForeColor = Color.Black;
                }
            }
        }

        #region SyncFusion

        /// <summary>
        /// Called once from the constructor, before any data is bound. It sets editing, selection,
        /// filtering, sorting and resizing options, the stacked header, and the click handlers of
        /// the three template button columns.
        /// </summary>
        private void ConfigureGrid()
        {
            // 🔹 پایه‌ای
            sfdgvWebsite.AddNewRowPosition = AddNewRowPosition.Bottom;
            sfdgvWebsite.AllowDeleting = true;
            sfdgvWebsite.AllowEditing = true;
            // Data virtualization and a 400-entry cell cache keep scrolling cheap on long lists.
            sfdgvWebsite.EnableDataVirtualization = true;

            // 🔹 اسکرول
            sfdgvWebsite.VirtualizingCellsHost.CacheSize = 400;
            // 🔹 UI / Selection
            sfdgvWebsite.SelectionMode = GridSelectionMode.Extended;
            sfdgvWebsite.ColumnSelectionController = null;
            sfdgvWebsite.ShowRowHeader = true;
            sfdgvWebsite.EditTrigger = Syncfusion.WinForms.DataGrid.Enums.EditTrigger.OnTap;
            sfdgvWebsite.AllowGroupingColumns = true;

            // 🔹 داده
            sfdgvWebsite.AllowFiltering = true;
            sfdgvWebsite.NavigationMode = Syncfusion.WinForms.DataGrid.Enums.NavigationMode.Cell;
            sfdgvWebsite.CopyOption = Syncfusion.WinForms.DataGrid.Enums.CopyOptions.CopyDataOnly;
            // Fill stretches the columns to use the grid's full width;
            // RelayoutGridForAvailableSpace then adjusts individual columns.
            sfdgvWebsite.AutoSizeColumnsMode = AutoSizeColumnsModeOption.Fill;
            sfdgvWebsite.AllowSorting = true;
            sfdgvWebsite.AllowResizingColumns = true;

            // 🔹 گروه‌بندی
            sfdgvWebsite.ShowGroupDropArea = false;

            // 🔹 Stacked Headers
            sfdgvWebsite.StackedHeaderRows.Clear();

            // One stacked header row groups Title under one caption and Url, DtTimestamp and
            // Category under another. The mapping names must match WebsiteViewModel property names
            // or the grouping shows no columns.
            var headerRow = new StackedHeaderRow();
            headerRow.StackedColumns.Add(new StackedColumn { MappingNames = ["Title"], HeaderText = "فایل" });
            headerRow.StackedColumns.Add(new StackedColumn { MappingNames = ["Url", "DtTimestamp", "Category"], HeaderText = "محل فایل" });

            sfdgvWebsite.StackedHeaderRows.Add(headerRow);

            // Template columns are kept on the right edge. The handlers below are attached to this
            // manager's column maps by key.
            var templateManager = new Syncfusion.WinForms.DataGrid.SfTemplateGridManager(sfdgvWebsite, _user);
            templateManager.StickTemplateColumnsToRight = true;
            #region OnButtonPressed

            // Returns false only when the row carries no WebsiteViewModel; a declined prompt or a
            // failed delete still returns true. The record is identified by Url, DtTimestamp,
            // Category and user, and the grid reloads only when DeleteWebsite reports success.
            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.Delete].OnButtonPressed =
                ctrl =>
                {
                    var rd = ctrl.DataContext as WebsiteViewModel;
                    if (rd == null)
                        return false;
                    if (UIUtils.AskDelete())
                    {
                        bool success = staticClassApplication.mconfig.DeleteWebsite(
                            rd.Url,
                            rd.DtTimestamp,
                            rd.Category,
                            _user);

                        if (success)
                            LoadDataGridFilter(false);
                    }

                    return true;
                };

            // Opens the category dialog with the row's current category preselected. On OK it
            // saves a new WebsiteCategory for the same Url and Title with the chosen category and
            // the current time, and reloads only if AssignUrlToCategory succeeds.
            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.ChangeCategory].OnButtonPressed =
                ctrl =>
                {
                    var rd = ctrl.DataContext as WebsiteViewModel;
                    if (rd == null)
                        return false;
                    string selectedFlow = rd.Category;
                    using var frmItems = new frmChangeWebCategory(_user.Id, selectedFlow,2);
                    frmItems.StartPosition = FormStartPosition.CenterParent;

                    if (frmItems.ShowDialog() == DialogResult.OK)
                    {
                        var websiteList = new WebsiteCategory
                        {
                            UserId = _user.Id,
                            Url = rd.Url,
                            Category = frmItems.SelectedCategory,
                            DtTimestamp = staticClassApplication.GetCurrentDateTime(),
                            Title = rd.Title
                        };

                        bool success = staticClassApplication.categorizer.AssignUrlToCategory(websiteList);
                        if (success)
                            LoadDataGridFilter(false);
                    }

                    return true;
                };

            // Needs a non-zero CategoryId because the stored WebsiteCategories row is found by
            // that Id. The Important flag is flipped and saved in a fresh context that is disposed
            // with the handler.
            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.ImportantWebsite].OnButtonPressed =
                ctrl =>
                {
                    var rd = ctrl.DataContext as WebsiteViewModel;
                    if (rd == null || rd.CategoryId == null || rd.CategoryId == 0)
                        return false;

                    using var db = new CustomDbContext();
                    var entry = db.WebsiteCategories.FirstOrDefault(f => f.Id == rd.CategoryId);
                    if (entry != null)
                    {
                        // Important of null or false becomes true, and true becomes false.
                        bool enable = rd.Important != true;
                        entry.Important = enable;
                        db.WebsiteCategories.Update(entry);
                        db.SaveChanges();

                        // Calls InvalidateCache on whichever of the two categorizer types is in
                        // use.
                        if (staticClassApplication.categorizer is SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer cachedCat)
                            cachedCat.InvalidateCache();
                        if (staticClassApplication.categorizer is SeldeTro.Dashboard.Services.NotifyWebsiteCategorizer notifyCat)
                            notifyCat.InvalidateCache();

                        // Applies the new flag in memory to every loaded record with the same
                        // CategoryId, or with the same Url and Category ignoring case, so all
                        // matching rows update without a database reload.
                        foreach (var item in (System.Collections.IList)sfdgvWebsite.View.Records)
                        {
                            if (item is Syncfusion.WinForms.DataGrid.RecordEntry re && re.Data is WebsiteViewModel cr &&
                                (cr.CategoryId == rd.CategoryId || (string.Equals(cr.Url, rd.Url, StringComparison.OrdinalIgnoreCase) && string.Equals(cr.Category, rd.Category, StringComparison.OrdinalIgnoreCase))))
                            {
                                cr.Important = enable;
                            }
                        }
                        var vmRow = sfdgvWebsite.View?.Records?.OfType<Syncfusion.WinForms.DataGrid.RecordEntry>()
                            .FirstOrDefault(r => r.Data is WebsiteViewModel cr && cr.CategoryId == rd.CategoryId);
                        if (vmRow?.Data is WebsiteViewModel w)
                            w.Important = enable;
                        // Selecting all and then clearing, followed by refreshing the view, grid
                        // and table control, repaints the rows so the ButtonForeground delegates
                        // pick up the changed Important value.
                        sfdgvWebsite.SelectionController.SelectAll();
                        sfdgvWebsite.SelectionController.ClearSelections();
                        sfdgvWebsite.View.Refresh();
                        sfdgvWebsite.Refresh();
                        sfdgvWebsite.TableControl?.Refresh();
                    }
                    return true;
                };
            #endregion



            #region QueryRowHeightMaps
            // Only row index 0 is set, to the header row height; the other rows keep their
            // computed height. The same rule is attached to all three template columns.
            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.ChangeCategory].QueryRowHeight +=
                (s, e) => { if (e.RowIndex == 0) e.Height = sfdgvWebsite.HeaderRowHeight; };

            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.ImportantWebsite].QueryRowHeight +=
                (s, e) => { if (e.RowIndex == 0) e.Height = sfdgvWebsite.HeaderRowHeight; };

            templateManager.TemplateColumnMaps[Syncfusion.WinForms.DataGrid.TemplateGridUtils.Delete].QueryRowHeight +=
                (s, e) => { if (e.RowIndex == 0) e.Height = sfdgvWebsite.HeaderRowHeight; };
            #endregion
        }


        #endregion

        /// <summary>
        /// on_start saves the end picker's value; the search reads the picker as it stands.
        /// </summary>
        public void applySearch()
        {
            // ================================
            // ① شروع و نمایش کردن DateTimePicker
            // ================================
            on_start();

            // ================================
            // ② تاریخ شروع جستجو
            // ================================
            dtStart = dtStartDate.Value;

            // ================================
            // ③ دو روز به تاریخ پایان اضافه می‌شود
            // ================================
            dtEnd =
                dtEndDate.Value.AddDays(2);

            // ================================
            // ④ مقدار فیلتر محاسبه می‌شود
            // ================================
            filterText =
                staticClassApplication.ExtractDomainInfo(
                    txtFilter.Text,
                    false);

            // ================================
            // ⑤ بارگذاری گرید
            // ================================
            LoadDataGridFilter(
                also: false);
        }

        /// <summary>
        /// Puts the pickers seven days back and one day ahead. When applySearch reads them later it
        /// adds two more days to the end, so the query runs from seven days ago to three days
        /// ahead.
        /// </summary>
        public void applySearchFilter()
        {
            // برای ست کردن مقدار فیلترهای فرم
            this.dtStartDate.Value = DateTime.Now.AddDays(-7);
            this.dtEndDate.Value = DateTime.Now.AddDays(1);
        }

        /// <summary>
        /// The body is empty, so both dates are ignored.
        /// </summary>
        public void setFrmMainFiltering(DateTime _dtStart, DateTime _dtEnd)
        {
        }

        /// <summary>
        /// The also argument is never read; every call just runs HostWpfChrome.
        /// </summary>
        public void LoadDataGridFilter(bool also = false)
        {
            HostWpfChrome();
        }

        async Task PopulateListsAsyncFilter()
        {
            // Reads _user once on the calling thread before the query moves to the thread pool.
            var user = _user;

            // واکشی داده‌ها در Task
            var filteredData = await Task.Run(() =>
            {
                // Each load uses its own context, disposed when the Task finishes.
                using (var context = new CustomDbContext())
                {
                    // Both bounds are inclusive and compared as ticks through the ticks()
                    // extension, so the stored DtTimestamp must use the same tick scale.
                    string startFilter = "u.DtTimestamp >= @p0";
                    string endFilter = "u.DtTimestamp <= @p1";

                    // Parameters are positional: @p0 start, @p1 end, @p2 user, and @p3 is added
                    // only when filter text is present.
                    var sqlParams = new List<object>
                    {
                        new Microsoft.Data.Sqlite.SqliteParameter("@p0", dtStart.ticks()),
                        new Microsoft.Data.Sqlite.SqliteParameter("@p1", dtEnd.ticks()),
                        new Microsoft.Data.Sqlite.SqliteParameter("@p2", user.Id)
                    };

                    string sqlFiltered = $"WHERE u.UserId = @p2 AND ({startFilter}) AND ({endFilter})";
                    // Empty or whitespace-only filter text leaves out the text condition, so every
                    // entry for the user in the date range qualifies.
                    if (!string.IsNullOrWhiteSpace(filterText))
                    {
                        string filterFilter = @"
				(
					LOWER(u.Url)       LIKE @p3
					OR LOWER(u.Category)  LIKE @p3
				)";
                        // Wrapping the text in % makes a substring match; for example "mail"
                        // becomes "%mail%" and matches any Url or Category containing it.
                        sqlParams.Add(new Microsoft.Data.Sqlite.SqliteParameter("@p3", $"%{filterText}%"));

                        sqlFiltered += $" AND ({filterFilter})";
                    }

                    // COUNT(*) OVER() puts the size of the whole filtered set on every row as
                    // UCnt. The ordering and Take below are applied around this SQL, so 250
                    // matches return 100 rows that each carry UCnt 250.
                    string sqlRaw = @"
				SELECT 
					u.Id,
					u.UserId,
					u.DtTimestamp,
					u.Url,
					COUNT(*) OVER() AS UCnt ,
					u.Title,
					u.Category
				FROM WebsiteCategories u ";

                    // Sorted newest first and capped at 100 rows.
                    var websitesFilter = context.WebsiteViewModels.FromSqlRaw(
                        sqlRaw + " " + sqlFiltered,
                        sqlParams.ToArray()
                    )
                    .OrderByDescending(u => u.DtTimestamp)
                    .Take(100)
                    .ToList();
                    return websitesFilter;

                }
            });

            // بروزرسانی Grid در UI Thread
            sfdgvWebsite.Invoke((Action)(() =>
            {
                // BeginInit and EndInit bracket the reset and the rebind so the grid redraws once
                // at the end.
                sfdgvWebsite.BeginInit();
                // Any column filter predicate is cleared before the new list is bound so it cannot
                // hide fresh rows.
                sfdgvWebsite.View.Filter = null;
                sfdgvWebsite.View.RefreshFilter();
                sfdgvWebsite.View.Refresh();
                ResetSortThenGroupRestore();
                sfdgvWebsite.DataSource = filteredData;

                // A new DataSource needs the template delegates again, so they are set on each
                // load after binding.
                WebsiteTemplateReflection();
                sfdgvWebsite.EndInit();
            }));
        }

        /// <summary>
        /// Builds a fresh SfTemplateGridManager and sets per-row delegates on the ChangeCategory
        /// and ImportantWebsite columns: the lists offered, button captions, alignment, read-only
        /// state and colours, all taken from the row's WebsiteViewModel.
        /// </summary>
        void WebsiteTemplateReflection()
        {
            var mgr = new Syncfusion.WinForms.DataGrid.SfTemplateGridManager(sfdgvWebsite, _user);
            // The program, flow, file-side and category lists are built per user; the flow list is
            // also narrowed by the row's Category.
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ButtonProgramList = (item) => staticClassProgram.GetItemListEntryUser(_user.Id);
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ButtonFlowList = (item) => staticClassFlow.GetItemListEntryUserFlow(_user.Id, item.Category);
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ButtonFileSideList = (item) => staticClassFileSide.GetItemListEntryUser();
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ItemsSource = (item) => staticClassWebsiteCategory.GetNamesListUser(_user.Id);
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ButtonCaption = (item) => item.Category;
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ReadOnly = (item) => true;
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].EnableEvents = (item) => true;
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ResourceObject = (item) => item;
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].HorizontalContentAlignment = (item) => System.Windows.HorizontalAlignment.Stretch;
            // The three Is…Initial checks test case-insensitively whether the category begins with
            // that group's InitialName prefix.
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].IsFlowInitial = (item) => item.Category.StartsWith(staticClassFlow.InitialName, StringComparison.OrdinalIgnoreCase);
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].IsProgramInitial = (item) => item.Category.StartsWith(staticClassProgram.InitialName, StringComparison.OrdinalIgnoreCase);
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].IsFileSideInitial = (item) => item.Category.StartsWith(staticClassFileSide.InitialName, StringComparison.OrdinalIgnoreCase);
            // Important rows get a dark red button text and the rest black. The same rule is set
            // at the ImportantWebsite column below, so the Important toggle recolours both buttons
            // after a refresh.
            mgr.TemplateColumnMaps[TemplateGridUtils.ChangeCategory].ButtonForeground = (item) => item.Important == true ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 185, 0, 28)) : System.Windows.Media.Brushes.Black;

            mgr.TemplateColumnMaps[TemplateGridUtils.ImportantWebsite].ReadOnly = (item) => true;
            mgr.TemplateColumnMaps[TemplateGridUtils.ImportantWebsite].EnableEvents = (item) => true;
            mgr.TemplateColumnMaps[TemplateGridUtils.ImportantWebsite].ResourceObject = (item) => item;
            mgr.TemplateColumnMaps[TemplateGridUtils.ImportantWebsite].ButtonForeground = (item) => item.Important == true ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 185, 0, 28)) : System.Windows.Media.Brushes.Black;
        }



        /// <summary>
        /// Keeps DefaultColumnWidth at its previous value across the assignment of the MetroLight
        /// GridPaintInfo.
        /// </summary>
        private void ApplySfColumnHeaderStyle()
        {
            var metroLight = new MetroLightTheme();
            var defColWidth = sfdgvWebsite.DefaultColumnWidth;
            sfdgvWebsite.GridPaintInfo = metroLight.GridPaintInfo;
            sfdgvWebsite.DefaultColumnWidth = defColWidth;
        }

        private void drawToolTipObsolete(object sender, DrawToolTipEventArgs e)
        {
            
        }

        // کلیک فیلتر
        private void btnSearch_Click(object sender, EventArgs e)
        {
            applySearch();
        }

        private void SF_DataGridRangeSelectionController(object sender, Syncfusion.WinForms.DataGrid.Events.CurrentCellKeyEventArgs e)
        {


        }

        private void DataGridUcWebsiteTab_CellClick(object sender, DataGridCellClickEventArgs e)
        {
        }

        /// <summary>
        /// Acts only when the selected item is a WebsiteViewModel. The keyword is the second-level
        /// domain of its Url.
        /// </summary>
        private void ProcessRowCategoryAndSourceAllow(bool fFlow, bool fFileSide, bool fProgram)
        {
            if (sfdgvWebsite.View.SelectedItem is WebsiteViewModel record)
            {
				string keyword = UtilityCl.GetSecondLevelDomain(record.Url);

				// && binds tighter than ||, so each flag is paired only with its own prefix. For
				// example, fFlow true and a category starting with the flow prefix allow it
				// whatever the other flags are.
				bool allowSource =
                    fFlow && record.Category.StartsWith(staticClassFlow.InitialName, StringComparison.OrdinalIgnoreCase) ||
                    fFileSide && record.Category.StartsWith(staticClassFileSide.InitialName, StringComparison.OrdinalIgnoreCase) ||
                    fProgram && record.Category.StartsWith(staticClassProgram.InitialName, StringComparison.OrdinalIgnoreCase);
                if (allowSource)
                {
                    // The prompt is skipped when this keyword is already included for the user and
                    // category.
                    bool alreadyIncluded = staticClassAllowedKeyword.ExistsIncludeEntryKeywords(_user.Id, keyword, record.Category);
                    if (!alreadyIncluded)
                    {
                        var result = UIUtils.AskYesNo(
                              this,
                              $"آیا مایل به افزودن {keyword} به \n\n نیکلید های مجاز در این گردش کار می باشید",
                              "تائید / لغو",
                              "تائید",
                              "انصراف",
                              System.Windows.Forms.MessageBoxIcon.Question,
                              System.Windows.Forms.MessageBoxDefaultButton.Button1)
                         ;
                        if (result)
                        {

                            // The rule is an active Include entry for this keyword and category,
                            // with an empty WebsiteName and a null UrlPath, marked KEYRULE_ADD
                            // with AuthorizeReply false.
                            var allow = new AllowedKeyword
                            {
                                UserId = _user.Id,
                                DtTimestamp = staticClassApplication.GetCurrentDateTime(),
                                WebsiteName = "",
                                Keyword = keyword,
                                Category = record.Category,
                                Active = true,
                                UrlPath = null,
                                ActionAuthorization = AuthAction.KEYRULE_ADD,
                                AuthorizeReply = false,
                                FlowAction = ActionMode.Include
                            };
                            // The rule goes into SignalRAuthorizeSender's queue instead of being
                            // saved here.
                            SeldeTro.Utility.SignalRAuthorizeSender.EnqueueAllowFrmWebsite(allow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds dtEndDate's value as of the last on_start call.
        /// </summary>
        DateTime prevDtEnd;

        // ورود به صفحه جستجو
        public void on_start()
        {
            // The picker value is saved so it can be read back after leaving the tab.
            prevDtEnd = dtEndDate.Value;  // ذخیره قبل از رفتن به تب دیگر
        }

        // خروج به صفحه دیگه از صفحه جستجو
        public void on_leave()
        {
            SelectAndCopyRecords();
        }

        /// <summary>
        /// Static helper that re-enables editing on the first column only; with no columns it does
        /// nothing.
        /// </summary>
        public static void resetRefine(SfDataGrid view)
        {
            // بازگرداندن حالت
            var firstCol = view.Columns.FirstOrDefault();
            if (firstCol != null)
                firstCol.AllowEditing = true;
        }

        // تغییر دهنده تاریخ در فعال شدن یا خالی بودن ودر هر شرایط که نیاز باشد
        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // Any change of either picker reruns the whole search.
            applySearch();
        }

        private void frmSDMWebByte_Resize(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// These accessors read the live controls, not the dtStart, dtEnd and filterText fields
        /// from the last search.
        /// </summary>
        public global::Syncfusion.WinForms.DataGrid.SfDataGrid GetGrid() => sfdgvWebsite;
        public string GetSearchKeyword() => this.txtFilter?.Text ?? string.Empty;
        /// <summary>
        /// The result is null only when the picker field itself is null.
        /// </summary>
        public DateTime? GetSearchDateFrom() => this.dtStartDate?.Value;
        public DateTime? GetSearchDateTo() => this.dtEndDate?.Value;

        /// <summary>
        /// Each text change runs on_leave and then a full search, so a query runs on every
        /// keystroke.
        /// </summary>
        private void txtKeyword_TextChanged(object? sender, EventArgs e)
        {
            on_leave();
            applySearch();
        }

        private void filter_refineObsolete()
        {
            // Packs the date into a long whose decimal digits read year, month, day, hour, minute,
            // second; for example 9:05:07 contributes 90507. An unchecked start picker gives 0,
            // the lowest bound.
            long _dtStart = !this.dtStartDate.Checked
                   ? 0  // کل دیتابیس
                   : (dtStart.Year * 10000 + dtStart.Month * 100 + dtStart.Day) * 1000000L +
                     (dtStart.Hour * 10000 + dtStart.Minute * 100 + dtStart.Second);
            // An unchecked end picker gives fourteen nines, the largest fourteen-digit value, so
            // it is at or above any encoded date with a four-digit year.
            long _dtEnd = !dtEndDate.Checked
                  ? 99999999999999  // امروز
                  : (dtEnd.Year * 10000 + dtEnd.Month * 100 + dtEnd.Day) * 1000000L +
                    (dtEnd.Hour * 10000 + dtEnd.Minute * 100 + dtEnd.Second);

            // The encoded values are only logged; setFrmMainFiltering below receives the DateTime
            // fields, not these numbers.
            System.Diagnostics.Debug.WriteLine($"تاریخ جستجو : {_dtStart.ToString()} --> {_dtEnd.ToString()}");

            on_leave();


            setFrmMainFiltering(dtStart, dtEnd);
        }

        private void on_load_table_progressbar()
        {
          
        }

        private void DataGridFilteringEvents_RetryFilterButtonClickAndBoolean(object sender, EventArgs e)
        {
            catchTrimProgressBar("Filtering");
        }

        /// <summary>
        /// Only the top flag changes anything. It puts relativeTo 8 px above the grid, aligned to
        /// its left edge and 5 px narrower; for example, grid Top 100 and relativeTo Height 30 give
        /// Top 62.
        /// </summary>
        public void setPosition(
             Control relativeTo
             , bool top, bool bottom, bool left, bool right)
        {
            // مرجع موقعیت
            var createCategoryRef = sfdgvWebsite;

            const int gap = 8;
            const int widthAdjust = -5;

            if (top && relativeTo is not null)
            {
                relativeTo.Top = createCategoryRef.Top - relativeTo.Height - gap;
                relativeTo.Left = createCategoryRef.Left;
                relativeTo.Width = createCategoryRef.Width + widthAdjust;
            }
        }

        /// <summary>
        /// کاهش عرض
        /// </summary>
        public void decreaseWidthGrid(int perfect = 200)
        {
            // Sets LastAutoSizedWidth, not Width, to the width minus perfect, with a floor of 30;
            // Width 400 gives 200 and Width 180 gives 30. Because RelayoutGridForAvailableSpace
            // compares these two values, a column changed here then counts as user-resized.
            foreach (var col in sfdgvWebsite.Columns)
            {
                ((Syncfusion.WinForms.DataGrid.GridColumnBase)col).LastAutoSizedWidth =
                       Math.Max(col.Width - perfect, 30);
            }
        }

        /// <summary>
        /// Lays out the control and then walks up its parents; the guard stops the walk after 64
        /// ancestors.
        /// </summary>
        private void ForceLayout(Control ctl)
        {
            ctl.PerformLayout();
            // و اگر خواستی بالا به سلسله‌مراتب
            var p = ctl.Parent;
            int guard = 0;
            while (p != null && guard++ < 64)
            {
                p.PerformLayout();
                p = p.Parent;
            }
        }

        // سایز گرید را موقعیت دهی میکند
        public void SetPositionGrid()
        {
            // Needs the grid, the main panel and the chrome host; if any of them is null it does
            // nothing.
            if (sfdgvWebsite == null || pnlMain == null || _chromeHost == null)
                return;

            pnlMain.Location = new Point(0, 0);

            // ✅ فقط اگر واقعاً size تغییر کرده باشد، ResumeLayout فراخوانی شود
            if (pnlMain.Size != _lastSetPositionGridSize)
            {
                // Stores the size so the width sync below runs only when pnlMain's size has
                // changed.
                _lastSetPositionGridSize = pnlMain.Size;
                pnlMain.SuspendLayout();
                // The chrome host takes pnlSearch's width; the change is applied by the
                // ResumeLayout(true) that follows.
                _chromeHost.Width = pnlSearch.Width;
                pnlMain.ResumeLayout(true);
            }
        }
        /// <summary>
        /// Starts as Size.Empty, so the first call with a non-zero panel size always applies the
        /// width.
        /// </summary>
        private Size _lastSetPositionGridSize = Size.Empty;
    }
}
