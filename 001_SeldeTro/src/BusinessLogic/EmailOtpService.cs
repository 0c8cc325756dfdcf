using System.Collections.Concurrent;
using System.Threading.Tasks;
using KaizenLicenseUtility;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// The one-time code that proves an email address: the licence server mails it (InsertOtp)
    /// and checks it (VerifyOtp). Both answer MagicString.Success as text when done, null when
    /// the server is not reached.
    /// </summary>
    public static class EmailOtpService
    {
        public enum Purpose
        {
            AdminHostingerBizmail,
            AdminLocal
        }

        /// <summary>The client id each address's last code was sent for; the check names the same client.</summary>
        private static readonly ConcurrentDictionary<string, string> ClientGuidByEmail = new();

        public static Task<string> SendAsync(string email, Purpose purpose, string clientGuid)
        {
            ClientGuidByEmail[email] = clientGuid;
            return LicUtilityCl.InsertOtp(LicUtilityCl.azFnInsertOtp, clientGuid, email, LicUtilityCl.ProductName);
        }

        public static Task<string> VerifyAsync(string email, string code, Purpose purpose)
        {
            ClientGuidByEmail.TryGetValue(email, out string clientGuid);
            return LicUtilityCl.VerifyOtp(LicUtilityCl.azFnVerifyOtp, clientGuid ?? "", email, code, LicUtilityCl.ProductName);
        }
    }
}
