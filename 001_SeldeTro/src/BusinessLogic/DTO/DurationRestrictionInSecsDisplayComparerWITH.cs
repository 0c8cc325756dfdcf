/*
 * Orders ApplicationViewModel rows by DurationRestrictionInSecs and treats a missing restriction
 * as 0, so unset rows sort together with zero-second ones. Rows of any other type, or null, are
 * handed to Comparer<object>.Default rather than rejected, and that comparer places a null before
 * any object. The static constructor records the getter, the unwrap and the long comparison as
 * nint function-pointer addresses, in the order Compare calls them.
 */
namespace SeldeTro.BusinessLogic.DTO
{
    public partial class DurationRestrictionInSecsDisplayComparerWITH : System.Collections.Generic.IComparer<object>
    {
        private static System.Nullable<long> s_emptyDurationRestriction;
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        private static System.Nullable<long> GetDurationRestriction(ApplicationViewModel model) => model.DurationRestrictionInSecs;

        private static long ValueOrZero(ref System.Nullable<long> value) => value.GetValueOrDefault();

        private static int CompareInt64(ref long x, long y) => x.CompareTo(y);

        static DurationRestrictionInSecsDisplayComparerWITH()
        {
            InitSetupAccessors();
            GetAwaiterAlreadyInstalled();
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&TYPEFLAGSSmuggledObjRef;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is ApplicationViewModel a) || !(y is ApplicationViewModel b))
                return Comparer<object>.Default.Compare(x, y);
            // ValueOrZero takes its argument by ref, and a property result cannot be passed by
            // ref, so both values are first copied into locals.
            long? l = GetDurationRestriction(a), r = GetDurationRestriction(b);
            long left = ValueOrZero(ref l);
            // Worked case: null against 120 becomes 0 against 120, and 0L.CompareTo(120L) returns
            // -1, so the unset row goes first.
            return CompareInt64(ref left, ValueOrZero(ref r));
        }

        /// <summary>Fills the compare table: the getter, the null-to-zero unwrap, then the long comparer.</summary>
        private static unsafe void GetAwaiterAlreadyInstalled()
        {
            s_compareAccessors = new nint[3];
            s_compareAccessors[0] = (nint)(delegate*<ApplicationViewModel, System.Nullable<long>>)&GetDurationRestriction;
            s_compareAccessors[1] = (nint)(delegate*<ref System.Nullable<long>, long>)&ValueOrZero;
            s_compareAccessors[2] = (nint)(delegate*<ref long, long, int>)&CompareInt64;
        }

        // Startup hook the obfuscator named in the set-up table; there is nothing for it to do here.
        private static void TYPEFLAGSSmuggledObjRef(object o) { }
    }
}
