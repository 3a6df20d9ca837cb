using System.Diagnostics;

namespace EvvaZa.Core;

/// <summary>
/// What is needed to start a running program again after it was stopped: its executable, its
/// arguments and its working directory. The arguments and the working directory are read from
/// /proc on Linux; elsewhere the program restarts without arguments from its own folder.
/// </summary>
public class ProcessInfo
{
    public int ProcessId { get; set; }
    public string ProcessName { get; set; } = string.Empty;
    public string ExecutablePath { get; set; } = string.Empty;
    public string Arguments { get; set; } = string.Empty;
    public string WorkingDirectory { get; set; } = string.Empty;

    /// <summary>
    /// Captures the first running process with this name whose executable path can be read;
    /// null when there is none.
    /// </summary>
    public static ProcessInfo? CaptureProcessInfo(string processName)
    {
        foreach (var process in Process.GetProcessesByName(processName))
        {
            using (process)
            {
                try
                {
                    var executablePath = process.MainModule?.FileName;
                    if (string.IsNullOrEmpty(executablePath) || process.HasExited)
                    {
                        continue;
                    }

                    var info = new ProcessInfo
                    {
                        ProcessId = process.Id,
                        ProcessName = process.ProcessName,
                        ExecutablePath = executablePath,
                        WorkingDirectory = Path.GetDirectoryName(executablePath) ?? string.Empty,
                    };
                    if (OperatingSystem.IsLinux())
                    {
                        // cmdline holds the arguments NUL-separated, the first being the program.
                        var commandLine = File.ReadAllText($"/proc/{process.Id}/cmdline").TrimEnd('\0').Split('\0');
                        info.Arguments = string.Join(" ", commandLine.Skip(1).Select(QuoteArgument));
                        info.WorkingDirectory = new DirectoryInfo($"/proc/{process.Id}/cwd").LinkTarget ?? info.WorkingDirectory;
                    }

                    return info;
                }
                catch (Exception ex)
                {
                    // A process that exited meanwhile or belongs to another user is skipped.
                    Logging.Debug(ex);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Starts the captured executable again; false when no process could be started.
    /// </summary>
    public bool RestartProcess()
    {
        try
        {
            using var process = Process.Start(new ProcessStartInfo
            {
                FileName = ExecutablePath,
                Arguments = Arguments,
                WorkingDirectory = WorkingDirectory,
                UseShellExecute = true,
            });
            return process != null;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return false;
        }
    }

    private static string QuoteArgument(string argument) =>
        argument.Length > 0 && !argument.Any(c => char.IsWhiteSpace(c) || c == '"')
            ? argument
            : "\"" + argument.Replace("\"", "\\\"") + "\"";
}
