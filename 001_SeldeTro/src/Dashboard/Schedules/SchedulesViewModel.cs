/*
 * Builds one editable row for each of the user's four stored start/end pairs, for either downtime
 * or free time as chosen by Mode, and writes edited rows back to the same user entity. Load must
 * run before TryApplyAndPersist, because the save indexes Slots[0] to Slots[3] directly. Each save
 * first checks every active row against the user's stored ranges of the other mode. On the first
 * failure it returns a localized message and leaves the entity unchanged. On success it overwrites
 * all four pairs, saves under the shared context lock and then reloads data.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Schedules
{
    public sealed class SchedulesViewModel : ObservableObject
    {
        /// <summary>
        /// Entity read by Load and overwritten by TryApplyAndPersist; the null-conditional reads in
        /// Load turn a null user into four (null, null) pairs.
        /// </summary>
        private readonly User _user;
        private string _statusText;
        private Brush _statusBrush;

        public TimeSlotMode Mode { get; }

        public SchedulesViewModel(User user, TimeSlotMode mode)
        {
            _user = user;
            Mode = mode;
            Slots = new ObservableCollection<TimeSlotRowVm>();

            bool downtime = mode == TimeSlotMode.Downtime;
            HeaderText = downtime
                ? L.Get("Schedules_Header_Downtime")
                : L.Get("Schedules_Header_FreeTime");
            SaveButtonText = downtime
                ? L.Get("Schedules_Save_Downtime")
                : L.Get("Schedules_Save_FreeTime");
            IsDowntime = downtime;
        }

        public ObservableCollection<TimeSlotRowVm> Slots { get; }

        public string HeaderText { get; }
        public string SaveButtonText { get; }

        public bool IsDowntime { get; }

        public string StatusText
        {
            get => _statusText;
            set => Set(ref _statusText, value);
        }

        public Brush StatusBrush
        {
            get => _statusBrush;
            set => Set(ref _statusBrush, value);
        }

        /// <summary>Populates slots from the current _user and recomputes the pro lock state.</summary>
        public void Load()
        {
            // Pro status is read once per Load, so slot locks reflect the status at load time
            // until Load runs again.
            var isPro = staticClassApplication.isUserPro;
            Slots.Clear();

            // The four tuples keep slot order: index 0 is the first slot, index 3 the fourth.
            bool downtime = Mode == TimeSlotMode.Downtime;
            var ranges = downtime
                ? new[]
                {
                    (_user?.dtOneStartDeny, _user?.dtOneEndDeny),
                    (_user?.dtTwoStartDeny, _user?.dtTwoEndDeny),
                    (_user?.dtThreeStartDeny, _user?.dtThreeEndDeny),
                    (_user?.dtFourStartDeny, _user?.dtFourEndDeny),
                }
                : new[]
                {
                    (_user?.dtOneStartAllow, _user?.dtOneEndAllow),
                    (_user?.dtTwoStartAllow, _user?.dtTwoEndAllow),
                    (_user?.dtThreeStartAllow, _user?.dtThreeEndAllow),
                    (_user?.dtFourStartAllow, _user?.dtFourEndAllow),
                };

            for (int i = 0; i < 4; i++)
            {
                // Only index 0 is free; indexes 1 to 3 need pro, so a non-pro user gets
                // ProUnlocked false on those three rows.
                bool isProSlot = i >= 1;
                // A pair counts as set only when both ends are stored; a start with no end loads
                // as a disabled row.
                bool enabled = ranges[i].Item1.HasValue && ranges[i].Item2.HasValue;
                // Missing times fall back to 21:00 and 23:00 today, so a disabled row still shows
                // a two-hour range if the user enables it.
                Slots.Add(new TimeSlotRowVm
                {
                    Label = L.Get("Schedules_Slot_Label", i + 1),
                    IsProSlot = isProSlot,
                    ProUnlocked = !isProSlot || isPro,
                    IsEnabled = enabled,
                    IsDowntime = downtime,
                    StartTime = ranges[i].Item1 ?? System.DateTime.Today.AddHours(21),
                    EndTime = ranges[i].Item2 ?? System.DateTime.Today.AddHours(23),
                });
            }

            // Clears any message left from an earlier save attempt.
            StatusText = "";
        }

        /// <summary>
        /// Validates and writes times to the User entity.
        /// Does NOT touch UDP, mutex, or SID files.
        /// Returns null on success, or a localized error string on failure.
        /// </summary>
        public string TryApplyAndPersist()
        {
            bool downtime = Mode == TimeSlotMode.Downtime;

            // For cross-mode collision: pick the complementary mode's ranges.
            var crossRanges = downtime
                ? new[]
                {
                    (_user?.dtOneStartAllow, _user?.dtOneEndAllow),
                    (_user?.dtTwoStartAllow, _user?.dtTwoEndAllow),
                    (_user?.dtThreeStartAllow, _user?.dtThreeEndAllow),
                    (_user?.dtFourStartAllow, _user?.dtFourEndAllow),
                }
                : new[]
                {
                    (_user?.dtOneStartDeny, _user?.dtOneEndDeny),
                    (_user?.dtTwoStartDeny, _user?.dtTwoEndDeny),
                    (_user?.dtThreeStartDeny, _user?.dtThreeEndDeny),
                    (_user?.dtFourStartDeny, _user?.dtFourEndDeny),
                };

            (DateTime?, DateTime?)[] newRanges = new (DateTime?, DateTime?)[4];

            // Results go into newRanges first, so nothing on _user changes unless all four rows
            // pass.
            for (int i = 0; i < 4; i++)
            {
                var row = Slots[i];
                // Rows that are switched off or pro-locked are saved as (null, null), erasing
                // their stored pair; for a non-pro user, saving clears slots 2 to 4.
                if (!row.IsEnabled || !row.CanInteract)
                {
                    newRanges[i] = (null, null);
                    continue;
                }

                // The first invalid row ends the method at once, so later rows are not checked.
                if (!TimeRangeUtils.IsValidRange(row.StartTime, row.EndTime))
                    return L.Get("Schedules_Err_SameTime");

                // Only the other mode's stored ranges are compared here; rows of the current mode
                // are not compared with each other.
                foreach (var (cs, ce) in crossRanges)
                {
                    if (TimeRangeUtils.Overlaps(row.StartTime, row.EndTime, cs, ce))
                        return downtime
                            ? L.Get("Schedules_Err_OverlapDowntime")
                            : L.Get("Schedules_Err_OverlapFreeTime");
                }

                newRanges[i] = (row.StartTime, row.EndTime);
            }

            // All four pairs of the current mode are replaced together, including cleared ones.
            if (downtime)
            {
                _user.dtOneStartDeny = newRanges[0].Item1;   _user.dtOneEndDeny = newRanges[0].Item2;
                _user.dtTwoStartDeny = newRanges[1].Item1;   _user.dtTwoEndDeny = newRanges[1].Item2;
                _user.dtThreeStartDeny = newRanges[2].Item1; _user.dtThreeEndDeny = newRanges[2].Item2;
                _user.dtFourStartDeny = newRanges[3].Item1;  _user.dtFourEndDeny = newRanges[3].Item2;
            }
            else
            {
                _user.dtOneStartAllow = newRanges[0].Item1;   _user.dtOneEndAllow = newRanges[0].Item2;
                _user.dtTwoStartAllow = newRanges[1].Item1;   _user.dtTwoEndAllow = newRanges[1].Item2;
                _user.dtThreeStartAllow = newRanges[2].Item1; _user.dtThreeEndAllow = newRanges[2].Item2;
                _user.dtFourStartAllow = newRanges[3].Item1;  _user.dtFourEndAllow = newRanges[3].Item2;
            }

            // The lock serialises use of the shared context; clearing the change tracker
            // afterwards leaves it holding no tracked entities.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.Update(_user);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }

            UtilityCl.LoadAllSqliteData();
            // Null signals success to the caller; any failure above returned a message instead.
            return null;
        }
    }
}
