namespace SeldeTro
{
    public partial class loggedUser
    {
        /// <summary>The community prompt was shown to this user (frmJoinCommunity.cs shows it once per user).</summary>
        public bool CommunitySignupNotified { get; set; }

        /// <summary>Set once the first-kid wizard has run (Dashboard/FirstKidWizard/FirstKidWizardView.xaml.cs).</summary>
        public bool HasSeenFirstKidWizard { get; set; }
    }
}
