using Microsoft.Win32;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro.BusinessLogic.AccessRequests
{
    public static class AccessRequestStore
    {
        private static string RegPath;
        private static string Prefix;

        private static string FirstNoticeValue;
        /// <summary>
        /// Single lock shared by all store operations, so only one caller touches the store at a
        /// time.
        /// </summary>
        private static readonly object Gate = new();
    }
}
