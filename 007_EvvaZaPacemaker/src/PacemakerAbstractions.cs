using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Pacemaker
{
    /// <summary>
    /// Wraps process lookup and start so the monitoring logic can work with IPacemakerProcess
    /// rather than the concrete Process type.
    /// </summary>
    internal interface IPacemakerProcessAdapter
    {
        IPacemakerProcess[] GetProcessesByName(string processName);
        /// <summary>
        /// Nullable because starting a process may return no process object.
        /// </summary>
        IPacemakerProcess? Start(ProcessStartInfo startInfo);
    }

    internal interface IPacemakerProcess : IDisposable
    {
        int Id { get; }
        DateTime StartTime { get; }
        bool HasExited { get; }
        int ExitCode { get; }
        /// <summary>
        /// Each callback is invoked once per line of child output.
        /// </summary>
        void BeginOutputReadLine(Action<string> onLine);
        void BeginErrorReadLine(Action<string> onLine);
    }

    public interface IPacemakerDelayProvider
    {
        Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken);
    }

    public interface IPacemakerProcessService
    {
        bool IsProcessRunning(string processName);
        bool RestartProcess(PacemakerConfiguration config);
    }
}
