/*
 * Two plain data holders for a time window: one records the PcState seen over the window, the
 * other whether tracking was active during it.
 */
using System;
using System.Security.Principal;

namespace SeldeTro.BusinessLogic
{
    public class PcStateBucket
    {
        public DateTime WindowStart   { get; set; }
        public DateTime WindowEnd     { get; set; }
        public PcState  PcState       { get; set; }
    }

    public class TrackingBucket
    {
        public DateTime WindowStart     { get; set; }
        public DateTime WindowEnd       { get; set; }
        public bool TrackingWasActive   { get; set; }
    }
}
