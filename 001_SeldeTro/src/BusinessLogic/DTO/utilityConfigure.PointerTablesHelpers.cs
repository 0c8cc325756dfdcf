/*
 * Wraps single grid, image, list and task operations in small static methods, then stores their
 * addresses as nint in three static arrays of 43, 38 and 3 entries so that other code in this
 * partial class can call them by index through function pointers. The image and list helpers feed
 * image-cell styling for rows tied to running apps and to the blacklist and whitelist, reading the
 * shared lists on staticClassApplication. The grid-setup helpers clear and rebuild columns, add
 * sort comparers and attach handlers cached on utilityConfigure.atl. The matching Initialize
 * method must run before any entry of its array is read, because until then that array field is
 * unassigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.Properties;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        #region Image cell helpers
        /// <summary>
        /// Forwards to ResizeAndPadImage with the same width and height; the two similar wrappers
        /// below do the same, so each table slot points at a method of its own.
        /// </summary>
        private static Image ResizeQueriedImage(Image image, int width, int height) => ResizeAndPadImage(image, width, height);

        /// <summary>
        /// Disposes whatever it is given, so the caller must not touch that image after passing it
        /// in.
        /// </summary>
        private static void DisposeQueriedImage(IDisposable resource) => resource.Dispose();

        /// <summary>
        /// Reads the defaultIcon resource, the picture used for a cell when no queried image is
        /// taken.
        /// </summary>
        private static Bitmap GetDefaultIcon() => Resources.defaultIcon;

        private static Image ResizeDefaultIcon(Image image, int width, int height) => ResizeAndPadImage(image, width, height);

        private static void DisposeDefaultIcon(IDisposable resource) => resource.Dispose();

        /// <summary>
        /// Setting e.Image inside the QueryImageCellStyle event decides what that one cell draws;
        /// it does not change the bound record.
        /// </summary>
        private static void SetCellImage(QueryImageCellStyleEventArgs e, Image image) => e.Image = image;

        private static void SetCellImageLayout(QueryImageCellStyleEventArgs e, ImageLayout layout) => e.ImageLayout = layout;

        /// <summary>
        /// Returns string.Empty, which a caller can pass to SetCellDisplayText so the cell shows
        /// only its image and no text.
        /// </summary>
        private static string GetEmptyText() => string.Empty;

        private static void SetCellDisplayText(QueryImageCellStyleEventArgs e, string text) => e.DisplayText = text;

        private static Image ResizeStatusImage(Image image, int width, int height) => ResizeAndPadImage(image, width, height);
        #endregion

        #region Request and Response base settings
        private static utilityConfigure.atp CreateRequest() => new utilityConfigure.atp();

        /// <summary>
        /// Returns the shared list object itself, so changes made through it are seen by every
        /// other reader of staticClassApplication.liRunApps.
        /// </summary>
        private static List<NewRunningApp> GetRunningApps() => staticClassApplication.liRunApps;

        /// <summary>
        /// Returns the request's kyd member unchanged.
        /// </summary>
        private static utilityConfigure.ato GetRequestResponse(utilityConfigure.atp request) => request.kyd;

        /// <summary>
        /// FirstOrDefault returns null when the sequence is empty or no app matches, so callers
        /// must handle a null result; a null apps or predicate throws ArgumentNullException.
        /// </summary>
        private static NewRunningApp FindRunningApp(IEnumerable<NewRunningApp> apps, Func<NewRunningApp, bool> predicate) => apps.FirstOrDefault(predicate);

        private static NewRunningApp GetRequestApp(utilityConfigure.atp request) => request.runApp;
        #endregion

        #region Blacklist and Whitelist Preparation
        /// <summary>
        /// Returns the shared blacklist itself rather than a copy.
        /// </summary>
        private static List<BlackList> GetBlacklist() => staticClassApplication.liBlacklist;

        /// <summary>
        /// Any returns false for an empty list and stops at the first item for which the predicate
        /// is true.
        /// </summary>
        private static bool AnyBlacklisted(IEnumerable<BlackList> items, Func<BlackList, bool> predicate) => items.Any(predicate);

        /// <summary>
        /// Sets whether one column shows tooltips; SetGridShowToolTip below sets the grid-wide
        /// switch.
        /// </summary>
        private static void SetColumnShowToolTip(GridColumnBase column, bool showToolTip) => column.ShowToolTip = showToolTip;

        /// <summary>
        /// The red cross and the green tick below are the two status pictures a caller can choose
        /// between for a cell.
        /// </summary>
        private static Bitmap GetRedCrossImage() => Resources.RedCross;

        private static Bitmap GetGreenTickImage() => Resources.greenTick;

        private static void SetStatusImage(QueryImageCellStyleEventArgs e, Image image) => e.Image = image;

        private static utilityConfigure.atq CreateListRequest() => new utilityConfigure.atq();

        /// <summary>
        /// Returns the list request's kyf member unchanged.
        /// </summary>
        private static utilityConfigure.ato GetListResponse(utilityConfigure.atq request) => request.kyf;

        /// <summary>
        /// Same as FindRunningApp, kept separate so the list path has its own table slot; null
        /// means no match.
        /// </summary>
        private static NewRunningApp FindListedApp(IEnumerable<NewRunningApp> apps, Func<NewRunningApp, bool> predicate) => apps.FirstOrDefault(predicate);

        private static NewRunningApp GetListRequestApp(utilityConfigure.atq request) => request.runApp;

        private static List<WhiteList> GetWhitelist() => staticClassApplication.liWhitelist;

        /// <summary>
        /// Any returns false for an empty whitelist, so an empty list matches no item.
        /// </summary>
        private static bool AnyWhitelisted(IEnumerable<WhiteList> items, Func<WhiteList, bool> predicate) => items.Any(predicate);

        /// <summary>
        /// Fills the image-cell table; each entry is the address of a static method cast to nint,
        /// and whoever reads an entry must cast it back to exactly the signature written here, or
        /// the call is undefined.
        /// </summary>
        private static unsafe void InitializeImageCellTable()
        {
            // Allocating replaces any earlier array, and every slot starts as zero until assigned
            // below.
            GenericSecurityDescriptorIsolatedStorageException = new nint[43];
            // Slots 0 to 11 point at methods of this class defined elsewhere; their types are
            // fixed by the casts here.
            GenericSecurityDescriptorIsolatedStorageException[0] = (nint)(delegate*<utilityConfigure.ato>)(&CompareOptionsListToBindableVectorAdapter);
            GenericSecurityDescriptorIsolatedStorageException[1] = (nint)(delegate*<QueryImageCellStyleEventArgs, object>)(&getMetadataSectionEntryReadBytes);
            GenericSecurityDescriptorIsolatedStorageException[2] = (nint)(delegate*<QueryImageCellStyleEventArgs, GridColumn>)(&OpenTextAsyncDispatchMessage);
            GenericSecurityDescriptorIsolatedStorageException[3] = (nint)(delegate*<GridColumnBase, string>)(&NestedTypeCleanupWorkList);
            GenericSecurityDescriptorIsolatedStorageException[4] = (nint)(delegate*<string, string, bool>)(&DenyOnlyPrimarySidgetDisallowPublisherPolicy);
            GenericSecurityDescriptorIsolatedStorageException[5] = (nint)(delegate*<utilityConfigure.ato, DomainViewModel>)(&NotYetCheckedIsReadOnly);
            GenericSecurityDescriptorIsolatedStorageException[6] = (nint)(delegate*<DomainViewModel, string>)(&AppDomainManagerAssemblyBrfalseS);
            GenericSecurityDescriptorIsolatedStorageException[7] = (nint)(delegate*<string, bool>)(&AttachedToParentgetSerializationFormatter);
            GenericSecurityDescriptorIsolatedStorageException[8] = (nint)(delegate*<string, bool>)(&StandardBiasException);
            GenericSecurityDescriptorIsolatedStorageException[9] = (nint)(delegate*<Process>)(&ToObjectLdloca);
            GenericSecurityDescriptorIsolatedStorageException[10] = (nint)(delegate*<Process, long>)(&OldValuePermissionState);
            GenericSecurityDescriptorIsolatedStorageException[11] = (nint)(delegate*<string, Image>)(&getSourceInterfaceProxy);
            // Slots 12 to 21 are the image wrappers above, in the order a cell-styling routine
            // would use them: load or pick an image, resize, dispose, set image, layout and text.
            GenericSecurityDescriptorIsolatedStorageException[12] = (nint)(delegate*<Image, int, int, Image>)(&ResizeQueriedImage);
            GenericSecurityDescriptorIsolatedStorageException[13] = (nint)(delegate*<IDisposable, void>)(&DisposeQueriedImage);
            GenericSecurityDescriptorIsolatedStorageException[14] = (nint)(delegate*<Bitmap>)(&GetDefaultIcon);
            GenericSecurityDescriptorIsolatedStorageException[15] = (nint)(delegate*<Image, int, int, Image>)(&ResizeDefaultIcon);
            GenericSecurityDescriptorIsolatedStorageException[16] = (nint)(delegate*<IDisposable, void>)(&DisposeDefaultIcon);
            GenericSecurityDescriptorIsolatedStorageException[17] = (nint)(delegate*<QueryImageCellStyleEventArgs, Image, void>)(&SetCellImage);
            GenericSecurityDescriptorIsolatedStorageException[18] = (nint)(delegate*<QueryImageCellStyleEventArgs, ImageLayout, void>)(&SetCellImageLayout);
            GenericSecurityDescriptorIsolatedStorageException[19] = (nint)(delegate*<string>)(&GetEmptyText);
            GenericSecurityDescriptorIsolatedStorageException[20] = (nint)(delegate*<QueryImageCellStyleEventArgs, string, void>)(&SetCellDisplayText);
            GenericSecurityDescriptorIsolatedStorageException[21] = (nint)(delegate*<Image, int, int, Image>)(&ResizeStatusImage);
            // Slots 22 to 27 hold the request helpers for the running-app path.
            GenericSecurityDescriptorIsolatedStorageException[22] = (nint)(delegate*<utilityConfigure.atp>)(&CreateRequest);
            GenericSecurityDescriptorIsolatedStorageException[23] = (nint)(delegate*<List<NewRunningApp>>)(&GetRunningApps);
            GenericSecurityDescriptorIsolatedStorageException[24] = (nint)(delegate*<utilityConfigure.atp, utilityConfigure.ato>)(&GetRequestResponse);
            GenericSecurityDescriptorIsolatedStorageException[26] = (nint)(delegate*<IEnumerable<NewRunningApp>, Func<NewRunningApp, bool>, NewRunningApp>)(&FindRunningApp);
            GenericSecurityDescriptorIsolatedStorageException[27] = (nint)(delegate*<utilityConfigure.atp, NewRunningApp>)(&GetRequestApp);
            // Slots 28 to 34 serve the blacklist check and its status picture; slots 35 to 42 hold
            // the list-request and whitelist helpers.
            GenericSecurityDescriptorIsolatedStorageException[28] = (nint)(delegate*<List<BlackList>>)(&GetBlacklist);
            GenericSecurityDescriptorIsolatedStorageException[30] = (nint)(delegate*<IEnumerable<BlackList>, Func<BlackList, bool>, bool>)(&AnyBlacklisted);
            GenericSecurityDescriptorIsolatedStorageException[31] = (nint)(delegate*<GridColumnBase, bool, void>)(&SetColumnShowToolTip);
            GenericSecurityDescriptorIsolatedStorageException[32] = (nint)(delegate*<Bitmap>)(&GetRedCrossImage);
            GenericSecurityDescriptorIsolatedStorageException[33] = (nint)(delegate*<Bitmap>)(&GetGreenTickImage);
            GenericSecurityDescriptorIsolatedStorageException[34] = (nint)(delegate*<QueryImageCellStyleEventArgs, Image, void>)(&SetStatusImage);
            GenericSecurityDescriptorIsolatedStorageException[35] = (nint)(delegate*<utilityConfigure.atq>)(&CreateListRequest);
            GenericSecurityDescriptorIsolatedStorageException[36] = (nint)(delegate*<utilityConfigure.atq, utilityConfigure.ato>)(&GetListResponse);
            GenericSecurityDescriptorIsolatedStorageException[38] = (nint)(delegate*<IEnumerable<NewRunningApp>, Func<NewRunningApp, bool>, NewRunningApp>)(&FindListedApp);
            GenericSecurityDescriptorIsolatedStorageException[39] = (nint)(delegate*<utilityConfigure.atq, NewRunningApp>)(&GetListRequestApp);
            GenericSecurityDescriptorIsolatedStorageException[40] = (nint)(delegate*<List<WhiteList>>)(&GetWhitelist);
            GenericSecurityDescriptorIsolatedStorageException[42] = (nint)(delegate*<IEnumerable<WhiteList>, Func<WhiteList, bool>, bool>)(&AnyWhitelisted);
        }
        #endregion

        #region Grid setup
        /// <summary>
        /// Returns the grid's live Columns collection, so ClearColumns and AddImageColumn act on
        /// the grid directly.
        /// </summary>
        private static Columns GetGridColumns(SfDataGrid grid) => grid.Columns;

        /// <summary>
        /// Clearing removes every column, including any the grid generated itself.
        /// </summary>
        private static void ClearColumns(Collection<GridColumn> columns) => columns.Clear();

        /// <summary>
        /// Passing false keeps the grid from building columns from the data source, so only the
        /// columns added through these helpers appear.
        /// </summary>
        private static void SetAutoGenerateColumns(SfDataGrid grid, bool value) => grid.AutoGenerateColumns = value;

        private static void SetAllowResizingColumns(SfDataGrid grid, bool value) => grid.AllowResizingColumns = value;

        private static void SetAllowResizingHiddenColumns(SfDataGrid grid, bool value) => grid.AllowResizingHiddenColumns = value;

        private static void SetAllowSorting(SfDataGrid grid, bool value) => grid.AllowSorting = value;

        private static void SetAllowFiltering(SfDataGrid grid, bool value) => grid.AllowFiltering = value;

        private static void SetAllowDeleting(SfDataGrid grid, bool value) => grid.AllowDeleting = value;

        private static void SetAllowEditing(SfDataGrid grid, bool value) => grid.AllowEditing = value;

        /// <summary>
        /// Toggles data virtualization on the grid.
        /// </summary>
        private static void SetEnableDataVirtualization(SfDataGrid grid, bool value) => grid.EnableDataVirtualization = value;

        /// <summary>
        /// The image column and the text column below are each built with a new instance, then
        /// given a mapping name and header before being added.
        /// </summary>
        private static GridImageColumn CreateImageColumn() => new GridImageColumn();

        /// <summary>
        /// MappingName is the property name on the row object the column binds to; a name that
        /// matches no property leaves the column with no value.
        /// </summary>
        private static void SetImageColumnMappingName(GridColumnBase column, string mappingName) => column.MappingName = mappingName;

        /// <summary>
        /// MaximumWidth is a double; for example, 64 stops the user widening that column beyond 64.
        /// </summary>
        private static void SetColumnMaximumWidth(GridColumnBase column, double maximumWidth) => column.MaximumWidth = maximumWidth;

        private static void SetImageColumnHeaderText(GridColumnBase column, string headerText) => column.HeaderText = headerText;

        /// <summary>
        /// ImageLayout controls how the bound image is placed inside the cell.
        /// </summary>
        private static void SetImageColumnLayout(GridImageColumn column, ImageLayout layout) => column.ImageLayout = layout;

        /// <summary>
        /// Columns appear in the order they are added, so the order of calls sets the column order.
        /// </summary>
        private static void AddImageColumn(Collection<GridColumn> columns, GridColumn column) => columns.Add(column);

        private static GridTextColumn CreateTextColumn() => new GridTextColumn();

        private static void SetTextColumnMappingName(GridColumnBase column, string mappingName) => column.MappingName = mappingName;

        private static void SetTextColumnHeaderText(GridColumnBase column, string headerText) => column.HeaderText = headerText;

        private static void AddTextColumn(Collection<GridColumn> columns, GridColumn column) => columns.Add(column);

        /// <summary>
        /// Grid-wide tooltip switch; SetColumnShowToolTip can still turn a single column off.
        /// </summary>
        private static void SetGridShowToolTip(SfDataGrid grid, bool value) => grid.ShowToolTip = value;

        /// <summary>
        /// Returns the grid's live SortComparers collection; comparers added to it take effect for
        /// the named property.
        /// </summary>
        private static SortComparers GetSortComparers(SfDataGrid grid) => grid.SortComparers;

        private static SortComparer CreateSortComparer() => new SortComparer();

        /// <summary>
        /// PropertyName must equal the column's MappingName for the custom comparer to be used when
        /// that column is sorted.
        /// </summary>
        private static void SetSortPropertyName(SortComparer comparer, string propertyName) => comparer.PropertyName = propertyName;

        /// <summary>
        /// Creates the comparer type for the timestamp display column; it is handed to
        /// SetTimestampComparer as an IComparer&lt;object&gt;.
        /// </summary>
        private static DomainViewModel_DtTimestampDisplay CreateTimestampComparer() => new DomainViewModel_DtTimestampDisplay();

        /// <summary>
        /// This and SetDurationComparer have the same body; the two names let the timestamp and
        /// duration slots differ in the table.
        /// </summary>
        private static void SetTimestampComparer(SortComparer sortComparer, IComparer<object> comparer) => sortComparer.Comparer = comparer;

        private static void AddSortComparer(Collection<SortComparer> comparers, SortComparer comparer) => comparers.Add(comparer);

        private static DomainViewModel_DurationInSecDisplay CreateDurationComparer() => new DomainViewModel_DurationInSecDisplay();

        private static void SetDurationComparer(SortComparer sortComparer, IComparer<object> comparer) => sortComparer.Comparer = comparer;

        /// <summary>
        /// Reads the handler cached in utilityConfigure.atl.kwq, so the same delegate instance is
        /// attached each time instead of a new one.
        /// </summary>
        private static QueryImageCellStyleEventHandler GetCachedImageCellStyleHandler() => utilityConfigure.atl.kwq;

        /// <summary>
        /// Each += adds another subscription, so attaching the same handler twice makes it run
        /// twice per event.
        /// </summary>
        private static void AddQueryImageCellStyleHandler(SfDataGrid grid, QueryImageCellStyleEventHandler handler) => grid.QueryImageCellStyle += handler;

        /// <summary>
        /// The cached cell-click handler from atl.kwr.
        /// </summary>
        private static CellClickEventHandler GetCachedCellClickHandler() => utilityConfigure.atl.kwr;

        private static void AddCellClickHandler(SfDataGrid grid, CellClickEventHandler handler) => grid.CellClick += handler;

        /// <summary>
        /// The cached tooltip-opening handler from atl.kws.
        /// </summary>
        private static ToolTipOpeningEventHandler GetCachedToolTipOpeningHandler() => utilityConfigure.atl.kws;

        private static void AddToolTipOpeningHandler(SfDataGrid grid, ToolTipOpeningEventHandler handler) => grid.ToolTipOpening += handler;

        /// <summary>
        /// Fills the grid-setup table; as with the image table, each slot's cast is the signature
        /// its caller must use.
        /// </summary>
        private static unsafe void InitializeGridSetupTable()
        {
            // Thirty-eight zeroed slots, assigned below in the order a grid is configured:
            // columns, grid flags, image then text column, sort comparers, then event handlers.
            TokenSessionReferencesetUri = new nint[38];
            TokenSessionReferencesetUri[0] = (nint)(delegate*<SfDataGrid, Columns>)(&GetGridColumns);
            TokenSessionReferencesetUri[1] = (nint)(delegate*<Collection<GridColumn>, void>)(&ClearColumns);
            TokenSessionReferencesetUri[2] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAutoGenerateColumns);
            TokenSessionReferencesetUri[3] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingColumns);
            TokenSessionReferencesetUri[4] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingHiddenColumns);
            TokenSessionReferencesetUri[5] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowSorting);
            TokenSessionReferencesetUri[6] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowFiltering);
            TokenSessionReferencesetUri[7] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowDeleting);
            TokenSessionReferencesetUri[8] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowEditing);
            TokenSessionReferencesetUri[9] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetEnableDataVirtualization);
            TokenSessionReferencesetUri[10] = (nint)(delegate*<GridImageColumn>)(&CreateImageColumn);
            TokenSessionReferencesetUri[11] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnMappingName);
            TokenSessionReferencesetUri[12] = (nint)(delegate*<GridColumnBase, double, void>)(&SetColumnMaximumWidth);
            TokenSessionReferencesetUri[13] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnHeaderText);
            TokenSessionReferencesetUri[14] = (nint)(delegate*<GridImageColumn, ImageLayout, void>)(&SetImageColumnLayout);
            TokenSessionReferencesetUri[15] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddImageColumn);
            TokenSessionReferencesetUri[16] = (nint)(delegate*<GridTextColumn>)(&CreateTextColumn);
            TokenSessionReferencesetUri[17] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnMappingName);
            TokenSessionReferencesetUri[18] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnHeaderText);
            TokenSessionReferencesetUri[19] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddTextColumn);
            TokenSessionReferencesetUri[20] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetGridShowToolTip);
            TokenSessionReferencesetUri[21] = (nint)(delegate*<SfDataGrid, SortComparers>)(&GetSortComparers);
            TokenSessionReferencesetUri[22] = (nint)(delegate*<SortComparer>)(&CreateSortComparer);
            TokenSessionReferencesetUri[23] = (nint)(delegate*<SortComparer, string, void>)(&SetSortPropertyName);
            TokenSessionReferencesetUri[24] = (nint)(delegate*<DomainViewModel_DtTimestampDisplay>)(&CreateTimestampComparer);
            TokenSessionReferencesetUri[25] = (nint)(delegate*<SortComparer, IComparer<object>, void>)(&SetTimestampComparer);
            TokenSessionReferencesetUri[26] = (nint)(delegate*<Collection<SortComparer>, SortComparer, void>)(&AddSortComparer);
            TokenSessionReferencesetUri[27] = (nint)(delegate*<DomainViewModel_DurationInSecDisplay>)(&CreateDurationComparer);
            TokenSessionReferencesetUri[28] = (nint)(delegate*<SortComparer, IComparer<object>, void>)(&SetDurationComparer);
            TokenSessionReferencesetUri[29] = (nint)(delegate*<QueryImageCellStyleEventHandler>)(&GetCachedImageCellStyleHandler);
            TokenSessionReferencesetUri[31] = (nint)(delegate*<SfDataGrid, QueryImageCellStyleEventHandler, void>)(&AddQueryImageCellStyleHandler);
            // Each handler getter sits before the slot of the method that attaches it.
            TokenSessionReferencesetUri[32] = (nint)(delegate*<CellClickEventHandler>)(&GetCachedCellClickHandler);
            TokenSessionReferencesetUri[34] = (nint)(delegate*<SfDataGrid, CellClickEventHandler, void>)(&AddCellClickHandler);
            TokenSessionReferencesetUri[35] = (nint)(delegate*<ToolTipOpeningEventHandler>)(&GetCachedToolTipOpeningHandler);
            TokenSessionReferencesetUri[37] = (nint)(delegate*<SfDataGrid, ToolTipOpeningEventHandler, void>)(&AddToolTipOpeningHandler);
        }
        #endregion

        #region Background work
        /// <summary>
        /// Each call makes a new utilityConfigure.atr object, so background runs do not share that
        /// state.
        /// </summary>
        private static utilityConfigure.atr CreateBackgroundState() => new utilityConfigure.atr();

        /// <summary>
        /// Task.Run queues the action on the thread pool and returns at once; an exception thrown
        /// inside is stored in the returned Task rather than raised here, and any WinForms control
        /// touched in the action must be reached through the UI thread.
        /// </summary>
        private static Task RunInBackground(Action action) => Task.Run(action);

        /// <summary>
        /// Fills the three-slot background table with the state factory and the runner.
        /// </summary>
        private static unsafe void InitializeBackgroundTable()
        {
            SponsorshipTimeoutIConstantMembershipCondition = new nint[3];
            SponsorshipTimeoutIConstantMembershipCondition[0] = (nint)(delegate*<utilityConfigure.atr>)(&CreateBackgroundState);
            SponsorshipTimeoutIConstantMembershipCondition[2] = (nint)(delegate*<Action, Task>)(&RunInBackground);
        }
        #endregion

        #region Picture cell helpers
        /// <summary>
        /// Record is typed object; callers cast it to the row type, such as RulesBrokenViewModel
        /// for GetFullPicturePath.
        /// </summary>
        private static object GetRecord(QueryImageCellStyleEventArgs e) => e.Record;

        /// <summary>
        /// The column being styled in the current QueryImageCellStyle event.
        /// </summary>
        private static GridColumn GetQueriedColumn(QueryImageCellStyleEventArgs e) => e.Column;

        /// <summary>
        /// Paired with AreEqual, lets a caller act only when the queried column's mapping name is
        /// the one it handles.
        /// </summary>
        private static string GetMappingName(GridColumnBase column) => column.MappingName;

        /// <summary>
        /// String == compares values ordinally and case-sensitively; two nulls compare equal, and
        /// null against any string is false.
        /// </summary>
        private static bool AreEqual(string first, string second) => first == second;

        /// <summary>
        /// Reads the row's full picture path, which may be null or empty and should be checked with
        /// IsNullOrEmpty before use.
        /// </summary>
        private static string GetFullPicturePath(RulesBrokenViewModel rowData) => rowData.FullPicturePath;

        /// <summary>
        /// True for null as well as for a zero-length string.
        /// </summary>
        private static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);

        private static bool ImageExists(string filePath) => UtilityCl.ImageExits(filePath);

        /// <summary>
        /// Image.FromFile keeps the file open until the image is disposed, and throws
        /// FileNotFoundException for a missing file or OutOfMemoryException for an unreadable
        /// format.
        /// </summary>
        private static Image LoadImage(string filePath) => Image.FromFile(filePath);

        private static int GetImageWidth(Image image) => image.Width;

        /// <summary>
        /// Returns the larger value; for example, Max(40, 64) is 64.
        /// </summary>
        private static int Max(int first, int second) => Math.Max(first, second);

        private static int GetImageHeight(Image image) => image.Height;

        /// <summary>
        /// Returns the Size boxed as object, so a caller must unbox it to Size before passing it to
        /// CreateScaledBitmap.
        /// </summary>
        private static object CreateSize(int width, int height) => new Size(width, height);

        /// <summary>
        /// The new Bitmap is a scaled copy drawn from the source, so the source image can be
        /// disposed once this returns.
        /// </summary>
        private static Bitmap CreateScaledBitmap(Image image, Size size) => new Bitmap(image, size);

        private static void SetImage(QueryImageCellStyleEventArgs e, Image image) => e.Image = image;

        /// <summary>
        /// Disposes the given resource, for example the loaded source image after its scaled copy
        /// exists.
        /// </summary>
        private static void DisposeResource(IDisposable resource) => resource.Dispose();

        private static void SetImageLayout(QueryImageCellStyleEventArgs e, ImageLayout layout) => e.ImageLayout = layout;

        /// <summary>
        /// Sets the text the cell shows next to or instead of its image.
        /// </summary>
        private static void SetDisplayText(QueryImageCellStyleEventArgs e, string text) => e.DisplayText = text;
        #endregion
    }
}
