using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class DomainViewModel_DurationInSecDisplay : System.Collections.Generic.IComparer<object>
    {
        private static nint[] s_compareAccessors;
        private static nint[] s_setupAccessors;

        /// <summary>
        /// Seconds stay int here; the display side widens them to long, but sorting works on int.
        /// </summary>
        private static int GetDurationInSec(DomainViewModel model) => model.DurationInSec;

        /// <summary>
        /// Compares as numbers, so 90 sorts after 9, not before it as it would as text.
        /// </summary>
        private static int CompareInt32(ref int x, int y) => x.CompareTo(y);

        static DomainViewModel_DurationInSecDisplay()
        {
            InitSetupAccessors();
            InternalResolveIsLowSurrogate();
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&ICryptoTransformWasUsed;
        }
    

        /// <summary>Orders two grid rows by the column this comparer sorts.</summary>
        public int Compare(object x, object y)
        {
            if (!(x is DomainViewModel a) || !(y is DomainViewModel b))
                return Comparer<object>.Default.Compare(x, y);
            int left = GetDurationInSec(a);
            return CompareInt32(ref left, GetDurationInSec(b));
        }
    

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void InternalResolveIsLowSurrogate() { }
        private static void ICryptoTransformWasUsed(object o) { }
    }
}
