using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

namespace SeldeTro.BusinessLogic.DTO
{
    // gap: needed by ucDomainTab.cs/.Host.cs and OrgPolicy/RemoteActivityData.cs (the domain grid's
    // row: domain, favicon, record number, category).
    public partial class DomainViewModel
    {
        public int Id { get => _id; set => _id = value; }
    }

    // gap: needed by ucRulesBrokenTab.cs and OrgPolicy/RemoteActivityData.cs (the rules-broken grid's
    // row carries the stored RulesBroken message, program and picture).
    public partial class RulesBrokenViewModel
    {
    }

    // gap: needed by ucWebsiteTab.cs and OrgPolicy/RemoteActivityData.cs (the website grid's row).
    public partial class WebsiteViewModel
    {
    }

    // gap: needed by ucApplicationTab.Host.cs and OrgPolicy/RemoteActivityData.cs (the application
    // grid's row: icon, title and the limit columns the accessor tables read).
    public partial class ApplicationViewModel
    {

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
