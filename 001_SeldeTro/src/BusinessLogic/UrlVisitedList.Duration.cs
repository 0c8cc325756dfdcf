namespace SeldeTro.BusinessLogic
{
    // gap: needed by MyRules/Sites/SitesViewModel.cs (today's seconds per visited URL), as p10's DomainVisitedList gap
    public partial class UrlVisitedList
    {
        public int DurationInSec { get; set; }
    }
}
