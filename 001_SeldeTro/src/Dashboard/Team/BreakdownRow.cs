/*
 * Holds one display row: a name with optional sub-label, raw seconds, preformatted time and
 * percent text, a category and a dot brush.
 */
using KaizenModel;

namespace SeldeTro.Dashboard.Team
{
    public sealed class BreakdownRow
    {
        public string Name { get; set; } = "";
        public string Sub { get; set; } = "";
        public long Sec { get; set; }
        /// <summary>
        /// Computed from Sub rather than stored, so it is false while Sub keeps its empty default.
        /// </summary>
        public bool HasSub => !string.IsNullOrEmpty(Sub);
        public string TimeStr { get; set; } = "";
        public string PctStr { get; set; } = "";
        public ItemCategory Klass { get; set; }
        public System.Windows.Media.Brush Dot { get; set; }
    }
}
