using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro.BusinessLogic
{
    public static partial class SystemStateAnalytics
    {
        // Default bucket size (in minutes) used when no explicit interval is provided.
        public const int DEFAULT_BUCKET_MINUTES = 5;

        #region Database Helpers

        /// <summary>
        /// Loads all SystemStateEvents in [minDate, maxDate] ordered by Timestamp ascending.
        /// </summary>
        internal static List<SystemStateEvent> LoadEventsInRange(DateTime minDate, DateTime maxDate)
        {
            // Share the application-wide context under its lock for this read-only query.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // The shared context must only be touched inside this lock; ToList runs the query
                // before the lock is released.
                CustomDbContext context = staticClassApplication.ucCustomDbContextObj;

                // Both bounds are inclusive, and results are sorted ascending so callers can walk
                // events in time order.
                IQueryable<SystemStateEvent> query = context.SystemStateEvents.Where(evt => evt.Timestamp >= minDate && evt.Timestamp <= maxDate).OrderBy(evt => evt.Timestamp);

                // Return immediate list; EF caller can evaluate buckets immediately afterwards.
                return query.ToList();
            }
        }

        private static PcState MapEventToState(SystemStateEvent evt)
        {
            // Defensive: an unknown event type maps to the default state.
            // The event-log backfill stores starts and shutdowns as STARTUP and SHUTDOWN.
            if (string.Equals(evt.EventType, "PC-Startup", StringComparison.OrdinalIgnoreCase) || string.Equals(evt.EventType, "STARTUP", StringComparison.OrdinalIgnoreCase))
            {
                return PcState.On;
            }

            if (string.Equals(evt.EventType, "PC-Shutdown", StringComparison.OrdinalIgnoreCase) || string.Equals(evt.EventType, "SHUTDOWN", StringComparison.OrdinalIgnoreCase))
            {
                return PcState.Off;
            }

            // An unrecognised or null EventType falls through to default(PcState), so unknown
            // events are indistinguishable from whatever the enum's zero value is.
            return default;
        }
        #endregion
    }
}
