/*
 * Installs an update package over the running installation, either by unpacking a zip (or a zip
 * that wraps a single tar) into the tool's own folder or by replacing an AppImage. ExecuteUpdate
 * runs one long sequence. It checks write access and relaunches itself elevated if needed,
 * validates the package, and for zip installs copies itself to an "_old" executable, starts that
 * copy with the same arguments and exits. The copy then asks the known application processes to
 * exit, kills any that remain, unpacks the package, and starts or restarts the applications. The
 * process inspector, sleep provider and user systemd controller sit in static fields shared by
 * every call. Set and Reset swap them, but only the name-based wait, the running-process capture
 * and the key prompt use the inspector and sleep provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using EvvaZa.Core;

namespace EvvaZa.Update;

public static class UpdateCommand
{
    /// <summary>
    /// Native effective-user-id lookup used by IsRunningAsRoot. It is reached only on non-Windows
    /// platforms, because CheckForAdminOrRootRights answers Windows through WindowsIdentity first.
    /// </summary>
    [DllImport("libc")]
    static extern uint geteuid();

    /// <summary>
    /// The three defaults are kept separately so that ResetProcessMonitoringInfrastructure can put
    /// the originals back after SetProcessMonitoringInfrastructure has replaced them.
    /// </summary>
    private static readonly IProcessInspector DefaultProcessInspector = new RuntimeProcessInspector();
    private static readonly ISleepProvider DefaultSleepProvider = new RuntimeSleepProvider();
    private static readonly IUserSystemdServiceController DefaultUserSystemdServiceController = new RuntimeUserSystemdServiceController();
    /// <summary>
    /// A GUI started through --startAfterFinish must still be running this long after launch to
    /// count as started. HasStartedProcessRemainedRunning blocks for the full period.
    /// </summary>
    private static readonly TimeSpan GuiStartupStabilityPeriod = TimeSpan.FromSeconds(3);
    /// <summary>
    /// These fields are process-wide and unsynchronised. A replacement installed through
    /// SetProcessMonitoringInfrastructure affects every later call in the process until Reset is
    /// called.
    /// </summary>
    private static IProcessInspector _processInspector = DefaultProcessInspector;
    private static ISleepProvider _sleepProvider = DefaultSleepProvider;
    private static IUserSystemdServiceController _userSystemdServiceController = DefaultUserSystemdServiceController;

    /// <summary>
    /// The inspector and sleep provider are required and throw on null. A null systemd controller
    /// falls back to the default instance, not to whatever controller was set before.
    /// </summary>
    public static void SetProcessMonitoringInfrastructure(IProcessInspector processInspector, ISleepProvider sleepProvider, IUserSystemdServiceController userSystemdServiceController = null)
    {
        _processInspector = processInspector ?? throw new ArgumentNullException(nameof(processInspector));
        _sleepProvider = sleepProvider ?? throw new ArgumentNullException(nameof(sleepProvider));
        _userSystemdServiceController = userSystemdServiceController ?? DefaultUserSystemdServiceController;
    }

    public static void ResetProcessMonitoringInfrastructure()
    {
        _processInspector = DefaultProcessInspector;
        _sleepProvider = DefaultSleepProvider;
        _userSystemdServiceController = DefaultUserSystemdServiceController;
    }

    /// <summary>
    /// Runs the whole update in the calling process. It can end the process with exit code 0
    /// instead of returning: once after an elevated relaunch, and once after starting the "_old"
    /// copy. Any failure it cannot tolerate is thrown as an exception. startAfterFinish accepts
    /// "GUI" or "CLI" in any letter case, and args are forwarded unchanged to every relaunch.
    /// </summary>
    public static void ExecuteUpdate(string updateFilePath, bool keepOpenFlag, bool noPacemakerRestartFlag, string? startAfterFinish, string[] args)
    {
        Logging.InfoWriteLineAndLog("Starting EvvaZa update process...");
        // With the keep-open flag, a crash on any thread or an unobserved task fault is logged
        // first. The handler then waits up to 10 seconds for a key, so the console output can be
        // read, and exits with code 1.
        if (keepOpenFlag)
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                Logging.InfoWriteLineAndLog($"Unhandled exception occurred: {e.ExceptionObject}");
                PressAnyKeyToContinue();
                Environment.Exit(1);
            };

            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                Logging.InfoWriteLineAndLog($"Unobserved task exception occurred: {e.Exception}");
                // The task exception is marked observed before the exit so that the runtime does
                // not escalate it a second time.
                e.SetObserved();
                PressAnyKeyToContinue();
                Environment.Exit(1);
            };
        }

        Logging.InfoWriteLineAndLog("Validating installation directory access...");
        // A missing executable path or folder stops the update before anything is touched. The
        // installation folder is also the extraction target for zip packages.
        var currentApplicationExecutablePath = UpdateHelper.CurrentApplicationExecutablePath;
        if (currentApplicationExecutablePath == null)
            throw new NullReferenceException(nameof(currentApplicationExecutablePath));

        var installationFolder = Path.GetDirectoryName(currentApplicationExecutablePath);
        if (installationFolder == null)
            throw new NullReferenceException(nameof(installationFolder));

        // The package type decides the install mode. For an AppImage the target comes from the
        // currently running AppImage, and only that file's folder has to be writable. No elevation
        // is attempted for it.
        var appImageTargetPath = AppImageHelper.IsAppImagePackage(updateFilePath)
            ? AppImagePackageInstaller.ResolveTargetPath(AppImageHelper.RunningAppImagePath)
            : null;
        if (appImageTargetPath != null)
        {
            // A target with no directory part gives an empty folder name here, which is passed to
            // the writability check as is.
            string appImageTargetFolder = Path.GetDirectoryName(appImageTargetPath) ?? string.Empty;
            if (!UpdateHelper.IsDirectoryWritable(appImageTargetFolder))
            {
                throw new Exception("The folder of the AppImage is not writable: [" + appImageTargetFolder + "]");
            }
        }
        else if (!UpdateHelper.IsDirectoryWritable(installationFolder) && !CheckForAdminOrRootRights())
        {
            // Reached only for zip installs where the folder cannot be written and the process is
            // not elevated. The elevated copy gets the same arguments, and this process exits at
            // once without waiting for it.
            Logging.InfoWriteLineAndLog("Unable to write to installation directory. Administrator rights required.");
            AttemptToRestartWithAdminRights(args);
            Environment.Exit(0);
        }

        Logging.InfoWriteLineAndLog("Validating update file...");
        // A null, blank or missing update path stops the update here. This happens before any
        // backup, copy or process shutdown.
        if (string.IsNullOrWhiteSpace(updateFilePath) || !File.Exists(updateFilePath))
        {
            throw new Exception("Update file path not specified or file does not exist: [" + updateFilePath + "]");
        }

        // Copy the update program to a new file, start it, and exit
        if (appImageTargetPath != null)
        {
            // AppImage installs back up only the working directory. They skip the self-copy step
            // and continue in this same process.
            TryCreateConfigurationBackupsBeforeInstallation([UpdateHelper.WorkingDirectoryPath]);
        }
        else if (!currentApplicationExecutablePath.Contains("EvvaZaUpdate_old"))
        {
            // The "EvvaZaUpdate_old" check makes the relaunch happen only once. The copy started
            // below has that marker in its path, so it skips this block and carries on with the
            // installation.
            CreateConfigurationBackupsBeforeInstallation(installationFolder);

            Logging.InfoWriteLineAndLog("Creating backup of update tool...");
            try
            {
                var backupApplicationExecutablePath = string.Empty;
                if (currentApplicationExecutablePath.EndsWith(".exe"))
                {
                    // Drops the trailing ".exe" so the marker sits before the extension, e.g.
                    // "EvvaZaUpdate.exe" becomes "EvvaZaUpdate_old.exe". Without the
                    // extension, "EvvaZaUpdate" becomes "EvvaZaUpdate_old".
                    backupApplicationExecutablePath = currentApplicationExecutablePath[..^4];
                    backupApplicationExecutablePath += "_old.exe";
                }
                else
                {
                    backupApplicationExecutablePath = currentApplicationExecutablePath + "_old";
                }

                Logging.InfoWriteLineAndLog("Copying update tool from " + currentApplicationExecutablePath + " to " + backupApplicationExecutablePath);
                // Overwrite is enabled, so an "_old" copy left over from an earlier update is
                // replaced instead of making the copy fail.
                File.Copy(currentApplicationExecutablePath, backupApplicationExecutablePath, true);
                Logging.InfoWriteLineAndLog("Update tool backup created successfully");

                // The copy starts in the installation folder and receives the original arguments.
                // This lets it repeat every check above before it reaches the shutdown steps.
                var startInfoAppBackup = new ProcessStartInfo
                {
                    FileName = backupApplicationExecutablePath,
                    WorkingDirectory = installationFolder,
                    UseShellExecute = true
                };
                CommandLineArgumentHelper.AddArguments(startInfoAppBackup, args);

                Logging.InfoWriteLineAndLog("Starting backup update tool: " + backupApplicationExecutablePath + " " + CommandLineArgumentHelper.JoinForDisplay(args));

                Process.Start(startInfoAppBackup);
                // This process ends right after the launch and does not wait for the copy. The
                // package is installed by the copy, not by this process.
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // A failure to copy or start the backup tool aborts the update. At this point no
                // process has been stopped and no file has been extracted.
                throw new Exception($"Update programme could not be copied: {ex}");
            }
        }

        // The same six names drive every later step: capture, graceful shutdown, forced
        // termination and the post-kill check.
        Logging.InfoWriteLineAndLog("Capturing process information...");
        // Handle existing processes before extracting the update file
        // Capture all EvvaZa processes
        var processNames = new[] { "EvvaZaGUI", "EvvaZaCLI", "EvvaZaPacemaker", "EvvaZaPlayerGUI", "LordeVoServer", "EvvaZaAPIServer" };
        using WebPlayerServiceUpdateLease webPlayerServiceLease = WebPlayerServiceUpdateLease.Begin(
            _userSystemdServiceController,
            RuntimeInformation.IsOSPlatform(OSPlatform.Linux));
        // The lease is declared with using, so it stays alive from here to the end of
        // ExecuteUpdate and is disposed even when a later step throws.
        List<ProcessInfo> processInfos = new();
        // The two flags record which applications --startAfterFinish already launched, so the
        // restart loop skips them. The GUI failure text is stored rather than thrown, so the
        // restarts still run before the method reports it.
        bool guiStartedExplicitly = false;
        bool cliStartedExplicitly = false;
        string startupValidationFailure = null;

        foreach (var processName in processNames)
        {
            // When the lease reports that it handles the web player's restart, LordeVoServer is
            // left out of the capture and is never restarted by this code. It is still included in
            // the shutdown and kill loops below.
            if (webPlayerServiceLease.ManagesWebPlayerProcessRestart
                && string.Equals(processName, "LordeVoServer", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Capture process information before terminating - get ALL processes
            ProcessInfo processInfo = ProcessInfo.CaptureProcessInfo(processName);
            // Capture returns one entry per name or null. Only names with an entry are restarted
            // at the end, so a process that was not running before the update is not started
            // afterwards.
            if (processInfo != null)
            {
                Logging.InfoWriteLineAndLog($"Captured process info for {processName} - PID: {processInfo.ProcessId}, Path: {processInfo.ExecutablePath}");
                processInfos.Add(processInfo);
            }
            else
            {
                Logging.InfoWriteLineAndLog("Process " + processName + " not found - skipping capture");
            }
        }

        Logging.InfoWriteLineAndLog("Requesting EvvaZa processes to exit gracefully...");

        // The Process objects are kept open so that WaitForGracefulShutdown can poll the same
        // instances. They are disposed only after that wait.
        var managedProcesses = new List<Process>();
        foreach (var processName in processNames)
        {
            foreach (var proc in Process.GetProcessesByName(processName))
            {
                try
                {
                    Logging.InfoWriteLineAndLog($"Found {processName} process (PID: {proc.Id}) - requesting graceful shutdown");
                    managedProcesses.Add(proc);

                    // A process that has already exited also counts as signalled. A failed request
                    // is only logged, because the forced pass below deals with it.
                    if (TryRequestGracefulShutdown(proc))
                    {
                        Logging.InfoWriteLineAndLog($"Graceful shutdown signal sent to {processName} process (PID: {proc.Id})");
                    }
                    else
                    {
                        Logging.InfoWriteLineAndLog($"Unable to send graceful shutdown signal to {processName} process (PID: {proc.Id})");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.InfoWriteLineAndLog(
                        $"Warning: Failed to request graceful shutdown for {processName} process (PID: {proc.Id}): {ex}");
                }
            }
        }

        if (managedProcesses.Count > 0)
        {
            Logging.InfoWriteLineAndLog("Waiting up to 60 seconds for processes to exit gracefully...");
            // WaitForGracefulShutdown only observes. It returns after the 60 seconds even if some
            // processes are still running, and it kills nothing.
            WaitForGracefulShutdown(managedProcesses, TimeSpan.FromSeconds(60));
        }
        else
        {
            Logging.InfoWriteLineAndLog("No EvvaZa processes were running.");
        }

        // Disposal errors are logged and ignored. The kill loop does not reuse these handles; it
        // looks every process up again by name.
        foreach (var proc in managedProcesses)
        {
            try
            {
                proc.Dispose();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
            }
        }

        // Terminate any EvvaZa processes that are still running (forceful cleanup)
        Logging.InfoWriteLineAndLog("Forcefully terminating any remaining EvvaZa processes...");
        var forceTerminationPerformed = false;
        foreach (var processName in processNames)
        {
            // Looking the processes up by name again also catches instances that started after the
            // first scan.
            foreach (var proc in Process.GetProcessesByName(processName))
            {
                try
                {
                    // Refresh drops cached state, so HasExited reflects the process now rather
                    // than when it was looked up.
                    proc.Refresh();

                    if (proc.HasExited)
                    {
                        Logging.InfoWriteLineAndLog($"{processName} process (PID: {proc.Id}) exited gracefully.");
                        continue;
                    }

                    Logging.InfoWriteLineAndLog($"Forcefully killing {processName} process (PID: {proc.Id})...");
                    forceTerminationPerformed = true;
                    try
                    {
                        // The whole process tree is killed where the platform supports it.
                        // Otherwise only the process itself is killed.
                        proc.Kill(entireProcessTree: true);
                    }
                    catch (PlatformNotSupportedException ex)
                    {
                        Logging.Debug(ex);
                        proc.Kill();
                    }
                    // The wait has no timeout, so the update blocks here until the killed process
                    // is actually gone.
                    proc.WaitForExit();
                    Logging.InfoWriteLineAndLog($"Successfully killed {processName} process (PID: {proc.Id})");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    // Only a Pacemaker that cannot be killed is tolerated with a warning. Any
                    // other name aborts the update before extraction, so files are never written
                    // while that process runs.
                    if (processName == "EvvaZaPacemaker")
                    {
                        Logging.InfoWriteLineAndLog($"Warning: Failed to kill {processName} process (PID: {proc.Id}): {ex}");
                    }
                    else
                    {
                        throw new Exception($"Failed to kill process {processName}: {ex}");
                    }
                }
                finally
                {
                    try
                    {
                        proc.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                    }
                }
            }
        }

        // The 10-second recheck runs only when something had to be killed. It throws if any named
        // process is found running after it.
        if (forceTerminationPerformed)
        {
            // Ensure no new instances have started during the handling window before proceeding with the update.
            VerifyProcessesRemainClosed(processNames, TimeSpan.FromSeconds(10));
        }

        Logging.InfoWriteLineAndLog(appImageTargetPath == null
            ? "Extracting update package..."
            : "Replacing AppImage " + appImageTargetPath + "...");
        try
        {
            if (appImageTargetPath != null)
            {
                // The AppImage is replaced first, and only then are processes detached from the
                // old mount. The restart step below uses the same target path.
                AppImagePackageInstaller.Install(updateFilePath, appImageTargetPath);
                AppImagePackageInstaller.DetachRestartedProcessesFromOldMount(appImageTargetPath);
            }
            else using (ZipArchive archive = ZipFile.OpenRead(updateFilePath))
            {
                // A zip holding exactly one entry whose name ends in ".tar" is treated as a tar
                // wrapper. Any other zip is unpacked directly into the installation folder.
                if (archive.Entries.Count == 1 && archive.Entries[0].FullName.EndsWith(".tar"))
                    // This is a TAR file, extract it to a temporary location first
                {
                    // Each run uses a new randomly named folder inside the temp directory, so a
                    // leftover tar from an earlier run cannot collide with this one.
                    Directory.CreateDirectory(CoreHelper.TempDirectoryPath);

                    // Create a randomly named folder inside the temp directory
                    string randomTempFolder = Path.Combine(CoreHelper.TempDirectoryPath, Path.GetRandomFileName());
                    Directory.CreateDirectory(randomTempFolder);

                    // Extract to the temp directory first
                    string tempTarPath = GetPathInsideFolder(randomTempFolder, archive.Entries[0].FullName);
                    Logging.InfoWriteLineAndLog("Extracting TAR file to temporary location: " + tempTarPath);
                    archive.Entries[0].ExtractToFile(tempTarPath, overwrite: true);

                    Logging.InfoWriteLineAndLog("Extracting TAR archive...");
                    // Extract the TAR file using System.Formats.Tar
                    using (FileStream tarFileStream = File.OpenRead(tempTarPath))
                    {
                        // The tar contents land in the installation folder, and existing files are
                        // overwritten.
                        System.Formats.Tar.TarFile.ExtractToDirectory(tarFileStream, installationFolder, overwriteFiles: true);
                    }

                    Logging.InfoWriteLineAndLog("TAR archive extracted successfully to " + installationFolder);

                    // Clean up the temporary TAR file and random directory
                    Logging.InfoWriteLineAndLog("Cleaning up temporary files...");
                    // Removes the temporary folder together with the tar inside it. This runs only
                    // after a successful extraction.
                    Directory.Delete(randomTempFolder, recursive: true);
                }
                else
                {
                    // This is a regular ZIP file, extract directly
                    var totalFiles = archive.Entries.Count(e => !string.IsNullOrEmpty(e.Name));
                    var extractedFiles = 0;
                    // Starting at -10 lets a 0% step be logged once when there are many files. It
                    // also stops any percentage from being logged twice. With 25 files the logged
                    // steps are 20, 40, 60, 80 and 100.
                    var lastPercent = -10;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (!string.IsNullOrEmpty(entry.Name))
                        {
                            // Each entry's full name is checked against the installation folder
                            // before anything is written, so a name that points outside the folder
                            // stops the whole extraction.
                            string destinationPath = GetPathInsideFolder(installationFolder, entry.FullName);
                            var directoryPath = Path.GetDirectoryName(destinationPath);
                            if (directoryPath != null)
                            {
                                if (!Directory.Exists(directoryPath))
                                {
                                    Directory.CreateDirectory(directoryPath);
                                }
                            }
                            else
                            {
                                throw new Exception("Unable to determine directory path for extraction.");
                            }

                            // Log extraction progress every 10 files
                            if (extractedFiles % 10 == 0)
                            {
                                Logging.InfoWriteLineAndLog($"Extracting file {extractedFiles}/{totalFiles}: {entry.FullName}");
                            }

                            entry.ExtractToFile(destinationPath, overwrite: true);

                            extractedFiles++;
                            // totalFiles is at least 1 here, because this branch runs only for a
                            // file entry, which the count also included. The division therefore
                            // never divides by zero.
                            var percent = (int)((double)extractedFiles / totalFiles * 100);
                            if (percent % 10 == 0 && percent > lastPercent)
                            {
                                Logging.InfoWriteLineAndLog($"Extraction progress: {percent}% completed.");
                                lastPercent = percent;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            // Any install or extraction error aborts the update. Files that were already written
            // stay in place, and no process is restarted.
            throw new Exception($"Failed to extract update package: {ex}");
        }

        // After successful extraction, delete the update file
        Logging.InfoWriteLineAndLog("Cleaning up update file...");
        try
        {
            // If the package cannot be deleted the method throws, even though the new files are
            // already installed.
            File.Delete(updateFilePath);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            throw new Exception($"Failed to delete update file: {ex}");
        }

        // Start the application if startAfterFinish is specified
        if (!string.IsNullOrWhiteSpace(startAfterFinish))
        {
            if (startAfterFinish.Equals("GUI", StringComparison.OrdinalIgnoreCase))
            {
                Logging.InfoWriteLineAndLog("Starting EvvaZa GUI...");
                // For an AppImage install, the replaced AppImage itself is launched as the GUI.
                var exePath = appImageTargetPath ?? GetUIExecutablePath(installationFolder);
                Logging.InfoWriteLineAndLog("GUI executable path: " + exePath);
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = exePath,
                    UseShellExecute = true
                };
                try
                {
                    // The using disposes only this handle. The GUI keeps running after the
                    // validation below.
                    using (Process startedProcess = Process.Start(processStartInfo))
                    {
                        if (startedProcess != null)
                        {
                            try
                            {
                                // The priority change is best effort. The process can exit between
                                // the check and the assignment, so errors are logged and ignored.
                                if (!startedProcess.HasExited)
                                {
                                    startedProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.Debug(ex);
                            }

                            // This blocks for the 3-second stability period. The GUI counts as
                            // started only if it has not exited by the end of that period.
                            if (HasStartedProcessRemainedRunning(startedProcess, GuiStartupStabilityPeriod))
                            {
                                guiStartedExplicitly = true;
                                Logging.InfoWriteLineAndLog($"EvvaZa GUI passed startup validation - PID: {startedProcess.Id}");
                            }
                            else
                            {
                                // The failure is stored rather than thrown, so the captured
                                // processes are still restarted before the method reports it.
                                startupValidationFailure =
                                    $"EvvaZa GUI process {startedProcess.Id} exited during the {GuiStartupStabilityPeriod.TotalSeconds.ToString(CultureInfo.InvariantCulture)}-second startup validation period.";
                                Logging.InfoWriteLineAndLog(startupValidationFailure);
                            }
                        }
                        else
                        {
                            startupValidationFailure =
                                "EvvaZa GUI start could not be validated because no process handle was available.";
                            Logging.InfoWriteLineAndLog(startupValidationFailure);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    startupValidationFailure = $"Failed to start or validate EvvaZa GUI: {ex}";
                    Logging.InfoWriteLineAndLog(startupValidationFailure);
                }
            }
            else if (startAfterFinish.Equals("CLI", StringComparison.OrdinalIgnoreCase))
            {
                Logging.InfoWriteLineAndLog("Starting EvvaZa CLI daemon...");
                var exePath = appImageTargetPath ?? GetCLIExecutablePath(installationFolder);
                Logging.InfoWriteLineAndLog("CLI executable path: " + exePath);
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = exePath,
                    Arguments = appImageTargetPath == null ? "daemon start" : AppImageHelper.BuildArguments("EvvaZaCLI", "daemon start"),
                    UseShellExecute = true
                };
                try
                {
                    // Unlike the GUI, the CLI counts as started as soon as a handle exists. There
                    // is no stability wait, and a failed start is only logged.
                    var startedProcess = Process.Start(processStartInfo);
                    if (startedProcess != null)
                    {
                        cliStartedExplicitly = true;
                        try
                        {
                            if (!startedProcess.HasExited)
                            {
                                startedProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                        }

                        Logging.InfoWriteLineAndLog($"EvvaZa CLI daemon started successfully - PID: {startedProcess.Id}");
                    }
                    else
                    {
                        Logging.InfoWriteLineAndLog("EvvaZa CLI daemon start requested (process handle not available).");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.InfoWriteLineAndLog($"Failed to start CLI daemon: {ex}");
                }
            }
            else
            {
                // An unknown value launches nothing and is not an error. The update continues
                // normally.
                Logging.InfoWriteLineAndLog("Warning: Invalid value for --startAfterFinish: " + startAfterFinish + ". Valid values are 'CLI' or 'GUI'.");
            }
        }

        // Restart programs
        if (!noPacemakerRestartFlag)
        {
            // When the flag is set, none of the captured processes are restarted, not only the
            // pacemaker.
            Logging.InfoWriteLineAndLog("Restarting previously running processes...");

            // Names are matched ignoring case against the captured ProcessName values. This way an
            // application launched above is not started a second time.
            var explicitlyStartedProcessNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (guiStartedExplicitly)
            {
                explicitlyStartedProcessNames.Add("EvvaZaGUI");
            }
            if (cliStartedExplicitly)
            {
                explicitlyStartedProcessNames.Add("EvvaZaCLI");
            }

            foreach (var processInfo in processInfos)
            {
                if (explicitlyStartedProcessNames.Contains(processInfo.ProcessName))
                {
                    Logging.InfoWriteLineAndLog("Skipping restart of " + processInfo.ProcessName + " because it was already started explicitly.");
                    continue;
                }

                try
                {
                    if (appImageTargetPath != null)
                    {
                        // For AppImage installs the captured entry is redirected to the new
                        // AppImage before the restart is attempted.
                        AppImagePackageInstaller.RedirectRestart(processInfo, appImageTargetPath);
                    }

                    Logging.InfoWriteLineAndLog("Attempting to restart " + processInfo.ProcessName + " from path: " + processInfo.ExecutablePath);

                    // Restart failures and exceptions are only logged. One failing process does
                    // not stop the others from being restarted.
                    if (processInfo.RestartProcess())
                    {
                        Logging.InfoWriteLineAndLog("Successfully restarted " + processInfo.ProcessName);
                    }
                    else
                    {
                        Logging.InfoWriteLineAndLog("Warning: Failed to restart " + processInfo.ProcessName);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.InfoWriteLineAndLog($"Warning: Failed to restart {processInfo.ProcessName}: {ex}");
                }
            }
        }
        else
        {
            Logging.InfoWriteLineAndLog("Pacemaker restart disabled - skipping process restart");
        }

        if (!string.IsNullOrWhiteSpace(startupValidationFailure))
        {
            // This exception comes after installation and restarts are complete. It is the only
            // way a GUI startup failure is reported to the caller.
            throw new InvalidOperationException("Update files were installed, but GUI startup validation failed: " + startupValidationFailure);
        }

        Logging.InfoWriteLineAndLog("Update process completed successfully.");
    }

    /// <summary>
    /// Resolves relativePath against baseFolder and requires the result to lie strictly below it.
    /// For example, base "/opt/app" with entry "../appx/f" resolves to "/opt/appx/f". A bare prefix
    /// test against "/opt/app" would accept that, but the separator-terminated "/opt/app/" rejects
    /// it. A path resolving to the base folder itself is rejected too. The comparison ignores case
    /// only on Windows.
    /// </summary>
    private static string GetPathInsideFolder(string baseFolder, string relativePath)
    {
        string basePath = Path.GetFullPath(baseFolder);
        string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
        string basePrefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
        StringComparison comparison = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? StringComparison.OrdinalIgnoreCase
            : StringComparison.Ordinal;
        if (!fullPath.StartsWith(basePrefix, comparison))
        {
            throw new IOException("Archive entry points outside the target folder: [" + relativePath + "]");
        }

        return fullPath;
    }

    /// <summary>
    /// Zip installs back up both the working directory and the installation folder, through the
    /// same error-tolerant path as AppImage installs.
    /// </summary>
    private static void CreateConfigurationBackupsBeforeInstallation(string installationFolder)
    {
        TryCreateConfigurationBackupsBeforeInstallation([UpdateHelper.WorkingDirectoryPath, installationFolder]);
    }

    internal static void TryCreateConfigurationBackupsBeforeInstallation(IEnumerable<string> configurationDirectories)
    {
        Logging.InfoWriteLineAndLog("Creating configuration backups before installation...");
        // Every backup error is caught, logged with its full text, and turned into a warning.
        try
        {
            ConfigurationBackupService backupService = new();
            backupService.CreatePreUpdateBackupsForDirectories(configurationDirectories);
            Logging.InfoWriteLineAndLog("Configuration backups created successfully.");
        }
        catch (Exception ex)
        {
            // Backup failures must not abort update installation; installation continues.
            Logging.Debug(ex);
            Logging.InfoWriteLineAndLog($"Warning: Configuration backups could not be created. Continuing with update: {ex}");
        }
    }

    /// <summary>
    /// Waits up to stabilityPeriod, rounded up to whole milliseconds, so 1.5 ms becomes 2. It
    /// returns true only if the process is still alive when the wait times out. Zero or negative
    /// periods are rejected, and so are periods too large for the int timeout.
    /// </summary>
    internal static bool HasStartedProcessRemainedRunning(Process process, TimeSpan stabilityPeriod)
    {
        ArgumentNullException.ThrowIfNull(process);

        if (stabilityPeriod <= TimeSpan.Zero
            || stabilityPeriod.TotalMilliseconds > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(nameof(stabilityPeriod));
        }

        int milliseconds = (int)Math.Ceiling(stabilityPeriod.TotalMilliseconds);

        // Exiting during the wait is an early startup failure. The timeout is the success case.
        return !process.WaitForExit(milliseconds);
    }

    /// <summary>
    /// Polls the given processes about once a second until all have exited or the timeout passes.
    /// Each sleep is capped at the time left, so the deadline is not overshot. It uses Thread.Sleep
    /// directly, not the replaceable sleep provider. Processes still alive at the end are only
    /// logged.
    /// </summary>
    private static void WaitForGracefulShutdown(List<Process> processes, TimeSpan timeout)
    {
        var remaining = processes.Where(p => !ProcessHasExitedSafe(p)).ToList();
        if (remaining.Count == 0)
        {
            return;
        }

        var deadline = DateTime.UtcNow.Add(timeout);

        while (remaining.Count > 0 && DateTime.UtcNow < deadline)
        {
            // The list is walked backwards so that RemoveAt does not shift entries that have not
            // been checked yet.
            for (int i = remaining.Count - 1; i >= 0; i--)
            {
                var proc = remaining[i];
                if (ProcessHasExitedSafe(proc))
                {
                    var displayName = GetProcessDisplayName(proc);
                    Logging.InfoWriteLineAndLog("Process " + displayName + " exited gracefully.");
                    remaining.RemoveAt(i);
                }
            }

            if (remaining.Count > 0)
            {
                var utcNow = DateTime.UtcNow;
                if (utcNow >= deadline)
                {
                    break;
                }

                var sleepDuration = TimeSpan.FromSeconds(1);
                var timeRemaining = deadline - utcNow;
                if (timeRemaining < sleepDuration)
                {
                    sleepDuration = timeRemaining;
                }

                if (sleepDuration > TimeSpan.Zero)
                {
                    Thread.Sleep(sleepDuration);
                }
            }
        }

        foreach (var proc in remaining)
        {
            if (!ProcessHasExitedSafe(proc))
            {
                var displayName = GetProcessDisplayName(proc);
                Logging.InfoWriteLineAndLog("Process " + displayName + " still running after graceful wait.");
            }
        }
    }

    /// <summary>
    /// Builds a log label such as "EvvaZaGUI (PID: 1234)". If the name cannot be read it uses
    /// "&lt;unknown&gt;", and if reading the Id throws it leaves the PID out.
    /// </summary>
    private static string GetProcessDisplayName(Process process)
    {
        var baseName = "<unknown>";
        try
        {
            var processName = process.ProcessName;
            if (!string.IsNullOrWhiteSpace(processName))
            {
                baseName = processName;
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
        }

        string? pidText = null;
        try
        {
            pidText = process.Id.ToString(CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
        }

        return !string.IsNullOrEmpty(pidText)
            ? baseName + " (PID: " + pidText + ")"
            : baseName;
    }

    /// <summary>
    /// Returns as soon as one snapshot finds no running process, or when the deadline passes. A
    /// timeout does not throw. A zero or negative timeout returns at once without checking
    /// anything.
    /// </summary>
    public static void WaitForProcessNamesToExit(IEnumerable<string> processNames, TimeSpan timeout)
    {
        DateTime deadline = DateTime.UtcNow.Add(timeout);
        while (DateTime.UtcNow < deadline)
        {
            if (CaptureRunningProcesses(processNames).Count == 0)
            {
                return;
            }

            TimeSpan remaining = deadline - DateTime.UtcNow;
            // Polls at most once per second through the replaceable sleep provider. The last sleep
            // is shortened to the time left.
            TimeSpan sleepDuration = remaining > TimeSpan.FromSeconds(1) ? TimeSpan.FromSeconds(1) : remaining;
            if (sleepDuration <= TimeSpan.Zero)
            {
                break;
            }

            _sleepProvider.Sleep(sleepDuration);
        }
    }

    /// <summary>
    /// Lists the non-exited processes for each name through the replaceable inspector. If the
    /// inspector throws for a name, that name is skipped and reported as having no running
    /// processes.
    /// </summary>
    public static List<(string Name, int Id)> CaptureRunningProcesses(IEnumerable<string> processNames)
    {
        List<(string Name, int Id)> runningProcesses = [];
        foreach (string processName in processNames)
        {
            IReadOnlyList<ProcessSnapshot> processes;
            try
            {
                processes = _processInspector.GetProcesses(processName);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                continue;
            }

            foreach (ProcessSnapshot process in processes)
            {
                if (!process.HasExited)
                {
                    runningProcesses.Add((process.ProcessName, process.Id));
                }
            }
        }
        return runningProcesses;
    }

    public static void VerifyProcessesRemainClosed(IEnumerable<string> processNames, TimeSpan waitDuration)
    {
        // The names are copied once, so the wait and the final capture check the same list.
        string[] names = processNames.ToArray();

        Logging.InfoWriteLineAndLog("Waiting " + waitDuration.TotalSeconds.ToString("0.###", CultureInfo.InvariantCulture) + " seconds after forceful termination to ensure processes remain closed...");
        WaitForProcessNamesToExit(names, waitDuration);

        // A final capture after the wait decides the result. Any surviving process aborts the
        // update before any file is extracted.
        var stillRunning = CaptureRunningProcesses(names);
        if (stillRunning.Count > 0)
        {
            var runningList = string.Join(", ", stillRunning.Select(p => $"{p.Name} (PID: {p.Id})"));
            Logging.InfoWriteLineAndLog($"Error: Detected running EvvaZa processes after forceful termination: {runningList}. Aborting update.");
            throw new Exception("EvvaZa processes are still running after forceful termination.");
        }

        Logging.InfoWriteLineAndLog("All EvvaZa processes remain closed after additional wait.");
    }

    /// <summary>
    /// Refreshes the process and reads HasExited. Any error counts as exited, so a process that can
    /// no longer be queried does not hold up the waits.
    /// </summary>
    private static bool ProcessHasExitedSafe(Process process)
    {
        try
        {
            process.Refresh();
            return process.HasExited;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return true;
        }
    }

    /// <summary>
    /// Tries in order: already exited, then a close message to the main window, then a TERM signal.
    /// Each of the first two counts as success. CloseMainWindow returns false for a process with no
    /// main window, which leads to the signal.
    /// </summary>
    private static bool TryRequestGracefulShutdown(Process process)
    {
        try
        {
            if (ProcessHasExitedSafe(process))
            {
                return true;
            }

            if (process.CloseMainWindow())
            {
                return true;
            }

            return TrySendUnixTerminationSignal(process);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return false;
        }
    }

    /// <summary>
    /// Sends TERM through the external kill program and waits up to 5 seconds for it. If the
    /// program is still running after that, reading ExitCode throws, which is caught and reported
    /// as false. A missing program also gives false.
    /// </summary>
    private static bool TrySendUnixTerminationSignal(Process process)
    {
        try
        {
            var pid = process.Id.ToString(CultureInfo.InvariantCulture);
            var startInfo = new ProcessStartInfo
            {
                FileName = "/bin/kill",
                Arguments = "-TERM " + pid,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };

            using var killer = Process.Start(startInfo);
            if (killer == null)
            {
                return false;
            }

            killer.WaitForExit(5000);
            return killer.ExitCode == 0;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return false;
        }
    }

    /// <summary>
    /// Waits up to 10 seconds for a key, checking every 100 ms through the replaceable sleep
    /// provider. One last check after the deadline catches a key pressed during the final sleep.
    /// </summary>
    internal static void PressAnyKeyToContinue()
    {
        const int timeoutSeconds = 10;
        var timeoutText = timeoutSeconds.ToString(CultureInfo.InvariantCulture);
        Logging.InfoWriteLineAndLog("Press any key or wait for auto-continue in " + timeoutText + " seconds.");
        DateTime deadline = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        while (DateTime.UtcNow < deadline)
        {
            if (TryConsumeKeyPress())
            {
                return;
            }

            TimeSpan remaining = deadline - DateTime.UtcNow;
            if (remaining <= TimeSpan.Zero)
            {
                break;
            }

            TimeSpan sleepDuration = remaining > TimeSpan.FromMilliseconds(100) ? TimeSpan.FromMilliseconds(100) : remaining;
            if (sleepDuration > TimeSpan.Zero)
            {
                _sleepProvider.Sleep(sleepDuration);
            }
        }

        if (!TryConsumeKeyPress())
        {
            Logging.InfoWriteLineAndLog("No input detected. Continuing automatically.");
        }
    }

    private static bool TryConsumeKeyPress()
    {
        try
        {
            // Redirected input, or a console that cannot be queried, is treated as no key pressed.
            if (!Console.IsInputRedirected && Console.KeyAvailable)
            {
                Console.ReadKey(intercept: true);
                return true;
            }
        }
        catch (Exception ex) when (ex is InvalidOperationException or IOException)
        {
            Logging.Debug(ex);
        }

        return false;
    }

    /// <summary>
    /// Only the file name differs by platform. Any platform other than Windows, Linux or macOS
    /// throws instead of guessing a name.
    /// </summary>
    private static string GetUIExecutablePath(string installationFolder)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return Path.Combine(installationFolder, "EvvaZaGUI.exe");
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            return Path.Combine(installationFolder, "EvvaZaGUI");
        }

        throw new PlatformNotSupportedException("Operating system not supported for update.");
    }

    /// <summary>
    /// The CLI executable name is chosen by the same platform rules as the GUI path.
    /// </summary>
    private static string GetCLIExecutablePath(string installationFolder)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return Path.Combine(installationFolder, "EvvaZaCLI.exe");
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            return Path.Combine(installationFolder, "EvvaZaCLI");
        }

        throw new PlatformNotSupportedException("Operating system not supported for update.");
    }

    private static void AttemptToRestartWithAdminRights(string[] args)
    {
        // The executable path and folder are looked up again here, with the same null checks as in
        // ExecuteUpdate.
        var currentApplicationExecutablePath = UpdateHelper.CurrentApplicationExecutablePath;
        if (currentApplicationExecutablePath == null)
            throw new NullReferenceException(nameof(currentApplicationExecutablePath));

        var installationFolder = Path.GetDirectoryName(currentApplicationExecutablePath);
        if (installationFolder == null)
            throw new NullReferenceException(nameof(installationFolder));

        // The tool is relaunched as "sudo <path> <args>", or elevated through the shell on
        // Windows. The arguments are passed as a list, so spaces inside them survive without
        // quoting.
        ProcessStartInfo startInfo;
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // On Windows the runas verb needs shell execution. The working directory is set so the
            // elevated copy starts in the installation folder.
            startInfo = new ProcessStartInfo
            {
                FileName = currentApplicationExecutablePath,
                WorkingDirectory = installationFolder,
                UseShellExecute = true,
                Verb = "runas"
            };
        }
        else
        {
            // Everywhere else the tool is started through sudo without a shell. It inherits this
            // process's working directory.
            startInfo = new ProcessStartInfo
            {
                FileName = "sudo",
                UseShellExecute = false
            };
            startInfo.ArgumentList.Add(currentApplicationExecutablePath);
        }
        CommandLineArgumentHelper.AddArguments(startInfo, args);

        try
        {
            // The elevated process is started but not awaited. The caller exits right afterwards,
            // so its outcome is never seen here.
            Process.Start(startInfo);
            Logging.InfoWriteLineAndLog("Restarting with administrator rights...");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            throw new Exception($"Failed to restart with administrator rights: {ex}");
        }
    }

    private static bool IsRunningAsRoot()
    {
        // An effective user id of 0 means root, which counts as elevated even when the real user
        // differs.
        return geteuid() == 0;
    }

    /// <summary>
    /// Checks if the application is running with the necessary administrator or root privileges.
    /// </summary>
    /// <returns>True if the application has the necessary administrator or root privileges; otherwise, false.</returns>
    private static bool CheckForAdminOrRootRights()
    {
        // The current Windows identity is disposed after the role check. Other platforms rely on
        // the effective user id.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            using var identity = WindowsIdentity.GetCurrent();
            return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }

        return IsRunningAsRoot();
    }
}
