using System.Collections.Concurrent;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    // Used by ucWebsiteTab.cs (allow a keyword): the rule is stored (pending, AuthorizeReply
    // false) and queued for the authorization request; the stored rule is what
    // staticClassAllowedKeyword.ExistsIncludeEntryKeywords finds.
    public static class SignalRAuthorizeSender
    {
        public static readonly ConcurrentQueue<AllowedKeyword> Pending = new();

        public static void EnqueueAllowFrmWebsite(AllowedKeyword allow)
        {
            using (var db = new CustomDbContext())
            {
                db.AllowedKeywords.Add(allow);
                db.SaveChanges();
            }
            Pending.Enqueue(allow);
        }
    }
}
