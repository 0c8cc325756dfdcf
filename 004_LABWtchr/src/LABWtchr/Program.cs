/*
 * Keeps the main GUI process running for the current user. Main sets up logging, hides its own
 * console, and takes a per-user named mutex so only one watchdog runs per user. It then enters
 * RunWatchdog. RunWatchdog loops roughly every 1.5 s. Each cycle it checks a named exit event and
 * an exit signal file under AppData. If neither has fired, it calls CheckAndStartMainApp, which
 * looks for the main process in this session and launches it from the base directory when none is
 * found. The loop ends when the Ctrl+C or ProcessExit handlers clear isRunning, or after five
 * consecutive failed cycles.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;

namespace LABWtchr
{
    internal class Program
    {
        /// <summary>
        /// Stays null if InitializeLogger fails, which is why every call site uses the
        /// null-conditional operator.
        /// </summary>
        public static NLog.Logger logger;
        /// <summary>
        /// Set to false by the Ctrl+C and ProcessExit handlers in Main. RunWatchdog checks it
        /// before starting each cycle.
        /// </summary>
        private static bool isRunning = true;
        /// <summary>
        /// This is a process name without an extension. It is matched by Process.GetProcessesByName
        /// on Windows and against command-line arguments on Unix.
        /// </summary>
        private const string MAIN_APP_NAME = "BrimeRex";
        private const int CHECK_INTERVAL_MS = 1500; // 1.5 seconds for faster response when exit event fires
        // Named Win32 event: Watchdog waits on this as an alternative to file-based polling.
        private const string EXIT_EVENT_NAME = "Local\\KaizenFocus_Exit_Event";

        // Mutex for single instance control
        private static Mutex mutex;
        /// <summary>
        /// Passed to ShowWindow as nCmdShow; 0 hides the window.
        /// </summary>
        private const int SW_HIDE = 0;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        static void Main(string[] args)
        {
            try
            {
                // Initialize logging
                InitializeLogger();

                // Hide console window immediately
                HideConsoleWindow();

                // Ensure single instance with better scope control
                if (!EnsureSingleInstance())
                {
                    // createdNew was false here, so this instance does not own the mutex.
                    logger?.Info("Another instance already running, exiting...");
                    // Calling Environment.Exit inside a try skips the finally below, so
                    // ReleaseMutex is never called on a mutex that another process holds.
                    Environment.Exit(0);
                    return;
                }

                logger?.Info("KaizenLABWtchr started successfully");
                logger?.Info("Running as user: " + Environment.UserName);
                logger?.Info($"Is Administrator: {IsUserAdministrator()}");

                // Setup cleanup on exit
                Console.CancelKeyPress += (s, e) =>
                {
                    // Cancelling the default termination keeps the process alive, so the loop can
                    // end after its current wait instead.
                    e.Cancel = true;
                    isRunning = false;
                };

                // On process exit, clears the flag and logs the shutdown.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => 
                {
                    isRunning = false;
                    logger?.Info("Application shutting down");
                };

                // Start watchdog
                RunWatchdog();
            }
            catch (Exception ex)
            {
                logger?.Error(ex, "Fatal error in Main");
                // A non-zero exit code distinguishes a fatal start-up or loop error from the
                // normal exits, which use 0.
                Environment.Exit(1);
            }
            finally
            {
                // Clean up mutex
                mutex?.ReleaseMutex();
                // Reached once RunWatchdog returns. The mutex was acquired on this same thread by
                // EnsureSingleInstance, which ReleaseMutex above requires. Disposing it closes the
                // handle so a later start can claim the name.
                mutex?.Dispose();
            }
        }

        static void InitializeLogger()
        {
            try
            {
                // The config file sits next to the executable. When it is missing, the current
                // LogManager configuration is kept and a logger is still obtained.
                string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nlogConsole.config");
                if (File.Exists(configPath))
                {
                    NLog.LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(configPath);
                }
                // Any exception here leaves logger null rather than stopping start-up.
                logger = NLog.LogManager.GetCurrentClassLogger();
            }
            catch
            {
                // Silent fail - logging not critical for watchdog operation
            }
        }

        static void HideConsoleWindow()
        {
            try
            {
                // GetConsoleWindow returns IntPtr.Zero when the process has no console, and then
                // there is nothing to hide.
                IntPtr consoleWindow = GetConsoleWindow();
                if (consoleWindow != IntPtr.Zero)
                {
                    ShowWindow(consoleWindow, SW_HIDE);
                }
            }
            catch
            {
                // Silent fail - window may not be visible anyway
            }
        }

        static bool EnsureSingleInstance()
        {
            try
            {
                // Use per-user instance control with user SID
                string userSid = WindowsIdentity.GetCurrent().User.Value;
                // The Global\ prefix makes the name visible across sessions. Embedding the user's
                // SID string makes the lock per user, so the same user in two sessions shares one
                // watchdog, while different users each get their own.
                string mutexName = $"Global\\{userSid}_KaizenLABWtchr";
                
                // Passing initiallyOwned=true means that when createdNew is true, the calling
                // thread already owns the mutex, which the finally in Main releases.
                mutex = new Mutex(true, mutexName, out bool createdNew);
                return createdNew;
            }
            catch
            {
                // If creating the mutex fails, start-up still proceeds as if this were the first
                // instance, so the watchdog runs without the single-instance guarantee.
                return true;
            }
        }

        static void RunWatchdog()
        {
            // Counts consecutive cycles that ended in an exception; any cycle that reaches
            // CheckAndStartMainApp without throwing resets it to 0.
            int consecutiveFailures = 0;
            // Resolves to %AppData%\KaizenFocus\KaizenFocus_Exit_Signal.tmp for the running user.
            string signalFilePath = Path.Combine(
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KaizenFocus"),
                "KaizenFocus_Exit_Signal.tmp");

            // Named Win32 event the main app can signal to stop the watchdog.
            // Win32 events are designed for cross-process, cross-session signaling.
            EventWaitHandle exitSignal;
            try
            {
                bool created;
                // The event is manual-reset and starts unsignaled. Once another process sets it,
                // it stays signaled. If the name already exists, created is false and the existing
                // event is opened, so both processes share it.
                exitSignal = new EventWaitHandle(false, EventResetMode.ManualReset, EXIT_EVENT_NAME, out created);
                logger?.Info($"Exit event ready: {EXIT_EVENT_NAME}");
            }
            catch (Exception ex)
            {
                logger?.Warn(ex, "Could not create named exit event; falling back to file-only signal");
                // A null handle routes every cycle to the Thread.Sleep branch, so the file check
                // alone can stop the watchdog.
                exitSignal = null;
            }

            while (isRunning)
            {
                try
                {
                    // PRIMARY: wait on named event — exits within ~1.5s of event being signaled
                    if (exitSignal != null)
                    {
                        // WaitOne also paces the loop. It blocks up to 1.5 s and returns true only
                        // when the event is set.
                        bool signaled = exitSignal.WaitOne(CHECK_INTERVAL_MS);
                        if (signaled)
                        {
                            logger?.Info("Exit event signaled — shutting down watchdog gracefully");
                            // Clean up signal file in case it was also written
                            try { File.Delete(signalFilePath); } catch { }
                            Environment.Exit(0);
                            return;
                        }
                        // WaitOne returns false on timeout — continue polling cycle below
                    }
                    else
                    {
                        // Fallback: sleep then check file (event creation failed)
                        Thread.Sleep(CHECK_INTERVAL_MS);
                    }

                    // SECONDARY: also check signal file in case main app wrote it
                    if (File.Exists(signalFilePath))
                    {
                        try
                        {
                            FileInfo fi = new FileInfo(signalFilePath);
                            // The age is measured from the file's local last-write time to now.
                            TimeSpan age = DateTime.Now - fi.LastWriteTime;
                            // Example: a file written 10 s ago gives 10 < 50, so the watchdog
                            // exits. A file written 120 s ago is deleted, and the loop carries on
                            // to the main-app check in the same cycle.
                            if (age.TotalSeconds < 50)
                            {
                                logger?.Info($"Recent exit signal detected (age: {age.TotalSeconds:F1}s), shutting down watchdog gracefully...");
                                try { File.Delete(signalFilePath); logger?.Info("Exit signal file deleted successfully."); }
                                catch (Exception ex) { logger?.Error(ex, "Error deleting signal file"); }
                                Environment.Exit(0);
                                return;
                            }
                            else
                            {
                                logger?.Info($"Found old exit signal file (age: {age.TotalSeconds:F0}s), deleting and continuing...");
                                File.Delete(signalFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger?.Error(ex, "Error processing signal file");
                            // Removing an unreadable file keeps the same error from repeating
                            // every cycle.
                            try { File.Delete(signalFilePath); } catch { }
                        }
                    }

                    // Only reached when neither the event nor a recent signal file ended the
                    // cycle.
                    CheckAndStartMainApp();
                    consecutiveFailures = 0;
                }
                catch (Exception ex)
                {
                    consecutiveFailures++;
                    // Exceptions reach here mainly through CheckAndStartMainApp rethrowing.
                    // Example: if BrimeRex.exe is missing, every cycle throws, and the fifth
                    // consecutive failure, about 7.5 s after the first, breaks the loop.
                    logger?.Error(ex, $"Error in watchdog loop (failure {consecutiveFailures}/{5})");
                    
                    // If too many failures, break to prevent infinite error loop
                    if (consecutiveFailures >= 5)
                    {
                        logger?.Fatal("Too many consecutive failures, shutting down");
                        break;
                    }
                }
            }

            logger?.Info("Watchdog exiting...");
        }

        static void CheckAndStartMainApp()
        {
            try
            {
                // Only main-app processes in the watchdog's own session count, so another
                // session's copy does not stop a launch here.
                int currentSessionId = Process.GetCurrentProcess().SessionId;
                
                bool mainAppRunning = false;

                // Only check for main app running. Owner SIDs exist on Windows only; elsewhere
                // (Mono on Unix) the session match decides for every user.
                if (!IsUserAdministrator() || Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // Standard user: Check for main app in same session
                    Process[] mainApps = GetMainAppProcesses();
                    foreach (var process in mainApps)
                    {
                        try
                        {
                            // Reading SessionId can throw for processes that have exited or are
                            // inaccessible. The catch below skips those.
                            if (process.SessionId == currentSessionId)
                            {
                                mainAppRunning = true;
                                process.Dispose();
                                break;
                            }
                            process.Dispose();
                        }
                        catch
                        {
                            // Ignore processes that can't be accessed
                            process.Dispose();
                        }
                    }
                }
                else
                {
                    // Admin: Check for main app owned by current user
                    string currentUserSid = WindowsIdentity.GetCurrent().User.Value;
                    // This branch runs only off Unix, so a name lookup is enough here.
                    Process[] mainApps = Process.GetProcessesByName(MAIN_APP_NAME);
                    foreach (var process in mainApps)
                    {
                        try
                        {
                            if (process.SessionId == currentSessionId)
                            {
                                // An administrator can see other users' processes in the same
                                // session, so a match here also requires the owner SID from WMI to
                                // equal this process's SID.
                                string processOwnerSid = GetProcessOwnerSid(process);
                                if (processOwnerSid == currentUserSid)
                                {
                                    mainAppRunning = true;
                                    process.Dispose();
                                    break;
                                }
                            }
                            process.Dispose();
                        }
                        catch
                        {
                            process.Dispose();
                        }
                    }
                }

                // Start main app if not running
                if (!mainAppRunning)
                {
                    // Only reached when no matching process was found.
                    logger?.Info($"{MAIN_APP_NAME} not found running in session {currentSessionId}, launching...");
                    
                    StartMainApp();
                    
                    // Skipped whenever StartMainApp throws, since the exception propagates out
                    // first.
                    logger?.Info($"{MAIN_APP_NAME} launched successfully");
                    
                    // Send notification email
                    SendAlertMail(
                        $"{MAIN_APP_NAME} restarted for user {Environment.UserName}",
                        "Main application was not running and has been restarted by watchdog",
                        "Watchdog Alerts<alerts@watchdog-notify.example>", 
                        "recipient@mail.example"
                    );
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex, "Error in CheckAndStartMainApp");
                // Rethrowing lets RunWatchdog count the failure toward its limit of five.
                throw;
            }
        }

        /// <summary>
        /// Under Mono every managed program is named after the runtime, so there the main app is
        /// found by the assembly its command line names.
        /// </summary>
        static Process[] GetMainAppProcesses()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return Process.GetProcessesByName(MAIN_APP_NAME);
            // Each /proc/<pid>/cmdline holds NUL-separated arguments. A process matches if any
            // argument's file name without extension equals MAIN_APP_NAME. For example, "mono
            // /opt/app/BrimeRex.exe" yields "BrimeRex". Entries that cannot be read count as no
            // match.
            return Process.GetProcesses().Where(p =>
            {
                try { return File.ReadAllText($"/proc/{p.Id}/cmdline").Split('\0').Any(a => Path.GetFileNameWithoutExtension(a) == MAIN_APP_NAME); }
                catch { return false; }
            }).ToArray();
        }

        static void StartMainApp()
        {
            try
            {
                // The main executable is expected in the same directory as the watchdog.
                string mainAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrimeRex.exe");
                
                if (!File.Exists(mainAppPath))
                {
                    logger?.Error($"Main application not found at: {mainAppPath}");
                    // Throwing makes the missing file count as a watchdog cycle failure.
                    throw new FileNotFoundException("Main application not found", mainAppPath);
                }

                // Setting the working directory to the base directory makes relative paths used by
                // the main app resolve beside both executables.
                var startInfo = new ProcessStartInfo
                {
                    FileName = mainAppPath,
                    WindowStyle = ProcessWindowStyle.Minimized,
                    UseShellExecute = false,
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
                };
                
                // The watchdog does not wait on the new process. The next cycle finds it by name.
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                logger?.Error(ex, "Error starting main application");
                throw;
            }
        }

        static bool IsUserAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Any exception counts as non-administrator. That selects the session-only check
                // in CheckAndStartMainApp.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                return false;
            }
        }

        static string GetProcessOwnerSid(Process process)
        {
            try
            {
                // Queries WMI for the single Win32_Process row whose ProcessId matches.
                using (var searcher = new System.Management.ManagementObjectSearcher(
                    $"SELECT * FROM Win32_Process WHERE ProcessId = {process.Id}"))
                {
                    using (var results = searcher.Get())
                    {
                        foreach (System.Management.ManagementObject mo in results)
                        {
                            string[] args = new string[] { string.Empty, string.Empty };
                            // GetOwner fills the args array with user name then domain, and
                            // returns 0 on success.
                            int returnVal = Convert.ToInt32(mo.InvokeMethod("GetOwner", args));
                            if (returnVal == 0)
                            {
                                string name = args[0];
                                string domain = args[1];
                                // The domain\name account is translated to a SID string so it can
                                // be compared with WindowsIdentity.User.Value.
                                return new NTAccount(domain, name).Translate(typeof(SecurityIdentifier)).Value;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Return empty string if unable to get owner
            }

            // Returned when no row matched or any step threw.
            return string.Empty;
        }
        
        /// <summary>
        /// Records the alert subject through the logger. The call is wrapped so a logging failure
        /// never propagates into CheckAndStartMainApp.
        /// </summary>
        static void SendAlertMail(string subject, string body, string from, string to)
        {
            try
            {
                logger?.Info($"Email alert: {subject}");
            }
            catch (Exception ex)
            {
                logger?.Error(ex, "Error sending alert email");
            }
        }
    }
}
