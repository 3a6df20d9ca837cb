using System.Diagnostics;

namespace EvvaZa.Update;

/// <summary>Reads the running processes of this machine.</summary>
public sealed class RuntimeProcessInspector : IProcessInspector
{
    public IReadOnlyList<ProcessSnapshot> GetProcesses(string processName)
    {
        var snapshots = new List<ProcessSnapshot>();
        foreach (var process in Process.GetProcessesByName(processName))
        {
            using (process)
            {
                snapshots.Add(new ProcessSnapshot(process.Id, process.ProcessName, GetExecutablePath(process))
                {
                    HasExited = HasExited(process),
                });
            }
        }

        return snapshots;
    }

    private static string GetExecutablePath(Process process)
    {
        try
        {
            return process.MainModule?.FileName ?? string.Empty;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// A process whose state cannot be read counts as exited.
    /// </summary>
    private static bool HasExited(Process process)
    {
        try
        {
            return process.HasExited;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return true;
        }
    }
}
