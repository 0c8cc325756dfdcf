/*
 * Describes one focus session. The public properties form a stored record: user, start and end,
 * duration, allowed app and completion. The private fields hold the session's focus and break
 * lengths, end times, music category and position, and the zen-mode flag.
 */
using System;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using NAudio.Wasapi;
using NAudio.Wave;
using NLog;

namespace SeldeTro.BusinessLogic
{
    public partial class ZenModeSession
    {
        private int _sessionMinutes;
        private int _breakMinutes;
        private DateTime _focusEndTime;
        private DateTime _breakEndTime;
        private int _currentMusicIndex;
        private string _selectedCategory; // Selected music category
        private bool _isZenMode;
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// The duration is stored on its own; nothing here derives it from StartTime and EndTime.
        /// </summary>
        public int DurationMinutes { get; set; }
        public string AllowedApp { get; set; }
        public bool Completed { get; set; }
    }
}
