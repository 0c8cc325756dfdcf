namespace SeldeTro.BusinessLogic.DTO
{
    // ucDomainTab.cs/.Host.cs and OrgPolicy/RemoteActivityData.cs read the domain grid row's record number.
    public partial class DomainViewModel
    {
        public int Id { get => _id; set => _id = value; }
    }
}
