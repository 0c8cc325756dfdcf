namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUsageExporter
    {
    }
}
