namespace SeldeTro
{
    // gap: needed by Main.cs (field _automaticReportSender); the class belongs to the reports part
    public partial class AutomaticReportSender
    {
    }
}
