/*
 * Holds one rule-break row: a timestamp, a rule name, a description and an application name in
 * private fields, with the picture path and user id as auto-properties. The description and
 * application name are exposed under other names, RuleBreakMessage and exename, so code that finds
 * columns by property name must use those. The static constructor fills a single-slot getter table
 * per field. It also fills a two-slot display chain that reads DtTimestamp and turns it into
 * relative text through UtilityCl.GetTimeAgo. Slots are stored as nint and must be cast back to
 * the same delegate* signature before use.
 */
using System;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class RulesBrokenViewModel
    {
        private System.DateTime _dtTimestamp;
        private string _ruleName;
        /// <summary>
        /// Backs RuleBreakMessage; the description table's getter reads the same storage.
        /// </summary>
        private string _description;
        /// <summary>
        /// Backs exename.
        /// </summary>
        private string _applicationName;

        private static nint[] s_timestampFieldAccessors;
        private static nint[] s_ruleNameAccessors;
        private static nint[] s_descriptionAccessors;
        private static nint[] s_applicationNameAccessors;
        private static nint[] s_timestampDisplayAccessors;
        private static nint[] s_setupAccessors;

        private static System.DateTime GetTimestampField(RulesBrokenViewModel model) => model._dtTimestamp;

        /// <summary>
        /// Each Init call writes only its own array, so the order carries no dependency; the
        /// runtime runs this once before the type is first used.
        /// </summary>
        static RulesBrokenViewModel()
        {
            InitSetupAccessors();
            InitTimestampDisplayAccessors();
            InitApplicationNameAccessors();
            InitDescriptionAccessors();
            InitRuleNameAccessors();
            InitTimestampFieldAccessors();
        }

        private static unsafe void InitTimestampFieldAccessors()
        {
            s_timestampFieldAccessors = new nint[1];
            s_timestampFieldAccessors[0] = (nint)(delegate*<RulesBrokenViewModel, System.DateTime>)&GetTimestampField;
        }

        private static string GetRuleName(RulesBrokenViewModel model) => model._ruleName;

        private static unsafe void InitRuleNameAccessors()
        {
            s_ruleNameAccessors = new nint[1];
            s_ruleNameAccessors[0] = (nint)(delegate*<RulesBrokenViewModel, string>)&GetRuleName;
        }

        private static string GetDescription(RulesBrokenViewModel model) => model._description;

        private static unsafe void InitDescriptionAccessors()
        {
            s_descriptionAccessors = new nint[1];
            s_descriptionAccessors[0] = (nint)(delegate*<RulesBrokenViewModel, string>)&GetDescription;
        }

        private static string GetApplicationName(RulesBrokenViewModel model) => model._applicationName;

        private static unsafe void InitApplicationNameAccessors()
        {
            s_applicationNameAccessors = new nint[1];
            s_applicationNameAccessors[0] = (nint)(delegate*<RulesBrokenViewModel, string>)&GetApplicationName;
        }

        private static System.DateTime GetDtTimestamp(RulesBrokenViewModel model) => model.DtTimestamp;

        private static string FormatTimeAgo(System.DateTime value) => SeldeTro.Utility.UtilityCl.GetTimeAgo(value);

        private static unsafe void InitTimestampDisplayAccessors()
        {
            // Slot 0's DateTime output is slot 1's input; a row whose timestamp was never set
            // passes DateTime.MinValue to GetTimeAgo.
            s_timestampDisplayAccessors = new nint[2];
            s_timestampDisplayAccessors[0] = (nint)(delegate*<RulesBrokenViewModel, System.DateTime>)&GetDtTimestamp;
            s_timestampDisplayAccessors[1] = (nint)(delegate*<System.DateTime, string>)&FormatTimeAgo;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&MachineNameSerializableValueClasses;
        }
    

        /// <summary>
        /// The timestamp-field table reads the field and the display table reads this property;
        /// both see the same value.
        /// </summary>
        public System.DateTime DtTimestamp { get => _dtTimestamp; set => _dtTimestamp = value; }

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void MachineNameSerializableValueClasses(object o) { }

        public string RuleBreakMessage { get => _description; set => _description = value; }
        public string exename { get => _applicationName; set => _applicationName = value; }
        public string FullPicturePath { get; set; }
        public int UserId { get; set; }
    }
}
