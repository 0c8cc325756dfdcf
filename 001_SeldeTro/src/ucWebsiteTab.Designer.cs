namespace SeldeTro
{
    partial class ucWebsiteTab
    {
    }
}
