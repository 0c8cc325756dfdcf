namespace SeldeTro.BusinessLogic
{
    // gap: needed by AutomaticReportSender.8.cs (the user's weekly & monthly statistics mail is on)
    public partial class User
    {
        public bool WeeklyMonthlyReport { get; set; }
    }
}
