/*
 * A data-only record whose shape matches the other list records apart from its IdSocialWeb key.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class SocialWebsitesList
    {
        public int IdSocialWeb { get; set; }
        public int IdType { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
