namespace SeldeTro.BusinessLogic
{
    /// <summary>A time-out kept for one website domain.</summary>
    public class WebsiteTimeOutList
    {
        public int Id { get; set; }
        public string Domain { get; set; }
    }
}
