using System.Configuration;
using System.Drawing;

namespace SeldeTro.Properties
{
    /// <summary>
    /// The program's settings: the values the code reads, with their defaults; user-scoped ones are
    /// kept per user by Save().
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastDateReportSent { get => (DateTime)this[nameof(LastDateReportSent)]; set => this[nameof(LastDateReportSent)] = value; }

        /// <summary>Last day whose daily reports the scheduled run sent.</summary>
        [UserScopedSetting, DefaultSettingValue("0001-01-01")]
        public DateTime LastDailyReportSent { get => (DateTime)this[nameof(LastDailyReportSent)]; set => this[nameof(LastDailyReportSent)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int winPositionX { get => (int)this[nameof(winPositionX)]; set => this[nameof(winPositionX)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int winPositionY { get => (int)this[nameof(winPositionY)]; set => this[nameof(winPositionY)] = value; }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Size windowSize { get => (Size)this[nameof(windowSize)]; set => this[nameof(windowSize)] = value; }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool giveAccessToAllowed => (bool)this[nameof(giveAccessToAllowed)];

        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string gracefulSyncFail => (string)this[nameof(gracefulSyncFail)];

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool httpServerActive => (bool)this[nameof(httpServerActive)];

        /// <summary>Milliseconds to wait for the licence server.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("10000")]
        public int licenseSrvrReqTimeout => (int)this[nameof(licenseSrvrReqTimeout)];

        [ApplicationScopedSetting, DefaultSettingValue("60")]
        public int modifyCheckEvry => (int)this[nameof(modifyCheckEvry)];

        [ApplicationScopedSetting, DefaultSettingValue("120")]
        public int modifyCheckNotify => (int)this[nameof(modifyCheckNotify)];

        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool refreshWhitelistOnLoad => (bool)this[nameof(refreshWhitelistOnLoad)];

        /// <summary>Milliseconds between reconnect tries of the server event stream.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("5000")]
        public int sseRetryInterval => (int)this[nameof(sseRetryInterval)];

        /// <summary>Minutes without a sync before the user is told.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("60")]
        public int syncNotifyGap => (int)this[nameof(syncNotifyGap)];

        /// <summary>Redis cache of domain categories (RedisHelper1).</summary>
        [ApplicationScopedSetting, DefaultSettingValue("127.0.0.1:6379,abortConnect=false")]
        public string redisServer => (string)this[nameof(redisServer)];

        /// <summary>Base address of the maker's licence and cloud functions (the stand-in on this machine).</summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1:5080/api/")]
        public string azFnBaseUrl => (string)this[nameof(azFnBaseUrl)];
    }
}
