namespace KaizenModel
{
    /// <summary>
    /// The maker's hidden-string table: only the members the code names; the values stay hidden
    /// (code that casts a number, such as (MagicString)35, keeps doing so).
    /// </summary>
    public enum MagicString
    {
        Success,
        SUCCESS,
        Failure,
        Valid,
        WasValid,
        Expired,
        Conflict,
        LicenseInvalid,
        LicenseExpired,
        ProductName,
        ApplicationName,
        NoNeedToUpdatePersonalSingle,
        Kaizen12HourSoftware,
        WORDPRESS_CONSUMERSECRET,
        ActivityHeartbeat,
    }
}
