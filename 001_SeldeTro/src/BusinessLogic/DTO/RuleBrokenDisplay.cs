/*
 * Orders RulesBrokenViewModel rows by their DtTimestamp. Compare accepts object but throws
 * ArgumentException when either side is not a RulesBrokenViewModel, and that includes null. The
 * helpers follow the same pattern as the other date comparers: an exception factory, two getters
 * reading the same property, then DateTime.Compare. The static constructor records them in that
 * order as nint function-pointer addresses.
 */
using System;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class RuleBrokenDisplay : System.Collections.Generic.IComparer<object>
    {
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        private static System.ArgumentException CreateArgumentException(string message) => new System.ArgumentException(message);

        private static System.DateTime GetTimestampX(RulesBrokenViewModel model) => model.DtTimestamp;

        private static System.DateTime GetTimestampY(RulesBrokenViewModel model) => model.DtTimestamp;

        private static int CompareDates(System.DateTime x, System.DateTime y) => System.DateTime.Compare(x, y);

        static RuleBrokenDisplay()
        {
            InitSetupAccessors();
            InitCompareAccessors();
        }

        private static unsafe void InitCompareAccessors()
        {
            s_compareAccessors = new nint[4];
            s_compareAccessors[0] = (nint)(delegate*<string, System.ArgumentException>)&CreateArgumentException;
            s_compareAccessors[1] = (nint)(delegate*<RulesBrokenViewModel, System.DateTime>)&GetTimestampX;
            s_compareAccessors[2] = (nint)(delegate*<RulesBrokenViewModel, System.DateTime>)&GetTimestampY;
            s_compareAccessors[3] = (nint)(delegate*<System.DateTime, System.DateTime, int>)&CompareDates;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&getTypeGetUniqueObjectForIUnknown;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is RulesBrokenViewModel a) || !(y is RulesBrokenViewModel b))
                throw CreateArgumentException("Both values must be RulesBrokenViewModel rows.");
            // Both getters read the same property, so swapping x and y only negates the sign; rows
            // stamped at 12:00 and 13:00 give a negative result, and reversed they give a positive
            // one.
            return CompareDates(GetTimestampX(a), GetTimestampY(b));
        }
    

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void getTypeGetUniqueObjectForIUnknown(object o) { }
    }
}
