/*
 * Holds one schedule slot's state for binding, and only IsEnabled, StartTime and EndTime raise
 * change notifications.
 */
using System;
using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.Schedules
{
    public sealed class TimeSlotRowVm : ObservableObject
    {
        private bool _isEnabled;
        /// <summary>
        /// Defaults are 21:00 and 23:00 on the day the row is created.
        /// </summary>
        private DateTime _startTime = DateTime.Today.AddHours(21);
        private DateTime _endTime = DateTime.Today.AddHours(23);

        public string Label { get; set; }

        public bool IsProSlot { get; set; }

        /// <summary>True when this slot can be interacted with (slot 1, or pro user on slots 2–4).</summary>
        public bool ProUnlocked { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public DateTime StartTime
        {
            get => _startTime;
            set => Set(ref _startTime, value);
        }

        public DateTime EndTime
        {
            get => _endTime;
            set => Set(ref _endTime, value);
        }

        /// <summary>
        /// Non-pro slots always pass; pro slots pass only when ProUnlocked is true.
        /// </summary>
        public bool CanInteract => !IsProSlot || ProUnlocked;

        public bool IsDowntime { get; set; }
    }
}
