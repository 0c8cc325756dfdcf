namespace SeldeTro
{
    // gap: needed by frmJoinCommunity.cs (the community prompt is shown once per user)
    public partial class loggedUser
    {
        public bool CommunitySignupNotified { get; set; }
    }
}
