namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyHttp
    {
        // Used by frmOfficeOtp.cs (the server's message shown when an office code check fails)
        public partial class BaseResult
        {
            public string? message { get; set; }
        }
    }
}
