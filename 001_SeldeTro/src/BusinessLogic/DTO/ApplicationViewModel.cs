/*
 * Extends the combined application row with two optional second counts, a duration restriction and
 * a time remaining. For each value it keeps static tables of function-pointer addresses that read
 * the value, format it through UtilityCl.ConvertSecondsToHMS, unwrap it to zero, or test it. The
 * static constructor fills every table before any instance is made or any static member is used,
 * so a slot is never read from a null array. Addresses are stored as nint, so a reader must cast a
 * slot back to exactly the delegate* signature it was stored with; the slot index is the only
 * record of that signature.
 */
namespace SeldeTro.BusinessLogic.DTO
{
    public partial class ApplicationViewModel : ApplicationCombinedViewModel
    {
        /// <summary>
        /// Null means no restriction is set; the property reads and writes this field directly, so
        /// the field getter and the property getter in the tables return the same value.
        /// </summary>
        private System.Nullable<long> _durationRestrictionInSecs;
        private System.Nullable<long> _timeRemainingInSecs;

        /// <summary>
        /// One slot holding the raw field getter, which reads the field without going through the
        /// property.
        /// </summary>
        private static nint[] s_durationRestrictionFieldAccessors;
        private static System.Nullable<long> s_emptyDurationRestriction;
        private static nint[] s_durationRestrictionAccessors;
        private static nint[] s_timeRemainingFieldAccessors;
        private static nint[] s_timeRemainingAccessors;
        private static nint[] s_setupAccessors;

        private static System.Nullable<long> GetDurationRestrictionField(ApplicationViewModel model) => model._durationRestrictionInSecs;

        /// <summary>
        /// Each Init step writes only its own array, so the call order carries no dependency
        /// between steps.
        /// </summary>
        static ApplicationViewModel()
        {
            InitSetupAccessors();
            InitTimeRemainingAccessors();
            InitTimeRemainingFieldAccessors();
            TypeNameFormatFlagsUser();
            InitDurationRestrictionFieldAccessors();
        }

        private static unsafe void InitDurationRestrictionFieldAccessors()
        {
            s_durationRestrictionFieldAccessors = new nint[1];
            s_durationRestrictionFieldAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetDurationRestrictionField;
        }

        private static System.Nullable<long> GetDurationRestriction(ApplicationViewModel model) => model.DurationRestrictionInSecs;

        private static string FormatDurationRestriction(System.Nullable<long> seconds) => SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(seconds);

        /// <summary>
        /// A null restriction becomes 0, so this slot alone cannot tell unset from an explicit
        /// zero; HasValue in slot 3 tells them apart.
        /// </summary>
        private static long ValueOrZero(ref System.Nullable<long> value) => value.GetValueOrDefault();

        private static bool HasValue(ref System.Nullable<long> value) => value.HasValue;

        private static System.Nullable<long> GetTimeRemainingField(ApplicationViewModel model) => model._timeRemainingInSecs;

        private static unsafe void InitTimeRemainingFieldAccessors()
        {
            s_timeRemainingFieldAccessors = new nint[1];
            s_timeRemainingFieldAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetTimeRemainingField;
        }

        private static System.Nullable<long> GetTimeRemaining(ApplicationViewModel model) => model.TimeRemainingInSecs;

        private static string FormatTimeRemaining(System.Nullable<long> seconds) => SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(seconds);

        private static unsafe void InitTimeRemainingAccessors()
        {
            // Slot 0 reads TimeRemainingInSecs and slot 1 turns that nullable into text; a null is
            // passed straight to ConvertSecondsToHMS.
            s_timeRemainingAccessors = new nint[2];
            s_timeRemainingAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetTimeRemaining;
            s_timeRemainingAccessors[1] = (nint)(delegate*<System.Nullable<long>, string>)&FormatTimeRemaining;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            // The slot is typed for the base class, so the handler it points at accepts any
            // ApplicationCombinedViewModel, this subclass included.
            s_setupAccessors[0] = (nint)(delegate*<ApplicationCombinedViewModel, void>)&TokenStatisticsBeqS;
        }

        /// <summary>Slot 0 reads the restriction, slot 1 formats it, slots 2 and 3 unwrap and test it.</summary>
        private static unsafe void TypeNameFormatFlagsUser()
        {
            s_durationRestrictionAccessors = new nint[4];
            s_durationRestrictionAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetDurationRestriction;
            s_durationRestrictionAccessors[1] = (nint)(delegate*<System.Nullable<long>, string>)&FormatDurationRestriction;
            s_durationRestrictionAccessors[2] = (nint)(delegate*<ref System.Nullable<long>, long>)&ValueOrZero;
            s_durationRestrictionAccessors[3] = (nint)(delegate*<ref System.Nullable<long>, bool>)&HasValue;
        }

        public System.Nullable<long> DurationRestrictionInSecs { get => _durationRestrictionInSecs; set => _durationRestrictionInSecs = value; }

        public System.Nullable<long> TimeRemainingInSecs { get => _timeRemainingInSecs; set => _timeRemainingInSecs = value; }

        // Startup hook the obfuscator named in the set-up table; there is nothing for it to do here.
        private static void TokenStatisticsBeqS(ApplicationCombinedViewModel o) { }

        public string ProcessIcon { get; set; }
        public string ProcessTitle { get; set; }
    }
}
