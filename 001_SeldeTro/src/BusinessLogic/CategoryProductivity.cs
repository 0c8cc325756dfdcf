using System;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Productivity rating of one website category, stored as text together with when it was
    /// recorded.
    /// </summary>
    public class CategoryProductivity
    {
        private int id;
        private string categoryName;
        private string productivity;
        private DateTime createdAt;
    }
}
