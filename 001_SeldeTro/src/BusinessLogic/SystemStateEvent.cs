using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// One machine-state event (shutdown, startup, sleep, session change ...) kept in the local store.
    /// </summary>
    public class SystemStateEvent
    {
        public int Id { get; set; }
        public DateTime Timestamp { get; set; }
        public string EventType { get; set; }
        public string Source { get; set; }
        public int? UserId { get; set; }
        public string MachineName { get; set; }
        public string Details { get; set; }
    }
}
