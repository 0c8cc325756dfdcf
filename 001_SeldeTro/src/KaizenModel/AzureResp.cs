namespace KaizenModel
{
    /// <summary>Reply of the maker's cloud functions and licence server.</summary>
    public class AzureResp
    {
        public bool Success { get; set; }
        public string ResponseResult { get; set; }
        public string ReturnMessage { get; set; }
    }

    /// <summary>Body the program posts to the licence server and the cloud functions.</summary>
    public class Payload
    {
        public string UniqueId { get; set; }
        public string UniqueIdUninc { get; set; }
        public string LicenseKey { get; set; }
        public string ProductName { get; set; }
        public string ProductInstalledVersion { get; set; }
        public string MachineInfo { get; set; }
        public string IpAddress { get; set; }
        public string ClientEmail { get; set; }
        public string UserNameOnDevice { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string FromEmail { get; set; }
    }
}
