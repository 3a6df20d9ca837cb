namespace EvvaZa.Update;

/// <summary>The information about a running process, on all operating systems.</summary>
/// <param name="Id">The process id, unique while the process is running.</param>
/// <param name="ProcessName">The process name without the executable file extension.</param>
/// <param name="ExecutablePath">The full executable file path, or an empty string if unknown.</param>
public sealed partial record ProcessSnapshot(
    int Id,
    string ProcessName,
    string ExecutablePath);

/// <summary>Gives access to the running processes.</summary>
public interface IProcessInspector
{
    /// <summary>Gets all processes whose <see cref="ProcessSnapshot.ProcessName" /> matches the given name.</summary>
    IReadOnlyList<ProcessSnapshot> GetProcesses(string processName);
}
