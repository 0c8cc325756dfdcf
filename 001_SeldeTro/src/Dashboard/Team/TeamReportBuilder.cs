using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team // line 3
{ // line 4
    public static partial class TeamReportBuilder // line 5
    { // line 6
        /// <summary>
        /// Grace minutes before a start counts late; const, so other assemblies bake it in.
        /// </summary>
        public const int LateGraceMin = 15; // line 7
        private static readonly char[] SparkChars;
    } // line 163
} // line 164
