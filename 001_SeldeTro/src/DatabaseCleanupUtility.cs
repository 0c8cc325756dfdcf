/*
 * Holds a cleanup start time and cutoff date in static fields shared by all instances.
 */
using System;

namespace SeldeTro
{
    public class DatabaseCleanupUtility
    {
        private static DateTime cleanupStartTime;
        private static DateTime cutoffDate;
    }
}
