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
    }
}
