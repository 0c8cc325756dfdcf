/*
 * Sorts DomainViewModel rows by DtTimestamp, giving earlier times first under ascending order.
 * Compare takes object, but any value that is not a DomainViewModel, null included, raises
 * ArgumentException instead of being ordered. The static constructor records the helpers as nint
 * function-pointer addresses in a four-slot table, in this order: exception factory, left getter,
 * right getter, date comparison.
 */
namespace SeldeTro.BusinessLogic.DTO
{
    public partial class DomainViewModel_DtTimestampDisplay : System.Collections.Generic.IComparer<object>
    {
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        private static System.ArgumentException CreateArgumentException(string message) => new System.ArgumentException(message);

        private static System.DateTime GetTimestampX(DomainViewModel model) => model.DtTimestamp;

        private static System.DateTime GetTimestampY(DomainViewModel model) => model.DtTimestamp;

        private static int CompareDates(System.DateTime x, System.DateTime y) => System.DateTime.Compare(x, y);

        static DomainViewModel_DtTimestampDisplay()
        {
            InitSetupAccessors();
            InitCompareAccessors();
        }

        private static unsafe void InitCompareAccessors()
        {
            s_compareAccessors = new nint[4];
            s_compareAccessors[0] = (nint)(delegate*<string, System.ArgumentException>)&CreateArgumentException;
            s_compareAccessors[1] = (nint)(delegate*<DomainViewModel, System.DateTime>)&GetTimestampX;
            s_compareAccessors[2] = (nint)(delegate*<DomainViewModel, System.DateTime>)&GetTimestampY;
            s_compareAccessors[3] = (nint)(delegate*<System.DateTime, System.DateTime, int>)&CompareDates;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&LocalActivatorIntrospectionExtensions;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is DomainViewModel a) || !(y is DomainViewModel b))
                throw CreateArgumentException("Both values must be DomainViewModel rows.");
            // DateTime.Compare looks only at ticks and ignores Kind, so a UTC and a local value
            // with equal ticks compare as 0. For example, 10:00 against 09:30 on the same day
            // gives a positive result.
            return CompareDates(GetTimestampX(a), GetTimestampY(b));
        }
    

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void LocalActivatorIntrospectionExtensions(object o) { }
    }
}
