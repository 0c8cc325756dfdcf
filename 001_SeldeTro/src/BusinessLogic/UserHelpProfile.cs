namespace SeldeTro.BusinessLogic
{
    /// <summary>A user's help profile (User.Profile; ucKidHome.6.cs reads HelpMeUse).</summary>
    public class UserHelpProfile
    {
        public bool HelpMeUse { get; set; }
    }
}
