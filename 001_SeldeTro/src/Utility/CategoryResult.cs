namespace SeldeTro.Utility
{
    /// <summary>
    /// Plain mutable record of one looked-up site; every property starts null until assigned.
    /// The batch lookup fills Domain and Categories.
    /// </summary>
    public class CategoryResult
    {
        public string Category { get; set; }
        public string Title { get; set; }
        public string Domain { get; set; }
        public string Categories { get; set; }
    }
}
