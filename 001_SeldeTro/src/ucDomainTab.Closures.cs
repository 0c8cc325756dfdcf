namespace SeldeTro
{
    // Compiler-made state type the flattened code names, written from its use sites.
    public partial class ucDomainTab
    {
        private struct wn
        {
            public SeldeTro.BusinessLogic.DTO.DomainViewModel selectedItem;
        }
    }
}
