using System.ComponentModel.DataAnnotations.Schema;

namespace SeldeTro.BusinessLogic
{
    public partial class User
    {
        /// <summary>The user's weekly &amp; monthly statistics mail is on (AutomaticReportSender.CheckAndSend.cs reads it).</summary>
        public bool WeeklyMonthlyReport { get; set; }

        /// <summary>The Windows account of the parent who created the kid (frmAddKid.cs sets it).</summary>
        public string ParentsUserName { get; set; }

        // ucKidHome.LoadAndTabs.cs (ReorderTabs) reads these: no employee record or help profile is stored for a
        // user here, so Employee stays null and the kid home shows every side tab.
        [NotMapped] public object Employee => null;
        [NotMapped] public UserHelpProfile Profile => null;
    }
}
