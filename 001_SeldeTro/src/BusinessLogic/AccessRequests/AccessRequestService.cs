using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.AccessRequests
{
    /// <summary>
    /// A kid's requests for more: a site, a channel, an app or a pause. Sends them to the parent
    /// through AccessRequestClient, keeps them in AccessRequestStore, polls the answers and applies
    /// the approved ones to this PC (allow-list rows, app allowances, a pause).
    /// </summary>
    public static class AccessRequestService
    {
        /// <summary>Raised once for each decision that was applied.</summary>
        public static event Action<AccessRequestRecord> DecisionApplied;

        private static readonly TimeSpan PollEvery = TimeSpan.FromSeconds(30);
        private static DateTime _lastPollUtc = DateTime.MinValue;
        private static readonly object PollGate = new object();
        private static bool _polling;

        public static bool HasPending(int userId) => AccessRequestStore.Load(userId).Any(r => r.IsPending);

        /// <summary>Whether the kid may send another request today.</summary>
        public static bool ScopedRequestsAvailable(User kid)
        {
            if (kid == null || !kid.AccessRequestsEnabled) return false;
            return SentToday(kid.Id) < Math.Max(0, kid.AccessRequestsPerDay);
        }

        private static int SentToday(int userId) => AccessRequestStore.Load(userId).Count(r => r.SentLocal.Date == DateTime.Today);

        public static async Task<SendResult> SendAsync(User kid, AccessRequestType type, AccessRequestScope scope, string target,
            bool wholeSite, string targetUrl, string secondaryUrl, string reason)
        {
            target = (target ?? "").Trim();
            if (kid == null || target.Length == 0)
                return new SendResult { Ok = false, Text = "Nothing to request." };
            if (!ScopedRequestsAvailable(kid))
                return new SendResult { Ok = false, Text = "No requests left for today." };

            var payload = new
            {
                machineId = AccessRequestClient.MachineId(),
                machineName = Environment.MachineName,
                kidUserId = kid.Id,
                kidSyncId = kid.SyncId,
                kidName = kid.Name,
                requestType = type.ToString(),
                target,
                targetUrl = targetUrl ?? "",
                secondaryUrl = secondaryUrl ?? "",
                wholeSite,
                scope = scope.ToString(),
                reason = reason ?? ""
            };
            CreateResponse response = await AccessRequestClient.CreateAsync(payload).ConfigureAwait(false);
            if (response == null || !response.ok || string.IsNullOrEmpty(response.requestId))
                return new SendResult { Ok = false, Text = "The request could not be sent: " + (response?.error ?? "no answer") };

            var records = AccessRequestStore.Load(kid.Id);
            AccessRequestRecord record = records.FirstOrDefault(r => r.RequestId == response.requestId);
            if (record == null)
            {
                record = new AccessRequestRecord
                {
                    UserId = kid.Id,
                    RequestId = response.requestId,
                    Type = type,
                    Scope = scope,
                    Target = target,
                    WholeSite = wholeSite,
                    TargetUrl = targetUrl ?? "",
                    SecondaryUrl = secondaryUrl ?? "",
                    Reason = reason ?? "",
                    SentLocal = DateTime.Now,
                    Status = AccessRequestStatus.Pending
                };
                records.Add(record);
                AccessRequestStore.Save(kid.Id, records);
            }

            if (response.duplicate)
                return new SendResult { Ok = false, Duplicate = true, Text = "This request is already waiting for an answer.", RequestId = record.RequestId, Request = record };
            return new SendResult { Ok = true, Text = "Request sent.", RequestId = record.RequestId, Request = record };
        }

        /// <summary>A parent at this PC allows the request on the spot with the admin PIN.</summary>
        public static SendResult AllowWithPin(User kid, AccessRequestType type, AccessRequestScope scope, string target, bool wholeSite, string pin, string reason)
        {
            target = (target ?? "").Trim();
            if (kid == null || target.Length == 0)
                return new SendResult { Ok = false, Text = "Nothing to allow." };
            if (!AdminPinMatches(pin))
                return new SendResult { Ok = false, Text = "Wrong PIN." };

            var record = new AccessRequestRecord
            {
                UserId = kid.Id,
                RequestId = "pin-" + Guid.NewGuid().ToString("N"),
                Type = type,
                Scope = scope,
                Target = target,
                WholeSite = wholeSite,
                Reason = reason ?? "",
                SentLocal = DateTime.Now,
                DecidedLocal = DateTime.Now,
                Status = scope == AccessRequestScope.Always ? AccessRequestStatus.AllowedAlways : AccessRequestStatus.AllowedToday,
                Acked = true
            };
            Apply(record);
            var records = AccessRequestStore.Load(kid.Id);
            records.Add(record);
            AccessRequestStore.Save(kid.Id, records);
            DecisionApplied?.Invoke(record);
            return new SendResult { Ok = true, Text = "Allowed.", RequestId = record.RequestId, Request = record };
        }

        private static bool AdminPinMatches(string pin)
        {
            if (string.IsNullOrWhiteSpace(pin)) return false;
            try
            {
                using var db = new CustomDbContext();
                return db.Users.Where(u => !u.IsKid).ToList().Any(u => !string.IsNullOrEmpty(u.Pin) && u.Pin == pin.Trim());
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest PIN check: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fetches the parent's answers and applies each decided request once, then acknowledges
        /// them. Without force it runs at most every 30 seconds and only while something waits.
        /// </summary>
        public static async Task PollAndApplyAsync(bool force)
        {
            lock (PollGate)
            {
                if (_polling) return;
                if (!force && DateTime.UtcNow - _lastPollUtc < PollEvery) return;
                _polling = true;
                _lastPollUtc = DateTime.UtcNow;
            }
            try
            {
                if (!force && !AccessRequestStore.UserIds().Any(HasPending)) return;
                PollResponse response = await AccessRequestClient.PollAsync().ConfigureAwait(false);
                if (response == null || !response.ok) return;

                var acked = new List<string>();
                foreach (var group in response.requests.GroupBy(d => d.kidUserId))
                {
                    var records = AccessRequestStore.Load(group.Key);
                    var applied = new List<AccessRequestRecord>();
                    foreach (ServerDecision decision in group)
                    {
                        AccessRequestStatus status = ParseStatus(decision.status);
                        if (status == AccessRequestStatus.Pending) continue;
                        AccessRequestRecord record = records.FirstOrDefault(r => r.RequestId == decision.requestId);
                        if (record == null)
                        {
                            record = new AccessRequestRecord
                            {
                                UserId = group.Key,
                                RequestId = decision.requestId,
                                Type = Enum.TryParse(decision.requestType, true, out AccessRequestType t) ? t : AccessRequestType.Site,
                                Scope = Enum.TryParse(decision.scope, true, out AccessRequestScope s) ? s : AccessRequestScope.Today,
                                Target = decision.target ?? "",
                                TargetUrl = decision.targetUrl ?? "",
                                SecondaryUrl = decision.secondaryUrl ?? "",
                                SentLocal = decision.createdUtc?.ToLocalTime() ?? DateTime.Now
                            };
                            records.Add(record);
                        }
                        record.Status = status;
                        record.ApprovedMinutes = decision.approvedMinutes;
                        record.DecidedLocal = decision.decidedUtc?.ToLocalTime() ?? DateTime.Now;
                        if (record.IsAllowed && !record.Applied)
                            Apply(record);
                        record.Applied = true;
                        acked.Add(record.RequestId);
                        applied.Add(record);
                    }
                    AccessRequestStore.Save(group.Key, records);
                    foreach (var record in applied)
                        DecisionApplied?.Invoke(record);
                }

                if (acked.Count > 0 && await AccessRequestClient.AckAsync(acked).ConfigureAwait(false))
                {
                    foreach (int userId in AccessRequestStore.UserIds())
                    {
                        var records = AccessRequestStore.Load(userId);
                        foreach (var r in records.Where(r => acked.Contains(r.RequestId))) r.Acked = true;
                        AccessRequestStore.Save(userId, records);
                    }
                }
            }
            finally
            {
                lock (PollGate) _polling = false;
            }
        }

        private static AccessRequestStatus ParseStatus(string status)
        {
            if (string.IsNullOrWhiteSpace(status)) return AccessRequestStatus.Pending;
            if (Enum.TryParse(status.Trim(), true, out AccessRequestStatus parsed)) return parsed;
            string s = status.Trim().ToLowerInvariant();
            if (s.StartsWith("allow") || s.StartsWith("approv") || s.StartsWith("grant")) return AccessRequestStatus.AllowedToday;
            if (s.StartsWith("den") || s.StartsWith("reject")) return AccessRequestStatus.Denied;
            return AccessRequestStatus.Failed;
        }

        /// <summary>Puts an allowed request into force on this PC.</summary>
        private static void Apply(AccessRequestRecord record)
        {
            try
            {
                if (record.Type == AccessRequestType.Pause)
                {
                    int minutes = record.ApprovedMinutes ?? (int.TryParse(record.Target, out int m) ? m : 15);
                    PauseEverything.Start(record.UserId, TimeSpan.FromMinutes(minutes), "by request", false, true);
                    return;
                }

                DateTime? expires = record.Status == AccessRequestStatus.AllowedAlways ? null : DateTime.Today.AddDays(1);
                using var db = new CustomDbContext();
                if (record.Type == AccessRequestType.App)
                {
                    db.AppAllowances.Add(new AppAllowance { UserId = record.UserId, exename = record.Target, Source = ScopeSource(record), RequestId = record.RequestId });
                }
                else
                {
                    bool channel = record.Type == AccessRequestType.Channel;
                    db.liWhitelist.Add(new WhiteList
                    {
                        UserId = record.UserId,
                        UrlAsTyped = channel ? record.TargetUrl : record.Target,
                        WebsiteUrl = channel ? record.TargetUrl : record.Target,
                        fullDomainAllow = record.WholeSite,
                        youtubeChannelName = channel ? record.Target : null,
                        fullYoutubeChannelAllow = channel,
                        ChannelHandleUrl = channel ? record.TargetUrl : null,
                        Source = "request",
                        RequestId = record.RequestId,
                        ApprovedUtc = DateTime.UtcNow,
                        ExpiresAt = expires,
                        DtTimestamp = DateTime.Now,
                        IsActive = true
                    });
                }
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest apply: " + ex.Message);
            }
        }

        private static string ScopeSource(AccessRequestRecord record) =>
            record.Status == AccessRequestStatus.AllowedAlways ? "request-always" : "request-today:" + (record.DecidedLocal ?? DateTime.Now).ToString("yyyy-MM-dd");

        /// <summary>Removes the allow-list rows whose day has passed.</summary>
        public static void SweepExpiredWhitelist()
        {
            try
            {
                using var db = new CustomDbContext();
                DateTime now = DateTime.Now;
                var expired = db.liWhitelist.Where(w => w.ExpiresAt != null && w.ExpiresAt <= now).ToList();
                if (expired.Count == 0) return;
                db.liWhitelist.RemoveRange(expired);
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest sweep: " + ex.Message);
            }
        }

        /// <summary>The app-limit card's note on an allowance won by a request; empty when there is none.</summary>
        public static string AllowanceLabel(string exeName, int userId)
        {
            AppAllowance allowance = CurrentAllowances(userId).FirstOrDefault(a => string.Equals(a.exename, exeName, StringComparison.OrdinalIgnoreCase));
            if (allowance == null) return string.Empty;
            return allowance.Source == "request-always" ? "Always allowed (request)" : "Allowed today (request)";
        }

        public static void RevokeAppAllowance(int userId, string exeName)
        {
            using var db = new CustomDbContext();
            var rows = db.AppAllowances.Where(a => a.UserId == userId).ToList()
                .Where(a => string.Equals(a.exename, exeName, StringComparison.OrdinalIgnoreCase)).ToList();
            if (rows.Count == 0) return;
            db.AppAllowances.RemoveRange(rows);
            db.SaveChanges();
        }

        private static List<AppAllowance> CurrentAllowances(int userId)
        {
            try
            {
                using var db = new CustomDbContext();
                string today = "request-today:" + DateTime.Today.ToString("yyyy-MM-dd");
                return db.AppAllowances.Where(a => a.UserId == userId).ToList()
                    .Where(a => a.Source == "request-always" || a.Source == today).ToList();
            }
            catch
            {
                return new List<AppAllowance>();
            }
        }

        /// <summary>What was blocked for the kid today, with the request already made for each.</summary>
        public static List<BlockedTodayItem> BlockedToday(int userId)
        {
            var records = AccessRequestStore.Load(userId);
            var items = new List<BlockedTodayItem>();
            try
            {
                using var db = new CustomDbContext();
                DateTime today = DateTime.Today;
                var rows = db.RulesBrokens.Where(r => r.UserId == userId && r.DtTimestamp >= today).ToList();
                foreach (var g in rows.Where(r => !string.IsNullOrWhiteSpace(r.exename)).GroupBy(r => r.exename.Trim(), StringComparer.OrdinalIgnoreCase))
                {
                    string target = g.Key;
                    bool isApp = target.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || !target.Contains('.');
                    var type = isApp ? AccessRequestType.App : AccessRequestType.Site;
                    var request = records.LastOrDefault(r => r.Type == type && string.Equals(r.Target, target, StringComparison.OrdinalIgnoreCase));
                    items.Add(new BlockedTodayItem
                    {
                        Target = target,
                        Url = isApp ? "" : target,
                        Type = type,
                        LastBlocked = g.Max(r => r.DtTimestamp),
                        Hits = g.Count(),
                        CanRequest = request == null || !(request.IsPending || request.IsAllowed),
                        Request = request,
                        Status = StatusOf(request)
                    });
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest blocked today: " + ex.Message);
            }
            return items.OrderByDescending(i => i.LastBlocked).ToList();
        }

        private static BlockedItemStatus StatusOf(AccessRequestRecord request) =>
            request == null ? BlockedItemStatus.Blocked
            : request.IsAllowed ? BlockedItemStatus.Unblocked
            : request.IsPending ? BlockedItemStatus.Pending
            : BlockedItemStatus.Blocked;

        /// <summary>The channels the kid asked for today that the blocked list does not show yet.</summary>
        public static Task<List<BlockedTodayItem>> YouTubeChannelsTodayAsync(int userId, List<BlockedTodayItem> known)
        {
            var shown = new HashSet<string>((known ?? new List<BlockedTodayItem>()).Where(i => i.Type == AccessRequestType.Channel).Select(i => i.Target), StringComparer.OrdinalIgnoreCase);
            var items = AccessRequestStore.Load(userId)
                .Where(r => r.Type == AccessRequestType.Channel && r.SentLocal.Date == DateTime.Today && !shown.Contains(r.Target))
                .GroupBy(r => r.Target, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.Last())
                .Select(r => new BlockedTodayItem { Target = r.Target, Url = r.TargetUrl, Type = AccessRequestType.Channel, LastBlocked = r.SentLocal, Hits = 1, CanRequest = !(r.IsPending || r.IsAllowed), Request = r, Status = StatusOf(r) })
                .ToList();
            return Task.FromResult(items);
        }

        /// <summary>The channel page for a handle, name or address the kid typed.</summary>
        public static Task<string> ResolveChannelUrlAsync(string channel)
        {
            string c = (channel ?? "").Trim();
            if (c.Length == 0) return Task.FromResult("");
            if (c.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || c.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return Task.FromResult(c);
            if (c.IndexOf("youtube.com", StringComparison.OrdinalIgnoreCase) >= 0)
                return Task.FromResult("https://" + c.TrimStart('/'));
            return Task.FromResult("https://www.youtube.com/" + (c.StartsWith("@") ? c : "@" + c.Replace(" ", "")));
        }
    }
}
