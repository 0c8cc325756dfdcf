// MailAddress.TryCreate (.NET 5+), which frmSplashScreen.SaveClick.cs calls; net48 and Polyfill lack it.
namespace System
{
    public static class MailAddressPolyfill
    {
        extension(System.Net.Mail.MailAddress)
        {
            public static bool TryCreate(string? address, out System.Net.Mail.MailAddress? result)
            {
                try { result = string.IsNullOrEmpty(address) ? null : new System.Net.Mail.MailAddress(address); }
                catch (FormatException) { result = null; }
                return result != null;
            }
        }
    }
}
