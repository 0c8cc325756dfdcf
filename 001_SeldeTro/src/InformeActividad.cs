/*
 * Plain data models that System.Text.Json fills from API JSON or writes back to it; they contain
 * no logic. TimeSlotData nests a list of AppUsageInSlot, so each slot groups per-user,
 * per-application durations falling between its Start and End.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SeldeTro
{
    #region Modelos para la API

    /// <summary>
    /// Only SystemInfo has an explicit JSON name; the other properties bind by their own names
    /// under whatever serializer options the caller passes.
    /// </summary>
    public class UsageStatistics
    {
        [JsonPropertyName("systemInfo")]
        public int SystemInfo { get; set; }
        public int Ciudad { get; set; }
        public int TipoResidencia { get; set; }
        public int LlavesActivasEnMano { get; set; }
        public int LlavesActivas { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    public class RawActivityData
    {
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [JsonPropertyName("end")]
        public DateTime End { get; set; }

        [JsonPropertyName("durationInSeconds")]
        public int DurationInSeconds { get; set; }
    }

    public class TimeSlotData
    {
        [JsonPropertyName("start")]
        public DateTime Start { get; set; }

        [JsonPropertyName("end")]
        public DateTime End { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null when the JSON omits this key.
        /// </summary>
        [JsonPropertyName("appUsages")]
        public List<AppUsageInSlot> AppUsages { get; set; }
    }

    public class AppUsageInSlot
    {
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [JsonPropertyName("applicationName")]
        public string ApplicationName { get; set; }

        [JsonPropertyName("durationInSeconds")]
        public int DurationInSeconds { get; set; }
    }

    #endregion
}
