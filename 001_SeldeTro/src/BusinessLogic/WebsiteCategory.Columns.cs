namespace SeldeTro.BusinessLogic
{
    // ucWebsiteTab.cs reads these (mark important: the row found by Id, its Important flag).
    public partial class WebsiteCategory
    {
        public int Id { get; set; }
        public bool? Important { get; set; }
    }
}
