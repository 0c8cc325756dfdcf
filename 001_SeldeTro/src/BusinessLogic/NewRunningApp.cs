/*
 * Describes one tracked application record; the multimedia guard uses its Id to key per-user
 * duration limits and daily usage.
 */
namespace SeldeTro.BusinessLogic
{
    public partial class NewRunningApp
    {
        private int id;
        private string displayName;
        private string desc;
        private string exeName;
        private string unit;
        private string icon;
        private string createdDT;
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        /// <summary>
        /// Matched by exact, case-sensitive string equality against the SoundActiveTime process
        /// name to pick the multimedia app entry.
        /// </summary>
        public string exename { get; set; }
        public string customname { get; set; }
        public string iconPath { get; set; }
        public string appType { get; set; }
        public string appOrUrlOrDomain { get; set; }
        public string AssignedColor { get; set; }
        public string appDisplayName { get; set; }
    }
}
