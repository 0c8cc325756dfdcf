using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

namespace SeldeTro.BusinessLogic.DTO
{
    // gap: needed by ucDomainTab.cs/.Host.cs and OrgPolicy/RemoteActivityData.cs (the domain grid's
    // row: domain, favicon, record number, category).
    public partial class DomainViewModel
    {
        public string Domain { get => _domain; set => _domain = value; }
        public int Id { get => _id; set => _id = value; }
        public string FavIcon { get; set; }
        public int RecordId { get; set; }
        public string CategoryWebsite { get; set; }
        public int UserId { get; set; }
    }

    // gap: needed by ucRulesBrokenTab.cs and OrgPolicy/RemoteActivityData.cs (the rules-broken grid's
    // row carries the stored RulesBroken message, program and picture).
    public partial class RulesBrokenViewModel
    {
        public string RuleBreakMessage { get; set; }
        public string exename { get; set; }
        public string FullPicturePath { get; set; }
        public int UserId { get; set; }
    }

    // gap: needed by ucWebsiteTab.cs and OrgPolicy/RemoteActivityData.cs (the website grid's row).
    public partial class WebsiteViewModel
    {
        public string FavIcon { get; set; }
        public int RecordId { get; set; }
        public string CategoryWebsite { get; set; }
        public int UserId { get; set; }
    }

    // gap: needed by ucApplicationTab.Host.cs and OrgPolicy/RemoteActivityData.cs (the application
    // grid's row: icon, title and the limit columns the accessor tables read).
    public partial class ApplicationViewModel
    {
        public string ProcessIcon { get; set; }
        public string ProcessTitle { get; set; }
        public long? DurationRestrictionInSecs { get => _durationRestrictionInSecs; set => _durationRestrictionInSecs = value; }
        public long? TimeRemainingInSecs { get => _timeRemainingInSecs; set => _timeRemainingInSecs = value; }

        // Set-up hooks the obfuscator named in the static constructor's tables; there is nothing
        // for them to do here.
        private static void TypeNameFormatFlagsUser() { }
        private static void TokenStatisticsBeqS(ApplicationCombinedViewModel model) { }
    }
}

namespace SeldeTro.BusinessLogic
{
    // gap: needed by ucKidHome.6.cs (ReorderTabs): no employee record or help profile is stored for a
    // user here, so Employee stays null and the kid home shows every side tab.
    public partial class User
    {
        [NotMapped] public object Employee => null;
        [NotMapped] public UserHelpProfile Profile => null;
    }

    // gap: needed by Dashboard/Screenshots/ScreenshotsGalleryViewModel.cs: the row's key (the
    // store gives RandomPics an integer Id column).
    public partial class RandomPics
    {
        public int Id { get => id; set => id = value; }
    }

    public class UserHelpProfile
    {
        public bool HelpMeUse { get; set; }
    }

    // gap: needed by DTO/ApplicationCombinedViewModel.cs (Kind): the kind of an exe name.
    public static partial class WebsiteUrlMatcher
    {
        // The seed tables stay empty here (their values are hidden), so they are read null-safe.
        public static AppKind ClassifyAppKind(string exename)
            => TryGetTrackerInfo(exename).key != null ? AppKind.Tracker
            : (BuiltInWebsiteSeeds ?? new (string, string)[0]).Any(s => string.Equals(s.Item1, exename, StringComparison.OrdinalIgnoreCase)) ? AppKind.Website
            : AppKind.App;
    }
}

namespace System.Text
{
    // gap: needed by ucDomainTab.cs (its copy step appends literals and hands the handler to
    // StringBuilder.Append by ref).
    public partial struct StringBuilderAppendInterpolatedStringHandler
    {
        private StringBuilder _text;
        public void AppendLiteral(string value) => (_text ??= new StringBuilder()).Append(value);
        public override string ToString() => _text?.ToString() ?? string.Empty;
    }

    public static class StringBuilderInterpolatedAppend
    {
        public static StringBuilder Append(this StringBuilder sb, ref StringBuilderAppendInterpolatedStringHandler handler)
            => sb.Append(handler.ToString());
    }
}
