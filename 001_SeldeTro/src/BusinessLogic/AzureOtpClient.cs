using System;
using System.Threading.Tasks;
using KaizenLicenseUtility;
using KaizenModel;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// The e-mail one-time code of the cloud functions (azFnInsertOtp mails it, azFnVerifyOtp checks
    /// it) for one client id. Answers MagicString.SUCCESS as text when the server says Success,
    /// otherwise the server's answer (null: not reached).
    /// </summary>
    public static class AzureOtpClient
    {
        public static async Task<string> RequestEmailOtpAsync(string clientId, string email)
            => Result(await LicUtilityCl.InsertOtp(LicUtilityCl.azFnInsertOtp, clientId ?? "", email, LicUtilityCl.ProductName));

        public static async Task<string> VerifyEmailOtpAsync(string clientId, string email, string otp)
            => Result(await LicUtilityCl.VerifyOtp(LicUtilityCl.azFnVerifyOtp, clientId ?? "", email, otp, LicUtilityCl.ProductName));

        private static string Result(string response)
            => string.Equals(response, MagicString.Success.ToString(), StringComparison.OrdinalIgnoreCase) ? MagicString.SUCCESS.ToString() : response;
    }
}
