/*
 * Stores the addresses of small static methods in static IntPtr arrays, so that other code can
 * reach Syncfusion data-grid column and sort setup, Task.Run, Control.Invoke, LINQ filtering and
 * image-cell styling through raw function pointers instead of direct calls. Five initializer
 * methods each allocate one array of fixed length and fill every index with one method's address.
 * A caller reads an entry by index and casts it back to the exact function-pointer signature it
 * was stored with, so the index order and the signatures form the contract between the tables and
 * their users. Each initializer must run before its array is read. Running an initializer again
 * replaces its array with a fresh one. Several forwarders read shared application state: the
 * RandomPics, BlackList and WhiteList lists held on staticClassApplication.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        /// <summary>
        /// Fills KerbSULogonTraceLoggingTypeInfo with 34 entries covering grid column creation and
        /// property setters, column-collection adds and indexing, sort comparers and the
        /// QueryImageCellStyle handler. Each entry is cast first to a managed function pointer and
        /// then to IntPtr, and a reader must cast it back to the same signature. Calling through a
        /// different signature is undefined behaviour, not an exception.
        /// </summary>
        private static unsafe void TotalHoursResolveTypeHandle()
        {
            // Assigning a new 34-slot array drops any table built earlier, so a caller holding the
            // old array keeps the old addresses. Valid indices are 0 to 33.
            KerbSULogonTraceLoggingTypeInfo = new IntPtr[34];
            // The & operator can take the address only of a static method, which is why every
            // target in these tables is static. The double cast changes nothing at runtime:
            // delegate* and delegate* managed name the same type, and the outer cast stores the
            // address as an IntPtr.
            KerbSULogonTraceLoggingTypeInfo[0] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.WinForms.DataGrid.Columns>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.WinForms.DataGrid.Columns>)&COMServerConfiguredGuidgetCategory;
            // The pointer takes a Collection<GridColumn> and returns nothing, so its target works
            // on the grid's column collection as a whole rather than on a single column.
            KerbSULogonTraceLoggingTypeInfo[1] = (IntPtr)(delegate*<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, void>)(delegate* managed<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, void>)&GetStreamgetMinSize;
            // Slots 2 to 9 share the signature (SfDataGrid, bool) → void. A caller can tell them
            // apart only by index, so reordering these lines silently changes which grid setting a
            // call changes.
            KerbSULogonTraceLoggingTypeInfo[2] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&StructureToPtrUninstallOthers;
            KerbSULogonTraceLoggingTypeInfo[3] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&ExactSpellingVARFLAGFDEFAULTBIND;
            KerbSULogonTraceLoggingTypeInfo[4] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&PEFileEvidenceFactoryGetEnumValues;
            KerbSULogonTraceLoggingTypeInfo[5] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&InternalFEPrelink;
            KerbSULogonTraceLoggingTypeInfo[6] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&bodyWithStateAndIndexLdsflda;
            KerbSULogonTraceLoggingTypeInfo[7] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&NumPadLogMessageEventHandler;
            KerbSULogonTraceLoggingTypeInfo[8] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&ILGeneratorSerializationMask;
            KerbSULogonTraceLoggingTypeInfo[9] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)&WindowsCodePageVarpop;
            // This slot and slot 16 take no arguments and return a GridImageColumn or a
            // GridTextColumn, giving column instances that the setters in slots 11 to 14 and 27 to
            // 30 then configure.
            KerbSULogonTraceLoggingTypeInfo[10] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridImageColumn>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridImageColumn>)&TaskToApmgetElementIndex;
            // Slots 11, 13, 17 and 18 all take (GridColumnBase, string), and slots 12, 27, 28 and
            // 29 all take (GridColumnBase, double). For both groups the index alone decides which
            // column property is written.
            KerbSULogonTraceLoggingTypeInfo[11] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)&getAuditRuleTypeFilterTasksFromWorkItemsd;
            KerbSULogonTraceLoggingTypeInfo[12] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)&getArgumentTypeEnumSubcategories;
            KerbSULogonTraceLoggingTypeInfo[13] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)&clsidCMSENTRYPOINTFLAGCUSTOMHOSTSPECIFIED;
            // The ImageLayout argument is applied to an image column, not to one cell. The
            // per-cell layout is set separately through QueryImageCellStyleEventArgs in the later
            // table.
            KerbSULogonTraceLoggingTypeInfo[14] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridImageColumn, System.Windows.Forms.ImageLayout, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridImageColumn, System.Windows.Forms.ImageLayout, void>)&GetUnicodeCategoryGetOrderablePartitions;
            // Slots 15 and 19 take a column collection and one GridColumn and return nothing. They
            // are the step that attaches a configured column to the grid.
            KerbSULogonTraceLoggingTypeInfo[15] = (IntPtr)(delegate*<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, Syncfusion.WinForms.DataGrid.GridColumn, void>)(delegate* managed<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, Syncfusion.WinForms.DataGrid.GridColumn, void>)&IsWellKnownEqualityComparerContextInArray;
            KerbSULogonTraceLoggingTypeInfo[16] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridTextColumn>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridTextColumn>)&ModifierSymbolSuppressIldasmAttribute;
            KerbSULogonTraceLoggingTypeInfo[17] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)&RCCryptoServiceProviderInlineSig;
            KerbSULogonTraceLoggingTypeInfo[18] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, string, void>)&GetCallingAssemblyopIncrement;
            KerbSULogonTraceLoggingTypeInfo[19] = (IntPtr)(delegate*<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, Syncfusion.WinForms.DataGrid.GridColumn, void>)(delegate* managed<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, Syncfusion.WinForms.DataGrid.GridColumn, void>)&GetTypeFromAssemblyCOMException;
            // Returns the grid's SortComparers collection. Slots 21, 22 and 24 create and
            // configure a SortComparer, and slot 25 adds it to that collection.
            KerbSULogonTraceLoggingTypeInfo[20] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.Data.SortComparers>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.Data.SortComparers>)&ResourceManagerManifestResourceAccessDeniedLastPrimitive;
            KerbSULogonTraceLoggingTypeInfo[21] = (IntPtr)(delegate*<Syncfusion.Data.SortComparer>)(delegate* managed<Syncfusion.Data.SortComparer>)&RegistrationClassContextOPTIL;
            KerbSULogonTraceLoggingTypeInfo[22] = (IntPtr)(delegate*<Syncfusion.Data.SortComparer, string, void>)(delegate* managed<Syncfusion.Data.SortComparer, string, void>)&getSourceInterfacegetSubcategory;
            // Returns a RuleBrokenDisplay instance with no arguments. Slot 24 takes an
            // IComparer<object>, the type a SortComparer accepts as its comparer.
            KerbSULogonTraceLoggingTypeInfo[23] = (IntPtr)(delegate*<RuleBrokenDisplay>)(delegate* managed<RuleBrokenDisplay>)&ScavengeZoneMembershipCondition;
            KerbSULogonTraceLoggingTypeInfo[24] = (IntPtr)(delegate*<Syncfusion.Data.SortComparer, System.Collections.Generic.IComparer<object>, void>)(delegate* managed<Syncfusion.Data.SortComparer, System.Collections.Generic.IComparer<object>, void>)&GREGORIANFileSecurity;
            KerbSULogonTraceLoggingTypeInfo[25] = (IntPtr)(delegate*<System.Collections.ObjectModel.Collection<Syncfusion.Data.SortComparer>, Syncfusion.Data.SortComparer, void>)(delegate* managed<System.Collections.ObjectModel.Collection<Syncfusion.Data.SortComparer>, Syncfusion.Data.SortComparer, void>)&GetGlobalVariablesKnownAce;
            // Takes a column collection and an int index and returns the GridColumn at that
            // position, so the index must fall within the collection's current count.
            KerbSULogonTraceLoggingTypeInfo[26] = (IntPtr)(delegate*<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, int, Syncfusion.WinForms.DataGrid.GridColumn>)(delegate* managed<System.Collections.ObjectModel.Collection<Syncfusion.WinForms.DataGrid.GridColumn>, int, Syncfusion.WinForms.DataGrid.GridColumn>)&DefaultRoleClaimTypePackForNative;
            KerbSULogonTraceLoggingTypeInfo[27] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)&UtfJsonCanTransformMultipleBlocks;
            KerbSULogonTraceLoggingTypeInfo[28] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)&WriteAllTextgetDelta;
            KerbSULogonTraceLoggingTypeInfo[29] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, double, void>)&SerializeTypeInitializationException;
            KerbSULogonTraceLoggingTypeInfo[30] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, bool, void>)&GetNamedDataSlotGenericParameterAttributes;
            // Slots 31 to 33 handle the QueryImageCellStyle event: slot 31 returns a handler, slot
            // 32 takes an object and a native-sized integer and returns a handler, and slot 33
            // attaches a handler to an SfDataGrid.
            KerbSULogonTraceLoggingTypeInfo[31] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler>)&getServerIdentityObjectBindableVectorToListAdapter;
            KerbSULogonTraceLoggingTypeInfo[32] = (IntPtr)(delegate*<object, nint, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler>)(delegate* managed<object, nint, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler>)&CMSFILEWRITABLETYPENOTWRITABLENoValueProp;
            KerbSULogonTraceLoggingTypeInfo[33] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventHandler, void>)&PMDesignatorTrackResurrection;
        }
        /// <summary>
        /// Returns a new atw on every call, so each background run gets its own instance rather
        /// than sharing one.
        /// </summary>
        private static atw NewBackgroundClosure() => new atw();
        /// <summary>
        /// Task.Run queues the action on the thread pool and returns at once. An exception thrown
        /// by the action is captured in the returned Task rather than raised here.
        /// </summary>
        private static Task RunBackgroundAction(Action a) => Task.Run(a);
        /// <summary>
        /// Builds the three-step table for starting background work: slot 0 creates an atw, slot 1
        /// produces an Action from an object and a native-sized integer, and slot 2 starts that
        /// Action with Task.Run.
        /// </summary>
        private static unsafe void GacIdentityPermissionAttributeGetHashFromBlob()
        {
            // The table holds three entries, so valid indices are 0 to 2. Reassigning it replaces
            // any earlier table.
            setGroupCanResume = new IntPtr[3];
            setGroupCanResume[0] = (IntPtr)(delegate*<atw>)(delegate* managed<atw>)&NewBackgroundClosure;
            setGroupCanResume[1] = (IntPtr)(delegate*<object, nint, Action>)(delegate* managed<object, nint, Action>)&DeclaredPropertiesDesignerNamespaceResolveEventArgs;
            setGroupCanResume[2] = (IntPtr)(delegate*<Action, System.Threading.Tasks.Task>)(delegate* managed<Action, System.Threading.Tasks.Task>)&RunBackgroundAction;
        }
        /// <summary>
        /// Reads the static field atm.kxh, so the caller gets the same Action instance that field
        /// currently holds, which may be null.
        /// </summary>
        private static Action GetCachedInvokeAction() => atm.kxh;
        /// <summary>
        /// Returns the atm instance stored in atm.kww rather than creating one, unlike the
        /// New…Closure helpers in this file.
        /// </summary>
        private static atm GetInvokeClosureInstance() => atm.kww;
        /// <summary>
        /// Control.Invoke runs the action on the thread that owns the control's window handle and
        /// blocks the calling thread until it finishes. It throws if that handle has not been
        /// created yet.
        /// </summary>
        private static void InvokeOnControl(System.Windows.Forms.Control a, Action b) => a.Invoke(b);
        /// <summary>
        /// Fills CommonStartupVTCF with four entries: a cached Action (slot 0), the atm instance
        /// (slot 1), an Action built from an object and a native-sized integer (slot 2), and the
        /// Control.Invoke forwarder (slot 3). A caller can use slots 0 and 2 to get the Action to
        /// pass to slot 3.
        /// </summary>
        private static unsafe void AddFullTrustAssemblyStringType()
        {
            // The array is sized to exactly the four slots filled below, so index 4 or above
            // throws IndexOutOfRangeException.
            CommonStartupVTCF = new IntPtr[4];
            CommonStartupVTCF[0] = (IntPtr)(delegate*<Action>)(delegate* managed<Action>)&GetCachedInvokeAction;
            CommonStartupVTCF[1] = (IntPtr)(delegate*<atm>)(delegate* managed<atm>)&GetInvokeClosureInstance;
            CommonStartupVTCF[2] = (IntPtr)(delegate*<object, nint, Action>)(delegate* managed<object, nint, Action>)&HostDllAuthenticated;
            CommonStartupVTCF[3] = (IntPtr)(delegate*<System.Windows.Forms.Control, Action, void>)(delegate* managed<System.Windows.Forms.Control, Action, void>)&InvokeOnControl;
        }
        /// <summary>
        /// Like NewBackgroundClosure, this allocates a fresh atz for each use, keeping state from
        /// separate RandomPics runs apart.
        /// </summary>
        private static atz NewRandomPicsClosure() => new atz();
        private static Task RunRandomPicsAction(Action a) => Task.Run(a);
        /// <summary>
        /// Returns the live list held on staticClassApplication, not a copy. Changes made through
        /// it are seen by all other readers.
        /// </summary>
        private static List<RandomPics> GetRandomPicsList() => staticClassApplication.liRandomPicss;
        /// <summary>
        /// Enumerable.Where is lazy: the predicate runs only when the result is enumerated. If the
        /// list changes before then, the filter sees the changed contents, and changing it during
        /// enumeration makes the enumerator throw.
        /// </summary>
        private static IEnumerable<RandomPics> FilterRandomPics(IEnumerable<RandomPics> a, Func<RandomPics, bool> b) => Enumerable.Where(a, b);
        /// <summary>
        /// Fills GetTypeLibGuidForAssemblyAllowParentheses with six entries that together run a
        /// RandomPics filter in the background. Slots 0 to 2 create an atz, build an Action and
        /// start it with Task.Run. Slots 3 to 5 fetch the shared list, build a Func&lt;RandomPics,
        /// bool&gt; from an object and a native-sized integer, and apply it with Where.
        /// </summary>
        private static unsafe void OrdinalCodeXmlNamespaceForClrTypeNamespace()
        {
            GetTypeLibGuidForAssemblyAllowParentheses = new IntPtr[6];
            GetTypeLibGuidForAssemblyAllowParentheses[0] = (IntPtr)(delegate*<atz>)(delegate* managed<atz>)&NewRandomPicsClosure;
            GetTypeLibGuidForAssemblyAllowParentheses[1] = (IntPtr)(delegate*<object, nint, Action>)(delegate* managed<object, nint, Action>)&getContextIDReflectionPermissionFlag;
            GetTypeLibGuidForAssemblyAllowParentheses[2] = (IntPtr)(delegate*<Action, System.Threading.Tasks.Task>)(delegate* managed<Action, System.Threading.Tasks.Task>)&RunRandomPicsAction;
            GetTypeLibGuidForAssemblyAllowParentheses[3] = (IntPtr)(delegate*<System.Collections.Generic.List<RandomPics>>)(delegate* managed<System.Collections.Generic.List<RandomPics>>)&GetRandomPicsList;
            // The returned predicate becomes the second argument of slot 5. Where throws
            // ArgumentNullException if that predicate or the list is null.
            GetTypeLibGuidForAssemblyAllowParentheses[4] = (IntPtr)(delegate*<object, nint, System.Func<RandomPics, bool>>)(delegate* managed<object, nint, System.Func<RandomPics, bool>>)&getDefaultBinderIIDIEnumSTORECATEGORY;
            GetTypeLibGuidForAssemblyAllowParentheses[5] = (IntPtr)(delegate*<System.Collections.Generic.IEnumerable<RandomPics>, System.Func<RandomPics, bool>, System.Collections.Generic.IEnumerable<RandomPics>>)(delegate* managed<System.Collections.Generic.IEnumerable<RandomPics>, System.Func<RandomPics, bool>, System.Collections.Generic.IEnumerable<RandomPics>>)&FilterRandomPics;
        }
        /// <summary>
        /// Each call yields a new auc, whose domainmo field is read in slot 5 of the image-cell
        /// table.
        /// </summary>
        private static auc NewFavIconClosure() => new auc();
        /// <summary>
        /// Record is the data object behind the row whose image cell is being styled, and it is
        /// typed only as object.
        /// </summary>
        private static object GetCellRecord(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a) => a.Record;
        private static Syncfusion.WinForms.DataGrid.GridColumn GetCellColumn(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a) => a.Column;
        /// <summary>
        /// MappingName is the property name a column binds to, so comparing it with a string
        /// through StringEquals picks which column a styling rule applies to.
        /// </summary>
        private static string GetColumnMappingName(Syncfusion.WinForms.DataGrid.GridColumnBase a) => a.MappingName;
        /// <summary>
        /// The string == operator compares values ordinally and case-sensitively, and two nulls
        /// compare equal. For example, "FavIcon" == "favicon" is false.
        /// </summary>
        private static bool StringEquals(string a, string b) => a == b;
        private static WebsiteViewModel GetClosureWebsite(auc a) => a.domainmo;
        private static string GetWebsiteFavIcon(WebsiteViewModel a) => a.FavIcon;
        /// <summary>
        /// The exact negation of StringEquals, so a null against a non-null string returns true.
        /// </summary>
        private static bool StringNotEquals(string a, string b) => a != b;
        private static System.Diagnostics.Process GetCurrentProcess() => System.Diagnostics.Process.GetCurrentProcess();
        /// <summary>
        /// PrivateMemorySize64 is measured in bytes. Process is IDisposable, so an instance from
        /// GetCurrentProcess can be released through DisposeResource.
        /// </summary>
        private static long GetPrivateMemorySize(System.Diagnostics.Process a) => a.PrivateMemorySize64;
        /// <summary>
        /// Forwards the path to UtilityCl.ImageExits and returns its bool. It can serve as a check
        /// before LoadImageFromFile, which throws when the file is missing.
        /// </summary>
        private static bool ImageFileExists(string a) => SeldeTro.Utility.UtilityCl.ImageExits(a);
        /// <summary>
        /// Reads the same FavIcon property as GetWebsiteFavIcon. The two sit in different table
        /// slots (6 and 11) and take no extra argument.
        /// </summary>
        private static string GetWebsiteFavIconPath(WebsiteViewModel a) => a.FavIcon;
        /// <summary>
        /// Image.FromFile keeps the file locked until the returned image is disposed. It throws
        /// FileNotFoundException for a missing path and OutOfMemoryException for data it cannot
        /// read as an image.
        /// </summary>
        private static System.Drawing.Image LoadImageFromFile(string a) => System.Drawing.Image.FromFile(a);
        /// <summary>
        /// Assigning Image changes only the cell being queried in this event, not the column's
        /// other cells.
        /// </summary>
        private static void SetCellImage(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Drawing.Image b) => a.Image = b;
        private static void SetCellImageLayout(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Windows.Forms.ImageLayout b) => a.ImageLayout = b;
        /// <summary>
        /// Sets the text shown in the image cell. An empty string leaves only the image.
        /// </summary>
        private static void SetCellDisplayText(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, string b) => a.DisplayText = b;
        private static System.Drawing.Bitmap GetDefaultIcon() => SeldeTro.Properties.Resources.defaultIcon;
        private static int GetImageWidth(System.Drawing.Image a) => a.Width;
        /// <summary>
        /// Math.Max returns the larger of the two values. For example, MaxOf(GetImageWidth(img),
        /// GetImageHeight(img)) for a 48×32 image gives 48.
        /// </summary>
        private static int MaxOf(int a, int b) => Math.Max(a, b);
        private static int GetImageHeight(System.Drawing.Image a) => a.Height;
        /// <summary>
        /// The Size is boxed to object, so a caller must unbox it to System.Drawing.Size before
        /// passing it to NewScaledBitmap, which takes the struct.
        /// </summary>
        private static object NewSize(int a, int b) => new System.Drawing.Size(a, b);
        /// <summary>
        /// new Bitmap(image, size) draws the source into a new bitmap of that size. For example, a
        /// 48×32 source with Size(16,16) becomes 16×16, with the aspect ratio changed. The result
        /// does not depend on the source, so the source can be disposed afterwards.
        /// </summary>
        private static System.Drawing.Bitmap NewScaledBitmap(System.Drawing.Image a, System.Drawing.Size b) => new System.Drawing.Bitmap(a, b);
        /// <summary>
        /// Does the same as SetCellImage and gets its own slot (22), where it is applied to the
        /// scaled bitmap from slot 21.
        /// </summary>
        private static void SetCellScaledImage(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Drawing.Image b) => a.Image = b;
        /// <summary>
        /// Calls Dispose through the IDisposable interface, so it accepts an Image, a Bitmap or a
        /// Process.
        /// </summary>
        private static void DisposeResource(IDisposable a) => a.Dispose();
        private static System.Collections.Generic.List<BlackList> GetBlacklist() => staticClassApplication.liBlacklist;
        /// <summary>
        /// Lazy like the other Where forwarders. The predicate from slot 25 runs only when
        /// FirstBlacklistEntry enumerates the result.
        /// </summary>
        private static IEnumerable<BlackList> FilterBlacklist(IEnumerable<BlackList> a, Func<BlackList, bool> b) => Enumerable.Where(a, b);
        /// <summary>
        /// FirstOrDefault stops at the first match. On an empty sequence it returns the default
        /// value, which is null when BlackList is a reference type.
        /// </summary>
        private static BlackList FirstBlacklistEntry(IEnumerable<BlackList> a) => Enumerable.FirstOrDefault(a);
        /// <summary>
        /// ShowToolTip applies to the whole column passed in, not only to the current cell.
        /// </summary>
        private static void SetColumnShowToolTip(Syncfusion.WinForms.DataGrid.GridColumnBase a, bool b) => a.ShowToolTip = b;
        private static System.Drawing.Bitmap GetRedCrossIcon() => SeldeTro.Properties.Resources.RedCross;
        private static System.Drawing.Bitmap GetGreenTickIcon() => SeldeTro.Properties.Resources.greenTick;
        /// <summary>
        /// Returns the shared live WhiteList list from staticClassApplication, mirroring
        /// GetBlacklist.
        /// </summary>
        private static System.Collections.Generic.List<WhiteList> GetWhitelist() => staticClassApplication.liWhitelist;
        private static IEnumerable<WhiteList> FilterWhitelist(IEnumerable<WhiteList> a, Func<WhiteList, bool> b) => Enumerable.Where(a, b);
        /// <summary>
        /// As with FirstBlacklistEntry, this returns the first match or the default value when
        /// nothing matches, so a caller must handle that result before using it.
        /// </summary>
        private static WhiteList FirstWhitelistEntry(IEnumerable<WhiteList> a) => Enumerable.FirstOrDefault(a);
        /// <summary>
        /// Fills AllFilesGetProgIdForType with 35 entries for styling image cells during
        /// QueryImageCellStyle. It covers reading the row and column, comparing the column's
        /// MappingName, checking process memory, loading and scaling a favicon or a default icon,
        /// disposing images, and looking up blacklist and whitelist entries to choose a red-cross
        /// or green-tick icon.
        /// </summary>
        private static unsafe void setTargetPercentNegativePattern()
        {
            // The array length of 35 matches the highest index, 34, plus one. Adding a helper
            // means growing this size and appending the entry at the end, so that existing indices
            // keep their meaning.
            AllFilesGetProgIdForType = new IntPtr[35];
            AllFilesGetProgIdForType[0] = (IntPtr)(delegate*<auc>)(delegate* managed<auc>)&NewFavIconClosure;
            AllFilesGetProgIdForType[1] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, object>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, object>)&GetCellRecord;
            AllFilesGetProgIdForType[2] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, Syncfusion.WinForms.DataGrid.GridColumn>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, Syncfusion.WinForms.DataGrid.GridColumn>)&GetCellColumn;
            AllFilesGetProgIdForType[3] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, string>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, string>)&GetColumnMappingName;
            // Slots 4 and 7 share the (string, string) → bool signature but return opposite
            // results, so swapping their indices inverts every match.
            AllFilesGetProgIdForType[4] = (IntPtr)(delegate*<string, string, bool>)(delegate* managed<string, string, bool>)&StringEquals;
            AllFilesGetProgIdForType[5] = (IntPtr)(delegate*<auc, WebsiteViewModel>)(delegate* managed<auc, WebsiteViewModel>)&GetClosureWebsite;
            AllFilesGetProgIdForType[6] = (IntPtr)(delegate*<WebsiteViewModel, string>)(delegate* managed<WebsiteViewModel, string>)&GetWebsiteFavIcon;
            AllFilesGetProgIdForType[7] = (IntPtr)(delegate*<string, string, bool>)(delegate* managed<string, string, bool>)&StringNotEquals;
            // Slots 8 and 9 give the current process's private memory in bytes. The Process
            // instance can then be passed to slot 23 for disposal.
            AllFilesGetProgIdForType[8] = (IntPtr)(delegate*<System.Diagnostics.Process>)(delegate* managed<System.Diagnostics.Process>)&GetCurrentProcess;
            AllFilesGetProgIdForType[9] = (IntPtr)(delegate*<System.Diagnostics.Process, long>)(delegate* managed<System.Diagnostics.Process, long>)&GetPrivateMemorySize;
            AllFilesGetProgIdForType[10] = (IntPtr)(delegate*<string, bool>)(delegate* managed<string, bool>)&ImageFileExists;
            AllFilesGetProgIdForType[11] = (IntPtr)(delegate*<WebsiteViewModel, string>)(delegate* managed<WebsiteViewModel, string>)&GetWebsiteFavIconPath;
            AllFilesGetProgIdForType[12] = (IntPtr)(delegate*<string, System.Drawing.Image>)(delegate* managed<string, System.Drawing.Image>)&LoadImageFromFile;
            AllFilesGetProgIdForType[13] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Drawing.Image, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Drawing.Image, void>)&SetCellImage;
            AllFilesGetProgIdForType[14] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Windows.Forms.ImageLayout, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Windows.Forms.ImageLayout, void>)&SetCellImageLayout;
            AllFilesGetProgIdForType[15] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, string, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, string, void>)&SetCellDisplayText;
            AllFilesGetProgIdForType[16] = (IntPtr)(delegate*<System.Drawing.Bitmap>)(delegate* managed<System.Drawing.Bitmap>)&GetDefaultIcon;
            AllFilesGetProgIdForType[17] = (IntPtr)(delegate*<System.Drawing.Image, int>)(delegate* managed<System.Drawing.Image, int>)&GetImageWidth;
            AllFilesGetProgIdForType[18] = (IntPtr)(delegate*<int, int, int>)(delegate* managed<int, int, int>)&MaxOf;
            AllFilesGetProgIdForType[19] = (IntPtr)(delegate*<System.Drawing.Image, int>)(delegate* managed<System.Drawing.Image, int>)&GetImageHeight;
            // Slot 20 returns object, not Size. Its result must be unboxed before it fits the Size
            // parameter of slot 21.
            AllFilesGetProgIdForType[20] = (IntPtr)(delegate*<int, int, object>)(delegate* managed<int, int, object>)&NewSize;
            AllFilesGetProgIdForType[21] = (IntPtr)(delegate*<System.Drawing.Image, System.Drawing.Size, System.Drawing.Bitmap>)(delegate* managed<System.Drawing.Image, System.Drawing.Size, System.Drawing.Bitmap>)&NewScaledBitmap;
            AllFilesGetProgIdForType[22] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Drawing.Image, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs, System.Drawing.Image, void>)&SetCellScaledImage;
            // Slot 23 takes any IDisposable, so the same entry releases images loaded in slot 12,
            // bitmaps from slot 21 and the Process from slot 8.
            AllFilesGetProgIdForType[23] = (IntPtr)(delegate*<System.IDisposable, void>)(delegate* managed<System.IDisposable, void>)&DisposeResource;
            AllFilesGetProgIdForType[24] = (IntPtr)(delegate*<System.Collections.Generic.List<BlackList>>)(delegate* managed<System.Collections.Generic.List<BlackList>>)&GetBlacklist;
            // Slots 24 to 27 form the blacklist lookup: get the list, build a predicate from an
            // object and a native-sized integer, filter with Where, and take the first match.
            // Slots 31 to 34 repeat this for the whitelist.
            AllFilesGetProgIdForType[25] = (IntPtr)(delegate*<object, nint, System.Func<BlackList, bool>>)(delegate* managed<object, nint, System.Func<BlackList, bool>>)&IRuntimeMethodInfocImplTypes;
            AllFilesGetProgIdForType[26] = (IntPtr)(delegate*<System.Collections.Generic.IEnumerable<BlackList>, System.Func<BlackList, bool>, System.Collections.Generic.IEnumerable<BlackList>>)(delegate* managed<System.Collections.Generic.IEnumerable<BlackList>, System.Func<BlackList, bool>, System.Collections.Generic.IEnumerable<BlackList>>)&FilterBlacklist;
            AllFilesGetProgIdForType[27] = (IntPtr)(delegate*<System.Collections.Generic.IEnumerable<BlackList>, BlackList>)(delegate* managed<System.Collections.Generic.IEnumerable<BlackList>, BlackList>)&FirstBlacklistEntry;
            AllFilesGetProgIdForType[28] = (IntPtr)(delegate*<Syncfusion.WinForms.DataGrid.GridColumnBase, bool, void>)(delegate* managed<Syncfusion.WinForms.DataGrid.GridColumnBase, bool, void>)&SetColumnShowToolTip;
            AllFilesGetProgIdForType[29] = (IntPtr)(delegate*<System.Drawing.Bitmap>)(delegate* managed<System.Drawing.Bitmap>)&GetRedCrossIcon;
            AllFilesGetProgIdForType[30] = (IntPtr)(delegate*<System.Drawing.Bitmap>)(delegate* managed<System.Drawing.Bitmap>)&GetGreenTickIcon;
            AllFilesGetProgIdForType[31] = (IntPtr)(delegate*<System.Collections.Generic.List<WhiteList>>)(delegate* managed<System.Collections.Generic.List<WhiteList>>)&GetWhitelist;
            AllFilesGetProgIdForType[32] = (IntPtr)(delegate*<object, nint, System.Func<WhiteList, bool>>)(delegate* managed<object, nint, System.Func<WhiteList, bool>>)&FormKCDisallowUnassignedCORESERVER;
            AllFilesGetProgIdForType[33] = (IntPtr)(delegate*<System.Collections.Generic.IEnumerable<WhiteList>, System.Func<WhiteList, bool>, System.Collections.Generic.IEnumerable<WhiteList>>)(delegate* managed<System.Collections.Generic.IEnumerable<WhiteList>, System.Func<WhiteList, bool>, System.Collections.Generic.IEnumerable<WhiteList>>)&FilterWhitelist;
            AllFilesGetProgIdForType[34] = (IntPtr)(delegate*<System.Collections.Generic.IEnumerable<WhiteList>, WhiteList>)(delegate* managed<System.Collections.Generic.IEnumerable<WhiteList>, WhiteList>)&FirstWhitelistEntry;
        }
        /// <summary>
        /// Unlike the methods above, these forwarders fill no table in this file. They take a new
        /// aud rather than an auc, use Any instead of Where plus FirstOrDefault, and resize images
        /// through ResizeAndPadImage.
        /// </summary>
        private static aud KeyContainerPermissionFlagssetInitialLeaseTime() => new aud();
        private static object HostResolvePolicyCrossAppDomainSink(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a) => a.Record;
        private static Syncfusion.WinForms.DataGrid.GridColumn getParentIndexSerObjectInfoInit(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a) => a.Column;
        private static string getIsReEntrantCreateAppDomainLevel(Syncfusion.WinForms.DataGrid.GridColumnBase a) => a.MappingName;
        private static bool headLowIsEntered(string a, string b) => a == b;
        /// <summary>
        /// Reads domainmo from an aud, while GetClosureWebsite reads the field of the same name
        /// from an auc.
        /// </summary>
        private static WebsiteViewModel ThreadTransferReceiveBindType(aud a) => a.domainmo;
        private static string SetReturnTypeTrademark(WebsiteViewModel a) => a.FavIcon;
        /// <summary>
        /// string.IsNullOrEmpty returns true for both null and "", so a missing and a blank FavIcon
        /// are treated the same.
        /// </summary>
        private static bool LeaseGetValue(string a) => string.IsNullOrEmpty(a);
        private static bool getObjectUriStructPropertyWriter(string a) => SeldeTro.Utility.UtilityCl.ImageExits(a);
        private static System.Diagnostics.Process SetByteIsCreated() => System.Diagnostics.Process.GetCurrentProcess();
        private static long AddBinaryChange(System.Diagnostics.Process a) => a.PrivateMemorySize64;
        private static System.Drawing.Image GetEnumUnderlyingTypeAuthenticationMethod(string a) => System.Drawing.Image.FromFile(a);
        private static System.Drawing.Image GetTokenForsetSign(System.Drawing.Image a, int b, int c) => ResizeAndPadImage(a, b, c);
        private static void SetActorAsReferenceWhenCopyingClaimsIdentityFUNCFLAGFUIDEFAULT(IDisposable a) => a.Dispose();
        private static System.Drawing.Bitmap StringToLongGetArrayMethod() => SeldeTro.Properties.Resources.defaultIcon;
        private static System.Drawing.Image UTFMarshalerCModReqd(System.Drawing.Image a, int b, int c) => ResizeAndPadImage(a, b, c);
        private static void LogicalCallContextgetDateTime(IDisposable a) => a.Dispose();
        private static void SystemXDecodeHexString(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Drawing.Image b) => a.Image = b;
        private static void LockTypeIDisposable(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Windows.Forms.ImageLayout b) => a.ImageLayout = b;
        /// <summary>
        /// Returns string.Empty, which can be passed to the DisplayText setter on the next line to
        /// clear the cell's text.
        /// </summary>
        private static string SystemBinaryCrossAppDomainMap() => string.Empty;
        private static void IsSurrogateIMapViewToIReadOnlyDictionaryAdapter(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, string b) => a.DisplayText = b;
        private static System.Drawing.Image EnumAssembliesFlagsStateMachineAttribute(System.Drawing.Image a, int b, int c) => ResizeAndPadImage(a, b, c);
        /// <summary>
        /// Returns the same shared blacklist as GetBlacklist, not a copy.
        /// </summary>
        private static System.Collections.Generic.List<BlackList> OnDeserializedDateSeparator() => staticClassApplication.liBlacklist;
        /// <summary>
        /// Any returns true at the first element that matches, so later entries are not tested. It
        /// returns false on an empty list and throws ArgumentNullException if the list or the
        /// predicate is null.
        /// </summary>
        private static bool SecurityContextDisableFlowUserApplicationTrusts(IEnumerable<BlackList> a, Func<BlackList, bool> b) => Enumerable.Any(a, b);
        private static void EnumAssembliesFlagsgetUserApplicationTrusts(Syncfusion.WinForms.DataGrid.GridColumnBase a, bool b) => a.ShowToolTip = b;
        private static System.Drawing.Bitmap MessageSmugglerStubHelpers() => SeldeTro.Properties.Resources.RedCross;
        private static System.Drawing.Bitmap IncrementReferenceCountToBoolean() => SeldeTro.Properties.Resources.greenTick;
        private static void CallvirtgetReplacementFallback(Syncfusion.WinForms.DataGrid.Events.QueryImageCellStyleEventArgs a, System.Drawing.Image b) => a.Image = b;
        private static System.Collections.Generic.List<WhiteList> TotalDaysSyncSortedList() => staticClassApplication.liWhitelist;
        /// <summary>
        /// Any over the shared whitelist gives a yes/no answer without fetching the matching entry,
        /// unlike FirstWhitelistEntry. An empty whitelist always yields false.
        /// </summary>
        private static bool PermissionTokenKeyComparerGetFactorySuppliedEvidence(IEnumerable<WhiteList> a, Func<WhiteList, bool> b) => Enumerable.Any(a, b);
    }
}
