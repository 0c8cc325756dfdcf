/*
 * Builds one fixed-layout JSON string from an organisation's policy data and returns its SHA-256
 * digest as hex, so that two sides holding equal data get equal strings.
 * ComputeHostClaimsCanonicalHash renders each list through its own Compute helper, and each helper
 * sorts by an ordinal key so that input order and culture do not change the output. Exclusions,
 * appearance cases and category rules are turned into string arrays that RenderPairs writes in one
 * shared shape. Changing any key name, field order or literal value changes every resulting hash.
 */
using System.Security.Cryptography;
using System.Text;
using SeldeTro.Domain.Entities;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyHash
    {
        public static string ComputeHostClaimsCanonicalHash(
            string? hostClaimsDigest,
            List<OrgPolicyUserSummary> users,
            List<OrgPolicySetting> settings,
            List<OrgPolicyCategoryExclusion> categoryExclusions,
            List<OrgPolicyAppearanceCase> appearanceCases,
            List<OrgPolicyMtCategoryRule> mtCategories,
            List<OrgPolicyMachineOverride> machineOverrides,
            string timestampTimezone,
            bool protectionClaimActive,
            bool attestationEnabled,
            string brandName,
            string browserPersistenceMode,
            string domainWhitelistJson,
            List<string> attestationRequiredProtectionModules)
        {
            var cUsers = ComputeUsers(users);
            var cSettings = ComputeSettings(settings);
            var cExcl = ComputeExclusions(categoryExclusions);
            var cApp = ComputeAppearance(appearanceCases);
            var cMt = ComputeMtCategories(mtCategories);
            var cMach = ComputeMachineOverrides(machineOverrides);
            var cMods = ComputeStrings(attestationRequiredProtectionModules);

            // Takes the value of the first setting named payment_operations, or null when no such
            // setting exists, so it is hashed both inside the settings array and here on its own.
            var cPayOps = JsonCanonicalizer.CanonicalizeString(settings.FirstOrDefault(s => s.SettingName == "payment_operations")?.SettingValue);

            // Keys are concatenated in a fixed order rather than serialized, so the byte layout
            // depends only on this code and the canonicalizer.
            var payload = "{" +
                "\"v\":" + JsonCanonicalizer.CanonicalizeString("1") + "," +
                "\"users\":" + cUsers + "," +
                "\"settings\":" + cSettings + "," +
                "\"exclusions\":" + cExcl + "," +
                "\"appearance\":" + cApp + "," +
                "\"mt\":" + cMt + "," +
                "\"machineOverrides\":" + cMach + "," +
                "\"modules\":" + cMods + "," +
                "\"payOps\":" + cPayOps + "," +
                "\"tz\":" + JsonCanonicalizer.CanonicalizeString(timestampTimezone) + "," +
                "\"claimActive\":" + (protectionClaimActive ? "true" : "false") + "," +
                "\"attestationEnabled\":" + (attestationEnabled ? "true" : "false") + "," +
                "\"brandName\":" + JsonCanonicalizer.CanonicalizeString(brandName) + "," +
                "\"browserPersistenceMode\":" + JsonCanonicalizer.CanonicalizeString(browserPersistenceMode) + "," +
                "\"whitelist\":" + JsonCanonicalizer.CanonicalizeString(domainWhitelistJson) + "," +
                "\"hostClaimsDigest\":" + JsonCanonicalizer.CanonicalizeString(hostClaimsDigest) +
                "}";

            return Hash(payload);
        }

        /// <summary>
        /// Users are sorted by AdUsername with ordinal comparison; OrderBy is stable, so users with
        /// the same name keep their input order. Null CustId or OrderTo becomes an empty string,
        /// ClaimValuesJson goes through Canonicalize rather than CanonicalizeString, and the h, p
        /// and sp fields are always the literal "0".
        /// </summary>
        private static string ComputeUsers(List<OrgPolicyUserSummary> users)
        {
            var sb = new StringBuilder("[");
            bool first = true;
            foreach (var u in users.OrderBy(u => u.AdUsername, StringComparer.Ordinal))
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append("{\"u\":").Append(JsonCanonicalizer.CanonicalizeString(u.AdUsername));
                sb.Append(",\"d\":").Append(JsonCanonicalizer.CanonicalizeString(u.IsDisabled ? "1" : "0"));
                sb.Append(",\"c\":").Append(JsonCanonicalizer.CanonicalizeString(u.CustId ?? ""));
                sb.Append(",\"m\":").Append(JsonCanonicalizer.Canonicalize(u.ClaimValuesJson));
                sb.Append(",\"o\":").Append(JsonCanonicalizer.CanonicalizeString(u.OrderTo ?? ""));
                sb.Append(",\"h\":\"0\",\"p\":\"0\",\"sp\":\"0\"}");
            }
            sb.Append(']');
            return sb.ToString();
        }

        private static string ComputeSettings(List<OrgPolicySetting> settings)
        {
            var sb = new StringBuilder("[");
            bool first = true;
            foreach (var s in settings.OrderBy(s => s.SettingName, StringComparer.Ordinal))
            {
                if (!first) sb.Append(',');
                first = false;
                // The t flag is "1" only for DataType "integer" or "decimal"; any other type,
                // including null, gives "0".
                var numeric = s.DataType is "integer" or "decimal";
                sb.Append("{\"k\":").Append(JsonCanonicalizer.CanonicalizeString(s.SettingName));
                sb.Append(",\"i\":").Append(s.IsActive ? "\"1\"" : "\"0\"");
                sb.Append(",\"a\":").Append(s.IsActive ? "\"1\"" : "\"0\"");
                // LTrim0 removes leading spaces only, so " 5" and "5" hash the same.
                sb.Append(",\"v\":").Append(JsonCanonicalizer.CanonicalizeString(
                    s.SettingName == "count_after_matey_word" && s.SettingValue == null ? s.SettingValue : LTrim0(s.SettingValue)));
                sb.Append(",\"t\":").Append(numeric ? "\"1\"" : "\"0\"").Append('}');
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Each exclusion becomes key "EXC:category:class" with fixed i "1", a "0" and empty v;
        /// duplicate exclusions are kept and appear twice in the output.
        /// </summary>
        private static string ComputeExclusions(List<OrgPolicyCategoryExclusion> list)
        {
            var pairs = list
                .Select(e => new[] { "EXC:" + e.CategoryValue + ":" + e.ClassName, "1", "0", "" })
                .OrderBy(p => p[0], StringComparer.Ordinal)
                .ToList();
            return RenderPairs(pairs);
        }

        private static string? LTrim0(string? s) => s?.TrimStart(' ');

        /// <summary>
        /// Only the first four elements of each array (k, i, a, v) are written, and t is always
        /// "0"; arrays with more elements contribute nothing beyond index 3.
        /// </summary>
        private static string RenderPairs(List<string[]> pairs)
        {
            var sb = new StringBuilder("[");
            bool first = true;
            foreach (var p in pairs)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append("{\"k\":").Append(JsonCanonicalizer.CanonicalizeString(p[0]));
                sb.Append(",\"i\":").Append(JsonCanonicalizer.CanonicalizeString(p[1]));
                sb.Append(",\"a\":").Append(JsonCanonicalizer.CanonicalizeString(p[2]));
                sb.Append(",\"v\":").Append(JsonCanonicalizer.CanonicalizeString(p[3]));
                sb.Append(",\"t\":\"0\"}");
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Each case yields keys suffixed :0, :1 and :2, plus :3 only when Side is "UNL" and Field
        /// is "*". For a case 4 with Side "L" and Field "F" the keys are "AC:4:L:F:0" to
        /// "AC:4:L:F:2". The final sort is ordinal on the whole key, so a case number 10 sorts
        /// before 2.
        /// </summary>
        private static string ComputeAppearance(List<OrgPolicyAppearanceCase> list)
        {
            var pairs = new List<string[]>();
            foreach (var a in list)
            {
                var k = "AC:" + a.CaseNumber + ":" + a.Side + ":" + a.Field;
                pairs.Add(new[] { k + ":0", a.IsActive ? "1" : "0", a.IsActive ? "1" : "0", a.MasterValue ?? "" });
                pairs.Add(new[]
                {
                    k + ":1", a.HasFilterMaster ? "1" : "0", a.HasFilterMaster ? "1" : "0", a.FilterMasterValue ?? "",
                    a.OrgFilterIsActive == null ? "0" : "1", a.OrgFilterIsActive == true ? "1" : "0",
                    a.FilterMasterValue == null || a.OrgFilterValue == null ? "0" : "1",
                    a.OrgFilterValue ?? ""
                });
                pairs.Add(new[]
                {
                    k + ":2", a.HasMatchingOptions ? "1" : "0", a.HasMatchingOptions ? "1" : "0", a.MatchingFastSite ?? "",
                    a.OrgMatchIsActive == null ? "0" : "1", a.OrgMatchIsActive == true ? "1" : "0",
                    a.OrgMatchFastsite == null ? "0" : "1", a.OrgMatchFastsite ?? ""
                });
                if (a.Side == "UNL" && a.Field == "*")
                    pairs.Add(new[]
                    {
                        k + ":3", a.HasExtraFields ? "1" : "0", a.HasExtraFields ? "1" : "0", a.ExtraFieldCodes ?? "",
                        a.OrgExtraIsActive == null ? "0" : "1", a.OrgExtraIsActive == true ? "1" : "0",
                        a.ExtraFieldCodes == null || a.OrgExtraFields == null ? "0" : "1",
                        a.OrgExtraFields ?? ""
                    });
            }
            return RenderPairs(pairs.OrderBy(p => p[0], StringComparer.Ordinal).ToList());
        }

        /// <summary>
        /// One entry per rule with key "ML:code". val holds the five config flags, then "N" for
        /// category "BA" or "Y" otherwise, then the config flags again; a holds the five master
        /// flags, that letter, then each org flag with the config flag used when it is null. v
        /// joins the five agreement marks from Mark.
        /// </summary>
        private static string ComputeMtCategories(List<OrgPolicyMtCategoryRule> list)
        {
            var pairs = list.Select(c =>
            {
                var k = "ML:" + c.CategoryCode;
                // Only for "BA" does a null flag give an empty agreement mark instead of "0", so v
                // for "BA" can be shorter than five characters.
                var okEmpty = c.CategoryCode == "BA";
                var m = Mark(c.ConfigIsActive, c.MasterIsActive, okEmpty);
                var ins = Mark(c.ConfigIsInsert, c.MasterIsInsert, okEmpty);
                var col = Mark(c.ConfigIsCollect, c.MasterIsCollect, okEmpty);
                var l = Mark(c.ConfigIsList, c.MasterIsList, okEmpty);
                var md = Mark(c.ConfigIsMatchingData, c.MasterIsMatchingData, okEmpty);
                var val = string.Concat(m[0], ins[0], col[0], l[0], md[0],
                    okEmpty ? "N" : "Y", Dflt(c.ConfigIsActive), Dflt(c.ConfigIsInsert), Dflt(c.ConfigIsCollect), Dflt(c.ConfigIsList), Dflt(c.ConfigIsMatchingData));
                var ac = string.Concat(m[1], ins[1], col[1], l[1], md[1],
                    okEmpty ? "N" : "Y", Dflt(c.OrgIsActive ?? c.ConfigIsActive), Dflt(c.OrgIsInsert ?? c.ConfigIsInsert), Dflt(c.OrgIsCollect ?? c.ConfigIsCollect), Dflt(c.OrgIsList ?? c.ConfigIsList), Dflt(c.OrgIsMatchingData ?? c.ConfigIsMatchingData));
                return new[] { k + ":val", val, ac, Concat4(m[2..], ins[2..], col[2..], l[2..], md[2..])[0] };
            });
            return RenderPairs(pairs.OrderBy(p => p[0], StringComparer.Ordinal).ToList());
        }
        /// <summary>
        /// Dflt maps both null and false to "0".
        /// </summary>
        private static string Dflt(bool? b) => b == true ? "1" : "0";
        /// <summary>
        /// Concat4 joins the first element of each of its five arrays into one string inside a
        /// one-element array.
        /// </summary>
        private static string[] Concat4(string[] a, string[] b, string[] c, string[] d, string[] e) => new[] { a[0] + b[0] + c[0] + d[0] + e[0] };
        /// <summary>
        /// Mark returns the config flag, the master flag and an agreement mark. Example: cfg true
        /// and mst false give ["1","0","0"]; cfg true and mst true give ["1","1","1"]; cfg null
        /// with okEmpty true gives ["0", master, ""].
        /// </summary>
        private static string[] Mark(bool? cfg, bool? mst, bool okEmpty) => new[] { cfg == true ? "1" : "0", mst == true ? "1" : "0", cfg == null || mst == null ? (okEmpty ? "" : "0") : (cfg == true == mst == true ? "1" : "0") };

        /// <summary>
        /// Machine entries are sorted by ComputerName. rt and ri are the fixed values "AT" and "1".
        /// ValuesJson goes through CanonicalizeString as a plain string, while AtRecordValuesJson
        /// goes through Canonicalize.
        /// </summary>
        private static string ComputeMachineOverrides(List<OrgPolicyMachineOverride> list)
        {
            var sb = new StringBuilder("[");
            bool first = true;
            foreach (var m in list.OrderBy(m => m.ComputerName, StringComparer.Ordinal))
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append("{\"c\":").Append(JsonCanonicalizer.CanonicalizeString(m.ComputerName));
                sb.Append(",\"t\":").Append(JsonCanonicalizer.CanonicalizeString(m.Type));
                sb.Append(",\"i\":").Append(JsonCanonicalizer.CanonicalizeString(m.ReferenceId ?? ""));
                sb.Append(",\"v\":").Append(JsonCanonicalizer.CanonicalizeString(m.ValuesJson));
                sb.Append(",\"rt\":").Append(JsonCanonicalizer.CanonicalizeString("AT"));
                sb.Append(",\"ri\":").Append(JsonCanonicalizer.CanonicalizeString("1"));
                // The rv key is written only when AtRecordValuesJson is non-null, so an entry
                // without it has a different shape from one with it.
                if (m.AtRecordValuesJson != null)
                    sb.Append(",\"rv\":").Append(JsonCanonicalizer.Canonicalize(m.AtRecordValuesJson));
                sb.Append('}');
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Sorts ordinally and then removes exact duplicates, so ["b","a","a"] is hashed as
        /// ["a","b"].
        /// </summary>
        private static string ComputeStrings(List<string> values) =>
            JsonCanonicalizer.Canonicalize(System.Text.Json.JsonSerializer.Serialize(
                values.OrderBy(v => v, StringComparer.Ordinal).Distinct(StringComparer.Ordinal).ToList()));

        /// <summary>
        /// Encodes the payload as UTF-8 and returns the 32-byte digest as 64 uppercase hex
        /// characters.
        /// </summary>
        private static string Hash(string payload)
        {
            var bytes = SHA256.HashData(Encoding.UTF8.GetBytes(payload));
            return Convert.ToHexString(bytes);
        }
    }
}
