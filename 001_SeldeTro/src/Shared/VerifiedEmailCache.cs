namespace SeldeTro
{
    /// <summary>E-mail addresses verified (by OTP) in this run, case-insensitive.</summary>
    public static class VerifiedEmailCache
    {
        private static readonly HashSet<string> Emails = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static void MarkVerified(IEnumerable<string> emails)
        {
            if (emails == null) return;
            lock (Emails)
                foreach (var e in emails)
                    if (!string.IsNullOrWhiteSpace(e)) Emails.Add(e.Trim());
        }

        public static IReadOnlyList<string> All()
        {
            lock (Emails) return Emails.ToList();
        }
    }
}
