namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
    }
}
