using System.Diagnostics;
using EvvaZa.Core;

namespace EvvaZa;

/// <summary>
/// Provides helpers for waiting until asynchronous process output handlers have finished processing captured output.
/// </summary>
public static class ProcessOutputCompletion
{
    /// <summary>
    /// Gets the default timeout used when waiting for process output handlers to finish processing.
    /// </summary>
    public const int DefaultTimeoutMilliseconds = 5000;

    /// <summary>
    /// Waits for asynchronous output handlers to finish processing output for a process that has already exited.
    /// </summary>
    /// <param name="process">The process whose output handlers should be waited for.</param>
    /// <param name="timeoutMilliseconds">The maximum number of milliseconds to wait.</param>
    /// <returns><see langword="true"/> when both output handlers finish within the timeout; otherwise <see langword="false"/>.</returns>
    public static bool WaitForOutputCompletion(Process process, int timeoutMilliseconds = DefaultTimeoutMilliseconds)
    {
        ArgumentNullException.ThrowIfNull(process);

        try
        {
            // The parameterless WaitForExit also waits for redirected output and error streams to
            // reach end of file, so it runs on a worker task to bound it by the timeout.
            if (Task.Run(() => process.WaitForExit()).Wait(timeoutMilliseconds))
                return true;

            // On timeout the worker task keeps running; only the caller stops waiting.
            Logging.Warning($"Process output did not complete within {timeoutMilliseconds.ToStringInvariant()} ms after the process exited.");
            return false;
        }
        catch (Exception ex)
        {
            // Any failure is logged and reported as false rather than thrown.
            Logging.Debug(ex);
            Logging.Warning($"Waiting for process output completion failed: {ex}");
            return false;
        }
    }
}
