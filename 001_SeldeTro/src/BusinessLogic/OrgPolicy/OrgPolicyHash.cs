/*
 * Computes a tamper-check fingerprint of an org policy document by copying selected fields into an
 * anonymous object, putting each list into a fixed order, serializing it to compact JSON and
 * hashing the UTF-8 bytes with SHA-256. Null lists are treated as empty, so the same policy
 * content gives the same hash whatever the input order.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using SeldeTro.Business;

namespace SeldeTro.BusinessLogic.OrgPolicy;

/// <summary>
/// 组织策略哈希计算工具：用于对组织全局策略配置/用户/类别映射等进行规范化序列化并计算 SHA256 防篡改哈希。
/// </summary>
public static class OrgPolicyHash
{
    /// <summary>
    /// Built once when the type initializes and shared by every call, so the options stay the same
    /// for each hash.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new Func<JsonSerializerOptions>(() =>
    {
        var o = Kaizen.App.Configuration.KaizenJsonDefaults.CreateHealProbeOptions();
        // Compact output keeps the JSON byte-exact across calls, so whitespace never changes the
        // hash.
        o.WriteIndented = false;
        return o;
    })();

    /// <summary>
    /// 计算组织策略的稳定哈希（注：改动策略内容会改变哈希）。
    /// </summary>
    /// <param name="doc">组织策略文档。</param>
    /// <returns>小写十六进制 SHA256 字符串。</returns>
    public static string ComputeHash(OrgPolicyDocument doc)
    {
        ArgumentNullException.ThrowIfNull(doc);

        // Only the fields named here are hashed; for users, eight properties are copied into fresh
        // objects. Sorts are stable, so equal keys keep their input order. Negative daily seconds
        // clamp to 0, so -5 and 0 hash alike. Admin sync ids are trimmed, blanks are dropped and
        // case-insensitive duplicates are merged, so " A" and "a" count once. A null
        // teacherLabModes list becomes [] only when teacherLabModesSpecified is true and is not
        // reordered. A null family stays null.
        var hashableDoc = new
        {
            doc.loggedUserMode,
            users = (doc.users ?? new List<OrgUserDto>())
                .Select(u => new OrgUserDto
                {
                    accountName = u.accountName,
                    mode = u.mode,
                    homeMachineName = u.homeMachineName,
                    remoteMonitoringEnabled = u.remoteMonitoringEnabled,
                    remoteHideFromEndUser = u.remoteHideFromEndUser,
                    clientRulesEnforcementEnabled = u.clientRulesEnforcementEnabled,
                    serverPolicyEnforcementEnabled = u.serverPolicyEnforcementEnabled,
                    suppressPerOsAccountRestrictions = u.suppressPerOsAccountRestrictions
                })
                .OrderBy(x => x.accountName, StringComparer.Ordinal)
                .ToList(),
            categoryPolicies = (doc.categoryPolicies ?? new List<OrgCategoryPolicyDto>())
                .Select(c => new { c.categoryName, time = Math.Max(0, c.allowedSecondsPerDay) })
                .OrderBy(x => x.categoryName, StringComparer.Ordinal)
                .ToList(),
            appPolicies = (doc.appPolicies ?? new List<OrgAppPolicyDto>())
                .Select(a => new { a.appPattern, a.categoryName, a.accountName })
                .OrderBy(x => x.appPattern, StringComparer.Ordinal)
                .ToList(),
            websiteCategoryOverrides = (doc.websiteCategoryOverrides ?? new List<OrgWebsiteCategoryOverrideDto>())
                .Select(o => new { o.domainPattern, o.categoryName })
                .OrderBy(x => x.domainPattern, StringComparer.Ordinal)
                .ToList(),
            holidayCalendars = (doc.holidayCalendars ?? new List<OrgHolidayCalendarDto>())
                .Select(h => new { h.calendarName, h.targetDate })
                .OrderBy(x => string.Concat(x.calendarName, x.targetDate), StringComparer.Ordinal)
                .ToList(),
            viewGrants = (doc.viewGrants ?? new List<OrgViewGrantDto>())
                .Select(v => new { v.viewerAccountName, v.targetAccountName })
                .OrderBy(x => string.Concat(x.viewerAccountName, "\t", x.targetAccountName), StringComparer.Ordinal)
                .ToList(),
            adminSyncIds = (doc.adminSyncIds ?? new List<string>())
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .Select(s => s.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(s => s, StringComparer.OrdinalIgnoreCase)
                .ToList(),
            teacherLabModes = doc.teacherLabModes ?? (doc.teacherLabModesSpecified ? new List<Services.TeacherLabModeEntry>() : null),
            teacherLabModesSpecified = doc.teacherLabModesSpecified,
            family = doc.family == null ? null : new
            {
                doc.family.enabled,
                doc.family.orgMachineOnlyGuardEnabled,
                doc.family.authorizationStorageTokenBase64,
                members = (doc.family.members ?? new List<FamilyMemberEntry>())
                    .Select(m => new
                    {
                        m.memberId,
                        m.computerName,
                        m.installationId,
                        m.publicKeyXmlIntegrity,
                        m.lastSeenUtcTicks,
                        m.authorized
                    })
                    .OrderBy(x => x.memberId, StringComparer.Ordinal)
                    .ToList()
            }
        };

        // Property order in the JSON follows the declaration order above, so reordering members
        // changes every hash.
        var json = JsonSerializer.Serialize(hashableDoc, JsonOpts);
        var bytes = Encoding.UTF8.GetBytes(json);
        // SHA-256 yields 32 bytes, which become 64 hex characters, lowercased from the uppercase
        // output.
        return Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant();
    }
}
