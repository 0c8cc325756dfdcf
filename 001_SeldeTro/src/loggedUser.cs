namespace SeldeTro
{
    /// <summary>
    /// Plain property bag with no behaviour; every member is a settable auto-property, so
    /// reference-type members start null.
    /// </summary>
    public class loggedUser
    {
        public int chars { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Nullable, so "not set" stays distinct from a count of zero.
        /// </summary>
        public int? fileCount { get; set; }
        public string creator { get; set; }
        public string transform { get; set; }
        public bool name { get; set; }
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
