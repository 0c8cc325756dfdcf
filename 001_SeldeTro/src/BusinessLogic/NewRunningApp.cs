namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Record for a monitored running application, matched by its exe name.
    /// </summary>
    public partial class NewRunningApp
    {
        private int id;
        private string displayName;
        private string desc;
        private string exeName;
        private string unit;
        private string icon;
        private string createdDT;
    }
}
