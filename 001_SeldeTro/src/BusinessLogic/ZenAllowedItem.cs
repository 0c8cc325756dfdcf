namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Holds private state only; nothing in this class reads or enforces the allowed flag.
    /// </summary>
    public class ZenAllowedItem
    {
		private string _name;

		private string _path;

		private bool _isAllowed;

		private string _type;
        // Members the program reads and writes on this table.
        public string ExeName { get; set; }
        public string Domain { get; set; }
        public string DisplayName { get; set; }
        public bool IsFullBrowser { get; set; }
    }
}
