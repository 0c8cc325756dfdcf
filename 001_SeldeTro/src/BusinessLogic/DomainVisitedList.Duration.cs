namespace SeldeTro.BusinessLogic
{
    // Used by Dashboard/CategoryManager/CategoryManagerViewModel.cs (seconds spent on each visited domain)
    public partial class DomainVisitedList
    {
        public int DurationInSec { get; set; }
    }
}
