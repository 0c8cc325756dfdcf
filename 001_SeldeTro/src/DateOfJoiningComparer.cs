using System.Collections.Generic;

namespace SeldeTro
{
    /// <summary>Sorts Employee1 rows by their date of joining (the grid's sort comparer).</summary>
    public partial class DateOfJoiningComparer : IComparer<object>
    {
        public int Compare(object x, object y)
            => Nullable.Compare((x as Employee1)?.DateOfJoining, (y as Employee1)?.DateOfJoining);
    }
}
