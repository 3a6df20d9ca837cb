/*
 * Replaces the file of a running AppImage with a downloaded package and prepares processes that
 * will be restarted from it. Install copies the package into a hidden temporary file beside the
 * target, flushes it to disk, gives it the old file's Unix mode plus read, write and execute bits,
 * then moves it over the target; on any failure it deletes the temporary file and rethrows.
 * DetachRestartedProcessesFromOldMount moves the current directory to the AppImage's folder and,
 * on Linux, marks inherited descriptors close-on-exec. RedirectRestart rewrites a ProcessInfo so
 * the restart launches the AppImage path.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using EvvaZa.Core;

namespace EvvaZa.Update
{
    internal static class AppImagePackageInstaller
    {
        private const string TemporaryFileSuffix = ".update";
        private const string LinuxFileDescriptorDirectory = "/proc/self/fd";
        /// <summary>
        /// These are passed to fcntl as its command and argument. Setting the flag makes a
        /// descriptor close when the process executes a new program, so children do not inherit it.
        /// </summary>
        private const int FileDescriptorSetFlagsCommand = 2;
        private const int CloseOnExecFlag = 0x01;

        [DllImport("libc", SetLastError = true)]
        private static extern int fcntl(int fileDescriptor, int command, int argument);

        /// <summary>
        /// A null path means the process is not running from an AppImage, and installation is
        /// refused with an exception.
        /// </summary>
        internal static string ResolveTargetPath(string runningAppImagePath)
        {
            return runningAppImagePath ?? throw new InvalidOperationException(
                "An AppImage update package can only be installed from a running AppImage.");
        }

        internal static void Install(string packagePath, string appImagePath)
        {
            var appImageDirectory = Path.GetDirectoryName(appImagePath) ??
                                     throw new InvalidOperationException(
                                         "The folder of the AppImage could not be determined: " + appImagePath);
            // For /opt/app/Tool.AppImage this gives /opt/app/.Tool.AppImage.update. Keeping it in
            // the same folder lets the final Move be a rename within one file system.
            var temporaryPath = Path.Combine(
                appImageDirectory,
                "." + Path.GetFileName(appImagePath) + TemporaryFileSuffix);

            try
            {
                using (var source = new FileStream(packagePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var target = new FileStream(temporaryPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    source.CopyTo(target);
                    // Flush(true) pushes the copied bytes to the disk before the rename, so a
                    // crash cannot leave an incomplete file under the AppImage's name.
                    target.Flush(true);
                }

                if (!OperatingSystem.IsWindows())
                {
                    // The mode is read from the existing AppImage and widened: a 0644 file becomes
                    // 0755. If the target does not exist this throws, and the catch below removes
                    // the temporary file.
                    var permissions = File.GetUnixFileMode(appImagePath);
                    permissions |= UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute |
                                   UnixFileMode.GroupExecute | UnixFileMode.OtherExecute;
                    File.SetUnixFileMode(temporaryPath, permissions);
                }

                // overwrite: true replaces the existing directory entry in one move instead of
                // deleting it first.
                File.Move(temporaryPath, appImagePath, overwrite: true);
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                TryDeleteTemporaryFile(temporaryPath);
                // A bare throw rethrows the original exception with its stack trace after the
                // cleanup.
                throw;
            }
        }

        /// <summary>
        /// Every failure is logged as a warning rather than thrown, so the restart continues even
        /// if detaching fails. The directory change happens on every platform; the descriptor step
        /// runs only on Linux.
        /// </summary>
        internal static void DetachRestartedProcessesFromOldMount(string appImagePath)
        {
            try
            {
                var workingDirectory = Path.GetDirectoryName(appImagePath);
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    Directory.SetCurrentDirectory(workingDirectory);
                }

                if (!OperatingSystem.IsLinux())
                {
                    return;
                }

                // Each entry under /proc/self/fd is named by a descriptor number.
                // NumberStyles.None rejects signs and spaces, and descriptors 0 to 2 (standard
                // input, output and error) are left inheritable.
                foreach (var entry in Directory.GetFileSystemEntries(LinuxFileDescriptorDirectory))
                {
                    if (int.TryParse(Path.GetFileName(entry), NumberStyles.None, CultureInfo.InvariantCulture,
                            out var fileDescriptor) && fileDescriptor > 2)
                    {
                        fcntl(fileDescriptor, FileDescriptorSetFlagsCommand, CloseOnExecFlag);
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                Logging.InfoWriteLineAndLog(
                    "Warning: Restarted processes could not be detached from the old AppImage mount: " + exception);
            }
        }

        internal static void RedirectRestart(ProcessInfo processInfo, string appImagePath)
        {
            // The arguments are rebuilt by AppImageHelper from the old process name and arguments
            // before the path changes. The working directory becomes the AppImage's folder, or an
            // empty string when there is none.
            processInfo.Arguments = AppImageHelper.BuildArguments(processInfo.ProcessName, processInfo.Arguments);
            processInfo.ExecutablePath = appImagePath;
            processInfo.WorkingDirectory = Path.GetDirectoryName(appImagePath) ?? string.Empty;
        }

        private static void TryDeleteTemporaryFile(string temporaryPath)
        {
            try
            {
                if (File.Exists(temporaryPath))
                {
                    File.Delete(temporaryPath);
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                Logging.InfoWriteLineAndLog(
                    $"Warning: Failed to delete temporary update file {temporaryPath}: {exception}");
            }
        }
    }
}
