/*
 * Thin one-line wrappers that the rest of the partial OrgPolicyApplier class calls to reach Entity
 * Framework Core sets, entity properties and policy DTO fields. None of them saves anything: Add,
 * Update and RemoveRange only change tracked state in the context, so the caller must still save
 * changes on that context for the policy to reach the database. The DTO getters return the list
 * reference itself, so a null field comes back as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Applies a decrypted <see cref="OrgPolicyDocument"/> to the local database.
    /// </summary>
    public static partial class OrgPolicyApplier
    {
        /// <summary>
        /// Add marks the allowance as Added in the change tracker; the returned entry lets a caller
        /// inspect or adjust that tracked state before saving.
        /// </summary>
        private static EntityEntry<AppAllowance> AddAppAllowance(DbSet<AppAllowance> allowances, AppAllowance allowance) => allowances.Add(allowance);

        private static AppAllowance CreateAppAllowance() => new AppAllowance();

        private static void SetWhiteListUserId(WhiteList whiteList, int userId) => whiteList.UserId = userId;

        private static void SetWhiteListTimestamp(WhiteList whiteList, DateTime timestamp) => whiteList.DtTimestamp = timestamp;

        /// <summary>
        /// Passing null clears the user's tracking start time rather than leaving it unchanged.
        /// </summary>
        private static void SetTrackingStartTimeTicks(User user, long? ticks) => user.TrackingStartTimeTicks = ticks;

        private static void SetCustomIdentifier(User user, string identifier) => user.CustomIdentifier = identifier;

        private static int GetUserId(User user) => user.Id;

        /// <summary>
        /// Update marks a user whose key is set as Modified, so all its columns are written on
        /// save, not only the changed ones.
        /// </summary>
        private static EntityEntry<User> UpdateUser(DbSet<User> users, User user) => users.Update(user);

        /// <summary>
        /// RemoveRange marks each given session as Deleted; an empty sequence changes nothing.
        /// </summary>
        private static void RemoveZenModeSessions(DbSet<ZenModeSession> sessions, IEnumerable<ZenModeSession> toRemove) => sessions.RemoveRange(toRemove);

        private static void RemoveRunningApps(DbSet<RunningAppListForCombined> runningApps, IEnumerable<RunningAppListForCombined> toRemove) => runningApps.RemoveRange(toRemove);

        private static void RemoveApplicationCategories(DbSet<ApplicationCategory> categories, IEnumerable<ApplicationCategory> toRemove) => categories.RemoveRange(toRemove);

        private static DbSet<RandomPics> GetRandomPics(CustomDbContext context) => context.RandomPicss;

        private static DbSet<ZenModeRecentSet> GetZenModeRecentSets(CustomDbContext context) => context.ZenModeRecentSets;

        /// <summary>
        /// Taking an Expression rather than a delegate keeps the filter on IQueryable, so EF Core
        /// can translate it to SQL instead of filtering in memory.
        /// </summary>
        private static IQueryable<RandomPics> WhereRandomPics(IQueryable<RandomPics> query, Expression<Func<RandomPics, bool>> predicate) => query.Where(predicate);

        private static IQueryable<AppUserCurrentUsageDayWiseFullDetails> WhereUsageDetails(IQueryable<AppUserCurrentUsageDayWiseFullDetails> query, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> predicate) => query.Where(predicate);

        private static List<OrgWebCategoryDto> GetWebCategories(OrgUserDto dto) => dto.webCategories;

        private static List<OrgSiteDto> GetSiteWhitelist(OrgUserDto dto) => dto.siteWhitelist;

        private static List<OrgAppCategoryDto> GetAppCategories(OrgUserRulesDto rules) => rules.appCategories;

        private static long? GetTrackingStartTimeTicks(OrgProfileFields profile) => profile.trackingStartTimeTicks;

        private static bool IsInsightsEnabled(OrgProfileFields profile) => profile.insightsEnabled;

        /// <summary>
        /// True for both null and zero-length strings; a value of only spaces counts as present.
        /// </summary>
        private static bool IsMissing(string value) => string.IsNullOrEmpty(value);

        private static void SetProductCategory(WebsiteCategoryProd category, string productCategory) => category.ProduCategory = productCategory;
    }
}
