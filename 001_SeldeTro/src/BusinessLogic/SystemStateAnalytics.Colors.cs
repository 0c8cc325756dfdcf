using System.Drawing;

namespace SeldeTro.BusinessLogic
{
    // Used by Dashboard/Team/MachineDayVm.cs (the colour of each PC state on the day timeline)
    public static partial class SystemStateAnalytics
    {
        public static Color StateColor(PcState s) => s switch
        {
            PcState.On => Color.FromArgb(34, 197, 94),
            PcState.Locked => Color.FromArgb(245, 158, 11),
            PcState.Sleep => Color.FromArgb(99, 102, 241),
            PcState.Off => Color.FromArgb(100, 116, 139),
            _ => Color.FromArgb(203, 213, 225),
        };
    }
}
