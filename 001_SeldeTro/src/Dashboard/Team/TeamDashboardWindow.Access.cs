using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    using Brush = System.Windows.Media.Brush;
    using Color = System.Windows.Media.Color;

    // Who is viewing, what they may see, and small view helpers of the dashboard.
    public partial class TeamDashboardWindow : Window
    {
        // Who views and what is granted to them: the user-management view's rules.
        private static bool ViewerIsAdmin() => Home.UserManagementViewModel.ViewerIsAdmin();

        private static string ViewerSyncId() => Home.UserManagementViewModel.ViewerSyncId();

        private static HashSet<string>? AllowedSubjectsOrNull() => Home.UserManagementViewModel.AllowedSubjectsOrNull();

        /// <summary>The personal view: outside an office, or a viewer who is not an admin, sees this PC's own activity.</summary>
        private static bool IsMyActivity() => !OrgPolicyState.IsInOffice || !ViewerIsAdmin();

        /// <summary>A frozen brush of a "#RRGGBB" colour.</summary>
        private static Brush HexBrush(string hex)
        {
            var brush = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(hex));
            brush.Freeze();
            return brush;
        }

        /// <summary>Monday-to-Friday days in [from, to] (yyyy-MM-dd); 0 when either date does not parse.</summary>
        private static int WorkingDaysBetween(string from, string to)
        {
            if (!DateTime.TryParseExact(from, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var a)
                || !DateTime.TryParseExact(to, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var b)) return 0;
            int days = 0;
            for (var d = a; d <= b; d = d.AddDays(1))
                if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday) days++;
            return days;
        }
    }
}
