using System.Linq;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by ucKidHome.6.cs (a non-kid account may open its own activity only when its
    // CanViewOwnActivity flag is set; SetCanViewOwnActivity writes it).
    public static partial class ViewGrantStore
    {
        public static bool SelfViewAllowedByUserId(int userId)
        {
            using var db = new CustomDbContext();
            return db.Users.Where(u => u.Id == userId).Select(u => u.CanViewOwnActivity).FirstOrDefault();
        }
    }
}
