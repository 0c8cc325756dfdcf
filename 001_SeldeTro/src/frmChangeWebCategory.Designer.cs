partial class frmChangeWebCategory
{
}
