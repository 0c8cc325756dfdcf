using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class DurationInSecsDisplayComparerWITH : System.Collections.Generic.IComparer<object>
    {
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        /// <summary>
        /// Used seconds is a plain long with no null case, so no fallback value is needed before
        /// comparing.
        /// </summary>
        private static long GetDurationUsedInSecs(ApplicationCombinedViewModel model) => model.DurationUsedInSecs;

        /// <summary>
        /// x is passed by reference to skip a copy; CompareTo gives negative, zero or positive as x
        /// is less, equal or greater.
        /// </summary>
        private static int CompareInt64(ref long x, long y) => x.CompareTo(y);

        static DurationInSecsDisplayComparerWITH()
        {
            InitSetupAccessors();
            BChangeWrapperHandleStrength();
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&ResourceManagerAddingCultureFromConfigFileResourceManagerLookupStarted;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is ApplicationCombinedViewModel a) || !(y is ApplicationCombinedViewModel b))
                return Comparer<object>.Default.Compare(x, y);
            long left = GetDurationUsedInSecs(a);
            return CompareInt64(ref left, GetDurationUsedInSecs(b));
        }

        /// <summary>Fills the compare table: the getter, then the long comparer.</summary>
        private static unsafe void BChangeWrapperHandleStrength()
        {
            s_compareAccessors = new nint[2];
            s_compareAccessors[0] = (nint)(delegate*<ApplicationCombinedViewModel, long>)&GetDurationUsedInSecs;
            s_compareAccessors[1] = (nint)(delegate*<ref long, long, int>)&CompareInt64;
        }

        // Startup hook the obfuscator named in the set-up table; there is nothing for it to do here.
        private static void ResourceManagerAddingCultureFromConfigFileResourceManagerLookupStarted(object o) { }
    }
}
