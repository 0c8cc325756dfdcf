namespace SeldeTro
{
    // Function-pointer tables the form's static initialisers fill; their fields were not declared.
    public partial class frmAccessRequest
    {
        private static nint[] ActivationTypeNamegetSortId;
        private static nint[] AdministratorEnumConnectionPoints;
        private static nint[] AsDateCompareTo;
        private static nint[] ContainedInManifestFileIIDIManifestInformation;
        private static nint[] DispatchWrapperTypeSourceLength;
        private static nint[] GetVersionSharedState;
        private static nint[] ModeSequence;
        private static nint[] OtherSymbolStringToCoTaskMemAnsi;
        private static nint[] ParamDefModifier;
        private static nint[] RemoveMethodPInvokeMap;
        private static nint[] TypeContractsAreForLastEvent;
        private static nint[] WaitAllDarkRed;
        private static nint[] getCurrencyNativeNamegetWindowHeight;
        private static nint[] getRuleSetGetAdjustmentRules;
    }
}
