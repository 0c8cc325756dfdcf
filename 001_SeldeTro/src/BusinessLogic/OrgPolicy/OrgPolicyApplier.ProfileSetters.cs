/*
 * One-line helpers for the policy applier that copy policy values onto users and allowances, read
 * profile and site fields, and wrap database queries and deletions. Each helper works alone and
 * keeps no state of its own. The only effect outside the objects passed in is the lock-screen
 * call, which goes through a static helper.
 */
using KaizenModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text.Json;
using SeldeTro.BusinessLogic;
using Microsoft.EntityFrameworkCore;
using Q = System.Linq.Expressions.Expression;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyApplier
    {
        private static void SetAllowanceUser(AppAllowance allowance, int userId) => allowance.UserId = userId;

        private static List<OrgAppGroupDto> CreateAppGroupList() => new List<OrgAppGroupDto>();

        private static bool AssessesByActiveHours(OrgProfileFields profile) => profile.assessByActiveHours;

        private static string GetSiteApprovedUtc(OrgSiteDto site) => site.approvedUtc;

        // cuarta franja permitida del downtime
        private static void ApplyFourthAllowWindow(OrgDowntimeDto downtime, User user)
        {
            (DateTime?, DateTime?) window = DowntimeSlot(downtime.allow, 3);
            // DowntimeSlot is called with index 3, the fourth entry of downtime.allow; both ends are
            // nullable, so a missing window clears the user's fourth start and end.
            user.dtFourStartAllow = window.Item1;
            user.dtFourEndAllow = window.Item2;
        }

        /// <summary>
        /// Where only adds the predicate to the query; nothing runs until the result is enumerated.
        /// </summary>
        private static IQueryable<ApplicationCategory> FilterCategories(IQueryable<ApplicationCategory> categories, Expression<Func<ApplicationCategory, bool>> predicate)
            => categories.Where(predicate);

        private static void ClearLockScreenImage()
        {
            staticClassApplication.SetLockScreenImagePath(string.Empty);
        }

        private static DateTime GetUtcNow() => DateTime.UtcNow;

        private static int GetTextLength(string text) => text.Length;

        /// <summary>
        /// RemoveRange only marks the rows as deleted; they leave the database when the owning
        /// context saves changes.
        /// </summary>
        private static void RemoveDayWiseUsage(DbSet<AppUserCurrentUsageDayWise> usages, IEnumerable<AppUserCurrentUsageDayWise> rows)
            => usages.RemoveRange(rows);

        private static loggedUser GetFirstLoggedUser(CustomDbContext ctx)
        {
            // Returns null on an empty table; without an ordering, which row comes first is not
            // defined.
            return ctx.loggedUsers.FirstOrDefault();
        }

        /// <summary>
        /// Stores the list reference itself, so later edits to sites also show in the blacklist.
        /// </summary>
        private static void SetSiteBlacklist(OrgUserDto userDto, List<OrgSiteDto> sites) => userDto.siteBlacklist = sites;
    }
}
