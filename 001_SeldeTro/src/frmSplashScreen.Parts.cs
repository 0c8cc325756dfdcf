using System.IO;
using System.Security.Cryptography;
using System.Text;
using KaizenLicenseUtility;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The wizard's missing pieces around its designer steps (admin in step 1, frmSplashScreen.SaveClick;
    // the optional second account in step 2, frmSplashScreen.UserInput; the restriction button ends it):
    // constructor, load, the handlers the designer wires, and the fields the pieces name.
    public partial class frmSplashScreen
    {
        private static nint[] ResolveEventMarshalNativeToManaged, SafeHeapHandleCacheSizeArray, GenericParameterAttributesgetLength,
            AllMembershipConditionGetMethodFromDocumentPosition, XMLLangFormatException;

        /// <summary>The address step 1 registers (checked by the e-mailed code).</summary>
        private string Email;

        /// <summary>The client the code is mailed for: this install's id once it has one, else this machine's.</summary>
        private static string ClientGuid => string.IsNullOrEmpty(staticClassApplication.loggedUserObj?.ClientID) ? LicUtilityCl.UniqueId : staticClassApplication.loggedUserObj.ClientID;

        public frmSplashScreen()
        {
            InitializeComponent();
        }

        private void frmSplashScreen_Load(object sender, EventArgs e)
        {
            flpStep2.Visible = false;
            flpStep3.Visible = false;
            lblFrmRunningOpenStatus.Visible = false;
        }

        private void btnSaveUser_Click(object sender, EventArgs e) => SaveUser();

        /// <summary>Ends the wizard once the admin exists; the second account is optional.</summary>
        private void btnRestriction_Click(object sender, EventArgs e)
        {
            if (!step1Complete)
                return;
            step2Complete = true;
            step3Complete = true;
            Close();
        }

        private void frmSplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!step1Complete && !staticClassApplication.ClosingAllowed)
            {
                e.Cancel = true;
                MessageBox.Show(L.Get("Frm.Splash.Close.Incomplete"), L.Get("Frm.Splash.Close.Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (staticClassApplication.loggedUserObj == null)
                return;
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                using var db = new CustomDbContext();
                staticClassApplication.loggedUserObj.ShowSplashScreenAgain = false;
                db.loggedUsers.Update(staticClassApplication.loggedUserObj);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// The admin's key pair: the public key as is, the private key sealed with a key derived
        /// from the PIN, both in the data folder.
        /// </summary>
        private static Task GenerateKeyPairs(string pin) => Task.Run(() =>
        {
            using var rsa = new RSACryptoServiceProvider(2048);
            byte[] salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            using var aes = Aes.Create();
            aes.Key = new Rfc2898DeriveBytes(pin, salt, 10000).GetBytes(32);
            byte[] plain = Encoding.UTF8.GetBytes(rsa.ToXmlString(true));
            byte[] sealedKey = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            File.WriteAllText(Path.Combine(staticClassApplication.appPath, "admin.pub.xml"), rsa.ToXmlString(false));
            File.WriteAllBytes(Path.Combine(staticClassApplication.appPath, "admin.key"), salt.Concat(aes.IV).Concat(sealedKey).ToArray());
        });
    }
}
