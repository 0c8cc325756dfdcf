using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Pabo.BusinessLogic.DTO;
using Pabo.Properties;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro.BusinessLogic.DTO;

public static partial class utilityConfigure
{
	[Serializable]
	private sealed partial class atm
	{
		public static readonly atm Instance;

		public static Func<AppUserCurrentUsageDayWise, bool> UsagePredicate;

		public static Func<AppUserCurrentUsageDayWise, DateTime> UsageTimestampSelector;

		public static Func<AppUserCurrentUsageDayWise, int> AppIdKeySelector;

		public static Func<AppUserCurrentUsageDayWise, int> DurationSelector;

		public static Func<AppUserCurrentUsageDayWise, DateTime> MaxTimestampSelector;

		public static Func<IGrouping<int, AppUserCurrentUsageDayWise>, aj<int, int, DateTime>> GroupSummarySelector;

		public static Func<aj<int, int, DateTime>, DateTime> SummaryTimestampSelector;

		public static Func<aj<int, int, DateTime>, ApplicationCombinedViewModel> SummaryToViewModel;

		public static Func<DomainVisitedList, DateTime> DomainVisitTimestampSelector;

		public static Func<RulesBroken, DateTime> RuleBrokenTimestampSelector;

		public static Action BackgroundAction;

		public static Func<RandomPics, DateTime?> PicFirstDateSelector;

		public static Func<RandomPics, DateTime?> PicSecondDateSelector;

		public static Func<UrlVisitedList, DateTime> UrlVisitTimestampSelector;

		private static nint[] createInstancePointers;

		private static nint[] backgroundActionPointers;

		private static nint[] appIdPointers;

		private static nint[] timestampPointers;

		private static nint[] groupAppIdPointers;

		private static nint[] groupSummaryPointers;

		private static nint[] durationPointers;

		private static nint[] usageTimestampPointers;

		private static nint[] summaryTimestampPointers;

		private static nint[] runningAppMatchPointers;

		private static nint[] viewModelPointers;

		private static nint[] domainVisitPointers;

		private static nint[] ruleBrokenPointers;

		private static nint[] randomPicsPointers;

		private static nint[] urlVisitPointers;

		private static atm CreateInstance()
		{
			return new atm();
		}

		private static unsafe void InitializeCreateInstancePointer()
		{
			createInstancePointers = new nint[1];
			// The cast must name the exact return type; a pointer to a method whose signature
			// differs from the one used at the call site gives undefined behaviour instead of a
			// compile error.
			createInstancePointers[0] = (nint)(delegate*<atm>)(&CreateInstance);
		}

		private static unsafe void InitializeBackgroundActionPointer()
		{
			backgroundActionPointers = new nint[1];
			backgroundActionPointers[0] = (nint)(delegate*<object, void>)(&getMinorsetVersionCompatibility);
		}

		private static int GetAppId(AppUserCurrentUsageDayWise a)
		{
			return a.AppId;
		}

		private static unsafe void InitializeAppIdPointer()
		{
			appIdPointers = new nint[1];
			appIdPointers[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, int>)(&GetAppId);
		}

		private static DateTime GetTimestamp(AppUserCurrentUsageDayWise a)
		{
			return a.DtTimestamp;
		}

		private static unsafe void InitializeTimestampPointer()
		{
			timestampPointers = new nint[1];
			timestampPointers[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, DateTime>)(&GetTimestamp);
		}

		private static int GetGroupAppId(AppUserCurrentUsageDayWise a)
		{
			return a.AppId;
		}

		private static unsafe void InitializeGroupAppIdPointer()
		{
			groupAppIdPointers = new nint[1];
			groupAppIdPointers[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, int>)(&GetGroupAppId);
		}

		private static int GetGroupKey(IGrouping<int, AppUserCurrentUsageDayWise> a)
		{
			return a.Key;
		}

		private static Func<AppUserCurrentUsageDayWise, int> GetDurationSelector()
		{
			return DurationSelector;
		}

		private static atm GetInstance()
		{
			return Instance;
		}

		/// <summary>
		/// Enumerable.Sum over int runs checked, so a group whose seconds add past int.MaxValue
		/// throws OverflowException instead of wrapping. An empty sequence gives 0. Example:
		/// durations 120 and 300 give 420 seconds.
		/// </summary>
		private static int SumDuration(IEnumerable<AppUserCurrentUsageDayWise> a, Func<AppUserCurrentUsageDayWise, int> b)
		{
			return Enumerable.Sum(a, b);
		}

		private static Func<AppUserCurrentUsageDayWise, DateTime> GetMaxTimestampSelector()
		{
			return MaxTimestampSelector;
		}

		/// <summary>
		/// Enumerable.Max over a non-nullable DateTime throws InvalidOperationException on an empty
		/// sequence. Groups produced by GroupBy always hold at least one element, so a per-group
		/// call always has a value to return.
		/// </summary>
		private static DateTime MaxTimestamp(IEnumerable<AppUserCurrentUsageDayWise> a, Func<AppUserCurrentUsageDayWise, DateTime> b)
		{
			return Enumerable.Max(a, b);
		}

		/// <summary>
		/// Packs one summary row per app: the group key, the summed seconds and the latest
		/// timestamp, in that order, matching the order of the generic arguments.
		/// </summary>
		private static aj<int, int, DateTime> CreateSummary(int a, int b, DateTime c)
		{
			return new aj<int, int, DateTime>(a, b, c);
		}

		private static unsafe void InitializeGroupSummaryPointers()
		{
			groupSummaryPointers = new nint[9];
			// Each value is an unmanaged-style pointer to a static method stored as nint, so the
			// type is lost; whoever reads a slot must cast it back to exactly the signature used
			// here, or the call is undefined.
			groupSummaryPointers[0] = (nint)(delegate*<IGrouping<int, AppUserCurrentUsageDayWise>, int>)(&GetGroupKey);
			groupSummaryPointers[1] = (nint)(delegate*<Func<AppUserCurrentUsageDayWise, int>>)(&GetDurationSelector);
			groupSummaryPointers[2] = (nint)(delegate*<atm>)(&GetInstance);
			// Slots 3 and 6 are never assigned and keep the default zero; entries are told apart
			// only by their position, so moving one changes which method a given index reaches.
			groupSummaryPointers[4] = (nint)(delegate*<IEnumerable<AppUserCurrentUsageDayWise>, Func<AppUserCurrentUsageDayWise, int>, int>)(&SumDuration);
			groupSummaryPointers[5] = (nint)(delegate*<Func<AppUserCurrentUsageDayWise, DateTime>>)(&GetMaxTimestampSelector);
			groupSummaryPointers[7] = (nint)(delegate*<IEnumerable<AppUserCurrentUsageDayWise>, Func<AppUserCurrentUsageDayWise, DateTime>, DateTime>)(&MaxTimestamp);
			groupSummaryPointers[8] = (nint)(delegate*<int, int, DateTime, aj<int, int, DateTime>>)(&CreateSummary);
		}

		private static int GetDuration(AppUserCurrentUsageDayWise a)
		{
			return a.DurationInSecUsage;
		}

		private static unsafe void InitializeDurationPointer()
		{
			durationPointers = new nint[1];
			durationPointers[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, int>)(&GetDuration);
		}

		private static DateTime GetUsageTimestamp(AppUserCurrentUsageDayWise a)
		{
			return a.DtTimestamp;
		}

		private static unsafe void InitializeUsageTimestampPointer()
		{
			usageTimestampPointers = new nint[1];
			usageTimestampPointers[0] = (nint)(delegate*<AppUserCurrentUsageDayWise, DateTime>)(&GetUsageTimestamp);
		}

		private static DateTime GetSummaryTimestamp(aj<int, int, DateTime> a)
		{
			return a.LatestTimestamp;
		}

		private static unsafe void InitializeSummaryTimestampPointer()
		{
			summaryTimestampPointers = new nint[1];
			summaryTimestampPointers[0] = (nint)(delegate*<aj<int, int, DateTime>, DateTime>)(&GetSummaryTimestamp);
		}

		private static utilityConfigure.auo CreateRunningAppMatch()
		{
			return new utilityConfigure.auo();
		}

		private static List<NewRunningApp> GetRunningApps()
		{
			return staticClassApplication.liRunApps;
		}

		/// <summary>
		/// FirstOrDefault returns null when no running app matches, so whatever uses the result has
		/// to allow for a missing process.
		/// </summary>
		private static NewRunningApp FindRunningApp(IEnumerable<NewRunningApp> a, Func<NewRunningApp, bool> b)
		{
			return Enumerable.FirstOrDefault(a, b);
		}

		private static ApplicationCombinedViewModel CreateCombinedViewModel()
		{
			return new ApplicationCombinedViewModel();
		}

		private static string GetExeName(NewRunningApp a)
		{
			return a.exename;
		}

		private static void SetProcessExe(ApplicationCombinedViewModel a, string b)
		{
			a.ProcessExe = b;
		}

		private static void SetProcessExeName(ApplicationCombinedViewModel a, string b)
		{
			a.ProcessExe = b;
		}

		private static string GetCustomName(NewRunningApp a)
		{
			return a.customname;
		}
	}

	private static unsafe void InitializeImageCellPointers()
	{
		// Thirty-two slots, all assigned, one for each step of styling an image cell and checking
		// an entry against the block and allow lists.
		bucketIsMailNewsDisplay = new nint[32];
		bucketIsMailNewsDisplay[0] = (nint)(delegate*<aud>)(&KeyContainerPermissionFlagssetInitialLeaseTime);
		bucketIsMailNewsDisplay[1] = (nint)(delegate*<QueryImageCellStyleEventArgs, object>)(&HostResolvePolicyCrossAppDomainSink);
		bucketIsMailNewsDisplay[2] = (nint)(delegate*<QueryImageCellStyleEventArgs, GridColumn>)(&getParentIndexSerObjectInfoInit);
		bucketIsMailNewsDisplay[3] = (nint)(delegate*<GridColumnBase, string>)(&getIsReEntrantCreateAppDomainLevel);
		bucketIsMailNewsDisplay[4] = (nint)(delegate*<string, string, bool>)(&headLowIsEntered);
		bucketIsMailNewsDisplay[5] = (nint)(delegate*<aud, WebsiteViewModel>)(&ThreadTransferReceiveBindType);
		bucketIsMailNewsDisplay[6] = (nint)(delegate*<WebsiteViewModel, string>)(&SetReturnTypeTrademark);
		bucketIsMailNewsDisplay[7] = (nint)(delegate*<string, bool>)(&LeaseGetValue);
		bucketIsMailNewsDisplay[8] = (nint)(delegate*<string, bool>)(&getObjectUriStructPropertyWriter);
		bucketIsMailNewsDisplay[9] = (nint)(delegate*<Process>)(&SetByteIsCreated);
		bucketIsMailNewsDisplay[10] = (nint)(delegate*<Process, long>)(&AddBinaryChange);
		bucketIsMailNewsDisplay[11] = (nint)(delegate*<string, Image>)(&GetEnumUnderlyingTypeAuthenticationMethod);
		bucketIsMailNewsDisplay[12] = (nint)(delegate*<Image, int, int, Image>)(&GetTokenForsetSign);
		bucketIsMailNewsDisplay[13] = (nint)(delegate*<IDisposable, void>)(&SetActorAsReferenceWhenCopyingClaimsIdentityFUNCFLAGFUIDEFAULT);
		bucketIsMailNewsDisplay[14] = (nint)(delegate*<Bitmap>)(&StringToLongGetArrayMethod);
		bucketIsMailNewsDisplay[15] = (nint)(delegate*<Image, int, int, Image>)(&UTFMarshalerCModReqd);
		bucketIsMailNewsDisplay[16] = (nint)(delegate*<IDisposable, void>)(&LogicalCallContextgetDateTime);
		bucketIsMailNewsDisplay[17] = (nint)(delegate*<QueryImageCellStyleEventArgs, Image, void>)(&SystemXDecodeHexString);
		bucketIsMailNewsDisplay[18] = (nint)(delegate*<QueryImageCellStyleEventArgs, System.Windows.Forms.ImageLayout, void>)(&LockTypeIDisposable);
		bucketIsMailNewsDisplay[19] = (nint)(delegate*<string>)(&SystemBinaryCrossAppDomainMap);
		bucketIsMailNewsDisplay[20] = (nint)(delegate*<QueryImageCellStyleEventArgs, string, void>)(&IsSurrogateIMapViewToIReadOnlyDictionaryAdapter);
		bucketIsMailNewsDisplay[21] = (nint)(delegate*<Image, int, int, Image>)(&EnumAssembliesFlagsStateMachineAttribute);
		bucketIsMailNewsDisplay[22] = (nint)(delegate*<List<BlackList>>)(&OnDeserializedDateSeparator);
		bucketIsMailNewsDisplay[23] = (nint)(delegate*<object, nint, Func<BlackList, bool>>)(&IsCreatedGetRuntimeBaseDefinition);
		bucketIsMailNewsDisplay[24] = (nint)(delegate*<IEnumerable<BlackList>, Func<BlackList, bool>, bool>)(&SecurityContextDisableFlowUserApplicationTrusts);
		bucketIsMailNewsDisplay[25] = (nint)(delegate*<GridColumnBase, bool, void>)(&EnumAssembliesFlagsgetUserApplicationTrusts);
		bucketIsMailNewsDisplay[26] = (nint)(delegate*<Bitmap>)(&MessageSmugglerStubHelpers);
		bucketIsMailNewsDisplay[27] = (nint)(delegate*<Bitmap>)(&IncrementReferenceCountToBoolean);
		bucketIsMailNewsDisplay[28] = (nint)(delegate*<QueryImageCellStyleEventArgs, Image, void>)(&CallvirtgetReplacementFallback);
		bucketIsMailNewsDisplay[29] = (nint)(delegate*<List<WhiteList>>)(&TotalDaysSyncSortedList);
		bucketIsMailNewsDisplay[30] = (nint)(delegate*<object, nint, Func<WhiteList, bool>>)(&IFormatterConverterRegistryTimeZoneInformation);
		bucketIsMailNewsDisplay[31] = (nint)(delegate*<IEnumerable<WhiteList>, Func<WhiteList, bool>, bool>)(&PermissionTokenKeyComparerGetFactorySuppliedEvidence);
	}

	private static Columns GetGridColumns(SfDataGrid a)
	{
		return a.Columns;
	}

	private static void ClearColumns(Collection<GridColumn> a)
	{
		// Clearing removes every column, including any the designer added, so the columns added
		// afterwards are the only ones shown.
		a.Clear();
	}

	private static void SetAutoGenerateColumns(SfDataGrid a, bool b)
	{
		// Automatic column generation has to be off, or the grid would add one column per public
		// property of the bound item next to the columns built by hand.
		a.AutoGenerateColumns = b;
	}

	private static void SetAllowResizingColumns(SfDataGrid a, bool b)
	{
		a.AllowResizingColumns = b;
	}

	private static void SetAllowResizingHiddenColumns(SfDataGrid a, bool b)
	{
		a.AllowResizingHiddenColumns = b;
	}

	private static void SetAllowSorting(SfDataGrid a, bool b)
	{
		a.AllowSorting = b;
	}

	private static void SetAllowFiltering(SfDataGrid a, bool b)
	{
		a.AllowFiltering = b;
	}

	private static void SetAllowDeleting(SfDataGrid a, bool b)
	{
		a.AllowDeleting = b;
	}

	private static void SetAllowEditing(SfDataGrid a, bool b)
	{
		a.AllowEditing = b;
	}

	private static void SetEnableDataVirtualization(SfDataGrid a, bool b)
	{
		// The bool passed in decides whether rows are created on demand; this only forwards it.
		a.EnableDataVirtualization = b;
	}

	private static GridImageColumn CreateImageColumn()
	{
		return new GridImageColumn();
	}

	private static void SetImageColumnMappingName(GridColumnBase a, string b)
	{
		a.MappingName = b;
	}

	private static void SetMaximumWidth(GridColumnBase a, double b)
	{
		// MaximumWidth is in pixels and caps only how wide the column may grow; it does not set
		// the starting width.
		a.MaximumWidth = b;
	}

	private static void SetImageColumnHeaderText(GridColumnBase a, string b)
	{
		a.HeaderText = b;
	}

	private static void SetImageLayout(GridImageColumn a, System.Windows.Forms.ImageLayout b)
	{
		// ImageLayout takes the WinForms enum, so Stretch or Zoom change how an image that does
		// not match the cell size is drawn.
		a.ImageLayout = b;
	}

	private static void AddImageColumn(Collection<GridColumn> a, GridColumn b)
	{
		a.Add(b);
	}

	private static GridTextColumn CreateTextColumn()
	{
		return new GridTextColumn();
	}

	private static void SetTextColumnMappingName(GridColumnBase a, string b)
	{
		a.MappingName = b;
	}

	private static void SetTextColumnHeaderText(GridColumnBase a, string b)
	{
		a.HeaderText = b;
	}

	private static void AddTextColumn(Collection<GridColumn> a, GridColumn b)
	{
		a.Add(b);
	}

	private static void SetShowToolTip(SfDataGrid a, bool b)
	{
		a.ShowToolTip = b;
	}

	private static SortComparers GetSortComparers(SfDataGrid a)
	{
		return a.SortComparers;
	}

	private static SortComparer CreateSortComparer()
	{
		return new SortComparer();
	}

	private static void SetSortPropertyName(SortComparer a, string b)
	{
		// PropertyName has to match the bound property name exactly, including case; a comparer
		// registered under a name that matches no column is never used.
		a.PropertyName = b;
	}

	private static WebsiteViewModel_DtTimestampDisplay CreateTimestampDisplayComparer()
	{
		return new WebsiteViewModel_DtTimestampDisplay();
	}

	private static void SetTimestampComparer(SortComparer a, IComparer<object> b)
	{
		// The comparer takes the place of the default ordering for that property, so the timestamp
		// column sorts by the comparer's rule instead of by its display text.
		a.Comparer = b;
	}

	private static void AddSortComparer(Collection<SortComparer> a, SortComparer b)
	{
		a.Add(b);
	}

	private static WebsiteViewModel_DurationInSecDisplay CreateDurationDisplayComparer()
	{
		return new WebsiteViewModel_DurationInSecDisplay();
	}

	private static void SetDurationComparer(SortComparer a, IComparer<object> b)
	{
		// The duration comparer is registered separately from the timestamp comparer; each
		// SortComparer holds one property and one comparer.
		a.Comparer = b;
	}

	private static QueryImageCellStyleEventHandler GetQueryImageCellStyleHandler()
	{
		// Returns a handler cached in a static field, so every grid set up through this path
		// shares the same instance.
		return atl.kwu;
	}

	private static void AddQueryImageCellStyleHandler(SfDataGrid a, QueryImageCellStyleEventHandler b)
	{
		// Using += adds the handler once per call; running the setup twice on the same grid styles
		// each image cell twice, and clearing the columns does not remove it.
		a.QueryImageCellStyle += b;
	}

	private static CellClickEventHandler GetCellClickHandler()
	{
		return atl.kwv;
	}

	private static void AddCellClickHandler(SfDataGrid a, CellClickEventHandler b)
	{
		// The same rule applies here: repeated setup adds another click handler each time, so one
		// click runs it more than once.
		a.CellClick += b;
	}

	private static unsafe void InitializeGridSetupPointers()
	{
		// Slots 30 and 33 are never assigned and keep the default zero. The remaining entries
		// follow the order in which the grid is set up: columns cleared, behaviour flags set,
		// image and text columns added, sort comparers registered, then handlers attached.
		RuntimeMethodHandleInternalFromHandle = new nint[35];
		RuntimeMethodHandleInternalFromHandle[0] = (nint)(delegate*<SfDataGrid, Columns>)(&GetGridColumns);
		RuntimeMethodHandleInternalFromHandle[1] = (nint)(delegate*<Collection<GridColumn>, void>)(&ClearColumns);
		RuntimeMethodHandleInternalFromHandle[2] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAutoGenerateColumns);
		RuntimeMethodHandleInternalFromHandle[3] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingColumns);
		RuntimeMethodHandleInternalFromHandle[4] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowResizingHiddenColumns);
		RuntimeMethodHandleInternalFromHandle[5] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowSorting);
		RuntimeMethodHandleInternalFromHandle[6] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowFiltering);
		RuntimeMethodHandleInternalFromHandle[7] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowDeleting);
		RuntimeMethodHandleInternalFromHandle[8] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetAllowEditing);
		RuntimeMethodHandleInternalFromHandle[9] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetEnableDataVirtualization);
		RuntimeMethodHandleInternalFromHandle[10] = (nint)(delegate*<GridImageColumn>)(&CreateImageColumn);
		RuntimeMethodHandleInternalFromHandle[11] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnMappingName);
		RuntimeMethodHandleInternalFromHandle[12] = (nint)(delegate*<GridColumnBase, double, void>)(&SetMaximumWidth);
		RuntimeMethodHandleInternalFromHandle[13] = (nint)(delegate*<GridColumnBase, string, void>)(&SetImageColumnHeaderText);
		RuntimeMethodHandleInternalFromHandle[14] = (nint)(delegate*<GridImageColumn, System.Windows.Forms.ImageLayout, void>)(&SetImageLayout);
		RuntimeMethodHandleInternalFromHandle[15] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddImageColumn);
		RuntimeMethodHandleInternalFromHandle[16] = (nint)(delegate*<GridTextColumn>)(&CreateTextColumn);
		RuntimeMethodHandleInternalFromHandle[17] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnMappingName);
		RuntimeMethodHandleInternalFromHandle[18] = (nint)(delegate*<GridColumnBase, string, void>)(&SetTextColumnHeaderText);
		RuntimeMethodHandleInternalFromHandle[19] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)(&AddTextColumn);
		RuntimeMethodHandleInternalFromHandle[20] = (nint)(delegate*<SfDataGrid, bool, void>)(&SetShowToolTip);
		RuntimeMethodHandleInternalFromHandle[21] = (nint)(delegate*<SfDataGrid, SortComparers>)(&GetSortComparers);
		RuntimeMethodHandleInternalFromHandle[22] = (nint)(delegate*<SortComparer>)(&CreateSortComparer);
		RuntimeMethodHandleInternalFromHandle[23] = (nint)(delegate*<SortComparer, string, void>)(&SetSortPropertyName);
		RuntimeMethodHandleInternalFromHandle[24] = (nint)(delegate*<WebsiteViewModel_DtTimestampDisplay>)(&CreateTimestampDisplayComparer);
		RuntimeMethodHandleInternalFromHandle[25] = (nint)(delegate*<SortComparer, IComparer<object>, void>)(&SetTimestampComparer);
		RuntimeMethodHandleInternalFromHandle[26] = (nint)(delegate*<Collection<SortComparer>, SortComparer, void>)(&AddSortComparer);
		RuntimeMethodHandleInternalFromHandle[27] = (nint)(delegate*<WebsiteViewModel_DurationInSecDisplay>)(&CreateDurationDisplayComparer);
		RuntimeMethodHandleInternalFromHandle[28] = (nint)(delegate*<SortComparer, IComparer<object>, void>)(&SetDurationComparer);
		RuntimeMethodHandleInternalFromHandle[29] = (nint)(delegate*<QueryImageCellStyleEventHandler>)(&GetQueryImageCellStyleHandler);
		RuntimeMethodHandleInternalFromHandle[31] = (nint)(delegate*<SfDataGrid, QueryImageCellStyleEventHandler, void>)(&AddQueryImageCellStyleHandler);
		RuntimeMethodHandleInternalFromHandle[32] = (nint)(delegate*<CellClickEventHandler>)(&GetCellClickHandler);
		RuntimeMethodHandleInternalFromHandle[34] = (nint)(delegate*<SfDataGrid, CellClickEventHandler, void>)(&AddCellClickHandler);
	}

	private static aue CreateBackgroundClosure()
	{
		return new aue();
	}

	private static global::System.Threading.Tasks.Task RunTask(Action a)
	{
		// Task.Run queues the action on the thread pool and returns at once. An exception thrown
		// by the action is stored on the returned task and is only seen if that task is awaited or
		// its Exception is read.
		return global::System.Threading.Tasks.Task.Run(a);
	}

	private static unsafe void InitializeTaskPointers()
	{
		// Slot 1 is never assigned and keeps the default zero; the closure is created at slot 0
		// before the action is run through slot 2.
		getCalendarWeekRuleArchive = new nint[3];
		getCalendarWeekRuleArchive[0] = (nint)(delegate*<aue>)(&CreateBackgroundClosure);
		getCalendarWeekRuleArchive[2] = (nint)(delegate*<Action, global::System.Threading.Tasks.Task>)(&RunTask);
	}
}
