namespace SeldeTro
{
    // gap: needed by Dashboard/Auth/LoginView (the running-apps window reloads after a login); the full
    // handler stands in frmRunningApps.2.cs, not yet built.
    public partial class frmRunningApps
    {
        public void frmRunningApps_Load(object sender, System.EventArgs e) => staticClassApplication.frmRunningAppsObj = this;
    }
}
