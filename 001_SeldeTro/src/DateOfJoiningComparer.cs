using System.Collections.Generic;

namespace SeldeTro
{
    public partial class DateOfJoiningComparer : IComparer<object>
    {
    }
}
