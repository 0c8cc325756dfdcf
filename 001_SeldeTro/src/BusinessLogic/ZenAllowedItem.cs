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
    }
}
