/*
 * Detects whether this process runs from a mounted AppImage on Linux, and builds launch arguments
 * for starting bundled executables through it. The image path is read from APPIMAGE and APPDIR,
 * and is accepted only when the application directory lies inside APPDIR. The non-replaceable
 * check then tests whether the image's folder is writable. Executable names map to selector words
 * passed after --app, and unknown names throw.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace EvvaZa.Core;

public static class AppImageHelper
{
    public const string ApplicationSelectorArgument = "--app";
    public const string PackageFileExtension = ".AppImage";

    private const string AppImageEnvironmentVariable = "APPIMAGE";
    private const string AppDirEnvironmentVariable = "APPDIR";

    /// <summary>
    /// Matches everything up to and including a ".mount_&lt;suffix&gt;/" segment, so
    /// "/tmp/.mount_AbC1/usr/bin/x" becomes "/.mount/usr/bin/x".
    /// </summary>
    private static readonly Regex MountPrefixRegex = new("^.*/\\.mount_[^/]+/", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static string? RunningAppImagePath => GetRunningAppImagePath(Environment.GetEnvironmentVariable, OperatingSystem.IsLinux(), CoreHelper.CurrentApplicationDirectory);

    public static bool IsRunningFromNonReplaceableAppImage
    {
        get
        {
            string? appImagePath = RunningAppImagePath;

            // False when no image path is found; true only when the image's folder is not
            // writable.
            return appImagePath is not null && !CoreHelper.IsDirectoryWritable(Path.GetDirectoryName(appImagePath), createRandomFile: false);
        }
    }

    internal static string? GetRunningAppImagePath(Func<string, string?> environmentReader, bool isLinux, string applicationDirectory)
    {
        if (!isLinux)
            return null;

        string? appImagePath = environmentReader(AppImageEnvironmentVariable);
        string? appDirectory = environmentReader(AppDirEnvironmentVariable);

        // Either variable missing, a relative APPIMAGE, or a nonexistent file means no AppImage is
        // reported.
        if (string.IsNullOrWhiteSpace(appImagePath)
            || string.IsNullOrWhiteSpace(appDirectory)
            || !Path.IsPathRooted(appImagePath)
            || !File.Exists(appImagePath))
            return null;

        // The appended separator stops "/opt/app" from matching "/opt/apple"; "/opt/app/" and
        // "/opt/app" both become "/opt/app/".
        string appDirectoryPrefix = Path.TrimEndingDirectorySeparator(Path.GetFullPath(appDirectory)) + Path.DirectorySeparatorChar;
        string fullApplicationDirectory = Path.GetFullPath(applicationDirectory);

        // Ordinal comparison is case-sensitive, as Linux paths are.
        return fullApplicationDirectory.StartsWith(appDirectoryPrefix, StringComparison.Ordinal) ? appImagePath : null;
    }

    public static bool IsAppImagePackage(string? packagePath) =>
        !string.IsNullOrWhiteSpace(packagePath) && packagePath.EndsWith(PackageFileExtension, StringComparison.OrdinalIgnoreCase);

    public static string GetApplicationSelector(string executableName)
    {
        return executableName switch
        {
            "EvvaZaGUI" => "gui",
            "EvvaZaPlayerGUI" => "player",
            "EvvaZaCLI" => "cli",
            "LordeVoServer" => "web-player",
            "EvvaZaAPIServer" => "api-server",
            "EvvaZaPacemaker" => "pacemaker",
            _ => throw new ArgumentOutOfRangeException(nameof(executableName), executableName, "This executable cannot be started through the AppImage."),
        };
    }

    public static string BuildArguments(string executableName, string? arguments = null)
    {
        string applicationArguments = $"{ApplicationSelectorArgument} {GetApplicationSelector(executableName)}";

        // For example, ("EvvaZaCLI", "-v") gives "--app cli -v", and blank arguments give just
        // "--app cli".
        return string.IsNullOrWhiteSpace(arguments) ? applicationArguments : applicationArguments + " " + arguments;
    }

    public static string NormalizeExecutablePath(string executablePath) => MountPrefixRegex.Replace(executablePath, "/.mount/");
}
