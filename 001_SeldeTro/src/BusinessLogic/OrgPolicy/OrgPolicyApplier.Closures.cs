using System;
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic.OrgPolicy;

// Compiler-made types the applier's step methods name, written from their use sites (fields and
// members used only).
public static partial class OrgPolicyApplier
{
    // Closure of the apply: the user logged in when it started.
    internal sealed class LoggedUserClosure { public User cur; }

    // Closure of one wipe directive.
    internal sealed class WipeDirectiveClosure { public OrgWipeDirectiveDto w; }

    internal sealed class aqq { }

    internal sealed class UserIdClosure { public int uid; }

    internal sealed class ApplyClosure { }

    internal sealed class LambdaCache
    {
        public static readonly LambdaCache Instance = new LambdaCache();
        public static Func<string, bool> IdPredicate;
        public static Func<OrgAppCategoryDto, ValueTuple<string, string, string>> AppCategoryKey = c => ((c.exename ?? "").Trim().ToLowerInvariant(), c.prodCategory ?? "", "");
        public bool MatchesId(string id) => !string.IsNullOrWhiteSpace(id);
    }
}

public static partial class OrgPolicyApplier
{
    // Startup hooks the obfuscator named in the static constructor; there is nothing for them to do here.
    private static void HeadersMiddleEastFrench() { }
    private static void MachinePolicyLevelTraceSynchronousWorkCompletion() { }
    private static void AnyFormatInt() { }
    private static void getOEMCodePageTimeZoneKeyName() { }
    private static void ActivityOptionsCOORD() { }
    private static void ManifestBuilderUpnName() { }
    private static void TimeSpanRawInfoHashName() { }
    private static void WriteIntPtrsetName() { }
    private static void getSourceLengthPrograms() { }
    private static void getIsThreadPoolThreadNumUTCTimeMark() { }

    /// <summary>Start and end of one downtime slot as the document carries them; an absent slot (or list) is (null, null).</summary>
    private static (DateTime?, DateTime?) DowntimeSlot(List<OrgTimeWindowDto> windows, int slot)
    {
        var w = windows != null && slot < windows.Count ? windows[slot] : null;
        return w == null ? (null, null) : (ParseDt(w.start), ParseDt(w.end));
    }

    private static DateTime? ParseDt(string s) => Utc(s);

    /// <summary>Removes a user with the rows that belong to them.</summary>
    private static void DeleteUserDeep(CustomDbContext db, int userId)
    {
        db.AppUserDurationLimits.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.AppUserDurationLimits, x => x.UserId == userId)));
        db.CategoryDurationLimits.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.CategoryDurationLimits, x => x.UserId == userId)));
        db.liBlacklist.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.liBlacklist, x => x.UserId == userId)));
        db.liWhitelist.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.liWhitelist, x => x.UserId == userId)));
        db.ApplicationCategories.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.ApplicationCategories, x => x.UserId == userId)));
        db.WebsiteCategorysProd.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.WebsiteCategorysProd, x => x.UserId == userId)));
        db.RunningAppListForCombineds.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.RunningAppListForCombineds, x => x.UserId == userId)));
        db.AppAllowances.RemoveRange(System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(db.AppAllowances, x => x.UserId == userId)));
        var user = db.Users.Find(userId);
        if (user != null) db.Users.Remove(user);
    }
}
