using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using KaizenModel.Constants;
using KaizenModel.Models;
using Microsoft.EntityFrameworkCore;
using StackExchange.Redis;
using Syncfusion.Data.Extensions;
using SeldeTro.BusinessLogic.BusinessRules.MyComputerAccess;
using UTbLogLibrary;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Applies a decrypted <see cref="OrgPolicyDocument"/> to the local database.
    ///
    /// Called after signature + decryption have already been verified by
    /// <see cref="OrgPolicyClient"/>.
    ///
    /// Multi-site safety rules:
    ///   * Remote User rows that exist locally already are owned by their
    ///     origin site — we overwrite rules/profile/allowances but never tokens
    ///     or credentials.
    ///   * Remote User rows that DON'T exist locally get a password hash
    ///     but no auth token. The remote email becomes the local Name.
    ///   * Activation policy is re-evaluated after every apply: if the local
    ///     user is DB-only (no token), the user is Active so they can log in
    ///     with their password.
    /// </summary>
    public static partial class OrgPolicyApplier
    {

        // ── Decrypted wipe-lockdown credentials ──────
        // The lockdown passwords a directive carries (directive.wipePassword /
        // directive.slmgrWipePassword) are encrypted in the signed policy.
        // They are decrypted only here, at the moment a wipe acts on them,
        // and surface as a <see cref="LockdownCredential"/> rather than a
        // plain string.
        internal static LockdownCredential? DirectiveWipeCredential(OrgWipeDirectiveDto d)
        {
            // A null directive passes a null blob to DecryptCredential. A null result yields no
            // credential.
            var sealedBlob = PasswordedLockdown.DecryptCredential(d?.wipePassword);
            if (sealedBlob is null) return null;
            return sealedBlob.ToCredential();
        }

        internal static LockdownCredential? DirectiveSlmgrCredential(OrgWipeDirectiveDto d)
        {
            // Same shape as DirectiveWipeCredential, but it reads the slmgr lockdown password
            // instead.
            var sealedBlob = PasswordedLockdown.DecryptCredential(d?.slmgrWipePassword);
            if (sealedBlob is null) return null;
            return sealedBlob.ToCredential();
        }

        // "Is a usable credential present" predicate; the secret itself
        // never leaves this class.
        private static bool HasUsableCredential(OrgWipeDirectiveDto d)
            => DirectiveWipeCredential(d) is not null;

        /// <summary>
        /// Found, OrgId and Error describe the apply. SkippedDueToRollbackFlag defaults to false
        /// unless a caller sets it.
        /// </summary>
        public readonly record struct ApplyOutcome(bool Found, int? OrgId, string? Error, bool SkippedDueToRollbackFlag = false);

        /// <summary>
        /// Single-doc apply: runs Prepare + Commit for one already-verified doc.
        ///
        /// changeId is an optional per-change id; pass the server-assigned Id
        /// when a versioned change is applied, 0 for direct applies.
        /// </summary>
        public static Task<ApplyOutcome> ApplyAsync(OrgPolicyDocument doc, string? sourceFile = null, long changeId = 0)
        {
            var (prep, prepErr) = Prepare(doc);
            // A Prepare failure is returned as the outcome as it stands, and CommitAsync is not
            // reached.
            if (prepErr is not null) return Task.FromResult(prepErr.Value);
            // A null org id from Prepare is recorded as 0.
            var docAtIndex = new AppliedPolicyDoc(prep!.Doc, prep.OrgId ?? 0, changeId);
            return CommitAsync(prep.DbCtx, new[] { docAtIndex },
                                new[] { sourceFile ?? "(inline)" });
        }

        /// <summary>Prepared-phase result: the doc, the database context
        /// holding the staged changes, the local org id and the deferred
        /// work that runs after the main commit.</summary>
        public sealed class PreparedApply
        {
            /// <summary>
            /// Set by Prepare. The null-forgiving initialiser only satisfies the compiler and gives
            /// no real value.
            /// </summary>
            public OrgPolicyDocument Doc = null!;
            public CustomDbContext? DbCtx;
            public int? OrgId;
            public Queue<CatalogueSyncDto>? CatalogueConsumerQueue;
            /// <summary>
            /// Each entry pairs an org id string with its URL grants keyed by catalogue entry,
            /// queued for after the main commit.
            /// </summary>
            public Queue<(string OrgId, Dictionary<string, List<PdfHtmlUrlGrantDto>> Grants)>? SnapshotGrantDominoes;
            public List<CatComputer>? ApplicableComputers;
        }

        /// <summary>Grouped batch apply. Takes the decrypted doc list,
        /// keeps the latest doc per org, unions every section across the
        /// remaining docs, and runs ONE Prepare → Commit.</summary>
        public static Task<ApplyOutcome> ApplyManyAsync(
            IReadOnlyList<AppliedPolicyDoc> docs)
        {
            // A null or empty batch returns Found=false with an error and opens no database
            // context.
            if (docs is null || docs.Count == 0)
                return Task.FromResult(new ApplyOutcome(false, null, "empty batch"));

            // Coalesce to latest-wins per org_id before the union, so a
            // backlog of versions collapses to a single Prepare covering
            // only the latest values per org.
            var coalesced = new List<AppliedPolicyDoc>(docs.Count);
            // Docs built with the constructor that takes no org id all carry OrgId 0, so they fall
            // into one group and only one of them survives.
            foreach (var group in docs.GroupBy(d => d.OrgId))
            {
                AppliedPolicyDoc? latest = null;
                // The strict greater-than keeps the first doc seen when ChangeIds tie. For
                // example, two docs for one org both at ChangeId 0 keep the first. Docs at 5 and 9
                // keep the one at 9.
                foreach (var d in group) if (latest is null || d.ChangeId > latest.ChangeId) latest = d;
                coalesced.Add(latest!);
            }

            // The merge must see only the coalesced docs. Otherwise an older version of an org's
            // rows could be unioned in beside its newest one.
            var unioned = UnionDocs(coalesced);

            // Prepare runs once on the merged doc. Any error ends the whole batch before anything
            // is committed.
            var (prep, prepErr) = Prepare(unioned);
            if (prepErr is not null) return Task.FromResult(prepErr.Value);

            // Surface the latest ChangeId we're about to commit so the
            // local version gate stays aligned with what was applied.
            var primary = coalesced.OrderByDescending(d => d.ChangeId).First();
            // A null org id from Prepare is committed as 0. The ChangeId is the highest across
            // every org in the batch.
            var unionedDoc = new AppliedPolicyDoc(prep!.Doc, prep.OrgId ?? 0, primary.ChangeId);
            // One "(inline)" entry per coalesced doc, even though only the single merged doc is
            // committed. Three orgs give three labels against one doc.
            var sourceFiles = coalesced.Select(d => "(inline)").ToArray();
            return CommitAsync(prep.DbCtx, new[] { unionedDoc }, sourceFiles);
        }

        /// <summary>Merge N docs into a single synthetic doc where every
        /// section list is the concatenation of its per-doc counterparts.
        /// A later doc's entry overwrites an earlier one downstream.</summary>
        private static OrgPolicyDocument UnionDocs(IReadOnlyList<AppliedPolicyDoc> docs)
        {
            // Start from the first doc, stamped with the NEWEST ChangeId
            // so the post-commit watermark lands on the latest version we
            // covered.
            var head = docs[0].Doc;
            // OrderByDescending is a stable sort, so a tie on ChangeId picks the earliest doc in
            // the list. That doc supplies issuedAt and the lockdown hashes, while branding still
            // comes from docs[0].
            var primary = docs.OrderByDescending(d => d.ChangeId).First();

            var coverage = new UnifiedPolicy.Sink();
            // The increment sits inside the call's argument list, so each pass hands CoalesceInto
            // the current index and then advances it. The loop body is empty. The index is the
            // doc's position in the list, which is how a later doc's row can win over an earlier
            // one.
            for (int i = 0; i < docs.Count;
                 UnifiedPolicy.CoalesceInto(coverage, UnifiedPolicy.RowsOf(docs[i].Doc), i++, UnifiedPolicy.Enabled)) ;

            // Merged doc field sources: lists that go through the coverage sink take every doc's
            // rows, scalar branding comes from docs[0], and issuedAt and the lockdown hashes come
            // from the newest ChangeId.
            var merged = new OrgPolicyDocument
            {
                orgTitle = head.orgTitle,
                orgName = head.orgName,
                issuedAt = primary.Doc.issuedAt,
                generation = docs.Count == 0
                    ? 0
                    : docs.Max(d => d.Doc?.generation ?? 0),
                // Lockdown credentials come from the newest doc.
                wipePasswordHash = primary.Doc.wipePasswordHash,
                slmgrWipePasswordHash = primary.Doc.slmgrWipePasswordHash,
                wipeDirectives = CoalesceWipeDirectives(docs),
                sites             = coverage.Take<OrgSiteDto>(UnifiedPolicy.Kind.Sites),
                apps              = coverage.Take<OrgAppPolicyDto>(UnifiedPolicy.Kind.Apps),
                people            = coverage.Take<OrgUserDto>(UnifiedPolicy.Kind.People),
                groups            = coverage.Take<OrgGroupPolicyDto>(UnifiedPolicy.Kind.Groups),
                categories        = coverage.Take<OrgCategoryPolicyDto>(UnifiedPolicy.Kind.Categories),
                websiteCategoryOverrides = coverage.Take<OrgWebsiteCategoryOverrideDto>(
                    UnifiedPolicy.Kind.WebsiteCategoryOverrides),
                holidayCalendar   = coverage.Take<OrgHolidayCalendarDto>(UnifiedPolicy.Kind.HolidayCalendar),

                // Internet-site catalogue and URL grants.
                pdfHtmlCatalog    = coverage.Take<PdfHtmlCatalogEntryDto>(
                    UnifiedPolicy.Kind.PdfHtmlCatalog),
                pdfHtmlUrlGrants  = coverage.Take<OrgPdfHtmlUrlGrantDto>(
                    UnifiedPolicy.Kind.PdfHtmlUrlGrants),

                okButtonTitle = head.okButtonTitle,
                cancelButtonTitle = head.cancelButtonTitle,
                windowTitle = head.windowTitle,
                topWelcomeLabel = head.topWelcomeLabel,
                bottomMotivateLabel = head.bottomMotivateLabel,
                companyLabel = head.companyLabel,
                noticeTitle = head.noticeTitle,
                noticeTextStart = head.noticeTextStart,
                noticeTextEnd = head.noticeTextEnd,

                // Lock-screen image is owned by the head doc only.
                lockScreenImageBase64 = head.lockScreenImageBase64,
                lockScreenImageHash = head.lockScreenImageHash,

                // Org-level apply cooldowns come from the head doc.
                applyCooldownAppFilters      = head.applyCooldownAppFilters,
                applyCooldownOsUpdate        = head.applyCooldownOsUpdate,
                applyCooldownSoftware        = head.applyCooldownSoftware,
                applyCooldownPatching        = head.applyCooldownPatching,
                applyCooldownRamDisplay      = head.applyCooldownRamDisplay,
                applyCooldownInterfaceLock   = head.applyCooldownInterfaceLock,
                applyCooldownOrgBranding     = head.applyCooldownOrgBranding,
                applyCooldownPurgeBan        = head.applyCooldownPurgeBan,

                // Email settings: the lists are unioned across docs, the
                // poll mode and interval come from the head doc.
                smtpPool             = UnionRows(
                    docs.SelectMany(d => d.Doc.smtpPool ?? Array.Empty<OrgSmtpKeyDto>())),
                emailRecipients      = UnionRows(
                    docs.SelectMany(d => d.Doc.emailRecipients ?? Array.Empty<OrgEmailRecipientDto>())),
                emailReportSchedules = UnionRows(
                    docs.SelectMany(d => d.Doc.emailReportSchedules ?? Array.Empty<OrgEmailScheduleDto>())),
                emailReportIdentity  = UnionRows(
                    docs.SelectMany(d => d.Doc.emailReportIdentity ?? Array.Empty<OrgEmailIdentityDto>())),
                emailPollMode             = head.emailPollMode,
                emailPollIntervalMinutes  = head.emailPollIntervalMinutes,
                controlPlaneCadence       = head.controlPlaneCadence,
            };

            // Reset per-directive watermarks; Prepare rebuilds them for the
            // combined doc.
            foreach (var t in merged.wipeDirectives ?? Array.Empty<OrgWipeDirectiveDto>())
            {
                // These fields are cleared on the objects the merged list holds, so whatever
                // Prepare records afterwards reflects only this combined apply.
                t.appliedAt = null;
                t.appliedOutcome = null;
                t.appliedDetails = null;
            }

            return merged;
        }

        public sealed class AppliedPolicyDoc
        {
            public OrgPolicyDocument Doc { get; }

            /// <summary>The org this doc arrived under; batches are
            /// coalesced per org.</summary>
            public int OrgId { get; }

            // Per-change id from the server, reported back after apply.
            public long ChangeId { get; }

            /// <summary>
            /// OrgId is the key ApplyManyAsync groups on, so docs for different orgs must carry
            /// distinct ids to be kept apart.
            /// </summary>
            public AppliedPolicyDoc(OrgPolicyDocument doc, int orgId, long changeId = 0)
            {
                Doc = doc;
                OrgId = orgId;
                ChangeId = changeId;
            }

            /// <summary>
            /// OrgId is fixed at 0 here, so every doc built this way lands in the same per-org
            /// group in a batch.
            /// </summary>
            public AppliedPolicyDoc(OrgPolicyDocument doc, long changeId = 0)
            { Doc = doc; OrgId = 0; ChangeId = changeId; }
        }

        private static void ForceApplyProfileOnlyFields(OrgPolicyDocument doc, int orgId, CustomDbContext dbCtx)
        {
            // Upsert the org profile (titles + notice text) without touching
            // any category or application rows. Link-only endpoints skip it.
            if (OrgRoleStore.GetLocalRole() == OrgRoleConstants.LinkOnly) return;
            // Only profile fields are collected. Categories, apps and users in the doc are ignored
            // on this path.
            var profile = new OrgProfileFields
            {
                name = doc.orgName,
                title = doc.orgTitle,
                okButtonTitle = doc.okButtonTitle,
                cancelButtonTitle = doc.cancelButtonTitle,
                windowTitle = doc.windowTitle,
                topWelcomeLabel = doc.topWelcomeLabel,
                bottomMotivateLabel = doc.bottomMotivateLabel,
                companyLabel = doc.companyLabel,
                noticeTitle = doc.noticeTitle,
                noticeTextStart = doc.noticeTextStart,
                noticeTextEnd = doc.noticeTextEnd,
                lockScreenImageBase64 = OrgLockScreenCodec.Apply(doc.lockScreenImageBase64, doc.lockScreenImageHash),
            };
            // Route the OrgProfile write through OrgHelper so the org
            // observer sees the change.
            profile.lockScreenImageBase64 = OrgLockScreenCodec.Apply(doc.lockScreenImageBase64, doc.lockScreenImageHash);

            // Every profile field is passed as it is in the doc, including nulls. Unlike
            // UpsertOrgProfile, there is no fallback to a stored lock-screen image here.
            OrgHelper.UpsertOrgWithCheckOn(dbCtx, profile.name, profile.title, profile.okButtonTitle,
                profile.cancelButtonTitle, profile.windowTitle, profile.topWelcomeLabel,
                profile.bottomMotivateLabel, profile.companyLabel, profile.noticeTitle,
                profile.noticeTextStart, profile.noticeTextEnd, profile.lockScreenImageBase64);
        }

        private static int? UpsertOrgProfile(OrgPolicyDocument doc, CustomDbContext dbCtx, AuditContext audit)
        {
            using var _pix0Scope = PerfInstr.Scope("OrgPolicyApplier.OrgProfileUpsert");
            // Same link-only skip as ForceApplyProfileOnlyFields above.
            if (OrgRoleStore.GetLocalRole() == OrgRoleConstants.LinkOnly) return null;
            // Prefer the image from the doc; fall back to the existing
            // OrgProfile row when the doc has no image so an image we
            // already have is never wiped.
            var effectiveLockScreenImage = OrgLockScreenCodec.Apply(doc.lockScreenImageBase64, doc.lockScreenImageHash);
            // An empty or null image from the codec falls back to the stored one. Only the first
            // OrgProfile row is read, untracked so it does not join the pending changes. With no
            // row at all, the image becomes an empty string.
            if (string.IsNullOrEmpty(effectiveLockScreenImage))
            {
                // The first row is taken with no ordering, which assumes the table holds a single
                // org profile.
                var prev = dbCtx.OrgProfiles.AsNoTracking().FirstOrDefault();
                effectiveLockScreenImage = prev?.lockScreenImageBase64 ?? string.Empty;
            }

            // Route through OrgHelper.UpsertOrgWithCheckOn so the org
            // observer fires.
            var (candidate, updated) = OrgHelper.UpsertOrgWithCheckOn(
                dbCtx,
                doc.orgName,
                doc.orgTitle,
                doc.okButtonTitle,
                doc.cancelButtonTitle,
                doc.windowTitle,
                doc.topWelcomeLabel,
                doc.bottomMotivateLabel,
                doc.companyLabel,
                doc.noticeTitle,
                doc.noticeTextStart,
                doc.noticeTextEnd,
                effectiveLockScreenImage);

            // A non-positive Id means the row has no key yet, and the caller gets null rather than
            // 0.
            return candidate.Id > 0 ? candidate.Id : null;
        }
    }
}
