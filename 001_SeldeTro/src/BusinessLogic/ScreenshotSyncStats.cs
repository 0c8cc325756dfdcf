/*
 * Keeps process-wide upload counts and the outcome of the latest attempt, which RecordOk and
 * RecordFail update and the static properties expose.
 */
namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Process-wide counters for screenshot uploads.
    /// </summary>
    public static class ScreenshotSyncStats
    {
        /// <summary>
        /// Both counters change only through Interlocked, so concurrent callers don't lose
        /// increments; the status, time and error properties are plain assignments.
        /// </summary>
        private static int _ok;
        private static int _fail;

        public static int UploadedOk => _ok;
        public static int UploadedFail => _fail;
        public static string LastStatus { get; private set; } = "";
        public static System.DateTime? LastUploadUtc { get; private set; }
        public static string LastError { get; private set; } = "";

        public static void RecordOk()
        {
            System.Threading.Interlocked.Increment(ref _ok);
            LastUploadUtc = System.DateTime.UtcNow;
            LastStatus = "stored";
        }

        /// <summary>
        /// A null status is stored as an empty string in both LastError and LastStatus, and
        /// LastUploadUtc is left as is, so it keeps the time of the last success.
        /// </summary>
        public static void RecordFail(string? status)
        {
            System.Threading.Interlocked.Increment(ref _fail);
            LastError = status ?? "";
            LastStatus = status ?? "";
        }
    }
}
