/*
 * Builds three static arrays of raw function pointers, each stored as nint, for the form's layout,
 * day-lookup, time-parse and save steps, and defines one-line static wrappers around WinForms
 * property setters, field reads and form methods, some of which those arrays point at. Each array
 * slot keeps its signature only in the delegate* cast used to build it, so code that reads a slot
 * must cast it back to exactly that type before calling it. Position is the only key into an
 * array. The Init method for an array has to run before any slot in that array is read, because
 * this is the only place the array is created.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

public partial class FrmAppLimitEditor : Form
{
    /// <summary>
    /// Takes the address of each static method, which is allowed only in an unsafe context and only
    /// for static methods. It casts every address to nint so that slots of different signatures fit
    /// in one array. Adding, removing or reordering an entry moves every later index, so callers
    /// that use fixed positions would then call the wrong function with the wrong argument types.
    /// </summary>
    private static unsafe void InitLayoutCallTable()
    {
        // Several signatures appear more than once, such as the (int, int, int, int) to object
        // slots and the (Control, Padding) setters. Those slots are kept apart by their index, not
        // by their type, so two targets with the same shape can be swapped without any
        // compile-time error.
        setViewAndModifyBatchSid = new nint[]
        {
            (nint)(delegate*<DayComboBag>)&SoapAnyUriModifyAuditRule,
            (nint)(delegate*<TableLayoutPanel>)&getRuleSetDangerousGetRawExecutionContext,
            (nint)(delegate*<TableLayoutPanel, int, void>)&GetDirectoryRootgetIsLayoutSequential,
            (nint)(delegate*<TableLayoutPanel, int, void>)&appendNewLineWorkingSet,
            (nint)(delegate*<Control, bool, void>)&TokenPrimaryGroupgetPublicKey,
            (nint)(delegate*<Panel, AutoSizeMode, void>)&SetPanelAutoSizeMode,
            (nint)(delegate*<Color>)&GetCardBg,
            (nint)(delegate*<Control, Color, void>)&EmptyHandleIClientChannelSink,
            (nint)(delegate*<int, int, int, int, object>)&CultureTypesBLOB,
            (nint)(delegate*<Control, Padding, void>)&getCspKeyContainerInfoBadSignature,
            (nint)(delegate*<Control, Padding, void>)&DynamicPartitionerForIListIsCanceled,
            (nint)(delegate*<TableLayoutPanel, BorderStyle, void>)&ProxyAttributeCryptoKeySecurity,
            (nint)(delegate*<TableLayoutPanel, TableLayoutColumnStyleCollection>)&UTFBufferMarshalergetHostEvidence,
            (nint)(delegate*<SizeType, float, ColumnStyle>)&ThreadLocalTokenPrivileges,
            (nint)(delegate*<TableLayoutColumnStyleCollection, ColumnStyle, int>)&getGrantedSetgetViewAccessControl,
            (nint)(delegate*<TableLayoutPanel, TableLayoutRowStyleCollection>)&InvokeTypeInfoAssemblyCopyrightAttribute,
            (nint)(delegate*<SizeType, RowStyle>)&GetAssemblyParallelLoopEnd,
            (nint)(delegate*<TableLayoutRowStyleCollection, RowStyle, int>)&DomainMaskComparisonResult,
            (nint)(delegate*<FlowLayoutPanel>)&CreateFlowPanel,
            (nint)(delegate*<FlowLayoutPanel, FlowDirection, void>)&SerTraceEmptyReadOnlyDictionaryInternal,
            (nint)(delegate*<Control, bool, void>)&GetLocalVarSigHelpergetOEMCodePage,
            (nint)(delegate*<Panel, AutoSizeMode, void>)&FindConnectionPointMdFieldInfo,
            (nint)(delegate*<Control, Color, void>)&LinkDemandgetFileSection,
            (nint)(delegate*<int, int, int, int, object>)&GetArrayRankAppendData,
            (nint)(delegate*<Control, Padding, void>)&DeleteKeysetFullName,
            (nint)(delegate*<FlowLayoutPanel, bool, void>)&setPercentDecimalSeparatorCategoryMembershipData,
            (nint)(delegate*<Control, Control.ControlCollection>)&PopipopipopiChannelEntry,
            (nint)(delegate*<Label>)&CreateAdjustmentRuleCurrentThreadRequiresSecurityContextCapture,
            (nint)(delegate*<Control, string, void>)&getSafeWaitHandlet,
            (nint)(delegate*<string, float, Font>)&DebuggerHiddenAttributeImporterCallback,
            (nint)(delegate*<Control, Font, void>)&SetFont,
            (nint)(delegate*<Control, bool, void>)&IsMailNewsSaveCopyTo,
            (nint)(delegate*<Control, Color, void>)&IsRunningC,
            (nint)(delegate*<int, int, int, int, object>)&GetNumericValueOSVersion,
            (nint)(delegate*<Control, Padding, void>)&NoValuePropSecurityAssert,
            (nint)(delegate*<Control.ControlCollection, Control, void>)&getIsContextfulIRuntimeMethodInfo,
            (nint)(delegate*<Label>)&NamesLoadHint,
            (nint)(delegate*<Control, string, void>)&ControlPrincipalsetContentType,
            (nint)(delegate*<string, float, FontStyle, Font>)&ProgIdRedirectionEntryRefresh,
            (nint)(delegate*<Control, Font, void>)&AlgorithmClassReadOnlyArrayAttribute,
            (nint)(delegate*<Color>)&CreateSecurityElementICryptoTransform,
            (nint)(delegate*<Control, Color, void>)&setDateSeparatorgetIsPrimitive,
            (nint)(delegate*<Control, bool, void>)&VARDISPATCHDecimalConstantAttribute,
            (nint)(delegate*<Control, Color, void>)&DoNotVerifygetIsGenericMethodDefinition,
            (nint)(delegate*<int, int, int, int, object>)&CreatePadding,
            (nint)(delegate*<Control, Padding, void>)&SetMargin3,
            (nint)(delegate*<TableLayoutPanel, TableLayoutControlCollection>)&AsyncTaskMethodBuildergetActivationData,
            (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)&TYPEFLAGFDUALClear,
            (nint)(delegate*<ComboBox>)&LazyThreadSafetyModeVTBLOBOBJECT,
            (nint)(delegate*<Control, DockStyle, void>)&MemberPrimitiveTypedDirectoryInfoResultHandler,
            (nint)(delegate*<string, float, Font>)&EnumPropertiessetSource,
            (nint)(delegate*<Control, Font, void>)&FullControlObjectEnd,
            (nint)(delegate*<ComboBox, ComboBoxStyle, void>)&AllocationExceededNeedToRevert,
            (nint)(delegate*<ComboBox, FlatStyle, void>)&SwitchWrappersSetLengthToFirstNull,
            (nint)(delegate*<ComboBox, int, void>)&IHashElementEntryPopDirectionalFormat,
            (nint)(delegate*<int, int, int, int, object>)&CreatePadding2,
            (nint)(delegate*<Control, Padding, void>)&SetMargin2,
            (nint)(delegate*<DayComboBag, ComboBox>)&GetCombo,
            (nint)(delegate*<ComboBox, ComboBox.ObjectCollection>)&setQuotaRegisterWellKnownClientType,
            (nint)(delegate*<string[]>)&NextDoubleMillisecond,
            (nint)(delegate*<ComboBox.ObjectCollection, object[], void>)&GetLastWriteTimeUtcExecuteSynchronously,
            (nint)(delegate*<ComboBox, object, void>)&UpdateTimeOutFromTicks,
            (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)&ChannelNameAllocateBuffer,
            (nint)(delegate*<Control, DockStyle, void>)&HostEvidenceMethod,
            (nint)(delegate*<int, object>)&ProviderNamesRIPEMDManaged,
            (nint)(delegate*<SizeType, ColumnStyle>)&TrueForAllgetAsDispatch,
            (nint)(delegate*<Button>)&EventLogClassicGetSessionIdForMethodMessage,
            (nint)(delegate*<Control, string, void>)&CertgetLastAccessTimeUtc,
            (nint)(delegate*<int, int, object>)&CausalityRelationEventTagSection,
            (nint)(delegate*<Control, Size, void>)&setGrantedSetPropertyBuilder,
            (nint)(delegate*<ButtonBase, FlatStyle, void>)&SetButtonFlatStyle,
            (nint)(delegate*<string, float, FontStyle, Font>)&getIsNumericScalarCapture,
            (nint)(delegate*<Control, Font, void>)&setFormatterAlgorithmGetFields,
            (nint)(delegate*<Color>)&OpCodeReadPermissions,
            (nint)(delegate*<Control, Color, void>)&UseExistingKeyIEqualityComparer,
            (nint)(delegate*<Color>)&WrapperIMethodMessage,
            (nint)(delegate*<Control, Color, void>)&MuiResourceTypeIdStringIntegerIdsSizeMuiResourceMapResourceTypeIdString,
            (nint)(delegate*<Cursor>)&GetHandCursor,
            (nint)(delegate*<Control, Cursor, void>)&getManagedThreadIdBuffer,
            (nint)(delegate*<int, object>)&GetSourceLineInfoDelegateAllowParentheses,
            (nint)(delegate*<Control, Padding, void>)&getBigEndianUnicodeBinaryUtil,
            (nint)(delegate*<ButtonBase, FlatButtonAppearance>)&RemoveAtEndCultureTypes,
            (nint)(delegate*<FlatButtonAppearance, Color, void>)&AccountDomainUsersSidResourceFallbackCulture,
            (nint)(delegate*<FlatButtonAppearance, int, void>)&SetFlatBorderSize,
            (nint)(delegate*<object, nint, EventHandler>)&DiscretionaryAclUntrustedDebuggableAttribute,
            (nint)(delegate*<Control, EventHandler, void>)&AccountGuestSidLoadFrom,
            (nint)(delegate*<ToolTip>)&WaitOrTimerCallbackWaitCallback,
            (nint)(delegate*<ToolTip, int, void>)&IClrStrongNameForegroundColor,
            (nint)(delegate*<ToolTip, int, void>)&StoreOperationUninstallDeploymentgetFormatterAlgorithm,
            (nint)(delegate*<ToolTip, int, void>)&VectorToCollectionAdapterPoprefpopi,
            (nint)(delegate*<ToolTip, bool, void>)&GetReferenceControl,
            (nint)(delegate*<Panel>)&SoapBaseBinaryErrors,
            (nint)(delegate*<Control, DockStyle, void>)&ThreadPoolDequeueWorkObjectMutexRights,
            (nint)(delegate*<Control, Color, void>)&IntegrityStreamIsImplicitlyDereferenced,
            (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)&BinaryCrossAppDomainStringsetInheritedObjectAceType,
            (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)&AssemblyReferenceDependentAssemblySearchData,
            (nint)(delegate*<TableLayoutControlCollection, Control, int, int, void>)&TypeLoadExceptionHolderTypeLibFuncAttribute,
            (nint)(delegate*<FrmAppLimitEditor, Dictionary<ComboBox, int[]>>)&BinaryAssemblyInfoStrongNameIdentityPermission,
            (nint)(delegate*<Array, RuntimeFieldHandle, void>)&IOExceptionOnValueChanged,
            (nint)(delegate*<Dictionary<ComboBox, int[]>, ComboBox, int[], void>)&IStringableHelperGetDynamicILInfo
        };
    }


    /// <summary>
    /// The Dictionary indexer throws KeyNotFoundException for an absent key and
    /// ArgumentNullException for a null key, and no fallback value is given. The body is the same
    /// as GetStringMapValue, but the day-lookup array refers to each one from its own slot, so
    /// merging them means rewriting that array.
    /// </summary>
    private static string GetStringMapValue2(Dictionary<string, string> map, string key)
    {
        return map[key];
    }


    /// <summary>
    /// Used by the layout array. Some FlatButtonAppearance settings, such as the border size set
    /// below, take effect only when this style is Flat.
    /// </summary>
    private static void SetButtonFlatStyle(ButtonBase button, FlatStyle style)
    {
        button.FlatStyle = style;
    }

    /// <summary>
    /// Used at the seventh slot of the day-lookup array. A missing key throws here instead of
    /// returning an empty result.
    /// </summary>
    private static string GetStringMapValue(Dictionary<string, string> map, string key)
    {
        return map[key];
    }


    /// <summary>
    /// WinForms rejects a negative BorderSize with ArgumentOutOfRangeException. A value of 0
    /// removes the border drawn for flat buttons.
    /// </summary>
    private static void SetFlatBorderSize(FlatButtonAppearance appearance, int size)
    {
        appearance.BorderSize = size;
    }

    /// <summary>
    /// AutoSizeMode affects the panel only while its AutoSize property is true.
    /// </summary>
    private static void SetPanelAutoSizeMode2(Panel panel, AutoSizeMode mode)
    {
        panel.AutoSizeMode = mode;
    }




    /// <summary>
    /// The builder is taken by ref because AsyncTaskMethodBuilder is a struct whose task can be
    /// created on first access. Reading Task from a copy could produce a task that the original
    /// builder never completes.
    /// </summary>
    private static Task GetBuilderTask(ref AsyncTaskMethodBuilder builder)
    {
        return builder.Task;
    }

    /// <summary>
    /// Calls the instance method on the given form. A null form throws NullReferenceException.
    /// </summary>
    private static void CallRefreshBannerText(FrmAppLimitEditor form)
    {
        form.RefreshBannerText();
    }


    /// <summary>
    /// Setting Height also changes Size, and layout containers may override the value afterwards.
    /// </summary>
    private static void SetHeight(Control control, int height)
    {
        control.Height = height;
    }

    /// <summary>
    /// Has the same effect as CallLocalizeUi2. Each exists as its own method, so a pointer to one
    /// is never equal to a pointer to the other.
    /// </summary>
    private static void CallLocalizeUi(FrmAppLimitEditor form)
    {
        form.LocalizeUi();
    }

    /// <summary>
    /// TableLayoutPanel.SetColumnSpan throws ArgumentOutOfRangeException for a span below 1. The
    /// span tells the panel how many columns the control covers, starting at its own column.
    /// </summary>
    private static void SetColumnSpan(TableLayoutPanel table, Control control, int span)
    {
        table.SetColumnSpan(control, span);
    }




    /// <summary>
    /// Ten slots, in this order: a string[] source; form-to-dictionary getters; two dictionary
    /// reads, each followed by a (string, string, StringComparison) to bool slot; and a
    /// ComboBox-to-object and object-to-string pair. Slots 6 and 8 use the two string-map readers
    /// defined here.
    /// </summary>
    private static unsafe void InitDayLookupCallTable()
    {
        ClientAsyncReplyTerminatorSinkDestroyScout = new nint[]
        {
            (nint)(delegate*<string[]>)&LayoutMaskSessionInfo,
            (nint)(delegate*<FrmAppLimitEditor, Dictionary<string, ComboBox>>)&IsValueTypeFeature,
            (nint)(delegate*<Dictionary<string, ComboBox>, string, ComboBox>)&MuiResourceMapResourceTypeIdStringgetCertFile,
            (nint)(delegate*<ComboBox, object>)&TTTVectorToListAdapter,
            (nint)(delegate*<object, string>)&TopDirectoryOnlyGetHostEnumerator,
            (nint)(delegate*<FrmAppLimitEditor, Dictionary<string, string>>)&wTypeFlagsDynamicDirectory,
            (nint)(delegate*<Dictionary<string, string>, string, string>)&GetStringMapValue,
            (nint)(delegate*<string, string, StringComparison, bool>)&GetSignatureFromTokenMEMORYSTATUSEX,
            (nint)(delegate*<Dictionary<string, string>, string, string>)&GetStringMapValue2,
            (nint)(delegate*<string, string, StringComparison, bool>)&NothinggetTypeNameConverter
        };
    }





    /// <summary>
    /// Passes the value through unchanged. Any unit conversion or formatting happens entirely in
    /// FormatHourMin.
    /// </summary>
    private static string FormatSeconds(int seconds)
    {
        return FormatHourMin(seconds);
    }


    /// <summary>
    /// Holds two slots: one taking a string and returning bool, one taking a string and returning
    /// int. Index 0 is the bool-returning target and index 1 is the int-returning target.
    /// </summary>
    private static unsafe void InitTimeParseCallTable()
    {
        IObservableSiteServerAuthority = new nint[]
        {
            (nint)(delegate*<string, bool>)&getFlowControlTail,
            (nint)(delegate*<string, int>)&getGetMethodHashtableDebugView
        };
    }


    /// <summary>
    /// Returns the static GrayDisabled field as it is at the time of the call.
    /// </summary>
    private static Color GetGrayDisabled()
    {
        return GrayDisabled;
    }


    /// <summary>
    /// Expression.Equal throws InvalidOperationException when no equality operator is defined
    /// between the two operand types. On success it returns a node whose NodeType is Equal and
    /// whose Type is bool, or bool? when both operands are nullable.
    /// </summary>
    private static BinaryExpression MakeEqual(Expression left, Expression right)
    {
        return Expression.Equal(left, right);
    }

    /// <summary>
    /// The result is whatever ConvertToSeconds returns. Any handling of malformed or empty input
    /// belongs to that method.
    /// </summary>
    private static int ParseSeconds(string time)
    {
        return ConvertToSeconds(time);
    }

    /// <summary>
    /// Returns the array itself, not a copy, so writing into it changes the shared static field.
    /// </summary>
    private static string[] GetDaysShort()
    {
        return DaysShort;
    }


    /// <summary>
    /// Reads the combo field of the bag, so a null bag throws.
    /// </summary>
    private static ComboBox GetCombo(DayComboBag bag)
    {
        return bag.combo;
    }

    /// <summary>
    /// TableLayoutPanel throws ArgumentOutOfRangeException for a negative RowCount.
    /// </summary>
    private static void SetRowCount2(TableLayoutPanel table, int count)
    {
        table.RowCount = count;
    }

    /// <summary>
    /// ComboBox.Items is the live collection, so adding to or clearing the returned object changes
    /// the combo box directly.
    /// </summary>
    private static ComboBox.ObjectCollection GetComboItems(ComboBox combo)
    {
        return combo.Items;
    }



    /// <summary>
    /// Changes the limit object it is given, so every holder of that reference sees the new user
    /// id.
    /// </summary>
    private static void SetLimitUserId(AppUserDurationLimit limit, int userId)
    {
        limit.UserId = userId;
    }


    /// <summary>
    /// Has the same body as SetBackColor4, kept as a separate method.
    /// </summary>
    private static void SetBackColor3(Control control, Color color)
    {
        control.BackColor = color;
    }





    /// <summary>
    /// Forwards the key and the argument array to L.Get unchanged and returns its result.
    /// </summary>
    private static string LocalizeFormat(string key, object[] args)
    {
        return L.Get(key, args);
    }

    /// <summary>
    /// Six slots: a form-to-bool check, two string-to-string steps, a call shaped like
    /// MessageBox.Show with buttons, icon and default button that returns DialogResult, a Form and
    /// DialogResult setter, and a Form-only action. Their positions fix the order in which callers
    /// find them.
    /// </summary>
    private static unsafe void InitSaveCallTable()
    {
        TaskWrapperAsyncResultUSEnglish = new nint[]
        {
            (nint)(delegate*<FrmAppLimitEditor, bool>)&SafeFileMappingHandleStringToHGlobalAnsi,
            (nint)(delegate*<string, string>)&HideBySigXmlAttribute,
            (nint)(delegate*<string, string>)&getExternalThreadingGetEnumName,
            (nint)(delegate*<string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton, DialogResult>)&OnValueChangedTYPEFLAGFDISPATCHABLE,
            (nint)(delegate*<Form, DialogResult, void>)&RecordDelayedFixupUnmanagedCode,
            (nint)(delegate*<Form, void>)&metwSessionIdIMethodMessage
        };
    }




    /// <summary>
    /// Returns a struct by value. Callers should keep it in one variable and pass that variable by
    /// ref, as GetBuilderTask needs, so the same builder is used everywhere.
    /// </summary>
    private static AsyncTaskMethodBuilder CreateTaskBuilder()
    {
        return AsyncTaskMethodBuilder.Create();
    }



    /// <summary>
    /// Hiding a control also hides its children. A control inside a layout panel is then skipped
    /// when space is shared out.
    /// </summary>
    private static void SetVisible2(Control control, bool visible)
    {
        control.Visible = visible;
    }

    /// <summary>
    /// Returns the static SubtleText color field.
    /// </summary>
    private static Color GetSubtleText2()
    {
        return SubtleText;
    }

    /// <summary>
    /// Returns the static CardBg color. The layout array refers to this method as its seventh slot.
    /// </summary>
    private static Color GetCardBg()
    {
        return CardBg;
    }


    /// <summary>
    /// Reads the form's private usage counter directly, with no conversion, so the value keeps
    /// whatever unit the form stores.
    /// </summary>
    private static int GetTodayUsageSeconds(FrmAppLimitEditor form)
    {
        return form._todayUsageSeconds;
    }


    /// <summary>
    /// Same behavior as CallLocalizeUi.
    /// </summary>
    private static void CallLocalizeUi2(FrmAppLimitEditor form)
    {
        form.LocalizeUi();
    }

    /// <summary>
    /// Returns the control's own live child collection. GetControls3 does the same thing.
    /// </summary>
    private static Control.ControlCollection GetControls2(Control control)
    {
        return control.Controls;
    }

    /// <summary>
    /// Same behavior as GetControls2, kept as a separate method.
    /// </summary>
    private static Control.ControlCollection GetControls3(Control control)
    {
        return control.Controls;
    }


    /// <summary>
    /// Same behavior as SetBackColor3.
    /// </summary>
    private static void SetBackColor4(Control control, Color color)
    {
        control.BackColor = color;
    }

    /// <summary>
    /// A new FlowLayoutPanel starts with LeftToRight flow and WrapContents set to true. The layout
    /// array has slots for changing both afterwards.
    /// </summary>
    private static FlowLayoutPanel CreateFlowPanel()
    {
        return new FlowLayoutPanel();
    }

    /// <summary>
    /// Returns the form's banner label reference, which is null if the form has not created it yet.
    /// </summary>
    private static Label GetBannerTodayLabel(FrmAppLimitEditor form)
    {
        return form._bannerTodayLabel;
    }

    /// <summary>
    /// Forces the control to run its layout logic now instead of waiting for the next layout event.
    /// </summary>
    private static void DoPerformLayout(Control control)
    {
        control.PerformLayout();
    }

    /// <summary>
    /// Returns a new TableLayoutPanel with no column or row styles added yet. The layout array has
    /// slots for adding them.
    /// </summary>
    private static TableLayoutPanel CreateTablePanel()
    {
        return new TableLayoutPanel();
    }

}
