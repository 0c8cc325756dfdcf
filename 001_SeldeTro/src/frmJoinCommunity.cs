/*
 * Shows a one-time prompt that offers the logged-in user a community signup, with a country picker
 * built from a static table and a phone field. The constructor localizes the UI and follows
 * culture changes until the form closes. On load the country list is filled and a default is
 * picked. Skipping starts a signup email in the background, marks the user as notified in the
 * database, and closes the dialog with Cancel.
 */
using System.Web;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

/// <summary>
/// One-time Option-B community signup prompt.
/// Shown at most once per user: CommunitySignupNotified is set once the prompt is answered.
/// </summary>
public partial class frmJoinCommunity : Form
{
    private readonly string _userEmail;

    private static readonly (string isoCode, string name, string dialCode, string flag)[] Countries;

    private System.ComponentModel.IContainer components;
    private ComboBox cmbCountry;
    private TextBox txtPhone;
    private Button btnSendInvite;
    private Button btnSkip;
    private LinkLabel lnkPrivacy;
    private Label lblValidation;
    private ToolTip toolTip1;

    public bool UserOptedIn { get; private set; }

    public string PhoneFull { get; private set; }

    public string CountryName { get; private set; }

    public string CountryIso { get; private set; }

    public frmJoinCommunity(string userEmail)
    {
        _userEmail = userEmail;
        InitializeComponent();

        LocalizeUi();
        LocalizationManager.CultureChanged += OnCultureChanged;
        // The culture event is static, so removing the handler on close stops it from holding this
        // form and firing into a closed window.
        FormClosed += (s, e) => LocalizationManager.CultureChanged -= OnCultureChanged;
    }

    private void OnCultureChanged(object sender, EventArgs e)
    {
        if (IsDisposed) return;
        // Culture changes may be raised off the UI thread, so the relabeling is queued to the
        // form's thread.
        if (InvokeRequired)
        {
            BeginInvoke(new Action(LocalizeUi));
            return;
        }
        LocalizeUi();
    }

    private void frmJoinCommunity_Load(object sender, EventArgs e)
    {
        PopulateCountries();
    }

    private void PopulateCountries()
    {
        cmbCountry.Items.Clear();
        foreach (var (isoCode, name, dialCode, flag) in Countries)
        {
            cmbCountry.Items.Add($"{flag} {name} ({dialCode})");
        }

        // Detect country from locale
        var locale = System.Globalization.CultureInfo.CurrentUICulture;
        // A language code is compared with country codes, so it only selects a match when the two
        // codes happen to be the same; otherwise entry 0 is used.
        string defaultIso = locale.TwoLetterISOLanguageName.ToUpperInvariant();

        // Select default country or first priority country
        int selectedIndex =
            Array.FindIndex(Countries, c => c.isoCode.Equals(defaultIso, StringComparison.OrdinalIgnoreCase));
        // Combo items were added in the same order as Countries, so a combo index is also an index
        // into Countries.
        cmbCountry.SelectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
    }

    private (string, string, string) GetSelectedCountry()
    {
        int index = cmbCountry.SelectedIndex;
        // With no selection (-1), or any out-of-range index, the first country is used.
        if (index < 0 || index >= Countries.Length)
            index = 0;

        var c = Countries[index];
        return (c.Item1, c.Item2, c.Item3);
    }

    private static string DigitsOnly(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        // For example, "+49 (170) 12" becomes "4917012".
        return new string(value.Where(char.IsDigit).ToArray());
    }

    /// <summary>
    /// Flips CommunitySignupNotified on the logged-in user and persists it.
    /// </summary>
    private static void MarkSignupNotified()
    {
        try
        {
            var user = staticClassApplication.loggedUserObj;
            user.CommunitySignupNotified = true;

            using var ctx = new CustomDbContext();
            ctx.Update(user);
            ctx.SaveChanges();
        }
        catch (Exception ex)
        {
            // Errors are only logged and not rethrown, so skipping still closes the form.
            staticClassApplication.logger.Error("MarkSignupNotified failed: " + ex.Message);
        }
    }

    private void btnSkip_Click(object sender, EventArgs e)
    {
        HandleSkip();
    }

    private void HandleSkip()
    {
        UserOptedIn = false;
        string mode = staticClassApplication.loggedUserObj?.UserMode;

        // The email is sent on a separate task and not awaited, so the dialog closes without
        // waiting for it.
        _ = Task.Run(() => TrySendSignupEmail(_userEmail, mode, false, null, null, null));

        MarkSignupNotified();
        DialogResult = DialogResult.Cancel;
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
