using System;
using System.Collections;

namespace SeldeTro.Dashboard.Home
{
    // Orders compact cards: by last activity (newest or oldest first),
    // by whether there is any activity, or by name; ties fall back to the name.
    internal sealed class CardComparer : IComparer
    {
        private readonly int _mode;

        public CardComparer(int mode) => _mode = mode;

        /// <summary>
        /// Anything that is not a KidCompactCardVm compares as equal, so mixed lists keep no
        /// defined order for those items.
        /// </summary>
        public int Compare(object x, object y)
        {
            KidCompactCardVm a = x as KidCompactCardVm;
            KidCompactCardVm b = y as KidCompactCardVm;
            if (a == null || b == null) return 0;

            int byName = string.Compare(a.Name ?? "", b.Name ?? "", StringComparison.OrdinalIgnoreCase);

            switch (_mode)
            {
                case 1:
                case 2:
                    // A missing LastActiveUtc counts as DateTime.MinValue, so inactive cards sort
                    // as the oldest.
                    int byActivity = DateTime.Compare(
                        a.LastActiveUtc ?? DateTime.MinValue,
                        b.LastActiveUtc ?? DateTime.MinValue);
                    // Mode 1 negates the result to put the newest first; mode 2 keeps oldest
                    // first.
                    if (_mode == 1) byActivity = -byActivity;
                    return byActivity != 0 ? byActivity : byName;
                case 3:
                    // Cards without activity sort ahead of those with activity; ties fall back to
                    // the name.
                    if (a.HasActivity != b.HasActivity)
                        return a.HasActivity ? 1 : -1;
                    return byName;
                default:
                    return byName;
            }
        }
    }
}
