/*
 * A bare pair of integer properties, both zero until assigned.
 */
namespace SeldeTro.BusinessLogic
{
    public class ProcessSettingForDatagridview
    {
        public int Id { get; set; }
        public int ProcessId { get; set; }
    }
}
