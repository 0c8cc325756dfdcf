/*
 * Builds static tables of function pointers to small wrapper methods that set up a Syncfusion
 * SfDataGrid of applications or domains, load and resize their icons, filter the grid view and
 * start background tasks. Each table method allocates an nint array and stores the address of each
 * wrapper in it, cast to that wrapper's exact function pointer signature. It then assigns the
 * array to a static field of this partial class, so other code can reach a wrapper by slot index.
 * Each wrapper does one step, such as reading an event's record or column, comparing mapping
 * names, loading an icon from disk or embedded resources, setting cell image and text, or reading
 * the process's private memory. A table field holds these addresses only after its builder method
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.Properties;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.DTO;

public static partial class utilityConfigure
{
    /// <summary>
    /// Fills the 37-slot grid setup table. By signature, slots 0–9 act on the grid and its column
    /// collection, 10–21 create, configure and add image and text columns, 22–33 build sort
    /// comparers and attach custom comparer instances, and 34–36 create and attach a
    /// QueryImageCellStyle handler. Slot order is the only link between an index and its method, so
    /// inserting or reordering entries shifts what every later index calls.
    /// </summary>
    private static unsafe void RemoveTypeInternalFE()
    {
        // The length must match the highest slot assigned below plus one; assigning past index 36
        // would throw IndexOutOfRangeException while the table is built.
        var array = new nint[37];
        
        // Taking the address of a static method into a function pointer type only compiles when
        // the parameter and return types match the cast, so changing a wrapper's signature means
        // changing its cast here too.
        array[0] = (nint)(delegate*<SfDataGrid, Columns>)&DependentOSMetadataSupportUrlNestedFamORAssem;
        array[1] = (nint)(delegate*<Collection<GridColumn>, void>)&setDelegategetCurrentLeaseTime;
        array[2] = (nint)(delegate*<SfDataGrid, bool, void>)&getRootChangeNamedPermissionSet;
        array[3] = (nint)(delegate*<SfDataGrid, bool, void>)&getRestEnumByteTypeInfo;
        array[4] = (nint)(delegate*<SfDataGrid, bool, void>)&AsinAuthenticatedUserSid;
        array[5] = (nint)(delegate*<SfDataGrid, bool, void>)&MdaCMSSECTIONIDEVENTSECTION;
        array[6] = (nint)(delegate*<SfDataGrid, bool, void>)&cPropertiesToTestOFFSETUNKNOWN;
        array[7] = (nint)(delegate*<SfDataGrid, bool, void>)&WrapNonExceptionThrowsIsContextful;
        array[8] = (nint)(delegate*<SfDataGrid, bool, void>)&ConfigNodeSubTypeIContributeClientContextSink;
        array[9] = (nint)(delegate*<SfDataGrid, bool, void>)&ToTupleAsyncTaskCache;
        array[10] = (nint)(delegate*<GridImageColumn>)&ProcessorCountJava;
        array[11] = (nint)(delegate*<GridColumnBase, string, void>)&FUNCFLAGFHIDDENQueryInterface;
        array[12] = (nint)(delegate*<GridColumnBase, double, void>)&ObjmodelVTSTREAM;
        array[13] = (nint)(delegate*<GridColumnBase, string, void>)&getCanBeCanceledGetObjectData;
        array[14] = (nint)(delegate*<GridImageColumn, ImageLayout, void>)&getStackBehaviourPopDXDSN;
        array[15] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)&SetMinThreadsLibrary;
        array[16] = (nint)(delegate*<GridTextColumn>)&POLICYSETAUDITREQUIREMENTSgetInnerException;
        array[17] = (nint)(delegate*<GridColumnBase, string, void>)&ActivateGetVarCustData;
        array[18] = (nint)(delegate*<string, string>)&SetServerIdentityXmlNamespaceEncoder;
        array[19] = (nint)(delegate*<GridColumnBase, string, void>)&DefinitionToTextBufferLoadModule;
        array[20] = (nint)(delegate*<GridColumnBase, double, void>)&AsCyConstArray;
        array[21] = (nint)(delegate*<Collection<GridColumn>, GridColumn, void>)&IsMethodDefTranslate;
        array[22] = (nint)(delegate*<SfDataGrid, SortComparers>)&getFormatProviderSymmetricAlgorithm;
        array[23] = (nint)(delegate*<SortComparer>)&DisableEventILogicalThreadAffinative;
        array[24] = (nint)(delegate*<SortComparer, string, void>)&RSABackground;
        array[25] = (nint)(delegate*<DurationInSecsDisplayComparerWITH>)&AptcaThreadPoolGlobals;
        array[26] = (nint)(delegate*<SortComparer, IComparer<object>, void>)&WaitTimeoutgetRenewalTime;
        array[27] = (nint)(delegate*<Collection<SortComparer>, SortComparer, void>)&setDefaultThreadCurrentUICultureGetAccessRules;
        array[28] = (nint)(delegate*<DurationRestrictionInSecsDisplayComparerWITH>)&getNextSinkgetDays;
        array[29] = (nint)(delegate*<SortComparer, IComparer<object>, void>)&getPlatformRightToLeftOverride;
        array[30] = (nint)(delegate*<TimeRemainingInSecsDisplayComparerWITH>)&ParseDisplayNameReflectionOnly;
        array[31] = (nint)(delegate*<SortComparer, IComparer<object>, void>)&DESCKINDTYPECOMPCompressed;
        array[32] = (nint)(delegate*<LastActiveDisplayComparerWITH>)&GetHandleRemainder;
        array[33] = (nint)(delegate*<SortComparer, IComparer<object>, void>)&getRestrictedMemberAccessMacro;
        array[34] = (nint)(delegate*<QueryImageCellStyleEventHandler>)&GenerateReferenceKeyProcessorArchitectureARM;
        // This slot takes a target object and a method address, the same pair a delegate
        // constructor takes, and yields an event handler.
        array[35] = (nint)(delegate*<object, nint, QueryImageCellStyleEventHandler>)&ToTitleCaseAccountOperator;
        array[36] = (nint)(delegate*<SfDataGrid, QueryImageCellStyleEventHandler, void>)&DivideByZeroExceptionLockCookie;
        // The field is assigned only after every slot is filled, so it never refers to a partly
        // filled table.
        NumSpaceAssemblyConfigurationAttribute = array;
    }

    /// <summary>
    /// Returns the data object of the row whose image cell is being styled.
    /// </summary>
    private static object DelayLoadClientChannelEntryShift(QueryImageCellStyleEventArgs e)
    {
        return e.Record;
    }

    /// <summary>
    /// Returns the grid column of the cell being styled.
    /// </summary>
    private static GridColumn IdentificationBindToObject(QueryImageCellStyleEventArgs e)
    {
        return e.Column;
    }

    /// <summary>
    /// MappingName is the property name the column binds to, so comparing it with a string tells a
    /// caller which column a cell belongs to.
    /// </summary>
    private static string SemaphoreFullExceptionMethodImplAttributes(GridColumnBase column)
    {
        return column.MappingName;
    }

    /// <summary>
    /// The string == operator compares ordinally and case-sensitively; two nulls compare equal and
    /// null against any non-null string is false, so no null check is needed first.
    /// </summary>
    private static bool NewEnumMngdHiddenLengthArrayMarshaler(string left, string right)
    {
        return left == right;
    }

    private static string getDeclaredPropertiesAbstract(ApplicationCombinedViewModel model)
    {
        return model.ProcessIcon;
    }

    /// <summary>
    /// True for null as well as a zero-length string, so one test covers both forms of a missing
    /// value.
    /// </summary>
    private static bool getExceptionTypeTokenMinSize(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    private static bool getCompatibleFrameworksDatawMajorVerNum(string path)
    {
        return UtilityCl.ImageExits(path);
    }

    /// <summary>
    /// Image.FromFile keeps the file open until the returned image is disposed, so the image should
    /// reach one of the Dispose wrappers after use; a missing file raises FileNotFoundException and
    /// an unreadable image format raises OutOfMemoryException.
    /// </summary>
    private static Image XdrPrimitiveEuropeanNumber(string path)
    {
        return Image.FromFile(path);
    }

    /// <summary>
    /// Forwards to ResizeAndPadImage with the requested target size; two other forwarders in this
    /// file have the same body.
    /// </summary>
    private static Image CurrentPrincipalAtIdrefs(Image image, int width, int height)
    {
        return ResizeAndPadImage(image, width, height);
    }

    /// <summary>
    /// Disposes whatever it is given; for an Image from Image.FromFile this releases the file and
    /// its GDI+ handle.
    /// </summary>
    private static void VisibleOnlyGetObjectForNativeVariant(IDisposable disposable)
    {
        disposable.Dispose();
    }

    private static string FormatFullInstGetDefaultReader(ApplicationCombinedViewModel model)
    {
        return model.ProcessExe;
    }

    private static string UseDigitPrefixInTokensIsEnum(ref ProcessNames name)
    {
        return name.ToString();
    }

    /// <summary>
    /// This getter and the others down to the defaultIcon getter each return one embedded bitmap
    /// from the project's Resources class, one per slot.
    /// </summary>
    private static Bitmap NotHandledInProcessHandler()
    {
        return Resources.youtube;
    }

    private static Image getEnglishNameSecurityControlPrincipal(Image image, int width, int height)
    {
        return ResizeAndPadImage(image, width, height);
    }

    private static void UnsafeLoadFromThrowOnUnmappableChar(IDisposable disposable)
    {
        disposable.Dispose();
    }

    private static Bitmap ImportantOemClear()
    {
        return Resources.whatsapp;
    }

    private static Bitmap HardwareDeviceBinaryMethodReturnMessage()
    {
        return Resources.instagram;
    }

    private static Bitmap SetAsNULLReportEvent()
    {
        return Resources.facebook;
    }

    private static Bitmap DefineEnumJaggedOffset()
    {
        return Resources.snapchat;
    }

    private static Bitmap setDelegateL()
    {
        return Resources.reddit;
    }

    private static Bitmap ITrackingHandlerMarshalDirectiveException()
    {
        return Resources.pintrest;
    }

    private static Bitmap AssemblyFormatcVars()
    {
        return Resources.netflix;
    }

    private static Bitmap RuntimeWrappedExceptionActualValue()
    {
        return Resources.tiktok;
    }

    private static Bitmap CdeclStructuralComparer()
    {
        return Resources.jiohotstar;
    }

    private static Bitmap ReadWriteSubTreeTaskExceptionHolder()
    {
        return Resources.twitch;
    }

    private static Bitmap ResolveMatchingCodeGroupsOnlyOnRanToCompletion()
    {
        return Resources.roblox;
    }

    private static Bitmap ExcludegetNoPrompt()
    {
        return Resources.twitter;
    }

    private static Bitmap UnknownsetAppDomainInitializer()
    {
        return Resources.linkedin;
    }

    private static Bitmap DefineTypeConcurrentStackFastPushFailed()
    {
        return Resources.telegram;
    }

    private static Bitmap setEmbeddedReferenceAssemblyAttribute()
    {
        return Resources.defaultIcon;
    }

    /// <summary>
    /// Setting e.Image supplies the picture the grid draws in this image cell; image, layout and
    /// text each have their own setter so each can sit in its own slot.
    /// </summary>
    private static void getHasElementTypeStringSerializer(QueryImageCellStyleEventArgs e, Image image)
    {
        e.Image = image;
    }

    /// <summary>
    /// ImageLayout decides how the image fits the cell bounds, for example centered, stretched or
    /// zoomed.
    /// </summary>
    private static void NormalizeFReverseBind(QueryImageCellStyleEventArgs e, ImageLayout layout)
    {
        e.ImageLayout = layout;
    }

    private static string IsContainerReturnParameter()
    {
        return string.Empty;
    }

    /// <summary>
    /// Overrides the text the cell shows for this query.
    /// </summary>
    private static void ByRefcFileNameeFixedBuffer(QueryImageCellStyleEventArgs e, string text)
    {
        e.DisplayText = text;
    }

    private static Image ThreadPoolWorkQueueThreadLocalsThreadingModel(Image image, int width, int height)
    {
        return ResizeAndPadImage(image, width, height);
    }

    /// <summary>
    /// Bitmap(int, int) creates a 32bpp ARGB bitmap, so the transparent clear below gives a real
    /// alpha channel around whatever is drawn.
    /// </summary>
    private static Bitmap CreatePadBitmap(int width, int height)
    {
        return new Bitmap(width, height);
    }

    /// <summary>
    /// The Graphics draws onto the given image and holds a GDI+ handle until it is passed to a
    /// Dispose wrapper.
    /// </summary>
    private static Graphics GraphicsFromPadImage(Image image)
    {
        return Graphics.FromImage(image);
    }

    /// <summary>
    /// Transparent, so any area of the new bitmap not covered by the drawn image stays see-through
    /// rather than black.
    /// </summary>
    private static Color PadBackgroundColor()
    {
        return Color.Transparent;
    }

    private static void ClearPadGraphics(Graphics graphics, Color color)
    {
        graphics.Clear(color);
    }

    /// <summary>
    /// The caller's interpolation mode sets resampling quality; higher-quality modes such as
    /// HighQualityBicubic cost more time per draw.
    /// </summary>
    private static void SetPadInterpolationMode(Graphics graphics, InterpolationMode mode)
    {
        graphics.InterpolationMode = mode;
    }

    private static int GetPadSourceWidth(Image image)
    {
        return image.Width;
    }

    private static int GetPadSourceHeight(Image image)
    {
        return image.Height;
    }

    /// <summary>
    /// These two read the same properties as GetPadSourceWidth and GetPadSourceHeight; they differ
    /// only in the slot they occupy.
    /// </summary>
    private static int GetPadImageWidth(Image image)
    {
        return image.Width;
    }

    private static int GetPadImageHeight(Image image)
    {
        return image.Height;
    }

    /// <summary>
    /// Returns the smaller of two ratios: for a 32×32 target and a 64×128 source the ratios are
    /// 32/64 = 0.5 and 32/128 = 0.25, and 0.25 is the factor at which both sides fit (16×32).
    /// </summary>
    private static float MinPadScale(float first, float second)
    {
        return Math.Min(first, second);
    }

    /// <summary>
    /// Draws the image stretched into the rectangle at (x, y); where the image lands inside the
    /// bitmap depends only on the x and y passed, for example (32 − 16) / 2 = 8 to center a
    /// 16-pixel-wide image in a 32-pixel bitmap.
    /// </summary>
    private static void DrawPaddedImage(Graphics graphics, Image image, int x, int y, int width, int height)
    {
        graphics.DrawImage(image, x, y, width, height);
    }

    private static void DisposePadResource(IDisposable disposable)
    {
        disposable.Dispose();
    }

    /// <summary>
    /// Fills the 12-slot padding table in this order: create bitmap, get Graphics, background
    /// colour, clear, interpolation mode, four size reads, min scale, draw, dispose. Moving an
    /// entry changes what its index calls.
    /// </summary>
    private static unsafe void getFaultCodeSort()
    {
        var array = new nint[12];
        
        array[0] = (nint)(delegate*<int, int, Bitmap>)&CreatePadBitmap;
        array[1] = (nint)(delegate*<Image, Graphics>)&GraphicsFromPadImage;
        array[2] = (nint)(delegate*<Color>)&PadBackgroundColor;
        array[3] = (nint)(delegate*<Graphics, Color, void>)&ClearPadGraphics;
        array[4] = (nint)(delegate*<Graphics, InterpolationMode, void>)&SetPadInterpolationMode;
        array[5] = (nint)(delegate*<Image, int>)&GetPadSourceWidth;
        array[6] = (nint)(delegate*<Image, int>)&GetPadSourceHeight;
        array[7] = (nint)(delegate*<Image, int>)&GetPadImageWidth;
        array[8] = (nint)(delegate*<Image, int>)&GetPadImageHeight;
        array[9] = (nint)(delegate*<float, float, float>)&MinPadScale;
        array[10] = (nint)(delegate*<Graphics, Image, int, int, int, int, void>)&DrawPaddedImage;
        array[11] = (nint)(delegate*<IDisposable, void>)&DisposePadResource;
        DependentOSMetadataMajorVersiongetIsPrivate = array;
    }

    /// <summary>
    /// A second set of resize helpers whose bodies match the padding ones; only their slot order in
    /// HasDefaultfunckind differs.
    /// </summary>
    private static int GetScaleSourceWidth(Image image)
    {
        return image.Width;
    }

    private static int GetScaleSourceHeight(Image image)
    {
        return image.Height;
    }

    private static float MinScale(float first, float second)
    {
        return Math.Min(first, second);
    }

    private static int GetScaleImageWidth(Image image)
    {
        return image.Width;
    }

    private static int GetScaleImageHeight(Image image)
    {
        return image.Height;
    }

    private static Bitmap CreateScaleBitmap(int width, int height)
    {
        return new Bitmap(width, height);
    }

    private static Graphics GraphicsFromScaleImage(Image image)
    {
        return Graphics.FromImage(image);
    }

    private static Color ScaleBackgroundColor()
    {
        return Color.Transparent;
    }

    private static void ClearScaleGraphics(Graphics graphics, Color color)
    {
        graphics.Clear(color);
    }

    private static void SetScaleInterpolationMode(Graphics graphics, InterpolationMode mode)
    {
        graphics.InterpolationMode = mode;
    }

    private static void DrawScaledImage(Graphics graphics, Image image, int x, int y, int width, int height)
    {
        graphics.DrawImage(image, x, y, width, height);
    }

    private static void DisposeScaleResource(IDisposable disposable)
    {
        disposable.Dispose();
    }

    /// <summary>
    /// Here the four size reads and the min scale take slots 0–4 and bitmap creation moves to slot
    /// 5, so this table and the padding table are not interchangeable by index even though their
    /// methods do the same work.
    /// </summary>
    private static unsafe void HasDefaultfunckind()
    {
        var array = new nint[12];
        
        array[0] = (nint)(delegate*<Image, int>)&GetScaleSourceWidth;
        array[1] = (nint)(delegate*<Image, int>)&GetScaleSourceHeight;
        array[2] = (nint)(delegate*<float, float, float>)&MinScale;
        array[3] = (nint)(delegate*<Image, int>)&GetScaleImageWidth;
        array[4] = (nint)(delegate*<Image, int>)&GetScaleImageHeight;
        array[5] = (nint)(delegate*<int, int, Bitmap>)&CreateScaleBitmap;
        array[6] = (nint)(delegate*<Image, Graphics>)&GraphicsFromScaleImage;
        array[7] = (nint)(delegate*<Color>)&ScaleBackgroundColor;
        array[8] = (nint)(delegate*<Graphics, Color, void>)&ClearScaleGraphics;
        array[9] = (nint)(delegate*<Graphics, InterpolationMode, void>)&SetScaleInterpolationMode;
        array[10] = (nint)(delegate*<Graphics, Image, int, int, int, int, void>)&DrawScaledImage;
        array[11] = (nint)(delegate*<IDisposable, void>)&DisposeScaleResource;
        ParsingInfoCreateActContextParametersSource = array;
    }

    /// <summary>
    /// Same record, column and mapping-name accessors as near the top of the file, so they can be
    /// placed as separate entries.
    /// </summary>
    private static object IsSubclassOfpvReserved(QueryImageCellStyleEventArgs e)
    {
        return e.Record;
    }

    private static GridColumn getIsFamilyAndAssemblySystemAclAutoInheritRequired(QueryImageCellStyleEventArgs e)
    {
        return e.Column;
    }

    private static string AsDispatchgetLocalPath(GridColumnBase column)
    {
        return column.MappingName;
    }

    /// <summary>
    /// A plain == test: ordinal, case-sensitive and null-tolerant like the other equality wrappers.
    /// </summary>
    private static bool DefaultDllImportSearchPathsAttributeOrdinalIgnoreCase(string left, string right)
    {
        return left == right;
    }

    private static string SingleTypeInfoManifestFormats(ApplicationCombinedViewModel model)
    {
        return model.ProcessExe;
    }

    private static string getObjectNameDiscretionaryAclUntrusted(ref ProcessNames name)
    {
        return name.ToString();
    }

    private static Bitmap RegisterInteropXmlElementINVOCATIONFLAGSINITIALIZED()
    {
        return Resources.youtube;
    }

    private static void MobilePhoneEnumConnections(QueryImageCellStyleEventArgs e, Image image)
    {
        e.Image = image;
    }

    private static void ActivationArgumentsView(QueryImageCellStyleEventArgs e, ImageLayout layout)
    {
        e.ImageLayout = layout;
    }

    private static void NoResourceLookupConsoleCancelEventHandler(QueryImageCellStyleEventArgs e, string text)
    {
        e.DisplayText = text;
    }

    private static Bitmap SingleArrayTypeInfogetParameter()
    {
        return Resources.whatsapp;
    }

    private static Bitmap getActivityOptionsgetBindingRedirects()
    {
        return Resources.instagram;
    }

    private static Bitmap OverlappedsetUsageAllowed()
    {
        return Resources.facebook;
    }

    private static Bitmap NoZoneFirstDay()
    {
        return Resources.snapchat;
    }

    private static Bitmap CategoryMembershipDataDescriptionInternalArrayTypeE()
    {
        return Resources.reddit;
    }

    private static Bitmap PadLeftProperty()
    {
        return Resources.pintrest;
    }

    private static Bitmap VARFLAGFUIDEFAULTLeapYear()
    {
        return Resources.netflix;
    }

    private static Bitmap STORECATEGORYCMSFILEWRITABLETYPENOTWRITABLE()
    {
        return Resources.tiktok;
    }

    private static Bitmap CurrentConfigOwnerDefaulted()
    {
        return Resources.jiohotstar;
    }

    private static Bitmap getExclusiveSchedulerSoapDay()
    {
        return Resources.twitch;
    }

    private static Bitmap IAsyncLocalSecuritySerialization()
    {
        return Resources.roblox;
    }

    private static Bitmap RectangularOffsetClaimsPrincipalSelector()
    {
        return Resources.twitter;
    }

    private static Bitmap GetAccessControlOptional()
    {
        return Resources.linkedin;
    }

    private static Bitmap EnterpriseSecureStringToBSTR()
    {
        return Resources.telegram;
    }

    private static string FileBasedResourceGrovelerCanTransformMultipleBlocks(ApplicationCombinedViewModel model)
    {
        return model.ProcessIcon;
    }

    /// <summary>
    /// The inverse of the equality wrappers: true when the strings differ, including when exactly
    /// one of them is null.
    /// </summary>
    private static bool AssemblyReferenceDependentAssemblyHashValueSizegetIsPrivate(string left, string right)
    {
        return left != right;
    }

    private static bool getBigEndianUnicodeIntern(string path)
    {
        return UtilityCl.ImageExits(path);
    }

    private static string setCurrentCulturegetIV(ApplicationCombinedViewModel model)
    {
        return model.ProcessIcon;
    }

    private static Image IDispatchImplTypegetMemberInfo(string path)
    {
        return Image.FromFile(path);
    }

    private static void UnlockExecuteWorkItem(QueryImageCellStyleEventArgs e, Image image)
    {
        e.Image = image;
    }

    private static Bitmap VTUSERDEFINEDXMLSpace()
    {
        return Resources.defaultIcon;
    }

    /// <summary>
    /// Pairs with the Max below: taking Max of width and height gives the longer side, for example
    /// 48 for a 48×32 image.
    /// </summary>
    private static int ProduceLegacyHmacValuesgetObserved(Image image)
    {
        return image.Width;
    }

    /// <summary>
    /// Returns the larger of the two values; equal inputs return that same value.
    /// </summary>
    private static int GetAllParamCustDataaddResourceResolve(int first, int second)
    {
        return Math.Max(first, second);
    }

    private static int FORMATFLAGSgetAttributeString(Image image)
    {
        return image.Height;
    }

    /// <summary>
    /// Returns the Size boxed as object; a caller must unbox it back to Size before passing it to
    /// TypeRequiresRegistrationTBStr.
    /// </summary>
    private static object DeleteKeysetCMSHASHDIGESTMETHODSHA(int width, int height)
    {
        return new Size(width, height);
    }

    /// <summary>
    /// Bitmap(Image, Size) draws the source scaled to exactly that size without keeping aspect
    /// ratio, so a square size built from the longer side stretches a 48×32 source to 48×48.
    /// </summary>
    private static Bitmap TypeRequiresRegistrationTBStr(Image image, Size size)
    {
        return new Bitmap(image, size);
    }

    private static void OutTypeMaskFileAttributes(IDisposable disposable)
    {
        disposable.Dispose();
    }

    /// <summary>
    /// Creates a new auk instance, the object-typed value NewBackgroundAction can take as its
    /// target.
    /// </summary>
    private static utilityConfigure.auk NewBackgroundState()
    {
        return new utilityConfigure.auk();
    }

    /// <summary>
    /// Calls Action's constructor through reflection with a target and a method address, the two
    /// arguments delegate constructors take; the address must point to a method with no parameters
    /// and no return value, bound to target when it is an instance method.
    /// </summary>
    private static Action NewBackgroundAction(object target, nint method)
    {
        return (Action)Activator.CreateInstance(typeof(Action), target, method);
    }

    /// <summary>
    /// Task.Run queues the action to the thread pool and returns at once; an exception thrown by
    /// the action is stored in the returned Task rather than thrown here.
    /// </summary>
    private static Task StartBackgroundTask(Action action)
    {
        return Task.Run(action);
    }

    /// <summary>
    /// The three slots follow the order the steps depend on each other: the Action needs a state
    /// object as target, and the Task needs the Action.
    /// </summary>
    private static unsafe void FindClosestLineMinimum()
    {
        var array = new nint[3];
        
        array[0] = (nint)(delegate*<utilityConfigure.auk>)&NewBackgroundState;
        array[1] = (nint)(delegate*<object, nint, Action>)&NewBackgroundAction;
        array[2] = (nint)(delegate*<Action, Task>)&StartBackgroundTask;
        removeUnhandledExceptiongetInnerExceptions = array;
    }

    private static utilityConfigure.aup NewSecondBackgroundState()
    {
        return new utilityConfigure.aup();
    }

    private static Action NewSecondBackgroundAction(object target, nint method)
    {
        return (Action)Activator.CreateInstance(typeof(Action), target, method);
    }

    private static Task StartSecondBackgroundTask(Action action)
    {
        return Task.Run(action);
    }

    /// <summary>
    /// Same three-step table as FindClosestLineMinimum, but for aup state objects, kept in a
    /// separate field.
    /// </summary>
    private static unsafe void RightsMachineKeySet()
    {
        var array = new nint[3];
        
        array[0] = (nint)(delegate*<utilityConfigure.aup>)&NewSecondBackgroundState;
        array[1] = (nint)(delegate*<object, nint, Action>)&NewSecondBackgroundAction;
        array[2] = (nint)(delegate*<Action, Task>)&StartSecondBackgroundTask;
        ArithmeticExceptionIsServerGC = array;
    }

    private static utilityConfigure.atn NewFilterState()
    {
        return new utilityConfigure.atn();
    }

    /// <summary>
    /// Reads the filter text held in the atn state, so the emptiness test can run before the grid
    /// is touched.
    /// </summary>
    private static string GetFilterText(utilityConfigure.atn state)
    {
        return state.filterText;
    }

    private static bool IsFilterTextEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    private static SfDataGrid GetFilterGrid(utilityConfigure.atn state)
    {
        return state.dataGrid;
    }

    private static ICollectionViewAdv GetGridView(SfDataGrid grid)
    {
        return grid.View;
    }

    /// <summary>
    /// Assigning Filter replaces any earlier predicate; SetViewFilter and ApplyViewFilter do the
    /// same assignment and differ only in their slot.
    /// </summary>
    private static void SetViewFilter(ICollectionViewAdv view, Predicate<object> filter)
    {
        view.Filter = filter;
    }

    /// <summary>
    /// Built the same way as the Action wrappers, from a target and a method address; the method
    /// must take one object and return bool.
    /// </summary>
    private static Predicate<object> CreateFilterPredicate(object target, nint method)
    {
        return (Predicate<object>)Activator.CreateInstance(typeof(Predicate<object>), target, method);
    }

    private static void ApplyViewFilter(ICollectionViewAdv view, Predicate<object> filter)
    {
        view.Filter = filter;
    }

    private static Action CreateFilterAction(object target, nint method)
    {
        return (Action)Activator.CreateInstance(typeof(Action), target, method);
    }

    /// <summary>
    /// Control.Invoke runs the action on the thread that owns the control's handle and blocks until
    /// it finishes, which matters because WinForms controls may only be changed from that thread;
    /// calling it before the handle exists throws InvalidOperationException.
    /// </summary>
    private static void InvokeOnControl(Control control, Action action)
    {
        control.Invoke(action);
    }

    /// <summary>
    /// Ten-slot filter table: state creation, reading the text and the grid, the emptiness test,
    /// the view and its two filter setters, predicate and Action creation, and the cross-thread
    /// call.
    /// </summary>
    private static unsafe void KoreanEraArrayList()
    {
        var array = new nint[10];
        
        array[0] = (nint)(delegate*<utilityConfigure.atn>)&NewFilterState;
        array[1] = (nint)(delegate*<utilityConfigure.atn, string>)&GetFilterText;
        array[2] = (nint)(delegate*<string, bool>)&IsFilterTextEmpty;
        array[3] = (nint)(delegate*<utilityConfigure.atn, SfDataGrid>)&GetFilterGrid;
        array[4] = (nint)(delegate*<SfDataGrid, ICollectionViewAdv>)&GetGridView;
        array[5] = (nint)(delegate*<ICollectionViewAdv, Predicate<object>, void>)&SetViewFilter;
        array[6] = (nint)(delegate*<object, nint, Predicate<object>>)&CreateFilterPredicate;
        array[7] = (nint)(delegate*<ICollectionViewAdv, Predicate<object>, void>)&ApplyViewFilter;
        array[8] = (nint)(delegate*<object, nint, Action>)&CreateFilterAction;
        array[9] = (nint)(delegate*<Control, Action, void>)&InvokeOnControl;
        OnSerializingAttributeWriteAllText = array;
    }

    private static utilityConfigure.ato CompareOptionsListToBindableVectorAdapter()
    {
        return new utilityConfigure.ato();
    }

    private static object getMetadataSectionEntryReadBytes(QueryImageCellStyleEventArgs e)
    {
        return e.Record;
    }

    private static GridColumn OpenTextAsyncDispatchMessage(QueryImageCellStyleEventArgs e)
    {
        return e.Column;
    }

    private static string NestedTypeCleanupWorkList(GridColumnBase column)
    {
        return column.MappingName;
    }

    private static bool DenyOnlyPrimarySidgetDisallowPublisherPolicy(string left, string right)
    {
        return left == right;
    }

    /// <summary>
    /// Reads the DomainViewModel stored in the ato state, whose FavIcon string the next wrapper
    /// returns.
    /// </summary>
    private static DomainViewModel NotYetCheckedIsReadOnly(utilityConfigure.ato state)
    {
        return state.model;
    }

    private static string AppDomainManagerAssemblyBrfalseS(DomainViewModel model)
    {
        return model.FavIcon;
    }

    private static bool AttachedToParentgetSerializationFormatter(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    private static bool StandardBiasException(string path)
    {
        return UtilityCl.ImageExits(path);
    }

    /// <summary>
    /// Process.GetCurrentProcess returns a new Process component on each call; it holds a handle,
    /// so it can be passed to a Dispose wrapper after the memory read.
    /// </summary>
    private static Process ToObjectLdloca()
    {
        return Process.GetCurrentProcess();
    }

    /// <summary>
    /// PrivateMemorySize64 is a byte count; Process caches its information after the first read
    /// until Refresh is called, so a new object from GetCurrentProcess gives a fresh value.
    /// </summary>
    private static long OldValuePermissionState(Process process)
    {
        return process.PrivateMemorySize64;
    }

    /// <summary>
    /// Another file loader: the file stays open until the image is disposed, and a missing or
    /// unreadable file throws as described for XdrPrimitiveEuropeanNumber.
    /// </summary>
    private static Image getSourceInterfaceProxy(string path)
    {
        return Image.FromFile(path);
    }
}
