// Compiler-made closure classes nested in utilityConfigure, written from their use sites
// (BusinessLogic/DTO/utilityConfigure*.cs): only the members those files use.
namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        /// <summary>Closure for one background run.</summary>
        public sealed class atw { }

        /// <summary>Closure for one random-pictures run.</summary>
        public sealed class atz { }

        /// <summary>Closure for one background run.</summary>
        public sealed class aue { }

        /// <summary>Closure holding the website whose favicon is loaded.</summary>
        public sealed class auc { public WebsiteViewModel domainmo; }

        /// <summary>Closure holding the website for one cell query.</summary>
        public sealed class aud { public WebsiteViewModel domainmo; }
    }
}
