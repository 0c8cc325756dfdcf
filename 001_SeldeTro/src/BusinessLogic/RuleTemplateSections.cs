/*
 * Produces text for named rule-template sections from an org user's rules and template settings,
 * using step methods that share every working value through ref parameters. Each step reads or
 * updates the shared slots (current character, count, length, text) and writes an integer into
 * state or nextState to pick what runs next. Most steps return null, and only ReturnCountText,
 * ReturnText and ReturnSettingsSummary yield a string. Character and length tests route a section
 * name, CountSectionItems and ReturnCountText turn a count into text, and ReturnSettingsSummary
 * returns the settings summary. Static tables of function pointers, filled by the Init methods,
 * expose small helpers, and the nested Lambdas class holds the delegates those helpers hand out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic;

public static partial class RuleTemplateSections
{
    /// <summary>
    /// These section strings are public and writable, and each one also has a *Ref accessor below
    /// that returns a reference to it, so a write through that reference changes the value every
    /// reader sees.
    /// </summary>
    public static string AppLimits;
    public static string CategoryLimits;
    public static string AppGroups;
    public static string SiteBlacklist;
    public static string SiteWhitelist;
    public static string Downtime;
    public static string FreeTime;
    public static string CategoryFilter;
    public static string Settings;

    /// <summary>
    /// Readonly fixes only the array reference, so any holder of the array can still replace its
    /// elements.
    /// </summary>
    public static readonly string[] All;

    /// <summary>
    /// Each table stores method addresses as nint and is filled by its Init method. A caller must
    /// cast an entry back to a function pointer with the same signature it was stored under,
    /// because the array records no type.
    /// </summary>
    private static nint[] stringHelpers;
    private static nint[] extraHelpersA;
    private static nint[] summaryHelpers;
    private static nint[] countHelpers;
    private static nint[] windowHelpers;
    private static nint[] extraHelpersB;

    /// <summary>
    /// Stores the first character of section in current for later steps and branches on it: code
    /// 100 gives state 1*14+17 = 31, and anything else gives 0*14+17 = 17. An empty section throws
    /// IndexOutOfRangeException before state is written.
    /// </summary>
    private static string CheckFirstCharD(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        char first = section[0];
        current = first;
        // The (test ? 1 : 0) * k + b form used by every branch step picks b when the test fails
        // and b + k when it passes, without an if.
        int next = (current == 100 ? 1 : 0) * 14 + 17;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Overwrites current with the fifth character, so section needs at least 5 characters or the
    /// read throws. Code 66 gives state 27, and anything else gives 14.
    /// </summary>
    private static string CheckCharAt4B(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        char fifth = section[4];
        current = fifth;
        int next = (current == 66 ? 1 : 0) * 13 + 14;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Reads no character itself and tests whatever current holds, so it only gives a meaningful
    /// result after a step that loaded current. Code 76 gives 11+12 = 23, and anything else gives
    /// 12.
    /// </summary>
    private static string CheckCharL(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int next = (current == 76 ? 1 : 0) * 11 + 12;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Sets state 43 unconditionally and leaves every other slot unchanged. State 43 is also where
    /// CountSectionItems goes when section is null.
    /// </summary>
    private static string JumpToEnd1(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Tests the character already in current: code 102 gives 15+18 = 33, and anything else gives
    /// 18.
    /// </summary>
    private static string CheckCharLowerF(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int next = (current == 102 ? 1 : 0) * 15 + 18;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Identical to JumpToEnd1: state becomes 43.
    /// </summary>
    private static string JumpToEnd2(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    private static string JumpToEnd3(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Allocates a new three-slot table on every call and replaces any earlier one. Slot 0 holds
    /// the length, slot 1 the character at an index, and slot 2 string equality.
    /// </summary>
    private static unsafe void InitStringHelpers()
    {
        stringHelpers = new nint[3];
        delegate* managed<string, int> lengthOf = &LengthOf;
        delegate* managed<string, int, char> charAt = &CharAt;
        delegate* managed<string, string, bool> areEqual = &AreEqual;
        stringHelpers[0] = (nint)lengthOf;
        stringHelpers[1] = (nint)charAt;
        stringHelpers[2] = (nint)areEqual;
    }

    /// <summary>
    /// Tests current against code 87: a match gives 14+15 = 29, and anything else gives 15.
    /// </summary>
    private static string CheckCharW(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int next = (current == 87 ? 1 : 0) * 14 + 15;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Throws IndexOutOfRangeException when i is negative or not below value.Length.
    /// </summary>
    private static char CharAt(string value, int i)
    {
        return value[i];
    }

    /// <summary>
    /// Makes the same code-76 test as CheckCharL but with other targets: a match gives 10+9 = 19,
    /// and anything else gives 9. Which of the two steps runs therefore decides where a match
    /// leads.
    /// </summary>
    private static string CheckCharLSecond(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int next = (current == 76 ? 1 : 0) * 10 + 9;
        state = next;
        string result = default;
        return result;
    }

    private static string JumpToEnd4(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Stores Count(section, rules, extra) in count and then branches on section: non-null gives
    /// 0*38+5 = 5, and null gives 1*38+5 = 43. Count runs before the null test, so it also receives
    /// a null section.
    /// </summary>
    private static string CountSectionItems(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int total = Count(section, rules, extra);
        count = total;
        int next = (section != null ? 0 : 1) * 38 + 5;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Converts count with int.ToString (for example 3 becomes "3"), keeps the text in the text
    /// slot, and returns it with nextState 54. Unlike the branch steps it leaves state untouched.
    /// </summary>
    private static string ReturnCountText(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        string countText = count.ToString();
        text = countText;
        string result = text;
        nextState = 54;
        return result;
    }

    private static string JumpToEnd5(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Throws NullReferenceException for a null value.
    /// </summary>
    private static int LengthOf(string value)
    {
        return value.Length;
    }

    private static string JumpToEnd6(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// A non-null settings gives 0*1+2 = 2, and a null one gives 1*1+2 = 3. The multiplier of 1
    /// makes the two targets adjacent.
    /// </summary>
    private static string CheckSettingsPresent(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int next = (settings != null ? 0 : 1) * 1 + 2;
        state = next;
        string result = default;
        return result;
    }

    /// <summary>
    /// Overwrites current with the ninth character, so section needs at least 9 characters or the
    /// read throws. Code 70 gives 14+11 = 25, and anything else gives 11.
    /// </summary>
    private static string CheckCharAt8F(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        char ninth = section[8];
        current = ninth;
        int next = (current == 70 ? 1 : 0) * 14 + 11;
        state = next;
        string result = default;
        return result;
    }

    private static string JumpToEnd7(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Returns whatever the text slot holds, which may be null, and sets nextState 54, the same
    /// value the other returning steps use.
    /// </summary>
    private static string ReturnText(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        string result = text;
        nextState = 54;
        return result;
    }

    private static string JumpToEnd8(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// String == compares content ordinally and is case-sensitive. Two nulls compare equal, and
    /// null never equals "".
    /// </summary>
    private static bool AreEqual(string a, string b)
    {
        return a == b;
    }

    /// <summary>
    /// Saves section.Length in length and maps lengths 8 through 14 to states 45 through 51, with
    /// every other length going to 52. A null section throws here.
    /// </summary>
    private static string SwitchOnLength(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        int sectionLength = section.Length;
        length = sectionLength;
        int next = length - 8;
        // When next is outside 0..6, which includes negatives because of the uint cast, next -
        // (next - 7) collapses it to 7. Length 10 gives 2 and then state 47. Length 5 gives -3,
        // which becomes 7 and then 52. Length 20 gives 12, which becomes 7 and then 52.
        next = next - (next - 7) * ((uint)next > 6u ? 1 : 0) + 45;
        state = next;
        string result = default;
        return result;
    }

    private static string JumpToEnd9(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Overwrites current with the fourth character, so section needs at least 4 characters. Code
    /// 71 gives 13+8 = 21, and anything else gives 8.
    /// </summary>
    private static string CheckCharAt3G(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        char fourth = section[3];
        current = fourth;
        int next = (current == 71 ? 1 : 0) * 13 + 8;
        state = next;
        string result = default;
        return result;
    }

    private static string JumpToEnd10(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    private static string JumpToEnd11(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    private static string JumpToEnd12(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Same body as the other JumpToEnd steps: state 43.
    /// </summary>
    private static string JumpToEnd13(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        state = 43;
        string result = default;
        return result;
    }

    /// <summary>
    /// Returns SettingsSummary(settings) directly with nextState 54, without storing it in the text
    /// slot, so a later ReturnText would not see it.
    /// </summary>
    private static string ReturnSettingsSummary(ref int state, ref int nextState, ref int index, ref object boxed, ref int count, ref int length, ref char current, ref DefaultInterpolatedStringHandler builder, ref string text, string section, RuleTemplateSettingsDto settings, OrgUserRulesDto rules, string extra)
    {
        string summary = SettingsSummary(settings);
        nextState = 54;
        return summary;
    }

    private static List<string> NewStringList()
    {
        return new List<string>();
    }

    /// <summary>
    /// Reads violationAction straight off settings with no null check of its own.
    /// </summary>
    private static string GetViolationAction(RuleTemplateSettingsDto settings)
    {
        return settings.violationAction;
    }

    private static bool IsEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// String + treats null as empty, so Concat(null, "x") is "x" and Concat(null, null) is "".
    /// </summary>
    private static string Concat(string a, string b)
    {
        return a + b;
    }

    /// <summary>
    /// Same body as AddPart, but it occupies slot 4 of the summary table while AddPart occupies
    /// slot 8.
    /// </summary>
    private static void AddLine(List<string> lines, string line)
    {
        lines.Add(line);
    }

    private static bool GetTakeRandomPics(RuleTemplateSettingsDto settings)
    {
        return settings.takeRandomPics;
    }

    private static bool GetTrackingAlwaysOn(RuleTemplateSettingsDto settings)
    {
        return settings.trackingAlwaysOn;
    }

    private static bool GetCanViewOwnActivity(RuleTemplateSettingsDto settings)
    {
        return settings.canViewOwnActivity;
    }

    private static void AddPart(List<string> parts, string part)
    {
        parts.Add(part);
    }

    /// <summary>
    /// string.Join writes null elements as empty, so ", " over {"a", null, "b"} gives "a, , b", and
    /// an empty sequence gives "".
    /// </summary>
    private static string JoinLines(string separator, IEnumerable<string> values)
    {
        return string.Join(separator, values);
    }

    /// <summary>
    /// Rebuilds the ten-slot summary table on every call. Slot 0 makes a list, 1 reads
    /// violationAction, 2 tests for empty, 3 concatenates, 4 and 8 append to a list, 5 to 7 read
    /// the three boolean settings, and 9 joins.
    /// </summary>
    private static unsafe void InitSummaryHelpers()
    {
        summaryHelpers = new nint[10];
        delegate* managed<List<string>> newStringList = &NewStringList;
        delegate* managed<RuleTemplateSettingsDto, string> getViolationAction = &GetViolationAction;
        delegate* managed<string, bool> isEmpty = &IsEmpty;
        delegate* managed<string, string, string> concat = &Concat;
        delegate* managed<List<string>, string, void> addLine = &AddLine;
        delegate* managed<RuleTemplateSettingsDto, bool> getTakeRandomPics = &GetTakeRandomPics;
        delegate* managed<RuleTemplateSettingsDto, bool> getTrackingAlwaysOn = &GetTrackingAlwaysOn;
        delegate* managed<RuleTemplateSettingsDto, bool> getCanViewOwnActivity = &GetCanViewOwnActivity;
        delegate* managed<List<string>, string, void> addPart = &AddPart;
        delegate* managed<string, IEnumerable<string>, string> joinLines = &JoinLines;
        summaryHelpers[0] = (nint)newStringList;
        summaryHelpers[1] = (nint)getViolationAction;
        summaryHelpers[2] = (nint)isEmpty;
        summaryHelpers[3] = (nint)concat;
        summaryHelpers[4] = (nint)addLine;
        summaryHelpers[5] = (nint)getTakeRandomPics;
        summaryHelpers[6] = (nint)getTrackingAlwaysOn;
        summaryHelpers[7] = (nint)getCanViewOwnActivity;
        summaryHelpers[8] = (nint)addPart;
        summaryHelpers[9] = (nint)joinLines;
    }

    private static OrgUserRulesDto NewUserRules()
    {
        return new OrgUserRulesDto();
    }

    private static int TextLength(string value)
    {
        return value.Length;
    }

    private static char TextCharAt(string value, int i)
    {
        return value[i];
    }

    private static bool TextEquals(string a, string b)
    {
        return a == b;
    }

    /// <summary>
    /// Returns the appLimits field as is, with no null substitution. NewAppLimitList in slot 5 is a
    /// separate way to obtain an empty list.
    /// </summary>
    private static List<OrgAppLimitDto> GetAppLimits(OrgUserRulesDto s)
    {
        return s.appLimits;
    }

    private static List<OrgAppLimitDto> NewAppLimitList()
    {
        return new List<OrgAppLimitDto>();
    }

    /// <summary>
    /// Returns whatever Lambdas.AppNameSelector currently holds, which is null if it has never been
    /// assigned.
    /// </summary>
    private static Func<OrgAppLimitDto, string> GetCachedAppNameSelector()
    {
        return Lambdas.AppNameSelector;
    }

    private static Lambdas GetLambdaHost()
    {
        return Lambdas.Instance;
    }

    /// <summary>
    /// Enumerable.Select is deferred: the selector runs only when the result is enumerated, and a
    /// null source or selector throws ArgumentNullException at this call.
    /// </summary>
    private static IEnumerable<string> SelectAppNames(IEnumerable<OrgAppLimitDto> s, Func<OrgAppLimitDto, string> selector)
    {
        return System.Linq.Enumerable.Select<OrgAppLimitDto, string>(s, selector);
    }

    private static Func<string, bool> GetCachedNonEmptyFilter()
    {
        return Lambdas.NonEmptyAppName;
    }

    private static IEnumerable<string> WhereMatches(IEnumerable<string> s, Func<string, bool> predicate)
    {
        return System.Linq.Enumerable.Where<string>(s, predicate);
    }

    /// <summary>
    /// Uses the default string comparer, so "A" and "a" count as distinct values.
    /// </summary>
    private static IEnumerable<string> DistinctValues(IEnumerable<string> s)
    {
        return System.Linq.Enumerable.Distinct<string>(s);
    }

    /// <summary>
    /// Enumerating the Select, Where and Distinct chain happens here, so any selector or filter
    /// exception surfaces in this call. Three names x, x and y that all pass the filter count as 2.
    /// </summary>
    private static int CountValues(IEnumerable<string> s)
    {
        return System.Linq.Enumerable.Count<string>(s);
    }

    private static List<OrgCategoryLimitDto> GetCategoryLimits(OrgUserRulesDto s)
    {
        return s.categoryLimits;
    }

    private static List<OrgCategoryLimitDto> NewCategoryLimitList()
    {
        return new List<OrgCategoryLimitDto>();
    }

    private static Func<OrgCategoryLimitDto, string> GetCachedCategoryNameSelector()
    {
        return Lambdas.CategoryNameSelector;
    }

    private static IEnumerable<string> SelectCategoryNames(IEnumerable<OrgCategoryLimitDto> a, Func<OrgCategoryLimitDto, string> selector)
    {
        return System.Linq.Enumerable.Select<OrgCategoryLimitDto, string>(a, selector);
    }

    private static Func<string, bool> GetCachedCategoryFilter()
    {
        return Lambdas.NonEmptyCategoryName;
    }

    private static List<OrgAppGroupDto> GetAppGroups(OrgUserRulesDto s)
    {
        return s.appGroups;
    }

    private static List<OrgAppGroupDto> NewAppGroupList()
    {
        return new List<OrgAppGroupDto>();
    }

    /// <summary>
    /// Counts every group as is, with no filtering or de-duplication, unlike the app and category
    /// name counts.
    /// </summary>
    private static int CountAppGroups(List<OrgAppGroupDto> a)
    {
        return a.Count;
    }

    private static List<OrgSiteDto> GetSiteBlacklist(OrgUserRulesDto s)
    {
        return s.siteBlacklist;
    }

    private static List<OrgSiteDto> NewSiteList()
    {
        return new List<OrgSiteDto>();
    }

    /// <summary>
    /// Raw list Count, used for both the blacklist and the whitelist since both are
    /// List&lt;OrgSiteDto&gt;.
    /// </summary>
    private static int CountSites(List<OrgSiteDto> a)
    {
        return a.Count;
    }

    private static List<OrgSiteDto> GetSiteWhitelist(OrgUserRulesDto s)
    {
        return s.siteWhitelist;
    }

    private static OrgDowntimeDto GetDowntime(OrgUserRulesDto s)
    {
        return s.downtime;
    }

    private static List<OrgTimeWindowDto> GetDenyWindows(OrgDowntimeDto dt)
    {
        return dt.deny;
    }

    /// <summary>
    /// CountDenyWindows and CountAllowWindows both return NonEmptyWindows(a) and differ only in
    /// their table slot.
    /// </summary>
    private static int CountDenyWindows(List<OrgTimeWindowDto> a)
    {
        return NonEmptyWindows(a);
    }

    private static int CountAllowWindows(List<OrgTimeWindowDto> a)
    {
        return NonEmptyWindows(a);
    }

    private static List<OrgTimeWindowDto> GetAllowWindows(OrgDowntimeDto dt)
    {
        return dt.allow;
    }

    /// <summary>
    /// With a ',' separator and RemoveEmptyEntries, "a,,b" gives ["a", "b"], while None would give
    /// ["a", "", "b"].
    /// </summary>
    private static string[] SplitText(string value, char[] seps, StringSplitOptions opt)
    {
        return value.Split(seps, opt);
    }

    /// <summary>
    /// Rebuilds the 34-slot count table on every call. Slots 8, 11 and 18 are never assigned and
    /// stay zero, so callers must not invoke them.
    /// </summary>
    private static unsafe void InitCountHelpers()
    {
        countHelpers = new nint[34];
        delegate* managed<OrgUserRulesDto> newUserRules = &NewUserRules;
        delegate* managed<string, int> textLength = &TextLength;
        delegate* managed<string, int, char> textCharAt = &TextCharAt;
        delegate* managed<string, string, bool> textEquals = &TextEquals;
        delegate* managed<OrgUserRulesDto, List<OrgAppLimitDto>> getAppLimits = &GetAppLimits;
        delegate* managed<List<OrgAppLimitDto>> newAppLimitList = &NewAppLimitList;
        delegate* managed<Func<OrgAppLimitDto, string>> getCachedAppNameSelector = &GetCachedAppNameSelector;
        delegate* managed<Lambdas> getLambdaHost = &GetLambdaHost;
        delegate* managed<IEnumerable<OrgAppLimitDto>, Func<OrgAppLimitDto, string>, IEnumerable<string>> selectAppNames = &SelectAppNames;
        delegate* managed<Func<string, bool>> getCachedNonEmptyFilter = &GetCachedNonEmptyFilter;
        delegate* managed<IEnumerable<string>, Func<string, bool>, IEnumerable<string>> whereMatches = &WhereMatches;
        delegate* managed<IEnumerable<string>, IEnumerable<string>> distinctValues = &DistinctValues;
        delegate* managed<IEnumerable<string>, int> countValues = &CountValues;
        delegate* managed<OrgUserRulesDto, List<OrgCategoryLimitDto>> getCategoryLimits = &GetCategoryLimits;
        delegate* managed<List<OrgCategoryLimitDto>> newCategoryLimitList = &NewCategoryLimitList;
        delegate* managed<Func<OrgCategoryLimitDto, string>> getCachedCategoryNameSelector = &GetCachedCategoryNameSelector;
        delegate* managed<IEnumerable<OrgCategoryLimitDto>, Func<OrgCategoryLimitDto, string>, IEnumerable<string>> selectCategoryNames = &SelectCategoryNames;
        delegate* managed<Func<string, bool>> getCachedCategoryFilter = &GetCachedCategoryFilter;
        delegate* managed<OrgUserRulesDto, List<OrgAppGroupDto>> getAppGroups = &GetAppGroups;
        delegate* managed<List<OrgAppGroupDto>> newAppGroupList = &NewAppGroupList;
        delegate* managed<List<OrgAppGroupDto>, int> countAppGroups = &CountAppGroups;
        delegate* managed<OrgUserRulesDto, List<OrgSiteDto>> getSiteBlacklist = &GetSiteBlacklist;
        delegate* managed<List<OrgSiteDto>> newSiteList = &NewSiteList;
        delegate* managed<List<OrgSiteDto>, int> countSites = &CountSites;
        delegate* managed<OrgUserRulesDto, List<OrgSiteDto>> getSiteWhitelist = &GetSiteWhitelist;
        delegate* managed<OrgUserRulesDto, OrgDowntimeDto> getDowntime = &GetDowntime;
        delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>> getDenyWindows = &GetDenyWindows;
        delegate* managed<List<OrgTimeWindowDto>, int> countDenyWindows = &CountDenyWindows;
        delegate* managed<List<OrgTimeWindowDto>, int> countAllowWindows = &CountAllowWindows;
        delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>> getAllowWindows = &GetAllowWindows;
        delegate* managed<string, char[], StringSplitOptions, string[]> splitText = &SplitText;
        countHelpers[0] = (nint)newUserRules;
        countHelpers[1] = (nint)textLength;
        countHelpers[2] = (nint)textCharAt;
        countHelpers[3] = (nint)textEquals;
        countHelpers[4] = (nint)getAppLimits;
        countHelpers[5] = (nint)newAppLimitList;
        countHelpers[6] = (nint)getCachedAppNameSelector;
        countHelpers[7] = (nint)getLambdaHost;
        countHelpers[9] = (nint)selectAppNames;
        countHelpers[10] = (nint)getCachedNonEmptyFilter;
        countHelpers[12] = (nint)whereMatches;
        countHelpers[13] = (nint)distinctValues;
        countHelpers[14] = (nint)countValues;
        countHelpers[15] = (nint)getCategoryLimits;
        countHelpers[16] = (nint)newCategoryLimitList;
        countHelpers[17] = (nint)getCachedCategoryNameSelector;
        countHelpers[19] = (nint)selectCategoryNames;
        countHelpers[20] = (nint)getCachedCategoryFilter;
        countHelpers[21] = (nint)getAppGroups;
        countHelpers[22] = (nint)newAppGroupList;
        countHelpers[23] = (nint)countAppGroups;
        countHelpers[24] = (nint)getSiteBlacklist;
        countHelpers[25] = (nint)newSiteList;
        countHelpers[26] = (nint)countSites;
        countHelpers[27] = (nint)getSiteWhitelist;
        countHelpers[28] = (nint)getDowntime;
        countHelpers[29] = (nint)getDenyWindows;
        countHelpers[30] = (nint)countDenyWindows;
        countHelpers[31] = (nint)countAllowWindows;
        countHelpers[32] = (nint)getAllowWindows;
        countHelpers[33] = (nint)splitText;
    }

    private static List<OrgTimeWindowDto> NewTimeWindowList()
    {
        return new List<OrgTimeWindowDto>();
    }

    private static Func<OrgTimeWindowDto, bool> GetCachedWindowFilter()
    {
        return Lambdas.NonEmptyWindow;
    }

    private static Lambdas GetLambdaHostForWindows()
    {
        return Lambdas.Instance;
    }

    /// <summary>
    /// Enumerable.Count with a predicate walks the whole sequence, and a null source or predicate
    /// throws ArgumentNullException.
    /// </summary>
    private static int CountWindows(IEnumerable<OrgTimeWindowDto> a, Func<OrgTimeWindowDto, bool> predicate)
    {
        return System.Linq.Enumerable.Count<OrgTimeWindowDto>(a, predicate);
    }

    /// <summary>
    /// Fills slots 0, 1, 2 and 4. Slot 3 stays zero.
    /// </summary>
    private static unsafe void InitWindowHelpers()
    {
        windowHelpers = new nint[5];
        delegate* managed<List<OrgTimeWindowDto>> newTimeWindowList = &NewTimeWindowList;
        delegate* managed<Func<OrgTimeWindowDto, bool>> getCachedWindowFilter = &GetCachedWindowFilter;
        delegate* managed<Lambdas> getLambdaHostForWindows = &GetLambdaHostForWindows;
        delegate* managed<IEnumerable<OrgTimeWindowDto>, Func<OrgTimeWindowDto, bool>, int> countWindows = &CountWindows;
        windowHelpers[0] = (nint)newTimeWindowList;
        windowHelpers[1] = (nint)getCachedWindowFilter;
        windowHelpers[2] = (nint)getLambdaHostForWindows;
        windowHelpers[4] = (nint)countWindows;
    }

    /// <summary>
    /// Calls InitWindowHelpers on every invocation without checking for an existing table, so each
    /// call allocates a new array and replaces the previous one. The other Ensure methods behave
    /// the same way.
    /// </summary>
    private static void EnsureWindowHelpers()
    {
        InitWindowHelpers();
    }

    private static void EnsureCountHelpers()
    {
        InitCountHelpers();
    }

    private static void EnsureSummaryHelpers()
    {
        InitSummaryHelpers();
    }

    private static void EnsureStringHelpers()
    {
        InitStringHelpers();
    }

    /// <summary>
    /// Ignores all three arguments and returns a reference to the static AppLimits field, so a
    /// caller can read it or assign a new value through the reference.
    /// </summary>
    private static ref string AppLimitsRef(object target, nint method, object[] args)
    {
        return ref AppLimits;
    }

    /// <summary>
    /// The string(char[]) constructor returns "" for a null or empty array and copies the
    /// characters otherwise.
    /// </summary>
    private static string TextFromChars(char[] chars)
    {
        return new string(chars);
    }

    private static ref string CategoryLimitsRef(object target, nint method, object[] args)
    {
        return ref CategoryLimits;
    }

    private static ref string AppGroupsRef(object target, nint method, object[] args)
    {
        return ref AppGroups;
    }

    private static ref string SiteBlacklistRef(object target, nint method, object[] args)
    {
        return ref SiteBlacklist;
    }

    private static ref string SiteWhitelistRef(object target, nint method, object[] args)
    {
        return ref SiteWhitelist;
    }

    private static ref string DowntimeRef(object target, nint method, object[] args)
    {
        return ref Downtime;
    }

    private static ref string FreeTimeRef(object target, nint method, object[] args)
    {
        return ref FreeTime;
    }

    private static ref string CategoryFilterRef(object target, nint method, object[] args)
    {
        return ref CategoryFilter;
    }

    /// <summary>
    /// Like the other *Ref accessors, it ignores its arguments and returns a reference to the
    /// matching static field.
    /// </summary>
    private static ref string SettingsRef(object target, nint method, object[] args)
    {
        return ref Settings;
    }

    [Serializable]
    private sealed partial class Lambdas
    {
        /// <summary>
        /// Static readonly, so it can only be assigned during Lambdas' static initialization.
        /// </summary>
        public static readonly Lambdas Instance;
        /// <summary>
        /// Public writable delegate fields. The outer class's GetCached* methods return these
        /// without checking for null.
        /// </summary>
        public static Func<OrgAppLimitDto, string> AppNameSelector;
        public static Func<string, bool> NonEmptyAppName;
        public static Func<OrgCategoryLimitDto, string> CategoryNameSelector;
        public static Func<string, bool> NonEmptyCategoryName;
        public static Func<OrgTimeWindowDto, bool> NonEmptyWindow;

        /// <summary>
        /// Per-purpose pointer tables for the nested class, each built by the Init method of the
        /// same name.
        /// </summary>
        private static nint[] factoryHelpers;
        private static nint[] staticInitHelpers;
        private static nint[] appNameHelpers;
        private static nint[] appNameFilterHelpers;
        private static nint[] categoryNameHelpers;
        private static nint[] categoryFilterHelpers;
        private static nint[] windowFilterHelpers;

        private static Lambdas CreateInstance()
        {
            return new Lambdas();
        }

        private static unsafe void InitFactoryHelpers()
        {
            factoryHelpers = new nint[1];
            delegate* managed<Lambdas> createInstance = &CreateInstance;
            factoryHelpers[0] = (nint)createInstance;
        }

        /// <summary>
        /// Stores the address of NonSpacingMarkSignatureHelper under an (object) -&gt; void
        /// signature, so callers must use exactly that signature.
        /// </summary>
        private static unsafe void InitStaticInitHelpers()
        {
            staticInitHelpers = new nint[1];
            delegate* managed<object, void> staticInit = &NonSpacingMarkSignatureHelper;
            staticInitHelpers[0] = (nint)staticInit;
        }

        /// <summary>
        /// Reads exename from the limit with no null check.
        /// </summary>
        private static string GetExeName(OrgAppLimitDto limit)
        {
            return limit.exename;
        }

        /// <summary>
        /// Lower-cases with invariant culture rules, independent of the current culture, so
        /// "App.EXE" becomes "app.exe" on every machine.
        /// </summary>
        private static string ToLower(string value)
        {
            return value.ToLowerInvariant();
        }

        private static unsafe void InitAppNameHelpers()
        {
            appNameHelpers = new nint[2];
            delegate* managed<OrgAppLimitDto, string> getExeName = &GetExeName;
            delegate* managed<string, string> toLower = &ToLower;
            appNameHelpers[0] = (nint)getExeName;
            appNameHelpers[1] = (nint)toLower;
        }

        /// <summary>
        /// Throws NullReferenceException for a null value, so a length test through this slot needs
        /// a non-null string.
        /// </summary>
        private static int AppNameLength(string value)
        {
            return value.Length;
        }

        private static unsafe void InitAppNameFilterHelpers()
        {
            appNameFilterHelpers = new nint[1];
            delegate* managed<string, int> appNameLength = &AppNameLength;
            appNameFilterHelpers[0] = (nint)appNameLength;
        }

        private static string GetCategoryName(OrgCategoryLimitDto limit)
        {
            return limit.categoryName;
        }

        private static unsafe void InitCategoryNameHelpers()
        {
            categoryNameHelpers = new nint[1];
            delegate* managed<OrgCategoryLimitDto, string> getCategoryName = &GetCategoryName;
            categoryNameHelpers[0] = (nint)getCategoryName;
        }

        private static int CategoryNameLength(string value)
        {
            // Same body as AppNameLength, but kept in its own category-filter table.
            return value.Length;
        }

        private static unsafe void InitCategoryFilterHelpers()
        {
            categoryFilterHelpers = new nint[1];
            delegate* managed<string, int> categoryNameLength = &CategoryNameLength;
            categoryFilterHelpers[0] = (nint)categoryNameLength;
        }

        private static string GetStart(OrgTimeWindowDto w)
        {
            return w.start;
        }

        /// <summary>
        /// True for null, "", or whitespace-only text such as "  ".
        /// </summary>
        private static bool IsBlank(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        private static string GetEnd(OrgTimeWindowDto w)
        {
            return w.end;
        }

        /// <summary>
        /// Slot 0 reads the window start, slot 1 tests for blank text, and slot 2 reads the window
        /// end.
        /// </summary>
        private static unsafe void InitWindowFilterHelpers()
        {
            windowFilterHelpers = new nint[3];
            delegate* managed<OrgTimeWindowDto, string> getStart = &GetStart;
            delegate* managed<string, bool> isBlank = &IsBlank;
            delegate* managed<OrgTimeWindowDto, string> getEnd = &GetEnd;
            windowFilterHelpers[0] = (nint)getStart;
            windowFilterHelpers[1] = (nint)isBlank;
            windowFilterHelpers[2] = (nint)getEnd;
        }
    }
}
