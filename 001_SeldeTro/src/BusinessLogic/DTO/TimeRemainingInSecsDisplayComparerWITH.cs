/*
 * Orders ApplicationViewModel rows by TimeRemainingInSecs, reading null as 0, so rows with no
 * remaining time set sort alongside rows at zero. When either side is another type or null, the
 * call falls through to Comparer<object>.Default instead of throwing. The static constructor
 * records the getter, the unwrap and the long comparison as nint addresses, in the order Compare
 * uses them.
 */
namespace SeldeTro.BusinessLogic.DTO
{
    public partial class TimeRemainingInSecsDisplayComparerWITH : System.Collections.Generic.IComparer<object>
    {
        private static System.Nullable<long> s_emptyTimeRemaining;
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        private static System.Nullable<long> GetTimeRemaining(ApplicationViewModel model) => model.TimeRemainingInSecs;

        private static long ValueOrZero(ref System.Nullable<long> value) => value.GetValueOrDefault();

        private static int CompareInt64(ref long x, long y) => x.CompareTo(y);

        static TimeRemainingInSecsDisplayComparerWITH()
        {
            InitSetupAccessors();
            XDistinguishedNameUntrusted();
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&StringResultHandlerICustomFormatter;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is ApplicationViewModel a) || !(y is ApplicationViewModel b))
                return Comparer<object>.Default.Compare(x, y);
            // Copied into locals because ValueOrZero needs a ref argument, which a property value
            // cannot supply.
            long? l = GetTimeRemaining(a), r = GetTimeRemaining(b);
            long left = ValueOrZero(ref l);
            // Example: 300 against null becomes 300 against 0, and 300L.CompareTo(0L) returns 1,
            // so the row with time left sorts after the unset one.
            return CompareInt64(ref left, ValueOrZero(ref r));
        }

        /// <summary>Fills the compare table: the getter, the null-to-zero unwrap, then the long comparer.</summary>
        private static unsafe void XDistinguishedNameUntrusted()
        {
            s_compareAccessors = new nint[3];
            s_compareAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetTimeRemaining;
            s_compareAccessors[1] = (nint)(delegate*<ref System.Nullable<long>, long>)&ValueOrZero;
            s_compareAccessors[2] = (nint)(delegate*<ref long, long, int>)&CompareInt64;
        }

        // Startup hook the obfuscator named in the set-up table; there is nothing for it to do here.
        private static void StringResultHandlerICustomFormatter(object o) { }
    }
}
