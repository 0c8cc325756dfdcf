/*
 * Declares part of a partial picture-record class that pairs private fields with public
 * auto-properties for a user ID, full picture path and timestamp.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic
{
    public partial class RandomPics
    {
        private int id;
        private int groupId;
        private string fileName;
        private string filePath;
        private string title;
        /// <summary>
        /// Nullable, so a record may hold no creation time.
        /// </summary>
        private DateTime? createdAt;
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string FullPicturePath { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
