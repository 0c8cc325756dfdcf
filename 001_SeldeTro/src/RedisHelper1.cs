/*
 * Stores and reads domain-to-category strings in Redis over one shared, lazily opened connection;
 * both methods lowercase the domain, so "Example.COM" and "example.com" use the same key.
 */
using StackExchange.Redis;
using System;
using System.Threading.Tasks;

namespace SeldeTro
{
    public static partial class RedisHelper1
    {
        /// <summary>
        /// Connects on the first read of Connection, not at type load; a failed Connect is cached
        /// by Lazy and rethrown on later reads.
        /// </summary>
        private static Lazy<ConnectionMultiplexer> lazyConnection =
            new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(SeldeTro.Properties.Settings.Default.redisServer));

        /// <summary>The one connection to the domain-category cache, opened on first use.</summary>
        private static ConnectionMultiplexer Connection => lazyConnection.Value;

        #region  获取Key和自己定义的域的 值

        /// <summary>
        /// 获取域名对应的值
        /// </summary>
        /// <param name="domain">键（域名，按小写查询）</param>
        /// <returns>Value值，不存在时为 null</returns>
        public static async Task<string?> GetAsync(string domain)
        {
          
            var re = await RedisHelper1.Connection.GetDatabase().StringGetAsync(domain.ToLower());

            // A missing key gives null, not an empty string.
            return re.HasValue ? re.ToString() : null;

        }
        public static async Task<bool> SetAsync(string domain, string category)
        {
            // With a null expiry the key has no time limit, and When.Always overwrites any
            // existing category.
            return await RedisHelper1.Connection.GetDatabase().StringSetAsync(domain.ToLower(), category, null, false, StackExchange.Redis.When.Always, CommandFlags.None);
        }
        #endregion

    }
}
