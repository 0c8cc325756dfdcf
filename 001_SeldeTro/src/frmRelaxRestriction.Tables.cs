namespace SeldeTro
{
    // Function-pointer tables the form's static initialisers fill; their fields were not declared.
    public partial class frmRelaxRestriction
    {
        private static nint[] ArgsInArrayEventSourceException;
        private static nint[] CreateFallbackBuffergetDecoderFallback;
        private static nint[] DefaultNameClaimTypeEventName;
        private static nint[] EventWaitHandleAccessRuleGetOrderablePartitions;
        private static nint[] GetRemoveMethodLogSwitch;
        private static nint[] LocalApplicationDataNumOverflow;
        private static nint[] MakeDataTypeRevertAssert;
        private static nint[] OnlyOnCanceledstream;
        private static nint[] SafeTypeNameParserHandleConfigurationFileValue;
        private static nint[] SortedListEnumeratorWriteOnlyArrayAttribute;
        private static nint[] StoreTransactionOperationTypeEnvironmentPermissionAttribute;
        private static nint[] designerCallTable;
        private static nint[] getMinuteReader;
        private static nint[] getSelfAffectingThreadinggetIsGuest;
    }
}
