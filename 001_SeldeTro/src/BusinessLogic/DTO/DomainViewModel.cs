/*
 * Holds one visited-domain row: domain, record id, profile id, URL, timestamp, duration in seconds
 * and title in private fields, plus favicon, category and user id as auto-properties. The static
 * constructor fills one table of function-pointer addresses, stored as nint, per field. Most
 * tables hold a single raw-field getter. Two tables are display chains: timestamp to relative text
 * through UtilityCl.GetTimeAgo, and seconds to text through UtilityCl.ConvertSecondsToHMS. In each
 * chain one slot's return type is the next slot's parameter type, so the slots compose in index
 * order. The one exception is an int-to-long widening between the first two duration slots.
 */
using System;

namespace SeldeTro.BusinessLogic.DTO
{
    public partial class DomainViewModel
    {
        /// <summary>
        /// Exposed as Domain; the id, timestamp and duration fields likewise back RecordId,
        /// DtTimestamp and DurationInSec.
        /// </summary>
        private string _domain;
        /// <summary>
        /// Exposed publicly as RecordId; GetId and the id table read this same field.
        /// </summary>
        private int _id;
        private int _profileId;
        private string _url;
        private System.DateTime _dtTimestamp;
        private int _durationInSec;
        private string _title;

        private static nint[] s_domainAccessors;
        private static nint[] s_idAccessors;
        private static nint[] s_profileIdAccessors;
        private static nint[] s_urlAccessors;
        private static nint[] s_timestampFieldAccessors;
        private static nint[] s_durationFieldAccessors;
        private static nint[] s_titleAccessors;
        private static nint[] s_timestampDisplayAccessors;
        private static nint[] s_durationDisplayAccessors;
        private static nint[] s_setupAccessors;

        private static string GetDomain(DomainViewModel model) => model._domain;

        /// <summary>
        /// Each Init call assigns only its own array, so the order carries no dependency; all ten
        /// run once before the type is first used.
        /// </summary>
        static DomainViewModel()
        {
            InitSetupAccessors();
            InitDurationDisplayAccessors();
            InitTimestampDisplayAccessors();
            InitTitleAccessors();
            InitDurationFieldAccessors();
            InitTimestampFieldAccessors();
            InitUrlAccessors();
            InitProfileIdAccessors();
            InitIdAccessors();
            InitDomainAccessors();
        }

        private static unsafe void InitDomainAccessors()
        {
            s_domainAccessors = new nint[1];
            s_domainAccessors[0] = (nint)(delegate*<DomainViewModel, string>)&GetDomain;
        }

        private static int GetId(DomainViewModel model) => model._id;

        private static unsafe void InitIdAccessors()
        {
            s_idAccessors = new nint[1];
            s_idAccessors[0] = (nint)(delegate*<DomainViewModel, int>)&GetId;
        }

        private static int GetProfileId(DomainViewModel model) => model._profileId;

        private static unsafe void InitProfileIdAccessors()
        {
            s_profileIdAccessors = new nint[1];
            s_profileIdAccessors[0] = (nint)(delegate*<DomainViewModel, int>)&GetProfileId;
        }

        private static string GetUrl(DomainViewModel model) => model._url;

        private static unsafe void InitUrlAccessors()
        {
            s_urlAccessors = new nint[1];
            s_urlAccessors[0] = (nint)(delegate*<DomainViewModel, string>)&GetUrl;
        }

        private static System.DateTime GetTimestampField(DomainViewModel model) => model._dtTimestamp;

        private static unsafe void InitTimestampFieldAccessors()
        {
            s_timestampFieldAccessors = new nint[1];
            s_timestampFieldAccessors[0] = (nint)(delegate*<DomainViewModel, System.DateTime>)&GetTimestampField;
        }

        private static int GetDurationField(DomainViewModel model) => model._durationInSec;

        private static unsafe void InitDurationFieldAccessors()
        {
            s_durationFieldAccessors = new nint[1];
            s_durationFieldAccessors[0] = (nint)(delegate*<DomainViewModel, int>)&GetDurationField;
        }

        private static string GetTitle(DomainViewModel model) => model._title;

        private static unsafe void InitTitleAccessors()
        {
            s_titleAccessors = new nint[1];
            s_titleAccessors[0] = (nint)(delegate*<DomainViewModel, string>)&GetTitle;
        }

        /// <summary>
        /// Reads through the property rather than the field; both give _dtTimestamp because the
        /// property adds no logic.
        /// </summary>
        private static System.DateTime GetDtTimestamp(DomainViewModel model) => model.DtTimestamp;

        private static string FormatTimeAgo(System.DateTime value) => SeldeTro.Utility.UtilityCl.GetTimeAgo(value);

        private static unsafe void InitTimestampDisplayAccessors()
        {
            // Slot 0 reads the timestamp and slot 1 turns it into relative text. DateTime is a
            // value type, so a row never given a time passes DateTime.MinValue rather than null.
            s_timestampDisplayAccessors = new nint[2];
            s_timestampDisplayAccessors[0] = (nint)(delegate*<DomainViewModel, System.DateTime>)&GetDtTimestamp;
            s_timestampDisplayAccessors[1] = (nint)(delegate*<System.DateTime, string>)&FormatTimeAgo;
        }

        private static int GetDurationInSec(DomainViewModel model) => model.DurationInSec;

        /// <summary>
        /// Wraps the seconds in a nullable, the type the formatter in slot 2 takes.
        /// </summary>
        private static System.Nullable<long> WrapAsNullableArray(long value) => new System.Nullable<long>(value);

        private static string FormatDuration(System.Nullable<long> seconds) => SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(seconds);

        private static unsafe void InitDurationDisplayAccessors()
        {
            // Traced for DurationInSec = 3725: slot 0 returns 3725 as int, the caller widens it to
            // 3725L for slot 1, slot 1 returns a nullable holding 3725, and slot 2 hands that to
            // ConvertSecondsToHMS. A nullable built this way always has a value, so this chain
            // never gives the formatter null.
            s_durationDisplayAccessors = new nint[3];
            s_durationDisplayAccessors[0] = (nint)(delegate*<DomainViewModel, int>)&GetDurationInSec;
            s_durationDisplayAccessors[1] = (nint)(delegate*<long, System.Nullable<long>>)&WrapAsNullableArray;
            s_durationDisplayAccessors[2] = (nint)(delegate*<System.Nullable<long>, string>)&FormatDuration;
        }

        private static unsafe void InitSetupAccessors()
        {
            s_setupAccessors = new nint[1];
            // The handler takes object, so this one signature fits any caller.
            s_setupAccessors[0] = (nint)(delegate*<object, void>)&SealedsetCurrencyNegativePattern;
        }
    

        public System.DateTime DtTimestamp { get => _dtTimestamp; set => _dtTimestamp = value; }

        /// <summary>
        /// Whole seconds as int; the display chain widens to long only for formatting, so the
        /// stored range stays that of int.
        /// </summary>
        public int DurationInSec { get => _durationInSec; set => _durationInSec = value; }

        // Startup hooks the obfuscator named in the set-up tables; there is nothing for them to do here.
        private static void SealedsetCurrencyNegativePattern(object o) { }

        public string Domain { get => _domain; set => _domain = value; }
        public int RecordId { get => _id; set => _id = value; }
        public string FavIcon { get; set; }
        public string CategoryWebsite { get; set; }
        public int UserId { get; set; }
    }
}
