/*
 * Builds a table of raw function pointers over the getters, setters and canonicalizers for the
 * fields of an OrgUserDto. A caller picks a slot by its fixed position in that table and must cast
 * it back to the exact signature used when the slot was filled. Scalar fields fill the table as
 * getter/setter pairs. Nested and list fields fill it as getter, canonicalizer and setter groups.
 * A second set of small static functions below does the same read, canonicalize and write work
 * directly on the list fields of an OrgUserRulesDto, with two canonicalizing wrappers for each
 * list kind except the site whitelist.
 */
using System;
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyHash
    {
        /// <summary>
        /// Rebuilds the whole pointer table from scratch. Each call allocates a new array, so
        /// anyone holding the previous array keeps the old one. The method must be unsafe because
        /// taking &amp;Method of a static method and casting a delegate* to IntPtr are both unsafe
        /// operations. The pointers carry no type information once stored. Invoking a slot through
        /// a delegate* whose parameter or return types differ from the ones written here (for
        /// example int instead of Nullable&lt;int&gt;) is undefined behaviour rather than a checked
        /// error.
        /// </summary>
        static unsafe void SelectNewObjectCoClass()
        {
            // The length of 139 matches the highest slot written below (138) plus one. Adding an
            // entry means growing this number, and inserting one mid-table shifts every later
            // index that callers rely on.
            ResourceManagerAddingCultureFromConfigFileThreadPriority = new IntPtr[139];
            // Slot 0 takes no arguments and returns a new OrgUserDto. Every other slot takes an
            // existing OrgUserDto, or a value for a canonicalizer, as its first argument.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[0] = (IntPtr)(delegate* < OrgUserDto>)&CreateUser;
            // Slots 1 to 4 alternate getter then setter, so here getters sit at odd indices and
            // setters at the following even index.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[1] = (IntPtr)(delegate* < OrgUserDto,string>)&GetSyncId;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[2] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetSyncId;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[3] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetIsKid;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[4] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetIsKid;
            // Slot 5 is a setter with no getter beside it. From slot 6 on, the parity flips, and
            // getters sit at even indices with their setters at the next odd one.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[5] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetProfileModifiedUtc;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[6] = (IntPtr)(delegate* < OrgUserDto,string >)&GetName;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[7] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetName;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[8] = (IntPtr)(delegate* < OrgUserDto,string >)&GetEmail;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[9] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetEmail;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[10] = (IntPtr)(delegate* < OrgUserDto,string >)&GetCustomIdentifier;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[11] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetCustomIdentifier;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[12] = (IntPtr)(delegate* < OrgUserDto,string >)&GetPin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[13] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetPin;
            // Slot 14 is another lone setter. It flips the parity back, so from slot 15 getters
            // are odd again (15 get, 16 set) until the nested and list entries start.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[14] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetAvatarBase64;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[15] = (IntPtr)(delegate* < OrgUserDto,string >)&GetAvatarHash;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[16] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetAvatarHash;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[17] = (IntPtr)(delegate* < OrgUserDto,string >)&GetTrackingActiveDays;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[18] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetTrackingActiveDays;
            // These slots use Nullable<long> in both directions. The getter can report "no value"
            // and the setter can clear the field by passing null, and the caller's
            // function-pointer type must say long? rather than long.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[19] = (IntPtr)(delegate* < OrgUserDto,Nullable<long>>)&GetTrackingStartTimeTicks;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[20] = (IntPtr)(delegate* < OrgUserDto,Nullable<long>,void>)&SetTrackingStartTimeTicks;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[21] = (IntPtr)(delegate* < OrgUserDto,Nullable<long>>)&GetTrackingEndTimeTicks;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[22] = (IntPtr)(delegate* < OrgUserDto,Nullable<long>,void>)&SetTrackingEndTimeTicks;
            // The hour thresholds are Nullable<int>. They are a different signature from the plain
            // int slots further down (for example 57 and 58), even though both hold whole numbers.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[23] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>>)&GetMinOneDayHour;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[24] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>,void>)&SetMinOneDayHour;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[25] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>>)&GetMinOneWeekHour;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[26] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>,void>)&SetMinOneWeekHour;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[27] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>>)&GetMinOneMonthHour;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[28] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>,void>)&SetMinOneMonthHour;
            // Boolean flags follow the same get-then-set pairing. The setter slot takes
            // (OrgUserDto, bool) and returns void.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[29] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetAssessByActiveHours;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[30] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetAssessByActiveHours;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[31] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>>)&GetAge;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[32] = (IntPtr)(delegate* < OrgUserDto,Nullable<int>,void>)&SetAge;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[33] = (IntPtr)(delegate* < OrgUserDto,string>)&GetSchoolClass;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[34] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetSchoolClass;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[35] = (IntPtr)(delegate* < OrgUserDto,string>)&GetInsightTone;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[36] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetInsightTone;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[37] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetInsightsEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[38] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetInsightsEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[39] = (IntPtr)(delegate* < OrgUserDto,string >)&GetUserMode;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[40] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetUserMode;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[41] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetTrackingAlwaysOn;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[42] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetTrackingAlwaysOn;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[43] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetAllowPauseTracking;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[44] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetAllowPauseTracking;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[45] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetTakeRandomPics;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[46] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetTakeRandomPics;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[47] = (IntPtr)(delegate* < OrgUserDto,string >)&GetRandomPicsInterval;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[48] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetRandomPicsInterval;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[49] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetSendScreenshotInMail;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[50] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetSendScreenshotInMail;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[51] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetBlurScreenshots;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[52] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetBlurScreenshots;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[53] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetRuleBrokenEmailEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[54] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetRuleBrokenEmailEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[55] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetScreenshotDeleteAllowed;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[56] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetScreenshotDeleteAllowed;
            // From here the count and limit fields are plain int. A caller cannot use them to
            // express "unset" the way the Nullable<int> slots can.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[57] = (IntPtr)(delegate* < OrgUserDto,int >)&GetMaxScreenshotDeletesPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[58] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetMaxScreenshotDeletesPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[59] = (IntPtr)(delegate* < OrgUserDto,int >)&GetSosMaxPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[60] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetSosMaxPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[61] = (IntPtr)(delegate* < OrgUserDto,int >)&GetSosMaxPerWindow;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[62] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetSosMaxPerWindow;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[63] = (IntPtr)(delegate* < OrgUserDto,int >)&GetSosWindowHours;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[64] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetSosWindowHours;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[65] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetRestartProtectionEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[66] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetRestartProtectionEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[67] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetFastBootLockEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[68] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetFastBootLockEnabled;
            // String settings like this one are passed and returned as string. Their getter and
            // setter follow the same paired layout as the booleans.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[69] = (IntPtr)(delegate* < OrgUserDto,string >)&GetViolationAction;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[70] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetViolationAction;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[71] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetNoLockOnDowntimeTamper;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[72] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetNoLockOnDowntimeTamper;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[73] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetAccessRequestsEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[74] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetAccessRequestsEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[75] = (IntPtr)(delegate* < OrgUserDto,int >)&GetAccessRequestsPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[76] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetAccessRequestsPerDay;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[77] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetPauseKeepsGroupLimit;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[78] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetPauseKeepsGroupLimit;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[79] = (IntPtr)(delegate* < OrgUserDto,string >)&GetHolidayCalendarName;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[80] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetHolidayCalendarName;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[81] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetCloseWindowOnViolation;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[82] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetCloseWindowOnViolation;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[83] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetDailyReportEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[84] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetDailyReportEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[85] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetOfficeSummaryReportEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[86] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetOfficeSummaryReportEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[87] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetCanViewOwnActivity;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[88] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetCanViewOwnActivity;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[89] = (IntPtr)(delegate* < OrgUserDto,string >)&GetAgeGroupCategoryAllowed;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[90] = (IntPtr)(delegate* < OrgUserDto,string,void>)&SetAgeGroupCategoryAllowed;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[91] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetFocusLockEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[92] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetFocusLockEnabled;
            // The focus-lock numeric fields occupy slots 93 to 100 as four consecutive int get/set
            // pairs.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[93] = (IntPtr)(delegate* < OrgUserDto,int >)&GetFocusLockUnprodPct;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[94] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetFocusLockUnprodPct;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[95] = (IntPtr)(delegate* < OrgUserDto,int >)&GetFocusLockWindowMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[96] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetFocusLockWindowMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[97] = (IntPtr)(delegate* < OrgUserDto,int >)&GetFocusLockHeadsUpMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[98] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetFocusLockHeadsUpMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[99] = (IntPtr)(delegate* < OrgUserDto,int >)&GetFocusLockLockMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[100] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetFocusLockLockMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[101] = (IntPtr)(delegate* < OrgUserDto,bool>)&GetScreenBreakEnabled;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[102] = (IntPtr)(delegate* < OrgUserDto,bool,void>)&SetScreenBreakEnabled;
            // The screen-break fields run from 103 to 112 as five int get/set pairs. They are the
            // last scalar entries before the grouped layout begins.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[103] = (IntPtr)(delegate* < OrgUserDto,int >)&GetScreenBreakActiveMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[104] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetScreenBreakActiveMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[105] = (IntPtr)(delegate* < OrgUserDto,int >)&GetScreenBreakWindowMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[106] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetScreenBreakWindowMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[107] = (IntPtr)(delegate* < OrgUserDto,int >)&GetScreenBreakIdleMaxMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[108] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetScreenBreakIdleMaxMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[109] = (IntPtr)(delegate* < OrgUserDto,int >)&GetScreenBreakHeadsUpMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[110] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetScreenBreakHeadsUpMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[111] = (IntPtr)(delegate* < OrgUserDto,int >)&GetScreenBreakRestMin;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[112] = (IntPtr)(delegate* < OrgUserDto,int,void>)&SetScreenBreakRestMin;
            // Downtime switches to a group of three: get at 113, canonicalize at 114, set at 115.
            // The canonicalizer takes and returns an OrgDowntimeDto alone, without the owning
            // user.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[113] = (IntPtr)(delegate* < OrgUserDto,OrgDowntimeDto >)&GetDowntime;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[114] = (IntPtr)(delegate* < OrgDowntimeDto,OrgDowntimeDto >)&CanonDowntimeOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[115] = (IntPtr)(delegate* < OrgUserDto,OrgDowntimeDto,void>)&SetDowntime;
            // Each list kind is stored as a get/canonicalize/set triple. App limits use 116 to
            // 118, category limits 119 to 121 and the site blacklist 122 to 124.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[116] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppLimitDto>>)&GetAppLimits;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[117] = (IntPtr)(delegate* < List<OrgAppLimitDto>,List<OrgAppLimitDto>>)&CanonAppLimitsOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[118] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppLimitDto>,void>)&SetAppLimits;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[119] = (IntPtr)(delegate* < OrgUserDto,List<OrgCategoryLimitDto>>)&GetCategoryLimits;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[120] = (IntPtr)(delegate* < List<OrgCategoryLimitDto>,List<OrgCategoryLimitDto>>)&CanonCategoryLimitsOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[121] = (IntPtr)(delegate* < OrgUserDto,List<OrgCategoryLimitDto>,void>)&SetCategoryLimits;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[122] = (IntPtr)(delegate* < OrgUserDto,List<OrgSiteDto>>)&GetSiteBlacklist;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[123] = (IntPtr)(delegate* < List<OrgSiteDto>,List<OrgSiteDto>>)&CanonSitesOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[124] = (IntPtr)(delegate* < OrgUserDto,List<OrgSiteDto>,void>)&SetSiteBlacklist;
            // The site whitelist has only a getter (125) and a setter (126), with no canonicalizer
            // slot between them. Because of this, list slots cannot be found by a fixed stride of
            // three from 116: allowances start at 127, not 128.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[125] = (IntPtr)(delegate* < OrgUserDto,List<OrgSiteDto>>)&GetSiteWhitelist;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[126] = (IntPtr)(delegate* < OrgUserDto,List<OrgSiteDto>,void>)&SetSiteWhitelist;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[127] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppAllowanceDto>>)&GetAppAllowances;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[128] = (IntPtr)(delegate* < List<OrgAppAllowanceDto>,List<OrgAppAllowanceDto>>)&CanonAllowancesOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[129] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppAllowanceDto>,void>)&SetAppAllowances;
            // App categories (130 to 132) and web categories (133 to 135) resume the
            // get/canonicalize/set triple layout.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[130] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppCategoryDto>>)&GetAppCategories;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[131] = (IntPtr)(delegate* < List<OrgAppCategoryDto>,List<OrgAppCategoryDto>>)&CanonAppCategoriesOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[132] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppCategoryDto>,void>)&SetAppCategories;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[133] = (IntPtr)(delegate* < OrgUserDto,List<OrgWebCategoryDto>>)&GetWebCategories;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[134] = (IntPtr)(delegate* < List<OrgWebCategoryDto>,List<OrgWebCategoryDto>>)&CanonWebCategoriesOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[135] = (IntPtr)(delegate* < OrgUserDto,List<OrgWebCategoryDto>,void>)&SetWebCategories;
            // App groups fill the final triple, 136 to 138. Slot 138 is the last index the
            // 139-element array can hold.
            ResourceManagerAddingCultureFromConfigFileThreadPriority[136] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppGroupDto>>)&GetAppGroups;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[137] = (IntPtr)(delegate* < List<OrgAppGroupDto>,List<OrgAppGroupDto>>)&CanonAppGroupsOf;
            ResourceManagerAddingCultureFromConfigFileThreadPriority[138] = (IntPtr)(delegate* < OrgUserDto,List<OrgAppGroupDto>,void>)&SetAppGroups;
        }
        /// <summary>
        /// Returns a fresh OrgUserRulesDto on every call, so no instance is shared between callers.
        /// </summary>
        static OrgUserRulesDto NMTokenHebrewNumberParsingState()
        {
            return new OrgUserRulesDto();
        }

        /// <summary>
        /// Returns the list reference held in the field, not a copy. Changes the caller makes to it
        /// are seen by the rules object, and a null rules argument throws NullReferenceException.
        /// </summary>
        static List<OrgAppLimitDto> IncreaseQuotagetDigestValue(OrgUserRulesDto rules)
        {
            return rules.appLimits;
        }

        /// <summary>
        /// Forwards to CanonAppLimits and returns its result unchanged. It adds no checks of its
        /// own.
        /// </summary>
        static List<OrgAppLimitDto> setHostCanGenerateIsWellKnown(List<OrgAppLimitDto> items)
        {
            return CanonAppLimits(items);
        }

        /// <summary>
        /// Stores the given list reference as is, with no copying or canonicalization. To keep a
        /// canonical list in the rules, pass the output of one of the canonicalizing wrappers.
        /// </summary>
        static void PermissionSetAttributegetPermissionSetSection(OrgUserRulesDto rules, List<OrgAppLimitDto> items)
        {
            rules.appLimits = items;
        }

        /// <summary>
        /// Does the same as the other app-limit wrapper above: both forward the same argument to
        /// CanonAppLimits, so either can be used interchangeably.
        /// </summary>
        static List<OrgAppLimitDto> DeviceModel(List<OrgAppLimitDto> items)
        {
            return CanonAppLimits(items);
        }

        /// <summary>
        /// Returns the category-limit list held by the rules object by reference. Later edits
        /// through it change the rules.
        /// </summary>
        static List<OrgCategoryLimitDto> FileSourceNamegetMethodSignature(OrgUserRulesDto rules)
        {
            return rules.categoryLimits;
        }

        /// <summary>
        /// Passes the category-limit list to CanonCatLimits and hands back whatever that returns.
        /// </summary>
        static List<OrgCategoryLimitDto> getCounterSetSectionOpenStandardError(List<OrgCategoryLimitDto> items)
        {
            return CanonCatLimits(items);
        }

        /// <summary>
        /// Replaces the category-limit list reference outright. The previous list is simply no
        /// longer referenced by this rules object.
        /// </summary>
        static void BelowNormalLoaderInformation(OrgUserRulesDto rules, List<OrgCategoryLimitDto> items)
        {
            rules.categoryLimits = items;
        }

        /// <summary>
        /// A second entry point to CanonCatLimits, identical in behaviour to the category-limit
        /// wrapper above.
        /// </summary>
        static List<OrgCategoryLimitDto> NumMissingMethodException(List<OrgCategoryLimitDto> items)
        {
            return CanonCatLimits(items);
        }

        /// <summary>
        /// Reads the blacklist field by reference. The whitelist uses the same element type, so the
        /// two lists can be confused only by which accessor is called.
        /// </summary>
        static List<OrgSiteDto> SoapNameIncludeInstalled(OrgUserRulesDto rules)
        {
            return rules.siteBlacklist;
        }

        /// <summary>
        /// Canonicalizes a site list through CanonicalSites. The parameter type is the same
        /// List&lt;OrgSiteDto&gt; as the whitelist, so it accepts either list.
        /// </summary>
        static List<OrgSiteDto> SeparatorTokenMaskgetCancellationToken(List<OrgSiteDto> items)
        {
            return CanonicalSites(items);
        }

        /// <summary>
        /// Overwrites the blacklist reference with the given list and performs no canonicalization.
        /// </summary>
        static void REQUIRESNEWsetControlPolicy(OrgUserRulesDto rules, List<OrgSiteDto> items)
        {
            rules.siteBlacklist = items;
        }

        /// <summary>
        /// Same forwarding to CanonicalSites as the other site wrapper above.
        /// </summary>
        static List<OrgSiteDto> BackgroundBlueServerIdentity(List<OrgSiteDto> items)
        {
            return CanonicalSites(items);
        }

        /// <summary>
        /// Reads the whitelist by reference. No whitelist-specific canonicalizing wrapper follows,
        /// so callers wanting a canonical form pass it through one of the site wrappers above,
        /// which take the same type.
        /// </summary>
        static List<OrgSiteDto> setContentTypeMonthDatesep(OrgUserRulesDto rules)
        {
            return rules.siteWhitelist;
        }

        /// <summary>
        /// Assigns the whitelist reference directly. As with the other setters, the caller keeps
        /// the same list object and any later edits to it show up in the rules.
        /// </summary>
        static void getStringClaimsPrincipalSelector(OrgUserRulesDto rules, List<OrgSiteDto> items)
        {
            rules.siteWhitelist = items;
        }

        /// <summary>
        /// Returns the app-allowance list reference from the rules object.
        /// </summary>
        static List<OrgAppAllowanceDto> DynamicSecurityMethodAttributegetindex(OrgUserRulesDto rules)
        {
            return rules.appAllowances;
        }

        /// <summary>
        /// Forwards the allowance list to CanonAllowances and returns its result.
        /// </summary>
        static List<OrgAppAllowanceDto> setShortestDayNamesReferencedAssembly(List<OrgAppAllowanceDto> items)
        {
            return CanonAllowances(items);
        }

        /// <summary>
        /// Stores the allowance list reference unchanged.
        /// </summary>
        static void IAsyncLocalSearchData(OrgUserRulesDto rules, List<OrgAppAllowanceDto> items)
        {
            rules.appAllowances = items;
        }

        /// <summary>
        /// Second wrapper over CanonAllowances, behaving exactly like the allowance wrapper above.
        /// </summary>
        static List<OrgAppAllowanceDto> GetDeclaredEventgetXmlNameSpace(List<OrgAppAllowanceDto> items)
        {
            return CanonAllowances(items);
        }

        /// <summary>
        /// Returns the app-category list reference held by the rules.
        /// </summary>
        static List<OrgAppCategoryDto> getCreationTimeUtcDictionaryEnumerator(OrgUserRulesDto rules)
        {
            return rules.appCategories;
        }

        /// <summary>
        /// Canonicalizes app categories through CanonAppCats.
        /// </summary>
        static List<OrgAppCategoryDto> AccessDeniedCallbackObjectSetProfileRoot(List<OrgAppCategoryDto> items)
        {
            return CanonAppCats(items);
        }

        /// <summary>
        /// Replaces the app-category list reference without altering its contents.
        /// </summary>
        static void CanonCanReuseTransform(OrgUserRulesDto rules, List<OrgAppCategoryDto> items)
        {
            rules.appCategories = items;
        }

        /// <summary>
        /// Another pass-through to CanonAppCats with the same result as the app-category wrapper
        /// above.
        /// </summary>
        static List<OrgAppCategoryDto> XmlNsForClrTypeWithNsAndAssemblyResourceFallbackCulture(List<OrgAppCategoryDto> items)
        {
            return CanonAppCats(items);
        }

        /// <summary>
        /// Returns the web-category list reference held by the rules.
        /// </summary>
        static List<OrgWebCategoryDto> WarninggetRootCodeGroup(OrgUserRulesDto rules)
        {
            return rules.webCategories;
        }

        /// <summary>
        /// Canonicalizes web categories via CanonWebCats.
        /// </summary>
        static List<OrgWebCategoryDto> EventCacheEntryReadData(List<OrgWebCategoryDto> items)
        {
            return CanonWebCats(items);
        }

        /// <summary>
        /// Sets the web-category list to the given reference directly.
        /// </summary>
        static void AtNmTokensResourceManagerFoundResourceSetInCache(OrgUserRulesDto rules, List<OrgWebCategoryDto> items)
        {
            rules.webCategories = items;
        }

        /// <summary>
        /// Duplicate route to CanonWebCats, identical to the web-category wrapper above.
        /// </summary>
        static List<OrgWebCategoryDto> SingleArraygetSynchronizationContextNoFlow(List<OrgWebCategoryDto> items)
        {
            return CanonWebCats(items);
        }

        /// <summary>
        /// Returns the app-group list reference held by the rules object.
        /// </summary>
        static List<OrgAppGroupDto> ISectionWithStringKeylastCultureName(OrgUserRulesDto rules)
        {
            return rules.appGroups;
        }

        /// <summary>
        /// Passes the app-group list to CanonGroups and returns its result unchanged.
        /// </summary>
        static List<OrgAppGroupDto> CMSASSEMBLYREFERENCEFLAGPROCESSORARCHITECTUREWILDCARDEDMachineKeyset(List<OrgAppGroupDto> items)
        {
            return CanonGroups(items);
        }
    }
}
