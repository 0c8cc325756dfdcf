/*
 * Plain data holder pairing an IP address and location text with a timestamp.
 */
using System;

namespace SeldeTro
{
    public class IpTrackingDisplay
    {
        public string IpAddress { get; set; }
        public string LocationDisplay { get; set; }
        public DateTime LastSeen { get; set; }
    }
}
