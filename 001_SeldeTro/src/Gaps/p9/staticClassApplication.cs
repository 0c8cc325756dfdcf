using System.Collections.Generic;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by frmRunningApps.cs (SaveCategoriesAsync)
    public static partial class staticClassApplication
    {
        /// <summary>
        /// Stores the categories marked allowed for the user as the pipe-joined allow-list the
        /// category check reads (BlockLapseEvaluator splits AgeGroupCategoryAllowed on '|').
        /// </summary>
        public static void SaveAppCategoryOfCombined(User user, List<string> allowed)
        {
            if (user == null) return;
            string value = string.Join("|", allowed ?? new List<string>());
            LogCategoryAllowedChange(user.Id, user.AgeGroupCategoryAllowed, value, "MyRules");
            user.AgeGroupCategoryAllowed = value;
            lock (ucCustomDbContextObjLock)
            {
                ucCustomDbContextObj.Users.Update(user);
                ucCustomDbContextObj.SaveChanges();
                ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }
    }
}
