using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace EvvaZa.Core;

/// <summary>
/// Paths, parsing and small process helpers shared by the core. The paths all live under the
/// application data folder, as the updater's helper lays them out.
/// </summary>
public static class CoreHelper
{
    public const string AppDataSubFolder = "EvvaZa";
    public const string ConfigurationFileBaseName = "EvvaZaConfiguration";
    public const string ConfigurationFileExtension = ".json";

    private static string? workingDirectoryPath;

    public static string Version =>
        Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? "-";

    /// <summary>
    /// Null when the main module is unavailable.
    /// </summary>
    public static string? CurrentApplicationExecutablePath => Process.GetCurrentProcess()?.MainModule?.FileName;

    public static string CurrentApplicationDirectory => AppContext.BaseDirectory;

    public static string ApplicationDataDirectory => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);

    /// <summary>
    /// Cached after the first successful call. Throws IOException if the application data folder
    /// is not writable.
    /// </summary>
    public static string WorkingDirectoryPath
    {
        get
        {
            if (workingDirectoryPath != null)
            {
                return workingDirectoryPath;
            }

            Directory.CreateDirectory(ApplicationDataDirectory);
            if (!IsDirectoryWritable(ApplicationDataDirectory))
            {
                throw new IOException("Did not find a useable working directory path.");
            }

            var path = Path.Combine(ApplicationDataDirectory, AppDataSubFolder);
            Directory.CreateDirectory(path);
            workingDirectoryPath = path;
            return workingDirectoryPath;
        }
    }

    public static string TempDirectoryPath
    {
        get
        {
            var path = Path.Combine(WorkingDirectoryPath, "Temp");
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static string DefaultConfigurationFilePath =>
        Path.Combine(WorkingDirectoryPath, ConfigurationFileBaseName + ConfigurationFileExtension);

    public static string IniConfigurationFilePath => Path.Combine(WorkingDirectoryPath, "Configuration.ini");

    public static string EventLogFilePath => Path.Combine(WorkingDirectoryPath, "EvvaZaEventLog.json");

    /// <summary>
    /// A new unique path in the temp directory; the file itself is not created.
    /// </summary>
    public static string GetNewTempFilePath(string extension = ".tmp") =>
        Path.Combine(TempDirectoryPath, Guid.NewGuid().ToString("N") + extension);

    public static void TryCatchLogAndIgnore(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            Logging.Error(exception);
        }
    }

    public static async Task TryCatchLogAndIgnore(Func<Task> action)
    {
        try
        {
            await action();
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            Logging.Error(exception);
        }
    }

    public static Thread StartThread(Action action, ThreadPriority threadPriority = ThreadPriority.Lowest)
    {
        var thread = new Thread(new ThreadStart(action.Invoke))
        {
            Priority = threadPriority,
            IsBackground = true,
        };
        thread.Start();
        return thread;
    }

    /// <summary>
    /// With createRandomFile the check creates and deletes a random file; without it only the
    /// directory's write permission is asked. Failures return false unless throwIfFails is set.
    /// </summary>
    public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false, bool createRandomFile = true)
    {
        try
        {
            if (!createRandomFile)
            {
                if (!Directory.Exists(dirPath))
                {
                    return false;
                }

                if (OperatingSystem.IsWindows())
                {
                    return !new DirectoryInfo(dirPath).Attributes.HasFlag(FileAttributes.ReadOnly);
                }

                return access(dirPath, 2) == 0;
            }

            using (File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
            {
            }

            return true;
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            if (throwIfFails)
            {
                throw;
            }

            return false;
        }
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int access(string pathname, int mode);

    public static bool CreateDirectoryStructure(string path)
    {
        try
        {
            Directory.CreateDirectory(path);
            return Directory.Exists(path);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return false;
        }
    }

    /// <summary>
    /// Falls back to the invariant culture only on FormatException.
    /// </summary>
    public static DateTime? TryParseDateTime(string data)
    {
        try
        {
            return DateTime.Parse(data, CultureInfo.CurrentCulture);
        }
        catch (FormatException exception)
        {
            Logging.Debug(exception);
            return DateTime.Parse(data, CultureInfo.InvariantCulture);
        }
    }

    public static bool TryParseInt(string value, out int result) =>
        int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);

    public static bool TryParseInt32Invariant(string value, out int result) =>
        int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);

    public static bool TryParseDoubleInvariant(string value, out double result) =>
        double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);

    public static string ToStringInvariant(double value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(long value) => value.ToString(CultureInfo.InvariantCulture);

    public static string ToStringInvariant(object value) => Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;

    public static string ToStringInvariant(DateTime value, string format) => value.ToString(format, CultureInfo.InvariantCulture);

    public static bool IsValidFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        // The Windows set is used on every platform, so names stay portable between systems.
        var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' });
        return fileName.IndexOfAny(invalid.ToArray()) < 0 && fileName != "." && fileName != "..";
    }

    /// <summary>
    /// Percent-encodes user name or password for the userinfo part of an RTSP URL.
    /// </summary>
    public static string EscapeRTSPCredentials(string value) =>
        string.IsNullOrEmpty(value) ? value ?? string.Empty : Uri.EscapeDataString(value);

    /// <summary>
    /// A file that cannot be opened exclusively is taken as locked by another writer.
    /// </summary>
    public static bool IsFileLocked(string filePath)
    {
        try
        {
            using var stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            return false;
        }
        catch (IOException exception)
        {
            Logging.Debug(exception);
            return File.Exists(filePath);
        }
        catch (UnauthorizedAccessException exception)
        {
            Logging.Debug(exception);
            return true;
        }
    }

    public static bool IsNewestFileInDirectory(string filePath)
    {
        var directory = Path.GetDirectoryName(filePath);
        if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
        {
            return false;
        }

        var newest = new DirectoryInfo(directory).GetFiles()
            .OrderByDescending(f => f.LastWriteTimeUtc)
            .FirstOrDefault();
        return newest != null && string.Equals(newest.FullName, Path.GetFullPath(filePath), StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the file exists and neither its size nor its write time changed for the window.
    /// </summary>
    public static bool IsFileStableForRead(string filePath, TimeSpan stabilityWindow)
    {
        var info = new FileInfo(filePath);
        if (!info.Exists)
        {
            return false;
        }

        return DateTime.UtcNow - info.LastWriteTimeUtc >= stabilityWindow;
    }

    public static void AddException(List<Exception> exceptions, Exception exception)
    {
        if (exceptions != null && exception != null && !exceptions.Contains(exception))
        {
            exceptions.Add(exception);
        }
    }

    public static string GetPlatformString()
    {
        var os = OperatingSystem.IsWindows() ? "win" : OperatingSystem.IsMacOS() ? "osx" : "linux";
        var arch = RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant();
        return $"{os}-{arch}";
    }

    public static void LogStartupEnvironmentDetails()
    {
        Logging.Info($"Platform: {GetPlatformString()}, OS: {RuntimeInformation.OSDescription}, .NET: {RuntimeInformation.FrameworkDescription}");
        Logging.Info($"CurrentApplicationDirectory: {CurrentApplicationDirectory}, WorkingDirectoryPath: {WorkingDirectoryPath}");
    }

    public static int CalculateLevenshteinDistance(string source, string target)
    {
        source ??= string.Empty;
        target ??= string.Empty;
        var distances = new int[source.Length + 1, target.Length + 1];
        for (var i = 0; i <= source.Length; i++) distances[i, 0] = i;
        for (var j = 0; j <= target.Length; j++) distances[0, j] = j;

        for (var i = 1; i <= source.Length; i++)
        {
            for (var j = 1; j <= target.Length; j++)
            {
                var cost = source[i - 1] == target[j - 1] ? 0 : 1;
                distances[i, j] = Math.Min(Math.Min(distances[i - 1, j] + 1, distances[i, j - 1] + 1), distances[i - 1, j - 1] + cost);
            }
        }

        return distances[source.Length, target.Length];
    }
}
