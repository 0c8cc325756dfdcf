namespace SeldeTro.Utility
{
    /// <summary>
    /// Plain mutable pair; both properties start null until assigned.
    /// </summary>
    public class CategoryResult
    {
        public string Category { get; set; }
        public string Title { get; set; }
    }
}
