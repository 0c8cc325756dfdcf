using System;
using System.Windows;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Named rule template whose whole body is held as a single string in content.
    /// </summary>
    public class RuleTemplate
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        private string name;

        private string content;

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime createdAt;
    }
}
