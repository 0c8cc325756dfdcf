using System;
using System.Windows.Controls;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Grants one user access to one view, with both the user and the view identified by name.
    /// </summary>
    public class UserViewGrant
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        private string userName;

        private string viewName;

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime createdAt;
        // Members the program reads and writes on this table.
        public string ViewerSyncId { get; set; }
        public string SubjectSyncId { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
