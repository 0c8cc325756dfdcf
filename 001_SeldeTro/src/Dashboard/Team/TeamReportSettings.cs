/*
 * Declares one private, read-only path string that this partial settings class uses.
 */
namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportSettings
    {
        private static readonly string RegPath = "jL3I3fPN3wUKDSHw3.I9jz9sSpWM.42z..908U0IT32ARs...9EPBnLTMqE\x2Bnq0";
    }
}
