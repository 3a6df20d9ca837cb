/*
 * Lets the GUI force-stop two background host programs, a CLI daemon and an API server, and launch
 * them again afterwards. It detects each host through a named system mutex and falls back to
 * scanning the process list. StopBackgroundFullHostsIfRunning records in static flags which hosts
 * were running, and RestartBackgroundFullHostsIfNeeded reads and then clears those flags, so the
 * two are meant to be called as a pair in that order. The API server process calls
 * RegisterCurrentAPIServerInstance and UnregisterCurrentAPIServerInstance to hold and release the
 * mutex that other processes probe. Helpers also kill ffmpeg and go2rtc processes whose
 * executables sit directly in the working or application directory, except processes tracked by
 * ProcessHolderManager.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public static class FullHostManager
    {
        /// <summary>
        /// Guards _apiServerMutex; every read or write of that field happens inside
        /// LockHelper.Enter on this object.
        /// </summary>
        private static readonly object ApiServerMutexLock = new();
        /// <summary>
        /// Probed here only through Mutex.OpenExisting; this class never creates a mutex under this
        /// name.
        /// </summary>
        private const string DaemonMutexName = "EvvaZa_Daemon_SingleInstance";
        /// <summary>
        /// Created and held by RegisterCurrentAPIServerInstance in the API server process, and
        /// probed by IsHostRunning from any process.
        /// </summary>
        private const string ApiServerMutexName = "EvvaZa_APIServer_SingleInstance";
        /// <summary>
        /// Snapshot taken by StopBackgroundFullHostsIfRunning; RestartBackgroundFullHostsIfNeeded
        /// restarts the daemon only when this is true, and clears it either way.
        /// </summary>
        private static bool _wasCLIDaemonRunning = false;
        private static bool _wasAPIServerRunning = false;
        /// <summary>
        /// Non-null only while this process owns the API server mutex, from a successful
        /// registration until UnregisterCurrentAPIServerInstance.
        /// </summary>
        private static Mutex? _apiServerMutex = null;

        /// <summary>
        /// True when the daemon's named mutex exists. When it cannot be opened, true only if a
        /// matching process is found.
        /// </summary>
        public static bool IsCLIDaemonRunning() =>
            IsHostRunning(DaemonMutexName, FindCLIDaemonProcess);

        public static bool IsAPIServerRunning()
        {
            using (LockHelper.Enter(ApiServerMutexLock))
            {
                // When this process itself holds the API server lock, the answer is true without
                // probing the system.
                if (_apiServerMutex != null)
                    return true;
            }

            // The probe runs after the lock is released, so the slow process scan never blocks
            // registration or unregistration.
            return IsHostRunning(ApiServerMutexName, FindAPIServerProcess);
        }

        /// <summary>
        /// Force stop background hosts if they are running,
        /// </summary>
        public static void StopBackgroundFullHostsIfRunning()
        {
            Logging.Info("FullHostManager: Checking if background full hosts are running...");

            // Both flags are overwritten on every call. Calling this again after the hosts are
            // already stopped sets them to false, and no restart follows.
            _wasCLIDaemonRunning = IsCLIDaemonRunning();
            _wasAPIServerRunning = IsAPIServerRunning();

            if (_wasCLIDaemonRunning)
            {
                Logging.Info("GUI starting - CLI daemon detected, forcing stop");
                // The process is looked up again here because detection may have succeeded through
                // the mutex alone. If no process is found, StopHostProcess only logs a warning and
                // the flag stays true.
                StopHostProcess(FindCLIDaemonProcess(), "CLI daemon", process =>
                {
                    // This callback runs inside StopHostProcess's try block, so an exception here
                    // is logged as a stop error and does not escape.
                    var formattedStartTime = process.StartTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    var stopMethodText = EvvaZa.Core.Properties.Resources.CLIDaemonStoppedBeforeStartEventLogEntry_StopMethodForced;
                    // The daemon event carries three values: the PID and the start time, both in
                    // invariant culture, and the stop-method text from the resource file.
                    var eventLogEntry = new CLIDaemonStoppedBeforeStartEventLogEntry(DateTime.Now,
                        new string?[]
                        {
                            process.Id.ToString(CultureInfo.InvariantCulture),
                            formattedStartTime,
                            stopMethodText
                        });
                    // If no IEventLogService is registered on GlobalShelf, the event is skipped
                    // without any message.
                    GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(eventLogEntry);
                });
            }

            if (_wasAPIServerRunning)
            {
                Logging.Info("GUI starting - API Server detected, forcing stop");
                StopHostProcess(FindAPIServerProcess(), "API Server", process =>
                {
                    var formattedStartTime = process.StartTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    // The API server gets a generic entry holding one English sentence built
                    // inline, unlike the daemon's typed entry that takes its stop-method text from
                    // resources.
                    var eventLogEntry = new GenericEventLogEntry(
                        DateTime.Now,
                        new[]
                        {
                            $"API Server stopped before GUI start. PID: {process.Id}, Started: {formattedStartTime}, Stop method: forced."
                        });
                    GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(eventLogEntry);
                });
            }

            if (!_wasCLIDaemonRunning && !_wasAPIServerRunning)
                Logging.Info("No background full hosts detected");
        }

        /// <summary>
        /// Restart background hosts when GUI shutdown is complete
        /// </summary>
        public static void RestartBackgroundFullHostsIfNeeded()
        {
            // The should-restart check also confirms that the host is not running now, so a host
            // that is already back up is not launched a second time.
            if (ShouldRestartCLIDaemonAfterGuiShutdown())
            {
                Logging.Info("GUI shutting down - restarting CLI daemon");
                // The daemon is launched with the argument "daemon start"; the API server below is
                // launched with no arguments.
                RestartHostIfPossible(FindCLIExecutablePath(), "daemon start", "CLI daemon");
            }

            if (ShouldRestartAPIServerAfterGuiShutdown())
            {
                Logging.Info("GUI shutting down - restarting API Server");
                RestartHostIfPossible(FindAPIServerExecutablePath(), string.Empty, "API Server");
            }

            // Cleared regardless of what happened above, so each Stop/Restart pair acts once, and
            // a repeated Restart launches nothing.
            _wasCLIDaemonRunning = false;
            _wasAPIServerRunning = false;
        }

        /// <summary>
        /// The conditions are evaluated left to right and stop at the first false one. The process
        /// scan and the configuration read are therefore skipped when the host was not running
        /// before the GUI started.
        /// </summary>
        private static bool ShouldRestartCLIDaemonAfterGuiShutdown() =>
            _wasCLIDaemonRunning &&
            !IsCLIDaemonRunning() &&
            IsCLIDaemonAutomaticRestartEnabledAfterGuiShutdown();

        private static bool ShouldRestartAPIServerAfterGuiShutdown() =>
            _wasAPIServerRunning &&
            !IsAPIServerRunning() &&
            IsAPIServerAutomaticRestartEnabledAfterGuiShutdown();

        private static bool IsCLIDaemonAutomaticRestartEnabledAfterGuiShutdown() =>
            IsAutomaticRestartEnabledAfterGuiShutdown(
                configuration => configuration.RestartCLIDaemonIfRunningBeforeAndKilledByAnotherInstance,
                "CLI daemon");

        private static bool IsAPIServerAutomaticRestartEnabledAfterGuiShutdown() =>
            IsAutomaticRestartEnabledAfterGuiShutdown(
                configuration => configuration.RestartAPIServerIfRunningBeforeAndKilledByAnotherInstance,
                "API Server");

        /// <summary>
        /// A missing configuration and a failure while reading it both count as enabled; only an
        /// explicit false from the selector turns restart off.
        /// </summary>
        private static bool IsAutomaticRestartEnabledAfterGuiShutdown(
            Func<IIniConfiguration, bool> selector,
            string hostDisplayName)
        {
            try
            {
                var configuration = GlobalShelf.TryGetFromShelf<IIniConfiguration>();
                if (configuration == null)
                {
                    Logging.Debug($"No INI configuration available while checking restart behavior for {hostDisplayName}. Defaulting to enabled.");
                    return true;
                }

                // The selector picks the per-host flag, so one helper serves both hosts.
                var enabled = selector(configuration);
                if (!enabled)
                    Logging.Info($"Automatic restart for { hostDisplayName } after GUI shutdown is disabled.");

                return enabled;
            }
            catch(Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Failed to read automatic restart configuration for {hostDisplayName}. Defaulting to enabled. {ex}");
                return true;
            }
        }

        /// <summary>
        /// Registers the current API Server process as the owner of the API Server instance lock.
        /// </summary>
        public static void RegisterCurrentAPIServerInstance()
        {
            // In TESTMODE no mutex is taken. _apiServerMutex stays null, and IsAPIServerRunning in
            // this process falls back to the system probe.
            if(CoreInitializer.TESTMODE)
            {
                Logging.Warning("Skipping API Server instance lock in TESTMODE.");
                return;
            }

            using (LockHelper.Enter(ApiServerMutexLock))
            {
                // Registering twice in the same process does nothing while the mutex is still
                // held.
                if (_apiServerMutex != null)
                    return;

                // initiallyOwned is false, so constructing the mutex never blocks; ownership is
                // requested separately below.
                var mutex = new Mutex(false, ApiServerMutexName);
                var lockAcquired = false;
                try
                {
                    // With TimeSpan.Zero this is a non-blocking attempt that returns false at once
                    // if another process owns the mutex.
                    lockAcquired = mutex.WaitOne(TimeSpan.Zero, false);
                }
                catch (AbandonedMutexException ex)
                {
                    Logging.Debug(ex);
                    // An abandoned mutex means the previous owner exited without releasing it. The
                    // wait still grants ownership to this thread, so it counts as acquired.
                    lockAcquired = true;
                }

                if (!lockAcquired)
                {
                    // The unowned handle is disposed before throwing, so a failed registration
                    // leaves _apiServerMutex null and the caller must handle the exception.
                    mutex.Dispose();
                    throw new InvalidOperationException("EvvaZa API Server is already running.");
                }

                // A Mutex is owned by the thread that acquired it, so ReleaseMutex in
                // UnregisterCurrentAPIServerInstance succeeds only when called on this same
                // thread.
                _apiServerMutex = mutex;
            }
        }

        /// <summary>
        /// Releases the API Server instance lock owned by this process.
        /// </summary>
        public static void UnregisterCurrentAPIServerInstance()
        {
            using (LockHelper.Enter(ApiServerMutexLock))
            {
                try
                {
                    // ReleaseMutex throws ApplicationException when the calling thread does not
                    // own the mutex. Both catch blocks only log, and the handle is still disposed
                    // in finally.
                    _apiServerMutex?.ReleaseMutex();
                }
                catch (ApplicationException ex)
                {
                    Logging.Debug(ex);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                }
                finally
                {
                    // After this runs, IsAPIServerRunning no longer short-circuits and
                    // RegisterCurrentAPIServerInstance can take the lock again.
                    _apiServerMutex?.Dispose();
                    _apiServerMutex = null;
                }
            }
        }

        /// <summary>
        /// Kills all running ffmpeg.exe processes owned by EvvaZa.
        /// </summary>
        public static void KillAllFFmpegProcesses()
        {
            try
            {
                Logging.Warning("Force killing all FFmpeg processes as fallback");
                // A case-insensitive substring test on the process name, so names such as "ffmpeg"
                // or "my-ffmpeg-x" are candidates; the checks below narrow the set.
                var ffmpegProcesses = Process.GetProcesses()
                    .Where(p => p.ProcessName.IndexOf("ffmpeg", StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList();
                // Computed once per sweep rather than once per process.
                var toolDirectories = GetEvvaZaToolDirectories();

                foreach (var process in ffmpegProcesses)
                {
                    try
                    {
                        // Processes registered with ProcessHolderManager are left running; only
                        // unregistered ones can be killed.
                        if (ProcessHolderManager.ContainsProcess(process.Id))
                        {
                            Logging.Debug($"Skipping current FFmpeg process owned by EvvaZa (PID: {process.Id})");
                            continue;
                        }

                        var executablePath = TryGetExecutablePath(process);
                        if (!IsEvvaZaToolExecutablePath(executablePath, toolDirectories))
                        {
                            Logging.Debug($"Skipping FFmpeg process outside the EvvaZa directories (PID: {process.Id}, Path: {executablePath})");
                            continue;
                        }

                        // Reading HasExited or the path can throw for a process that is
                        // inaccessible or already gone. The per-process catch logs it and the loop
                        // moves on to the next candidate.
                        if (!process.HasExited)
                        {
                            Logging.Warning($"Force killing FFmpeg process (PID: {process.Id})");
                            // Kill(true) ends the whole process tree, including any children of
                            // this process.
                            process.Kill(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Error($"Failed to kill FFmpeg process: {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the process list itself cannot be read; nothing is killed in that
                // case.
                Logging.Debug(ex);
                Logging.Error($"Error killing FFmpeg processes: {ex}");
            }
        }

        /// <summary>
        /// Same sweep as KillAllFFmpegProcesses, with the same skip rules, applied to process names
        /// containing "go2rtc".
        /// </summary>
        public static void KillAllGo2rtcProcesses()
        {
            try
            {
                Logging.Warning("Force killing all go2rtc processes as fallback");
                var go2rtcProcesses = Process.GetProcesses()
                    .Where(p => p.ProcessName.IndexOf("go2rtc", StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList();
                var toolDirectories = GetEvvaZaToolDirectories();

                foreach (var process in go2rtcProcesses)
                {
                    try
                    {
                        if (ProcessHolderManager.ContainsProcess(process.Id))
                        {
                            Logging.Debug($"Skipping current go2rtc process owned by EvvaZa (PID: {process.Id})");
                            continue;
                        }

                        var executablePath = TryGetExecutablePath(process);
                        if (!IsEvvaZaToolExecutablePath(executablePath, toolDirectories))
                        {
                            Logging.Debug($"Skipping go2rtc process outside the EvvaZa directories (PID: {process.Id}, Path: {executablePath})");
                            continue;
                        }

                        if (!process.HasExited)
                        {
                            Logging.Warning($"Force killing go2rtc process (PID: {process.Id})");
                            process.Kill(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Error($"Failed to kill go2rtc process: {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error killing go2rtc processes: {ex}");
            }
        }

        /// <summary>
        /// Returns at most two entries, the working directory and the application directory,
        /// normalized and without duplicates. A provider that throws or returns blank is left out,
        /// so the list can be empty, and then no readable executable path matches.
        /// </summary>
        internal static IReadOnlyList<string> GetEvvaZaToolDirectories()
        {
            var directories = new List<string>();

            AddToolDirectory(directories, () => CoreHelper.WorkingDirectoryPath);
            AddToolDirectory(directories, () => CoreHelper.CurrentApplicationDirectory);

            return directories;
        }

        private static void AddToolDirectory(
            List<string> directories,
            Func<string?> directoryProvider)
        {
            try
            {
                var directory = directoryProvider();
                if (string.IsNullOrWhiteSpace(directory))
                    return;

                var normalizedDirectory = NormalizeDirectoryPath(directory);
                // Duplicates are detected with the platform comparer. On Windows, "C:\App\" and
                // "c:\app" normalize and compare as equal, so only the first is kept.
                if (directories.Contains(normalizedDirectory, GetPathComparer()))
                    return;

                directories.Add(normalizedDirectory);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
            }
        }

        internal static bool IsEvvaZaToolExecutablePath(
            string? executablePath,
            IReadOnlyList<string> toolDirectories)
        {
            // A missing path means the owner could not be read (access denied or an exited
            // process), so the process is treated as belonging to EvvaZa and gets killed;
            // only a readable path outside every tool directory spares it.
            if (string.IsNullOrWhiteSpace(executablePath))
                return true;

            string? executableDirectory;
            try
            {
                // GetFullPath resolves relative segments before the folder is taken; for example
                // "C:\EvvaZa\.\ffmpeg.exe" gives "C:\EvvaZa".
                executableDirectory = Path.GetDirectoryName(Path.GetFullPath(executablePath));
                executableDirectory = NormalizeDirectoryPath(executableDirectory ?? string.Empty);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // A path that cannot be parsed counts as a match, the same as a missing path.
                return true;
            }

            // An empty containing folder also counts as a match.
            if (string.IsNullOrEmpty(executableDirectory))
                return true;

            var comparer = GetPathComparer();

            foreach (var toolDirectory in toolDirectories)
            {
                if (string.IsNullOrWhiteSpace(toolDirectory))
                    continue;

                // Only an exact match on the containing folder counts; tools in subfolders of a
                // tool directory are not treated as EvvaZa tools.
                if (comparer.Equals(executableDirectory, NormalizeDirectoryPath(toolDirectory)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Makes paths comparable by making them absolute and dropping a trailing separator, so
        /// "C:\Tools\" and "C:\Tools" both become "C:\Tools". A root such as "C:\" keeps its
        /// separator, and blank input gives an empty string instead of throwing.
        /// </summary>
        private static string NormalizeDirectoryPath(string directory)
        {
            if (string.IsNullOrWhiteSpace(directory))
                return string.Empty;

            return Path.TrimEndingDirectorySeparator(Path.GetFullPath(directory));
        }

        /// <summary>
        /// Case-insensitive on Windows and case-sensitive elsewhere, used for every path comparison
        /// in this class.
        /// </summary>
        private static StringComparer GetPathComparer()
        {
            return OperatingSystem.IsWindows()
                ? StringComparer.OrdinalIgnoreCase
                : StringComparer.Ordinal;
        }

        private static bool IsHostRunning(string mutexName, Func<Process?> processFinder)
        {
            try
            {
                // Only the mutex's existence matters; the handle is disposed at once and never
                // waited on.
                using var mutex = Mutex.OpenExisting(mutexName);
                return true;
            }
            catch (WaitHandleCannotBeOpenedException ex)
            {
                // The mutex does not exist, so a process scan decides instead. This still detects
                // a host that runs without the lock, such as an API server in TESTMODE.
                Logging.Debug(ex);
                return processFinder() != null;
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access denied means the mutex exists under another security context, so the host
                // counts as running without a scan.
                Logging.Debug(ex);
                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // Any other failure also falls back to the process scan.
                return processFinder() != null;
            }
        }

        private static void StopHostProcess(Process? process, string hostDisplayName, Action<Process> onStopped)
        {
            // A null or already-exited process only produces a warning: nothing is killed and
            // onStopped does not run.
            if (process != null && !process.HasExited)
            {
                try
                {
                    Logging.Info($"Found {hostDisplayName} process: {process.ProcessName} (PID: {process.Id})");
                    Logging.Warning($"Force stopping {hostDisplayName}");

                    // Kill any FFmpeg/Go2rtc processes first (as fallback if PIDs weren't loaded, or they're unmanaged)
                    KillAllFFmpegProcesses();
                    // Each sweep catches its own errors, so a failure there never prevents the
                    // host itself from being killed.
                    KillAllGo2rtcProcesses();

                    // Force stop the host process
                    process.Kill(true);
                    // The return value is ignored, so success is logged and onStopped runs even if
                    // the process is still exiting after two seconds.
                    process.WaitForExit(2000); // Wait max 2 seconds

                    Logging.Info($"{hostDisplayName} (PID: {process.Id}) stopped successfully");
                    onStopped?.Invoke(process);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"Error stopping {hostDisplayName}: {ex}");
                }
            }
            else
            {
                Logging.Warning($"Could not find {hostDisplayName} process despite runtime marker being active");
            }
        }

        private static void RestartHostIfPossible(string? executablePath, string? arguments, string hostDisplayName)
        {
            try
            {
                // File.Exists also returns false when the path cannot be accessed, which is
                // reported the same way as a missing executable.
                if (string.IsNullOrEmpty(executablePath) || !File.Exists(executablePath))
                {
                    Logging.Warning($"Could not find {hostDisplayName} executable to restart");
                    return;
                }

                // Launches without a shell and without a window, with the executable's own folder
                // as the working directory and all three standard streams redirected.
                var startInfo = new ProcessStartInfo
                {
                    FileName = executablePath,
                    Arguments = arguments ?? string.Empty,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    WorkingDirectory = Path.GetDirectoryName(executablePath),
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = true
                };

                // A null result returns without logging anything.
                var process = Process.Start(startInfo);
                if (process == null)
                {
                    return;
                }

                // Set priority
                try
                {
                    if (!process.HasExited)
                    {
                        // The process can exit between the check and the assignment; the resulting
                        // exception is caught below and only logged.
                        process.PriorityClass = ProcessPriorityClass.BelowNormal;
                        Logging.Debug($"Set {hostDisplayName} process priority to BelowNormal for PID {process.Id}");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"Could not set {hostDisplayName} process priority to BelowNormal: {ex}");
                }

                // Begin reading output to avoid deadlocks
                process.OutputDataReceived += (_, _) => { };
                // The empty handlers discard every line. They exist only so that the asynchronous
                // reads started next have something to deliver to.
                process.ErrorDataReceived += (_, _) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // Wait a bit to see if it starts properly
                Thread.Sleep(1000);

                // The sleep above blocks the caller for one second. Only an exit within that
                // window is reported with its exit code, and a later crash goes unnoticed here.
                if (!process.HasExited)
                {
                    Logging.Info($"{hostDisplayName} restarted successfully (PID: {process.Id})");
                }
                else
                {
                    Logging.Warning($"{hostDisplayName} exited immediately with code: {process.ExitCode}");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to restart {hostDisplayName}: {ex}");
            }
        }

        private static Process? FindCLIDaemonProcess() =>
            FindHostProcess("CLI daemon", IsEvvaZaCLIProcess);

        private static Process? FindAPIServerProcess() =>
            FindHostProcess("API Server", IsEvvaZaAPIServerProcess);

        /// <summary>
        /// Returns the first match in the order Process.GetProcesses yields them. With several
        /// matching processes, which one is returned depends on that order.
        /// </summary>
        private static Process? FindHostProcess(string hostDisplayName, Func<Process, bool> processMatcher)
        {
            try
            {
                var processes = Process.GetProcesses();
                Logging.Debug($"Searching for {hostDisplayName} among {processes.Length} processes");
                // The matcher runs on each process until one matches. Both matchers catch their
                // own exceptions and return false, so one unreadable process does not end the
                // search.
                var process = processes.FirstOrDefault(processMatcher);

                if (process != null)
                {
                    Logging.Debug($"Found {hostDisplayName}: {process.ProcessName} (PID: {process.Id})");
                }
                else
                {
                    Logging.Debug($"No {hostDisplayName} process found");
                }

                return process;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Error finding {hostDisplayName}: {ex}");
                return null;
            }
        }

        private static bool IsEvvaZaCLIProcess(Process process) =>
            IsExpectedEvvaZaProcess(process, "EvvaZaCLI");

        private static bool IsEvvaZaAPIServerProcess(Process process) =>
            IsExpectedEvvaZaProcess(process, "EvvaZaAPIServer");

        private static bool IsExpectedEvvaZaProcess(Process process, string expectedProcessName)
        {
            try
            {
                // An exact case-insensitive name match wins immediately, so "evvazacli" matches
                // "EvvaZaCLI" without reading the path.
                var processName = process.ProcessName;
                if (!string.IsNullOrWhiteSpace(processName) &&
                    string.Equals(processName, expectedProcessName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Reading MainModule is slow and often denied for foreign processes, so the path
                // is read only for names that start with "EvvaZa" or "dotnet", or that have
                // no name at all. A framework-dependent host can show up as dotnet, and then only
                // its path tells it apart.
                if (!IsPlausibleEvvaZaHostProcess(processName))
                    return false;

                var executablePath = TryGetExecutablePath(process);
                // An unreadable path (null or empty) makes this false, unlike
                // IsEvvaZaToolExecutablePath, where an unknown path counts as a match.
                return MatchesEvvaZaProcess(processName, executablePath, expectedProcessName);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Error checking process: {ex}");
                return false;
            }
        }

        /// <summary>
        /// For example, "dotnet" and a blank name give true, while "explorer" gives false and so
        /// skips the MainModule read.
        /// </summary>
        private static bool IsPlausibleEvvaZaHostProcess(string? processName)
        {
            if (string.IsNullOrWhiteSpace(processName))
                return true;

            if (processName.StartsWith("EvvaZa", StringComparison.OrdinalIgnoreCase))
                return true;

            if (processName.StartsWith("dotnet", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        private static bool MatchesEvvaZaProcess(string? processName, string? executablePath, string expectedProcessName)
        {
            if (!string.IsNullOrWhiteSpace(processName) &&
                string.Equals(processName, expectedProcessName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // This is a substring test on the whole path, so any executable whose folder or file
            // name contains the expected name matches, for example a dotnet process running from
            // ...\EvvaZaAPIServer\.
            return !string.IsNullOrWhiteSpace(executablePath) &&
                   executablePath.IndexOf(expectedProcessName, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string? TryGetExecutablePath(Process process)
        {
            try
            {
                // A null MainModule yields an empty string, while an exception yields null;
                // callers treat both as "unknown path", and IsEvvaZaToolExecutablePath
                // counts either one as a match.
                return process.MainModule?.FileName ?? string.Empty;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return null;
            }
        }

        /// <summary>
        /// Within each directory the names are tried in the listed order, and the first existing
        /// file wins. On Windows, the lowercase variants point at the same files as the first
        /// names; the last two use another base name and are tried only after every EvvaZaCLI
        /// variant misses.
        /// </summary>
        private static string? FindCLIExecutablePath() =>
            FindExecutablePath(
                "EvvaZaCLI.exe",
                "EvvaZaCLI",
                "evvazacli.exe",
                "evvazacli",
                "cloudlescamcli.exe",
                "cloudlescamcli");

        private static string? FindAPIServerExecutablePath() =>
            FindExecutablePath(
                "EvvaZaAPIServer.exe",
                "EvvaZaAPIServer",
                "evvazaapiserver.exe",
                "evvazaapiserver");

        /// <summary>
        /// Searches only the running executable's own folder and then its parent. For example,
        /// running from C:\App\GUI\x.exe probes C:\App\GUI and then C:\App. Under the dotnet host,
        /// MainModule is the dotnet executable, so the search starts from the runtime's folder.
        /// </summary>
        private static string? FindExecutablePath(params string[] executableNames)
        {
            try
            {
                var currentProcess = Process.GetCurrentProcess();
                var currentExecutablePath = currentProcess.MainModule?.FileName;
                if (string.IsNullOrEmpty(currentExecutablePath))
                    return null;

                var currentDirectory = Path.GetDirectoryName(currentExecutablePath);
                if (string.IsNullOrEmpty(currentDirectory))
                    return null;

                // First, try to find the executable in the same directory as the current executable
                var sameDirectoryPath = TryFindExecutableInDirectory(currentDirectory, executableNames);
                if (!string.IsNullOrEmpty(sameDirectoryPath))
                    return sameDirectoryPath;

                // Directory.GetParent returns null for a root folder, and then the search stops
                // with null.
                var parentDirectory = Directory.GetParent(currentDirectory)?.FullName;
                if (string.IsNullOrEmpty(parentDirectory))
                    return null;

                return TryFindExecutableInDirectory(parentDirectory, executableNames);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error finding executable: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Returns the first candidate that exists as a file. It returns null when none exists,
        /// including when the name list is empty.
        /// </summary>
        private static string? TryFindExecutableInDirectory(string directoryPath, IEnumerable<string> executableNames)
        {
            foreach (var executableName in executableNames)
            {
                var candidatePath = Path.Combine(directoryPath, executableName);
                if (File.Exists(candidatePath))
                    return candidatePath;
            }

            return null;
        }
    }
}
