/*
 * Static helpers for the updater: the entry assembly's file version, the current executable path,
 * a background thread starter, a cached per-user working folder, a writability probe and date
 * parsing with a culture fallback. WorkingDirectoryPath calls IsDirectoryWritable on the
 * application data folder before it builds, creates and caches the EvvaZa subfolder there, so
 * later reads return the cached path without probing again.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace EvvaZa.Update;

public static class UpdateHelper
{
    public const string LogFileName = "EvvaZa.log.xml";

    public const string AppDataSubFolder = "EvvaZa";
    /// <summary>
    /// Cached result of WorkingDirectoryPath; it stays null until the writability check has passed.
    /// </summary>
    private static string? workingDirectoryPath;

    public static string Version =>
        Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? "-";

    public static string? CurrentApplicationExecutablePath => Process.GetCurrentProcess()?.MainModule?.FileName;

    public static string ApplicationDataDirectory => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

    /// <summary>
    /// The thread runs at Lowest priority unless the caller passes another ThreadPriority; the
    /// started thread is returned so the caller can join it.
    /// </summary>
    public static Thread StartThread(Action action, ThreadPriority threadPriority = ThreadPriority.Lowest)
    {
        var thread =
            new Thread(new ThreadStart(action.Invoke))
            {
                Priority = threadPriority,
            };
        thread.Start();
        return thread;
    }

    public static string WorkingDirectoryPath
    {
        get
        {
            if (workingDirectoryPath != null)
            {
                return workingDirectoryPath;
            }

            // Determine which parts of the local application directory should be used
            if (!IsDirectoryWritable(ApplicationDataDirectory))
            {
                // Nothing is cached on this path, so the next read probes again.
                throw new IOException("Did not find a useable working directory path.");
            }

            workingDirectoryPath =
                Path.Combine(
                    ApplicationDataDirectory,
                    AppDataSubFolder);
            if (!Directory.Exists(workingDirectoryPath))
            {
                Directory.CreateDirectory(workingDirectoryPath);
            }

            return workingDirectoryPath;
        }
    }

    public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
    {
        try
        {
            // Creating a randomly named file with DeleteOnClose proves write access without
            // leaving a file behind; any exception, such as a missing directory or denied access,
            // counts as not writable.
            using (File.Create(
                       Path.Combine(
                           dirPath,
                           Path.GetRandomFileName()),
                       1,
                       FileOptions.DeleteOnClose))
            {
            }

            return true;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            if (throwIfFails)
            {
                // The bare throw keeps the original exception and stack trace.
                throw;
            }

            return false;
        }
    }

    public static DateTime? TryParseDateTime(string data)
    {
        try
        {
            // The current culture is tried first; a FormatException there falls back to the
            // invariant culture, and a second FormatException reaches the caller instead of
            // producing null.
            return DateTime.Parse(data, CultureInfo.CurrentCulture);
        }
        catch (FormatException exception)
        {
            Logging.Debug(exception);
            return DateTime.Parse(data, CultureInfo.InvariantCulture);
        }
    }
}
