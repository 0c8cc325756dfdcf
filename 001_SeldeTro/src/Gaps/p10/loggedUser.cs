namespace SeldeTro
{
    // gap: needed by Dashboard/FirstKidWizard/FirstKidWizardView.xaml.cs (set once the first-kid wizard has run)
    public partial class loggedUser
    {
        public bool HasSeenFirstKidWizard { get; set; }
    }
}
