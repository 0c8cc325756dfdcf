using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using WpfBrush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>A single event line with its colour, font weight and text.</summary>
    public sealed class MachineEventVm
    {
        /// <summary>
        /// No default is set, so callers must assign a brush before the event line is drawn.
        /// </summary>
        public WpfBrush Colour { get; set; }
        public string Text { get; set; } = "";
        public FontWeight Weight { get; set; } = FontWeights.Normal;
    }

    /// <summary>One coloured band with its fill and tooltip.</summary>
    public sealed class BandVm
    {
        /// <summary>
        /// No default is set; a band with no Fill assigned is drawn without a fill.
        /// </summary>
        public WpfBrush Fill { get; set; }
        public string Tooltip { get; set; } = "";
    }
}
