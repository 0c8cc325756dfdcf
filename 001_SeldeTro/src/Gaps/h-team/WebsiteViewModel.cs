namespace SeldeTro.BusinessLogic.DTO
{
    // gap: needed by frmEODReportSender.23.cs (the report's website rows are numbered)
    public partial class WebsiteViewModel
    {
        public int RecordId { get; set; }
    }
}
