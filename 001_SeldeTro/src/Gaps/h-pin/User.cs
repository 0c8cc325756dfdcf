namespace SeldeTro.BusinessLogic
{
    // gap: needed by frmAddKid.cs (the Windows account of the parent who created the kid)
    public partial class User
    {
        public string ParentsUserName { get; set; }
    }
}
