namespace SeldeTro.BusinessLogic
{
    // gap: needed by UtilityFolder/ColorManager.cs (and the usage views that colour apps):
    // the running app's id, exe name and assigned chart colour.
    public partial class NewRunningApp
    {
    }
}
