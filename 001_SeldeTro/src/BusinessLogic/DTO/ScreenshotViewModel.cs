/*
 * Holds one screenshot row: a record id, a file name, an application name and an optional
 * timestamp exposed as dtTs. The static constructor fills single-slot getter tables for the four
 * fields, each storing a static method's address as nint. Further helpers read dtTs, unwrap it
 * with Nullable.Value and format it through UtilityCl.GetTimeAgo. That unwrap throws
 * InvalidOperationException when the timestamp is null, so a caller chaining these helpers must
 * check HasValue first.
 */
using System;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class ScreenshotViewModel
    {
        private int _id;
        private string _fileName;
        private string _applicationName;
        /// <summary>
        /// Null means no time was recorded; both the field getter and the dtTs property return it
        /// unchanged, null included.
        /// </summary>
        private System.Nullable<System.DateTime> _dtTs;

        private static nint[] s_idAccessors;
        private static nint[] s_fileNameAccessors;
        private static nint[] s_applicationNameAccessors;
        private static nint[] s_timestampFieldAccessors;
        private static System.Nullable<System.DateTime> s_emptyTimestamp;
        private static nint[] s_timestampDisplayAccessors;
        private static nint[] s_setupAccessors;

        private static int GetId(ScreenshotViewModel model) => model._id;

        /// <summary>
        /// Each call assigns only its own array, so there is no dependency between these steps.
        /// </summary>
        static ScreenshotViewModel()
        {
            InitSetupAccessors();
            INVOCATIONFLAGSUNKNOWNCobol();
            InitTimestampFieldAccessors();
            InitApplicationNameAccessors();
            InitFileNameAccessors();
            InitIdAccessors();
        }

        private static unsafe void InitIdAccessors()
        {
            s_idAccessors = new nint[1];
            s_idAccessors[0] = (nint)(delegate*<ScreenshotViewModel, int>)&GetId;
        }

        private static string GetFileName(ScreenshotViewModel model) => model._fileName;

        private static unsafe void InitFileNameAccessors()
        {
            s_fileNameAccessors = new nint[1];
            s_fileNameAccessors[0] = (nint)(delegate*<ScreenshotViewModel, string>)&GetFileName;
        }

        private static string GetApplicationName(ScreenshotViewModel model) => model._applicationName;

        private static unsafe void InitApplicationNameAccessors()
        {
            s_applicationNameAccessors = new nint[1];
            s_applicationNameAccessors[0] = (nint)(delegate*<ScreenshotViewModel, string>)&GetApplicationName;
        }

        private static System.Nullable<System.DateTime> GetTimestampField(ScreenshotViewModel model) => model._dtTs;

        private static unsafe void InitTimestampFieldAccessors()
        {
            s_timestampFieldAccessors = new nint[1];
            s_timestampFieldAccessors[0] = (nint)(delegate*<ScreenshotViewModel, System.Nullable<System.DateTime>>)&GetTimestampField;
        }

        private static System.Nullable<System.DateTime> GetDtTs(ScreenshotViewModel model) => model.dtTs;

        /// <summary>
        /// Unlike GetValueOrDefault, which other view models use, Value throws
        /// InvalidOperationException on a null timestamp instead of yielding DateTime.MinValue.
        /// </summary>
        private static System.DateTime GetValue(ref System.Nullable<System.DateTime> value) => value.Value;

        private static string FormatTimeAgo(System.DateTime value) => SeldeTro.Utility.UtilityCl.GetTimeAgo(value);

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&getIsCompatibilityBehaviorDefinedFamANDAssem;
        }
    

        /// <summary>
        /// Lower-case name as it stands; code that reads the column by name must match it exactly.
        /// </summary>
        public System.DateTime? dtTs { get => _dtTs; set => _dtTs = value; }

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void INVOCATIONFLAGSUNKNOWNCobol() { }
        private static void getIsCompatibilityBehaviorDefinedFamANDAssem(object o) { }
    }
}
