using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>Names used in the mail log: levels, operations and fixed subjects.</summary>
    public static class EmailLogConst
    {
        public static class Level
        {
            public const string INFO = "INFO";
            public const string WARN = "WARN";
            public const string ERROR = "ERROR";
        }

        public static class Operation
        {
            public const string RESET_ATTEMPT = "RESET_ATTEMPT";
            public const string RESET_EMAIL_OK = "RESET_EMAIL_OK";
            public const string RESET_EMAIL_FAIL = "RESET_EMAIL_FAIL";
            public const string RATE_LIMIT_NEAR = "RATE_LIMIT_NEAR";
        }

        public static class Subject
        {
            public const string FORGOT_PIN = "Your PIN";
        }
    }

    /// <summary>One line per mail event in the program's log; addresses appear masked.</summary>
    public static class EmailLogger
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetLogger("EmailLog");

        public static void Log(string level, string operation, string email, string maskedEmail, string message)
        {
            string line = $"[{operation}] {maskedEmail} {message}";
            switch (level)
            {
                case EmailLogConst.Level.ERROR: Logger.Error(line); break;
                case EmailLogConst.Level.WARN: Logger.Warn(line); break;
                default: Logger.Info(line); break;
            }
        }

        /// <summary>"jane.doe@example.com" becomes "j***@example.com"; several addresses are masked one by one.</summary>
        public static string Mask(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return string.Empty;
            return string.Join(", ", email.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Trim())
                .Select(a => a.IndexOf('@') is int at && at > 0 ? a.Substring(0, 1) + "***" + a.Substring(at) : "***"));
        }
    }
}
