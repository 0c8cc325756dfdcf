using System.CodeDom.Compiler;
using System.Diagnostics;
using Microsoft.CSharp;
using Xunit;

namespace SeldeTro.Tests.Watchdog
{
    public class WatchdogTests
    {
        // LABWtchr started from its folder launches BrimeRex.exe from that folder once, leaves a
        // running copy alone and ends by itself on a fresh exit signal file.
        [Fact]
        public void StartsMainAppOnceAndStopsOnSignalFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "labwtchr-" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(dir, "home");
            Directory.CreateDirectory(home);
            foreach (string file in new[] { "LABWtchr.exe", "NLog.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, file));
            string marker = Path.Combine(dir, "started.txt");
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, "BrimeRex.exe") },
                "class P { static void Main() { System.IO.File.AppendAllText(@\"" + marker + "\", \"x\\n\"); System.Threading.Thread.Sleep(15000); } }");
            Assert.False(compiled.Errors.HasErrors);

            var start = new ProcessStartInfo("mono", "LABWtchr.exe") { WorkingDirectory = dir, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            using Process watchdog = Process.Start(start);
            try
            {
                for (int i = 0; i < 100 && !File.Exists(marker); i++)
                    Thread.Sleep(200);
                Thread.Sleep(4000);
                Assert.Single(File.ReadAllLines(marker));

                string signal = Path.Combine(home, ".config", "KaizenFocus", "KaizenFocus_Exit_Signal.tmp");
                Directory.CreateDirectory(Path.GetDirectoryName(signal));
                File.WriteAllText(signal, "");
                Assert.True(watchdog.WaitForExit(10000));
                Assert.False(File.Exists(signal));
            }
            finally
            {
                if (!watchdog.HasExited)
                    watchdog.Kill();
            }
        }
    }
}
