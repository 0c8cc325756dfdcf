namespace SeldeTro.Dashboard.Team;

public static partial class TeamReportBuilder
{
}
