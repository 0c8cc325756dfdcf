using System;
using System.Net.Mail;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>Thrown when a report is to be mailed but no SMTP password is stored on this computer.</summary>
    public class CredentialForSmtpNotSet : Exception
    {
        public const string FriendlyMessage = "The mail (SMTP) password is not set up on this computer. Enter it in the mail settings, then send the report again.";

        public CredentialForSmtpNotSet() : base(FriendlyMessage) { }
    }

    /// <summary>Checks a user's report address before a send.</summary>
    public static class EmailValidator
    {
        public static (bool isValid, string message) ValidateUserEmail(User user)
        {
            if (user == null) return (false, "No user.");
            if (string.IsNullOrWhiteSpace(user.Email)) return (false, $"No email address is set for {user.Name}.");
            try
            {
                var address = new MailAddress(user.Email.Trim());
                return address.Address == user.Email.Trim() ? (true, "") : (false, $"Invalid email address '{user.Email}' for {user.Name}.");
            }
            catch (FormatException)
            {
                return (false, $"Invalid email address '{user.Email}' for {user.Name}.");
            }
        }
    }

    public static class MessageBoxManager
    {
        /// <summary>OK/Cancel question; true when OK was chosen.</summary>
        public static bool OK_Cancel(string text, string caption, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, icon) == DialogResult.OK;
    }
}
