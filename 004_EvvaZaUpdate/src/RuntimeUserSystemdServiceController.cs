using System.ComponentModel;
using System.Diagnostics;

namespace EvvaZa.Update;

/// <summary>
/// Runs "systemctl --user" for the current user's services.
/// </summary>
public sealed class RuntimeUserSystemdServiceController : IUserSystemdServiceController
{
    /// <summary>
    /// "is-active" exits with 0 only for an active unit; without a user bus it exits non-zero, and
    /// without systemctl no user service can be active.
    /// </summary>
    public bool IsActive(string serviceName)
    {
        try
        {
            return RunSystemctl("is-active", serviceName) == 0;
        }
        catch (Win32Exception ex)
        {
            Logging.Debug(ex);
            return false;
        }
    }

    public void Stop(string serviceName) => RunSystemctlOrThrow("stop", serviceName);

    public void Start(string serviceName) => RunSystemctlOrThrow("start", serviceName);

    private static void RunSystemctlOrThrow(string command, string serviceName)
    {
        var exitCode = RunSystemctl(command, serviceName);
        if (exitCode != 0)
        {
            throw new InvalidOperationException($"systemctl --user {command} {serviceName} exited with code {exitCode}.");
        }
    }

    private static int RunSystemctl(string command, string serviceName)
    {
        var startInfo = new ProcessStartInfo("systemctl")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        startInfo.ArgumentList.Add("--user");
        startInfo.ArgumentList.Add(command);
        startInfo.ArgumentList.Add(serviceName);
        using var process = Process.Start(startInfo)!;
        process.StandardOutput.ReadToEnd();
        process.StandardError.ReadToEnd();
        process.WaitForExit();
        return process.ExitCode;
    }
}
