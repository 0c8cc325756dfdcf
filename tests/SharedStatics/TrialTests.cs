using System.Reflection;
using Microsoft.Win32;
using SeldeTro.UtilityFolder;
using Xunit;

namespace SeldeTro.Tests.SharedStatics
{
    [Collection("Trial")]
    public class TrialTests
    {
        private static readonly Type T = typeof(TrialManager);
        private static void Set(string field, object value) => T.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        private static object Call(string method, params object[] args) => T.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        // As shipped, the trial record's registry names are hidden (not decoded here), so the record
        // cannot be read: the check fails closed and the trial counts as over.
        [Fact]
        public void TrialWithoutReadableRecordIsExpired()
        {
            Set("RegistryPath", null);
            Assert.True(TrialManager.IsTrialExpired());
        }

        // With a record at a test key: the first check starts an 8-day trial; a record whose checksum
        // does not match, or one 9 days old, ends it.
        [Fact]
        public void TrialStartsThenEndsOnTamperOrAge()
        {
            const string path = @"Software\SeldeTroTests\Trial";
            Set("RegistryPath", path); Set("InstallDateKey", "a"); Set("LastCheckKey", "b"); Set("ChecksumKey", "c");
            try
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
                Assert.Equal(8, TrialManager.GetRemainingTrialDays());
                Assert.False(TrialManager.IsTrialExpired());

                using (var key = Registry.CurrentUser.CreateSubKey(path)) key.SetValue("c", "tampered");
                Assert.True(TrialManager.IsTrialExpired());

                var old = DateTime.UtcNow.AddDays(-9);
                using (var key = Registry.CurrentUser.CreateSubKey(path)) Call("WriteRecord", key, old, old.AddDays(1));
                Assert.Equal(0, TrialManager.GetRemainingTrialDays());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
                Set("RegistryPath", null);
            }
        }
    }
}
