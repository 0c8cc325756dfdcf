/*
 * Static helpers that set up Syncfusion SfDataGrid instances, pick icons for image cells and
 * filter a grid's view, with many of them stored as addresses in nint tables. The static
 * constructor runs a fixed series of initializers before any other static member of
 * utilityConfigure is touched; two of them fill UsageGridFunctions and FilterFunctions with
 * function pointers to the helpers below. One helper set builds a grid with text and image
 * columns, the WITHOUT comparers and the atl.kwo cell-style handler. A parallel LimitGrid set does
 * the same with the WITH comparers, duration-restriction and time-remaining comparers, and
 * atl.kwp. Other helpers read a QueryImageCellStyleEventArgs record, load or fetch an icon, size
 * it through ResizeAndPadImage and write it into the cell, while the filter helpers take text and
 * a grid from a utilityConfigure.auj object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        /// <summary>
        /// EditorBrowsable Never only hides these fields from IntelliSense in code that references
        /// the assembly; it changes neither access nor runtime behavior, and every field here stays
        /// private static.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable01;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable03;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable04;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable05;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable06;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable07;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable08;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable09;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable10;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable11;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable12;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable13;

        /// <summary>
        /// HashSet&lt;string&gt;.Enumerator is a struct, so calling MoveNext on this field advances
        /// the field itself, while copying it into a local gives an independent cursor; it throws
        /// InvalidOperationException once the set it came from is modified.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static HashSet<string>.Enumerator NameEnumerator;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable14;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable15;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable16;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable17;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable18;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable19;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable20;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable21;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable22;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable23;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable24;

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, and the calls
        /// run strictly in the order written. If any of them throws, the type stays uninitialized
        /// and every later use of utilityConfigure raises TypeInitializationException.
        /// </summary>
        static utilityConfigure()
        {
            DomainSpecificRemotingDataEventLevel();
            HasFalseValueShadowCopyFiles();
            AssemblyCultureAttributeExplicitLayout();
            setTargetPercentNegativePattern();
            OrdinalCodeXmlNamespaceForClrTypeNamespace();
            AddFullTrustAssemblyStringType();
            GacIdentityPermissionAttributeGetHashFromBlob();
            TotalHoursResolveTypeHandle();
            getResourceFallbackCultureException();
            CLAIMSECURITYATTRIBUTEVGetChannelData();
            getKeyContainerNameReadLineAsyncInternald();
            FullTrustListAssembliesInGacLow();
            setPathDiscoverygetTokenType();
            KeyEventRecordIRuntimeEvidenceFactory();
            WarningDnsName();
            KoreanEraArrayList();
            RightsMachineKeySet();
            FindClosestLineMinimum();
            RemoveTryRemove();
            HasDefaultfunckind();
            getFaultCodeSort();
            ChoiceNormalizationForm();
            RemoveTypeInternalFE();
            // The two tables must be filled here, before any code casts a slot back to a function
            // pointer; a slot read before its initializer has run is still zero.
            InitializeFilterFunctions();
            InitializeUsageGridFunctions();
            CpblkGetApplicationManifestBytes();
        }

        /// <summary>
        /// Holds 33 slots of function pointers for building the usage grid; the slot index is the
        /// only link between a stored address and the helper it points to.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] UsageGridFunctions;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Columns GetColumns(SfDataGrid grid)
        {
            // Returns the grid's live Columns collection, so clearing or adding through it changes
            // the grid directly with no separate commit step.
            return grid.Columns;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void ClearColumns(Collection<GridColumn> columns)
        {
            // Removes every column, including any the grid generated itself, so columns added
            // afterwards start from an empty set.
            columns.Clear();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAutoGenerateColumns(SfDataGrid grid, bool value)
        {
            // With false, the grid stops creating a column for each public property of the bound
            // items, leaving only the columns added by hand.
            grid.AutoGenerateColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowResizingColumns(SfDataGrid grid, bool value)
        {
            grid.AllowResizingColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowResizingHiddenColumns(SfDataGrid grid, bool value)
        {
            // When true, the user can drag a column that has zero width back into view.
            grid.AllowResizingHiddenColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowSorting(SfDataGrid grid, bool value)
        {
            // Sorting must be on for the SortComparers registered later to have any effect.
            grid.AllowSorting = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowFiltering(SfDataGrid grid, bool value)
        {
            grid.AllowFiltering = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowDeleting(SfDataGrid grid, bool value)
        {
            grid.AllowDeleting = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetAllowEditing(SfDataGrid grid, bool value)
        {
            grid.AllowEditing = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetEnableDataVirtualization(SfDataGrid grid, bool value)
        {
            // With data virtualization on, the grid builds row records as they are needed rather
            // than all at once.
            grid.EnableDataVirtualization = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static GridImageColumn CreateImageColumn()
        {
            // A GridImageColumn draws an image for each row; the QueryImageCellStyle event lets a
            // handler replace that image per cell.
            return new GridImageColumn();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetImageColumnMappingName(GridColumnBase column, string mappingName)
        {
            // The mapping name must equal a property name on the bound row object; for example
            // "ProcessIcon" binds to ApplicationCombinedViewModel.ProcessIcon, and a misspelled
            // name leaves the cells empty.
            column.MappingName = mappingName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetMaximumWidth(GridColumnBase column, double width)
        {
            // Limits how wide the user can drag this column when resizing is allowed.
            column.MaximumWidth = width;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetImageColumnHeaderText(GridColumnBase column, string headerText)
        {
            column.HeaderText = headerText;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetImageLayout(GridImageColumn column, ImageLayout layout)
        {
            // Takes a WinForms ImageLayout value such as Zoom, which scales the image to fit while
            // keeping its aspect ratio, or Stretch, which fills the cell.
            column.ImageLayout = layout;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddImageColumn(Collection<GridColumn> columns, GridColumn column)
        {
            columns.Add(column);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static GridTextColumn CreateTextColumn()
        {
            return new GridTextColumn();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetTextColumnMappingName(GridColumnBase column, string mappingName)
        {
            column.MappingName = mappingName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string Localize(string key)
        {
            // Returns L.Get's result for the given key; the result is a plain string that a
            // header-text helper can take.
            return L.Get(key);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetTextColumnHeaderText(GridColumnBase column, string headerText)
        {
            column.HeaderText = headerText;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetColumnWidth(GridColumnBase column, double width)
        {
            // Width is in pixels and sets the column's starting size, which resizing can later
            // change.
            column.Width = width;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddTextColumn(Collection<GridColumn> columns, GridColumn column)
        {
            columns.Add(column);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Syncfusion.Data.SortComparers GetSortComparers(SfDataGrid grid)
        {
            // The returned collection is live; a SortComparer added to it is used whenever the
            // grid sorts on that comparer's PropertyName.
            return grid.SortComparers;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Syncfusion.Data.SortComparer CreateSortComparer()
        {
            return new Syncfusion.Data.SortComparer();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetSortPropertyName(Syncfusion.Data.SortComparer sortComparer, string propertyName)
        {
            // PropertyName must equal the MappingName of the column being sorted, otherwise the
            // grid keeps its default comparison for that column.
            sortComparer.PropertyName = propertyName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static DurationInSecsDisplayComparerWITHOUT CreateDurationComparer()
        {
            // Returns a new comparer instance on each call, so two grids set up this way do not
            // share one comparer.
            return new DurationInSecsDisplayComparerWITHOUT();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetDurationComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            // The parameter type requires the comparer to implement IComparer<object>; the grid
            // then passes whole row objects to Compare instead of comparing the column's raw
            // values.
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddSortComparer(Collection<Syncfusion.Data.SortComparer> sortComparers, Syncfusion.Data.SortComparer sortComparer)
        {
            sortComparers.Add(sortComparer);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static LastActiveDisplayComparerWITHOUT CreateLastActiveComparer()
        {
            return new LastActiveDisplayComparerWITHOUT();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLastActiveComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static QueryImageCellStyleEventHandler GetImageCellStyleHandler()
        {
            // Reads atl.kwo on every call, so the handler subscribed is whatever that member holds
            // when this runs.
            return atl.kwo;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SubscribeImageCellStyle(SfDataGrid grid, QueryImageCellStyleEventHandler handler)
        {
            // Each += adds one more subscription; running this twice on the same grid makes the
            // handler fire twice for every image cell.
            grid.QueryImageCellStyle += handler;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static unsafe void InitializeUsageGridFunctions()
        {
            // Sized for slots 0 to 32. Each stored address has to be cast back to the exact
            // delegate* signature used here before it is called.
            UsageGridFunctions = new nint[33];
            // &GetColumns gives a managed function pointer whose type must match the method's
            // signature; casting it to nint drops that type, and calling through a different
            // signature is undefined behavior.
            UsageGridFunctions[0] = (nint)(delegate*<SfDataGrid, Columns>)(&GetColumns);
            UsageGridFunctions[1] = (nint)(delegate*<Collection<GridColumn>, void>)(&ClearColumns);
            // Slots 2 to 9 share the delegate*<SfDataGrid, bool, void> signature, so swapping two
            // of them still compiles but sets the wrong grid property.
            UsageGridFunctions[2] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAutoGenerateColumns);
            UsageGridFunctions[3] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingColumns);
            UsageGridFunctions[4] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingHiddenColumns);
            UsageGridFunctions[5] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowSorting);
            UsageGridFunctions[6] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowFiltering);
            UsageGridFunctions[7] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowDeleting);
            UsageGridFunctions[8] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowEditing);
            UsageGridFunctions[9] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetEnableDataVirtualization);
            // Slots 10 to 15 cover one image column from creation to configuration to being added
            // to the Columns collection from slot 0.
            UsageGridFunctions[10] = (nint)(delegate*<GridImageColumn>)(&CreateImageColumn);
            UsageGridFunctions[11] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnMappingName);
            UsageGridFunctions[12] = (nint)(delegate*<GridColumnBase, double, void>)(&SetMaximumWidth);
            UsageGridFunctions[13] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnHeaderText);
            UsageGridFunctions[14] = (nint)(delegate*<GridImageColumn, ImageLayout, void>)(&SetImageLayout);
            UsageGridFunctions[15] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddImageColumn);
            // Slots 16 to 21 do the same for a text column, with slot 18 giving the header string
            // that slot 19 takes.
            UsageGridFunctions[16] = (nint)(delegate*<GridTextColumn>)(&CreateTextColumn);
            UsageGridFunctions[17] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnMappingName);
            UsageGridFunctions[18] = (nint)(delegate*<string, string>)(&Localize);
            UsageGridFunctions[19] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnHeaderText);
            UsageGridFunctions[20] = (nint)(delegate*<GridColumnBase, double, void>)(&SetColumnWidth);
            UsageGridFunctions[21] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddTextColumn);
            // Slots 22 to 29 build two sort comparers: slot 23 creates one, slot 24 names its
            // property, slot 25 or 28 creates the custom comparer, slot 26 or 29 attaches it, and
            // slot 27 adds it to the collection from slot 22.
            UsageGridFunctions[22] = (nint)(delegate*<SfDataGrid, Syncfusion.Data.SortComparers>)(&GetSortComparers);
            UsageGridFunctions[23] = (nint)(delegate*<Syncfusion.Data.SortComparer>)(&CreateSortComparer);
            UsageGridFunctions[24] = (nint)(delegate*<Syncfusion.Data.SortComparer, string, void>)(&SetSortPropertyName);
            UsageGridFunctions[25] = (nint)(delegate*<DurationInSecsDisplayComparerWITHOUT>)(&CreateDurationComparer);
            UsageGridFunctions[26] = (nint)(delegate*<Syncfusion.Data.SortComparer, IComparer<object>, void>)(&SetDurationComparer);
            UsageGridFunctions[27] = (nint)(delegate*<Collection<Syncfusion.Data.SortComparer>, Syncfusion.Data.SortComparer, void>)(&AddSortComparer);
            UsageGridFunctions[28] = (nint)(delegate*<LastActiveDisplayComparerWITHOUT>)(&CreateLastActiveComparer);
            UsageGridFunctions[29] = (nint)(delegate*<Syncfusion.Data.SortComparer, IComparer<object>, void>)(&SetLastActiveComparer);
            // Slot 30 yields the handler that slot 32 subscribes to a grid's QueryImageCellStyle
            // event.
            UsageGridFunctions[30] = (nint)(delegate*<QueryImageCellStyleEventHandler>)(&GetImageCellStyleHandler);
            UsageGridFunctions[32] = (nint)(delegate*<SfDataGrid, QueryImageCellStyleEventHandler, void>)(&SubscribeImageCellStyle);
        }

        /// <summary>
        /// Holds 10 function-pointer slots for filtering a grid's view from the text and grid in a
        /// utilityConfigure.auj object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FilterFunctions;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static utilityConfigure.auj CreateFilterState()
        {
            // Returns a new utilityConfigure.auj each time, so filter state is not shared between
            // calls.
            return new utilityConfigure.auj();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetFilterText(utilityConfigure.auj filterState)
        {
            // Reads the filterText field of the given utilityConfigure.auj and returns it as is.
            return filterState.filterText;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool IsFilterTextEmpty(string text)
        {
            // True for null or ""; a string of spaces such as "  " is not empty here, so it would
            // still be used as filter text.
            return string.IsNullOrEmpty(text);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static SfDataGrid GetFilterGrid(utilityConfigure.auj filterState)
        {
            // Reads the dataGrid field of the given utilityConfigure.auj, the grid whose view the
            // filter will be applied to.
            return filterState.dataGrid;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Syncfusion.Data.ICollectionViewAdv GetGridView(SfDataGrid grid)
        {
            return grid.View;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetViewFilter(Syncfusion.Data.ICollectionViewAdv view, Predicate<object> filter)
        {
            // The view calls the predicate for each record and keeps a record only when it returns
            // true; assigning a new predicate replaces the old one.
            view.Filter = filter;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void ApplyViewFilter(Syncfusion.Data.ICollectionViewAdv view, Predicate<object> filter)
        {
            // Same assignment as SetViewFilter, stored in its own slot so each of the two
            // positions has a target.
            view.Filter = filter;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void InvokeOnControl(Control control, Action action)
        {
            // Control.Invoke runs the action on the thread that owns the control's handle and
            // blocks the caller until it finishes; it throws InvalidOperationException if the
            // handle has not been created.
            control.Invoke(action);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static unsafe void InitializeFilterFunctions()
        {
            // Sized for slots 0 to 9; slot 9 lets grid work that starts on another thread be moved
            // onto the control's UI thread.
            FilterFunctions = new nint[10];
            FilterFunctions[0] = (nint)(delegate*<utilityConfigure.auj>)(&CreateFilterState);
            FilterFunctions[1] = (nint)(delegate*<utilityConfigure.auj, string>)(&GetFilterText);
            FilterFunctions[2] = (nint)(delegate*<string, bool>)(&IsFilterTextEmpty);
            FilterFunctions[3] = (nint)(delegate*<utilityConfigure.auj, SfDataGrid>)(&GetFilterGrid);
            FilterFunctions[4] = (nint)(delegate*<SfDataGrid, Syncfusion.Data.ICollectionViewAdv>)(&GetGridView);
            FilterFunctions[5] = (nint)(delegate*<Syncfusion.Data.ICollectionViewAdv, Predicate<object>, void>)(&SetViewFilter);
            FilterFunctions[7] = (nint)(delegate*<Syncfusion.Data.ICollectionViewAdv, Predicate<object>, void>)(&ApplyViewFilter);
            FilterFunctions[9] = (nint)(delegate*<Control, Action, void>)(&InvokeOnControl);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static nint[] FunctionTable02;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static object GetRecord(QueryImageCellStyleEventArgs e)
        {
            // Record is the bound row object for the cell being styled; it must be cast to
            // ApplicationCombinedViewModel before GetProcessIcon or GetProcessExe can take it.
            return e.Record;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static GridColumn GetColumn(QueryImageCellStyleEventArgs e)
        {
            // Identifies which column the cell belongs to, so a handler can compare its mapping
            // name and act only on the icon column.
            return e.Column;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetMappingName(GridColumnBase column)
        {
            return column.MappingName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool AreEqual(string first, string second)
        {
            // Uses string ==, an ordinal and case-sensitive comparison: "ProcessIcon" and
            // "processicon" are unequal, and two null strings are equal.
            return first == second;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetProcessIcon(ApplicationCombinedViewModel application)
        {
            // Returns the icon path stored on the row; ImageExists and LoadImage take this path.
            return application.ProcessIcon;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool IsNullOrEmptyText(string text)
        {
            // True for null or "", so an empty icon path can skip the file check and fall back to
            // a bundled image.
            return string.IsNullOrEmpty(text);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool ImageExists(string path)
        {
            // Returns UtilityCl.ImageExits' result for the path; checking first matters because
            // Image.FromFile throws FileNotFoundException for a missing file and
            // OutOfMemoryException for a file it cannot read as an image.
            return UtilityCl.ImageExits(path);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Image LoadImage(string path)
        {
            // Image.FromFile keeps the file open and locked until the returned image is disposed.
            return Image.FromFile(path);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Image ResizeLoadedImage(Image image, int width, int height)
        {
            // Returns whatever ResizeAndPadImage returns for the given width and height in pixels;
            // the image passed in still needs its own disposal through DisposeLoadedImage.
            return ResizeAndPadImage(image, width, height);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void DisposeLoadedImage(IDisposable disposable)
        {
            // Dispose frees the image's GDI+ resources and releases any file lock; the image must
            // not be drawn or read afterwards.
            disposable.Dispose();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetProcessExe(ApplicationCombinedViewModel application)
        {
            // Returns the executable name stored on the row; together with ProcessNameToString it
            // lets a handler match the row against a known process name.
            return application.ProcessExe;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string ProcessNameToString(ref ProcessNames processName)
        {
            // Takes the value by reference and returns its ToString text, the string that AreEqual
            // can compare with ProcessExe.
            return processName.ToString();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetYoutubeIcon()
        {
            // The bundled-resource getters from here on each return a Bitmap from
            // Properties.Resources, to be sized by ResizeResourceImage and released by
            // DisposeResourceImage.
            return Properties.Resources.youtube;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Image ResizeResourceImage(Image image, int width, int height)
        {
            // Same call as ResizeLoadedImage, used for images that come from bundled resources
            // rather than from a file path.
            return ResizeAndPadImage(image, width, height);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void DisposeResourceImage(IDisposable disposable)
        {
            disposable.Dispose();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetWhatsappIcon()
        {
            return Properties.Resources.whatsapp;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetInstagramIcon()
        {
            return Properties.Resources.instagram;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetFacebookIcon()
        {
            return Properties.Resources.facebook;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetSnapchatIcon()
        {
            return Properties.Resources.snapchat;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetRedditIcon()
        {
            return Properties.Resources.reddit;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetPinterestIcon()
        {
            // The resource name is spelled pintrest in Properties.Resources, and this getter must
            // use that exact name to compile.
            return Properties.Resources.pintrest;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetNetflixIcon()
        {
            return Properties.Resources.netflix;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetTiktokIcon()
        {
            return Properties.Resources.tiktok;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetJiohotstarIcon()
        {
            return Properties.Resources.jiohotstar;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetTwitchIcon()
        {
            return Properties.Resources.twitch;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetRobloxIcon()
        {
            return Properties.Resources.roblox;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetTwitterIcon()
        {
            return Properties.Resources.twitter;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetLinkedinIcon()
        {
            return Properties.Resources.linkedin;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetTelegramIcon()
        {
            return Properties.Resources.telegram;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Bitmap GetDefaultIcon()
        {
            // The bundled image used when no specific icon is picked, sized afterwards by
            // ResizeDefaultImage.
            return Properties.Resources.defaultIcon;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetCellImage(QueryImageCellStyleEventArgs e, Image image)
        {
            // Sets the image the grid draws for this one cell only, overriding what the bound
            // value would show.
            e.Image = image;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetCellImageLayout(QueryImageCellStyleEventArgs e, ImageLayout layout)
        {
            // Applies to this cell only; other cells keep the column's ImageLayout.
            e.ImageLayout = layout;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetEmptyText()
        {
            return string.Empty;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetCellDisplayText(QueryImageCellStyleEventArgs e, string text)
        {
            // Passing the string from GetEmptyText sets the cell's text to string.Empty, so no
            // text is drawn alongside the image.
            e.DisplayText = text;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Image ResizeDefaultImage(Image image, int width, int height)
        {
            return ResizeAndPadImage(image, width, height);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Columns GetLimitGridColumns(SfDataGrid grid)
        {
            // From here on, the LimitGrid helpers mirror the usage-grid helpers one for one,
            // changing only the comparer types and the cell-style handler.
            return grid.Columns;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void ClearLimitGridColumns(Collection<GridColumn> columns)
        {
            columns.Clear();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAutoGenerateColumns(SfDataGrid grid, bool value)
        {
            // As with the usage grid, this must be false for the hand-built columns to be the only
            // ones shown.
            grid.AutoGenerateColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowResizingColumns(SfDataGrid grid, bool value)
        {
            grid.AllowResizingColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowResizingHiddenColumns(SfDataGrid grid, bool value)
        {
            grid.AllowResizingHiddenColumns = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowSorting(SfDataGrid grid, bool value)
        {
            grid.AllowSorting = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowFiltering(SfDataGrid grid, bool value)
        {
            grid.AllowFiltering = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowDeleting(SfDataGrid grid, bool value)
        {
            grid.AllowDeleting = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridAllowEditing(SfDataGrid grid, bool value)
        {
            grid.AllowEditing = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridEnableDataVirtualization(SfDataGrid grid, bool value)
        {
            grid.EnableDataVirtualization = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static GridImageColumn CreateLimitGridImageColumn()
        {
            return new GridImageColumn();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridImageColumnMappingName(GridColumnBase column, string mappingName)
        {
            // As with the usage grid, this must match a property name on the bound row object for
            // the image column to show anything.
            column.MappingName = mappingName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridMaximumWidth(GridColumnBase column, double width)
        {
            column.MaximumWidth = width;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridImageColumnHeaderText(GridColumnBase column, string headerText)
        {
            column.HeaderText = headerText;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridImageLayout(GridImageColumn column, ImageLayout layout)
        {
            column.ImageLayout = layout;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddLimitGridImageColumn(Collection<GridColumn> columns, GridColumn column)
        {
            columns.Add(column);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static GridTextColumn CreateLimitGridTextColumn()
        {
            return new GridTextColumn();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridTextColumnMappingName(GridColumnBase column, string mappingName)
        {
            column.MappingName = mappingName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string LocalizeLimitGridText(string key)
        {
            return L.Get(key);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridTextColumnHeaderText(GridColumnBase column, string headerText)
        {
            column.HeaderText = headerText;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridColumnWidth(GridColumnBase column, double width)
        {
            column.Width = width;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddLimitGridTextColumn(Collection<GridColumn> columns, GridColumn column)
        {
            columns.Add(column);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Syncfusion.Data.SortComparers GetLimitGridSortComparers(SfDataGrid grid)
        {
            // Comparers added to this live collection apply whenever the limit grid sorts on their
            // PropertyName.
            return grid.SortComparers;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Syncfusion.Data.SortComparer CreateLimitGridSortComparer()
        {
            return new Syncfusion.Data.SortComparer();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridSortPropertyName(Syncfusion.Data.SortComparer sortComparer, string propertyName)
        {
            sortComparer.PropertyName = propertyName;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static DurationInSecsDisplayComparerWITH CreateLimitGridDurationComparer()
        {
            // Uses the WITH comparer, where the usage grid's CreateDurationComparer uses the
            // WITHOUT one; each call returns a new instance.
            return new DurationInSecsDisplayComparerWITH();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridDurationComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void AddLimitGridSortComparer(Collection<Syncfusion.Data.SortComparer> sortComparers, Syncfusion.Data.SortComparer sortComparer)
        {
            sortComparers.Add(sortComparer);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static DurationRestrictionInSecsDisplayComparerWITH CreateDurationRestrictionComparer()
        {
            // Sorts a duration-restriction column, a column with no counterpart in the usage-grid
            // set.
            return new DurationRestrictionInSecsDisplayComparerWITH();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetDurationRestrictionComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static TimeRemainingInSecsDisplayComparerWITH CreateTimeRemainingComparer()
        {
            // Sorts a time-remaining column, also found only in the limit grid set.
            return new TimeRemainingInSecsDisplayComparerWITH();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetTimeRemainingComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static LastActiveDisplayComparerWITH CreateLimitGridLastActiveComparer()
        {
            // The WITH counterpart of CreateLastActiveComparer; like the others it must implement
            // IComparer<object> to be attached to a SortComparer.
            return new LastActiveDisplayComparerWITH();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SetLimitGridLastActiveComparer(Syncfusion.Data.SortComparer sortComparer, IComparer<object> comparer)
        {
            sortComparer.Comparer = comparer;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static QueryImageCellStyleEventHandler GetLimitGridImageCellStyleHandler()
        {
            // Reads atl.kwp on every call, the limit grid's counterpart to the atl.kwo handler
            // used for the usage grid.
            return atl.kwp;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static void SubscribeLimitGridImageCellStyle(SfDataGrid grid, QueryImageCellStyleEventHandler handler)
        {
            // Each += adds one more subscription, so calling this twice on one grid makes the
            // handler run twice for every image cell.
            grid.QueryImageCellStyle += handler;
        }
    }
}
