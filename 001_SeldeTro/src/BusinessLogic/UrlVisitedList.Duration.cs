namespace SeldeTro.BusinessLogic
{
    // Used by MyRules/Sites/SitesViewModel.cs (today's seconds per visited URL), as DomainVisitedList.DurationInSec is for domains
    public partial class UrlVisitedList
    {
        public int DurationInSec { get; set; }
    }
}
