/*
 * Holds the interface's static help and empty-state text as HTML fragments. In Popovers, each
 * page's help button key maps to an Entry whose short and detail text are the same Banner string.
 * PopoverFor resolves a key to that entry, or to a fallback built from the key. The dictionary is
 * filled during HelpText's static initialization and reads the Banner fields at that moment, so
 * each entry keeps the string as it was then. Empty holds separate placeholder messages that
 * nothing in this file looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Popovers uses the default string comparer, so keys match exactly and case-sensitively;
    /// fifteen keys are registered, each ending in _page_help_button. The field is readonly but the
    /// dictionary is not, so other code can still add or replace entries, and PopoverFor would then
    /// return those. A known key returns the shared registered instance. An unknown key builds a
    /// new Entry on every call, e.g. PopoverFor("x") gives Short "x" and Detail "". A null key
    /// gives empty Short and Detail instead of throwing.
    /// </summary>
    public static class HelpText
    {
        // 通用气泡字典
        public static readonly Dictionary<string, Entry> Popovers = new()
        {
            { "home_page_help_button", new Entry(
                Banner.Home,
                Banner.Home )},
            { "kid_page_help_button", new Entry(
                Banner.KidHome,
                Banner.KidHome )},
            { "my_usage_page_help_button", new Entry(
                Banner.MyUsage,
                Banner.MyUsage )},
            { "my_rules_page_help_button", new Entry(
                Banner.MyRules,
                Banner.MyRules )},
            { "rules_broken_page_help_button", new Entry(
                Banner.RulesBroken,
                Banner.RulesBroken )},
            { "website_page_help_button", new Entry(
                Banner.Website,
                Banner.Website )},
            { "domain_page_help_button", new Entry(
                Banner.Domain,
                Banner.Domain )},
            { "application_page_help_button", new Entry(
                Banner.Application,
                Banner.Application )},
            { "screenshot_page_help_button", new Entry(
                Banner.Screenshot,
                Banner.Screenshot )},
            { "profile_page_help_button", new Entry(
                Banner.Profile,
                Banner.Profile )},
            { "category_manager_page_help_button", new Entry(
                Banner.CategoryManager,
                Banner.CategoryManager )},
            { "working_hours_page_help_button", new Entry(
                Banner.WorkingHours,
                Banner.WorkingHours )},
            { "eod_report_page_help_button", new Entry(
                Banner.EodReport,
                Banner.EodReport )},
            { "relax_restriction_page_help_button", new Entry(
                Banner.RelaxRestriction,
                Banner.RelaxRestriction )},
            { "help_page_help_button", new Entry(
                Banner.Help,
                Banner.Help )}
        };

        /// <summary>
        /// Holds two texts set once through the primary constructor. Every registered entry passes
        /// the same Banner string as both arguments, so Short and Detail return identical text for
        /// them.
        /// </summary>
        public sealed class Entry(string title, string content)
        {
            /// <summary>
            /// Taken from the constructor parameter, so it is fixed. Assigning a new string to a
            /// Banner field later does not change an entry built from the old one.
            /// </summary>
            private readonly string _title = title;
            /// <summary>
            /// Backs Detail; it is empty for the fallback entries that PopoverFor builds for
            /// unknown or null keys.
            /// </summary>
            private readonly string _content = content;

            /// <summary>The short text (tooltip / title).</summary>
            public string Short => _title;
            /// <summary>The detail text shown in the popover.</summary>
            public string Detail => _content;
        }

        /// <summary>The catalogue entry for a help key; an unknown key gives an entry titled by the key with no detail.</summary>
        public static Entry PopoverFor(string key)
            => key != null && Popovers.TryGetValue(key, out var e) ? e : new Entry(key ?? "", "");

        /// <summary>
        /// The texts are HTML fragments using br, strong, u and span, so a consumer must render
        /// them as HTML, not as plain text. The fields are public static and not readonly, so any
        /// code can reassign them, but Popovers keeps the values it read during its own
        /// initialization.
        /// </summary>
        public static class Banner
        {
            /// <summary>
            /// In a raw string literal, the newlines right after the opening quotes and right
            /// before the closing quotes are dropped. Because the closing quotes sit at column
            /// zero, no indentation is stripped. Indenting the closing quotes would require every
            /// content line to start with at least that whitespace, or the code won't compile. With
            /// the $ prefix, a single brace added to the text would start an interpolation.
            /// </summary>
            public static string Home = $"""
<u><strong>💡last online</strong></u><br>
<strong>🟡</strong>: 10~15 minutes ago<br>
<strong>🟠</strong>: between 15 minutes and 1 hour ago<br>
<strong>🔴</strong>: over 1 hour ago<br>
""";

            /// <summary>
            /// Holds the same text as Home but in its own field, so the kid page's popover can be
            /// changed without touching the home page's.
            /// </summary>
            public static string KidHome = $"""
<u><strong>💡last online</strong></u><br>
<strong>🟡</strong>: 10~15 minutes ago<br>
<strong>🟠</strong>: between 15 minutes and 1 hour ago<br>
<strong>🔴</strong>: over 1 hour ago<br>
""";

            /// <summary>
            /// Each line ends in br because HTML rendering turns source newlines into spaces;
            /// without br the lines would flow together.
            /// </summary>
            public static string MyUsage = $"""
<u><strong>💡If this page is not synced only</strong></u><br>
<u><strong>Made on KT.net</strong></u><br>
How were data retreived?<br>
both Usage and Hits📲<br>
filtered by Kaspersky<br>
<u><strong>Made on Kaspersky</strong></u><br>
How were data retreived?<br>
Usage📲 filtered by Kaspersky<br>
Hits🖥filtered by KT.net<br>
<u><strong>What's📲and🖥?</strong></u><br>
📲 - means smartphones and tablets<br>
🖥 - means Windows desktop, maybe.<br>
""";

            /// <summary>
            /// Mixes inline style colors with the classes highlight-excepted and highlight-allowed.
            /// The classes only take effect if the rendering page's stylesheet defines them.
            /// </summary>
            public static string MyRules = $"""
<u><strong>Made in KT.net</strong></u><br>
Experimental, please use Kaspersky to double check<br>
<u><strong>[Exception] website list usage</strong></u><br>
I recommend using <span style="color:#ffff00">A B CDE</span> for Youtube<br>
<u><strong>[Allowed] website list usage</strong></u><br>
It's not as useful as it should be, please<br>
do not use this on an adult's device<br>
<u><strong>[Exception]></strong></u><br>
to <span class="highlight-excepted">temporarily stop</span> filtering rules,<br>
<u><strong>[Allowed]></strong></u><br>
to <span class="highlight-allowed">temporarily allow</span> blocked websites,<br>
""";

            /// <summary>
            /// The last line has no br, so anything appended after this text would continue on the
            /// same rendered line.
            /// </summary>
            public static string RulesBroken = $"""
<u><strong>💡Last attempt time cell tips</strong></u><br>
🔍days and hours as of now<br>
🔍Hover to see minutes<br>
<u><strong>Multi https attempt cell data retrieval </strong></u><br>
[A]) and mouse over will show payload
""";

            /// <summary>
            /// The days-left value reads as D.HH, e.g. 2.05 means two days and five remaining
            /// hours.
            /// </summary>
            public static string Website = $"""
<u><strong>💡 [A] Days left display</strong></u><br>
Once you see this, KT.net will remove <br>
the timed restriction soon, the format is D.HH,<br>
D means days remaining and HH being the rest hours<br>
<u><strong>💡 Hourly restrictions statuses</strong></u><br>
 🔍 An empty cell means no restriction for the hour<br>
💟 Lovely ones from you and your parents<br>
🧡, what a perfect time to kill for you<br>
💀 Your parents may kill you if you done w/o permissions<br>
💚 Green means that the website is excepted<br>
<u><strong>💡How to make temperory exceptions</strong></u><br>
Use <span style="color:#ffff00">A B CD</span> to do that<br>
<u><strong>Swich auto refresh on and off</strong></u><br>
Use <span style="color:#ffff00">E F G</span> to do that<br>
<u><strong>Swich aggregation on and off</strong></u><br>
<span style="color:#FFAC7A">an aggregation example</span><br>
""";

            /// <summary>
            /// Indentation is stripped only up to the closing quotes' column, so the leading spaces
            /// on a content line stay in the string. HTML rendering collapses them, so they do not
            /// indent the displayed line.
            /// </summary>
            public static string Domain = $"""
<u><strong>💡 [A] Days left display</strong></u><br>
Once you see this, KT.net will <br>
remove the timed restriction soon, <br>
the format is D.HH,<br>
D means days remaining and HH being<br>
<u><strong>💡 Hourly restriction statuses</strong></u><br>
  🔍 An empty cell means no restriction for the hour<br>
💟 Lovely ones from you and your parents<br>
🧡, what a perfect time to kill for you<br>
💀 Your parents may kill you if you done w/o permissions<br>
💚 Green means that the domain is excepted<br>
<u><strong>💡 The exception making process</strong></u><br>
Select a few domains<br>
Type something in the new name<br>
choose Excepted & click Grant<br>
<u><strong>💡 Greyed out new names?</strong></u><br>
You can only add new names to an exception<br>
starting no less than the nested third level<br>
""";

            /// <summary>
            /// The double space inside a line is kept in the string but collapses to one space when
            /// rendered.
            /// </summary>
            public static string Application = $"""
Upon delisting, KT.net evicts a uploaded app path <br>
<u><strong>💡How to delist on a category?</strong></u><br>
Select a few apps and click  Del to confirm action<br>
<u><strong>💡Did I sort the usage table?</strong></u><br>
Yes! 1st by Accounts, 2nd by App's name<br>
""";

            /// <summary>
            /// The strong and u elements open on the first line and close only after the last br,
            /// so the whole text renders bold and underlined.
            /// </summary>
            public static string Screenshot = $"""
<u><strong>💡 The 📷 mean captures taken less than <br>
a minute ago based on KT.net's server time<br>
🔍 Click on X and Y to sort<br>
</strong></u>
""";

            /// <summary>
            /// One underlined bold span across three source lines with no br inside, so it renders
            /// as a single wrapped paragraph.
            /// </summary>
            public static string Profile = $"""
<u><strong>💡 This function is meant to minimize <br>
potential chaos caused by the device being<br>
shared among multiple users</strong></u>
""";

            /// <summary>
            /// The br sits inside the strong and u elements, so both rendered lines keep that
            /// formatting.
            /// </summary>
            public static string CategoryManager = $"""
<u><strong>💡 Yes, it's working!<br>
Will it fail? Nope</strong></u>
""";

            /// <summary>
            /// The red * and ** markers point to explanation lines at the end of this same text, so
            /// editing one side means editing the other.
            /// </summary>
            public static string WorkingHours = $"""
<u><strong>💡 The logic behind these 4 colors</strong></u><br>
Green: BT grater or equal AT<br>
Orange: One of BT, AT and or CT <br>
an empty cell<br>
Failure: Orange And Black<br>
<u><strong>Turn working hours On and Off💡</strong></u><br>
Clik on <span style="color:yellow">The banner <u>Off</u></span> to grant<br>
current request<span style="color:red">*</span><br>
check out <span style="color:yellow">those two schedule widgets</span><br>
Default value will be APPLIED afterwards<span style="color:red">**</span><br>
*: KT.net will make actions based on an inputted timestamps<br>
**: If you turn it <u>Off</u>, KT.net will immediately remove any<br>
existing timestamps. KT.net will grant restriction <u>Off</u> till next timestamps.
""";

            /// <summary>
            /// The time format described is guidance for the reader; nothing in this class parses
            /// or checks it.
            /// </summary>
            public static string EodReport = $"""
<u><strong>💡 EOD report info</strong></u><br>
✨ The format should be like 2 hour 28 mins~<br>
✨ Send to eod.reports@mail.example<br>
✨ entered time become Real Server time<br>
""";

            /// <summary>
            /// Emoji such as the pen and warning sign take more than one UTF-16 unit, so the
            /// string's Length counts code units, not visible symbols.
            /// </summary>
            public static string RelaxRestriction = $"""
<u><strong>🔰 If you did use Parent Portal for deleting rules, this page shows nothing, </strong></u><br>
<u><strong>🔰 and vice versa, only the latest rule will be inserted to db. </strong></u><br>
<u><strong>🔰 and vice versa, only the latest rule will be inserted to db. </strong></u><br>
🖊️ Needs to hit Remove to publish changes<br>
☑ remove restriction, USE IT WHEN FLEXIBILITY IS NEEDED<br>
☑ since everything is changeable, pay attention to your actions<br>
⚠️To fix something, unmark it in the res table<br>
""";

            /// <summary>
            /// Stored under help_page_help_button, so the help page's own button shows this text.
            /// </summary>
            public static string Help = $"""
<u><strong>You can enter your email address to be sent a password renewal link. Once you click on the link, a page will appear require you to enter a new password.</strong></u><br>
<u><strong>You can enter your email address to be sent a password renewal link. Once you click on the link, a page will appear require you to enter a new password.</strong></u><br>
<u><strong>You can enter your email address to be sent a password renewal link. Once you click on the link, a page will appear require you to enter a new password.</strong></u><br>
""";
        }

        /// <summary>
        /// Placeholder messages for pages with nothing to show. They are not in Popovers, so
        /// PopoverFor never returns them; they must be read directly from these fields. Several use
        /// h2 and h3 headings rather than br.
        /// </summary>
        public static class Empty
        {
            /// <summary>
            /// Each h2 or h3 is a block element, so each source line renders on its own line
            /// without br.
            /// </summary>
            public static string NoKids = $"""
<h2><u>🚴‍♂️ just register Kid Name on KT.net, KT will ask Kaspersky to detect automatically</u></h2>
<h3><u>🚴‍♂️ Use Desktop Search function to search Kid Name</u></h3>
<h3><u>|🚴‍♂️ SampleKidOne|🚴‍♀️ SampleKidTwo|🚴‍♂️ SampleKidThree|🚴‍♀️ SampleKidFour|🚴‍♂️ SampleKidFive|</u></h3>
""";

            /// <summary>
            /// These lines have no block element or br between them, so the repeated sentences
            /// render joined on one flowing line.
            /// </summary>
            public static string NoUsageToday = $"""
<u><strong>No usage yet, go back and use demo.new_user for a demo</strong></u>
<u><strong>No usage yet, go back and use demo.new_user for a demo</strong></u>
<u><strong>No usage yet, go back and use demo.new_user for a demo</strong></u>
<u><strong>No usage yet, go back and use demo.new_user for a demo</strong></u>
""";

            /// <summary>
            /// A single h3 heading; the ● characters are literal separators in the text, not
            /// markup.
            /// </summary>
            public static string NoRules = $"""
<h3><u>☝ just register rules of Websites●Domains●Apps on KT.net, КТ will ask Kaspersky to apply automatically</u></h3>
""";

            /// <summary>
            /// Symbols and full-width punctuation are stored as ordinary characters; raw string
            /// literals take them as written, so no escapes or HTML entities are needed.
            /// </summary>
            public static string NoViolations = $"""
<h3><u>✨ No violations by Websites/Domains/Apps ♥ play till the dawn</u></h3>
<h3><u>✨ A reminder from Parent Portal to all 6 categories ☝Usage➥Filters➥Traffic➥Privacy➥Facebook➥Instagram。</u></h3>
<h3><u>No violations by Websites/Domains/Apps (definition of rules might not be limiting usage) </u></h3>
""";

            /// <summary>
            /// No Popovers key points here; this field and the others in Empty can be reached only
            /// by name.
            /// </summary>
            public static string NoWebsites = $"""
<h3><u>✨ No broken rules ♥ play till the dawn</u></h3>
<h3><u>🎗 You'll see pokemons when rules of Websites are broken. </u></h3>
""";

            /// <summary>
            /// Like the other Empty fields it is public static and writable, so a reassignment
            /// affects every later reader.
            /// </summary>
            public static string NoApps = $"""
<h3><u>🎗 No more updates</u></h3>
<h3><u>🎗 Just re-enter to see the latest usage details</u></h3>
<h3><u>🎗 You'll see pokemons when rules of Apps are broken</u></h3>
""";

            /// <summary>
            /// The double quotes inside are plain content, because a raw string literal ends only
            /// at three consecutive quotes.
            /// </summary>
            public static string NoScreenshots = $"""
<h3><u>🎗 No information retrieved yet. Once you finish activating consent on your children's devices, "Kaspersky" will keep updating the categories of all available data. Kaspersky will remove all profiles upon deleting the consent. We would be able to see the screenshot module's meta info if their one of their users has consent activated.</u></h3>
""";

            /// <summary>
            /// Adding another placeholder here needs no registration, since Empty has no lookup
            /// table.
            /// </summary>
            public static string NoCategories = $"""
<h3><u>🎗 Category table will get you started. And the options below serve to make the process as smooth as possible.</u></h3>
""";
        }
    }
}
