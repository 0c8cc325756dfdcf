namespace SeldeTro.BusinessLogic
{
    /// <summary>A user's help profile (User.Profile; ucKidHome.LoadAndTabs.cs reads HelpMeUse).</summary>
    public class UserHelpProfile
    {
        public bool HelpMeUse { get; set; }
    }
}
