using System.Web;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

// The dialog's missing designer part: its controls laid out plainly, the country list, the
// send-invite handler beside the skip one, and the signup mail both of them hand off.
public partial class frmJoinCommunity
{
    static frmJoinCommunity()
    {
        Countries = new[]
        {
            ("US", "United States", "+1", "🇺🇸"), ("GB", "United Kingdom", "+44", "🇬🇧"), ("IN", "India", "+91", "🇮🇳"),
            ("DE", "Germany", "+49", "🇩🇪"), ("FR", "France", "+33", "🇫🇷"), ("JA", "Japan", "+81", "🇯🇵"),
        };
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        toolTip1 = new ToolTip(components);
        var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(20) };
        cmbCountry = new ComboBox { Name = "cmbCountry", DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 };
        txtPhone = new TextBox { Name = "txtPhone", Width = 320 };
        lblValidation = new Label { Name = "lblValidation", AutoSize = true, ForeColor = Color.Firebrick };
        btnSendInvite = new Button { Name = "btnSendInvite", Width = 155, Height = 34 };
        btnSkip = new Button { Name = "btnSkip", Width = 155, Height = 34 };
        lnkPrivacy = new LinkLabel { Name = "lnkPrivacy", AutoSize = true };
        var buttons = new FlowLayoutPanel { AutoSize = true };
        buttons.Controls.AddRange(new Control[] { btnSendInvite, btnSkip });
        flow.Controls.AddRange(new Control[] { cmbCountry, txtPhone, lblValidation, buttons, lnkPrivacy });
        btnSendInvite.Click += btnSendInvite_Click;
        btnSkip.Click += btnSkip_Click;
        Load += frmJoinCommunity_Load;
        AcceptButton = btnSendInvite;
        CancelButton = btnSkip;
        ClientSize = new Size(380, 240);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Controls.Add(flow);
    }

    private void LocalizeUi()
    {
        Text = L.Get("frmJoinCommunity_Title");
        btnSendInvite.Text = L.Get("frmJoinCommunity_SendInvite");
        btnSkip.Text = L.Get("frmJoinCommunity_Skip");
        lnkPrivacy.Text = L.Get("frmJoinCommunity_Privacy");
        toolTip1.SetToolTip(txtPhone, L.Get("frmJoinCommunity_PhoneHint"));
    }

    private void btnSendInvite_Click(object sender, EventArgs e)
    {
        string digits = DigitsOnly(txtPhone.Text);
        if (digits.Length < 6)
        {
            lblValidation.Text = L.Get("frmJoinCommunity_PhoneInvalid");
            return;
        }
        (CountryIso, CountryName, string dial) = GetSelectedCountry();
        PhoneFull = dial + digits;
        UserOptedIn = true;
        string mode = staticClassApplication.loggedUserObj?.UserMode;
        _ = Task.Run(() => TrySendSignupEmail(_userEmail, mode, true, PhoneFull, CountryName, CountryIso));
        MarkSignupNotified();
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>Mails the answer (opted in or skipped) to the program's own address; false when it could not be sent.</summary>
    private static async Task<bool> TrySendSignupEmail(string email, string mode, bool optedIn, string phone, string country, string iso)
    {
        try
        {
            string body = $"<p>Email: {HttpUtility.HtmlEncode(email)}<br>Mode: {HttpUtility.HtmlEncode(mode)}<br>Opted in: {optedIn}<br>"
                + $"Phone: {HttpUtility.HtmlEncode(phone)}<br>Country: {HttpUtility.HtmlEncode(country)} ({HttpUtility.HtmlEncode(iso)})</p>";
            await AzureEmailService.SendMailAsync(Config.Read("username"), "Community signup", body);
            return true;
        }
        catch (Exception ex)
        {
            staticClassApplication.logger.Error("TrySendSignupEmail failed: " + ex.Message);
            return false;
        }
    }
}
