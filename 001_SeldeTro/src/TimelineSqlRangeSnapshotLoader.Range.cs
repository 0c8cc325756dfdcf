using System;

namespace SeldeTro
{
    // The members TimelineSqlRangeSnapshotLoader.cs reads and no file holds.
    public static partial class TimelineSqlRangeSnapshotLoader
    {
        // A window up to one day long is served from the in-memory range.
        private const double MaxHoursForMemoryFallback = 24;

        // "Collection was modified; enumeration operation may not execute." is an
        // InvalidOperationException, possibly wrapped (TargetInvocation/Aggregate) by the render.
        private static bool IsCollectionModifiedDuringEnumeration(Exception ex)
        {
            for (var e = ex; e != null; e = e.InnerException)
                if (e is InvalidOperationException && e.Message.IndexOf("Collection was modified", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            return false;
        }
    }
}
