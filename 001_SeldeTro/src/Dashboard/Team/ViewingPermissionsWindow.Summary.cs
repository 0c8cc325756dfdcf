using System.Windows;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Dashboard.Team
{
    public partial class ViewingPermissionsWindow : Window
    {
        /// <summary>A viewer's line in the people list: how many people's activity they may see, and their own.</summary>
        private string SummaryFor(string syncId)
        {
            int count = _grants != null && _grants.TryGetValue(syncId, out var subjects) ? subjects.Count : 0;
            bool self = ViewGrantStore.SelfViewAllowed(syncId);
            if (count == 0) return self ? "Own activity only" : "No access";
            return count + (count == 1 ? " person" : " people") + (self ? " + own activity" : "");
        }
    }
}
