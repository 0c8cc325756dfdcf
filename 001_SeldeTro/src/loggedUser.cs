/*
 * Holds one local user's data as plain settable properties with no logic. This includes account
 * and PIN, emails and client ID, licence key and user mode, splash and exit flags, email and
 * thoughts limits, and several further fields. The partial declaration lets other parts of the
 * class add members.
 */
namespace SeldeTro
{
    public partial class loggedUser
    {
        public int Id { get; set; }
        /// <summary>Account name and PIN of the local user (the splash screen's accounts).</summary>
        public string name { get; set; }
        /// <summary>
        /// Being a string, the PIN keeps any leading zeros.
        /// </summary>
        public string pin { get; set; }
        public string LoggedUserEmail { get; set; }
        public string ClientEmail { get; set; }
        public string ClientID { get; set; }
        public string EmailSubmitted { get; set; }
        public string LicenseKey { get; set; }
        public string UserMode { get; set; }
        public bool ShowSplashScreenAgain { get; set; }
        public bool ExitFirstTime { get; set; }
        /// <summary>
        /// Nullable, so a missing limit stays null rather than zero.
        /// </summary>
        public int? MaxEmailsPerDay { get; set; }
        public int RandomThoughtsInterval { get; set; }
        public int chars { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Nullable like MaxEmailsPerDay, so an unset count is null, not zero.
        /// </summary>
        public int? fileCount { get; set; }
        public string creator { get; set; }
        public string transform { get; set; }
        public bool hasPatterns { get; set; }
        public bool extension { get; set; }
        public bool hasUnsafeSerialized { get; set; }
        public bool text { get; set; }
        public string sql { get; set; }
        public string year { get; set; }
        public bool unwind { get; set; }
        public string month { get; set; }
    }
}
