using System;

namespace SeldeTro
{
    public partial class Main
    {
        // qd's member typed by the usage-tab view model (Main.5.cs), apart so the rest of the
        // closures build without it.
        private sealed partial class qd
        {
            public static Func<SeldeTro.BusinessLogic.DTO.ApplicationViewModel, long> eog;
        }
    }
}
