namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by ucMyUsageTab.RemoteProfile.cs (the validation line under the range when the other PCs'
    // figures could not be pulled fresh); read from the outcome's own fields.
    public static partial class RemoteActivityData
    {
        public sealed partial class FetchOutcome
        {
            public string Message => Ok ? ""
                : FromSavedCopy ? "Other PCs: showing the copy saved " + SavedAtLocal?.ToString("g")
                : "Other PCs' activity could not be loaded.";
        }
    }
}
