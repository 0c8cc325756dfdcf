/*
 * Orders ApplicationCombinedViewModel rows by their LastActive time. Compare accepts object, but
 * anything other than an ApplicationCombinedViewModel on either side, null included, throws
 * ArgumentException. ApplicationViewModel derives from ApplicationCombinedViewModel, so its rows
 * pass the type test and are ordered by the inherited LastActive. The static constructor records
 * the exception factory, both getters and the date comparison as nint function-pointer addresses,
 * in that order.
 */
namespace SeldeTro.BusinessLogic.DTO
{
    public partial class LastActiveDisplayComparerWITH : System.Collections.Generic.IComparer<object>
    {
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        private static System.ArgumentException CreateArgumentException(string message) => new System.ArgumentException(message);

        private static System.DateTime GetLastActiveX(ApplicationCombinedViewModel model) => model.LastActive;

        private static System.DateTime GetLastActiveY(ApplicationCombinedViewModel model) => model.LastActive;

        private static int CompareDates(System.DateTime x, System.DateTime y) => System.DateTime.Compare(x, y);

        static LastActiveDisplayComparerWITH()
        {
            InitSetupAccessors();
            InitCompareAccessors();
        }

        private static unsafe void InitCompareAccessors()
        {
            s_compareAccessors = new nint[4];
            s_compareAccessors[0] = (nint)(delegate*<string, System.ArgumentException>)&CreateArgumentException;
            s_compareAccessors[1] = (nint)(delegate*<ApplicationCombinedViewModel, System.DateTime>)&GetLastActiveX;
            s_compareAccessors[2] = (nint)(delegate*<ApplicationCombinedViewModel, System.DateTime>)&GetLastActiveY;
            s_compareAccessors[3] = (nint)(delegate*<System.DateTime, System.DateTime, int>)&CompareDates;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&HostAssemblyEvidenceSecurityIdentifier;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is ApplicationCombinedViewModel a) || !(y is ApplicationCombinedViewModel b))
                throw CreateArgumentException("Both values must be ApplicationCombinedViewModel rows.");
            // Returns DateTime.Compare's sign: negative when a was last active before b, zero for
            // equal ticks whatever their Kind, positive otherwise.
            return CompareDates(GetLastActiveX(a), GetLastActiveY(b));
        }

        // Startup hook the obfuscator named in the set-up table; there is nothing for it to do here.
        private static void HostAssemblyEvidenceSecurityIdentifier(object o) { }
    }
}
