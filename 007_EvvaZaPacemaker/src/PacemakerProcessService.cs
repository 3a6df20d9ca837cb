using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EvvaZa.Pacemaker
{
    /// <summary>
    /// Looks for the watched program by process name and starts it as "EvvaZaCLI daemon start"
    /// from the pacemaker's own folder.
    /// </summary>
    public class PacemakerProcessService : IPacemakerProcessService
    {
        internal const string CliProcessName = "EvvaZaCLI";
        private readonly IPacemakerProcessAdapter _processAdapter;
        /// <summary>
        /// Kept so that redirected output goes on being read while the child runs.
        /// </summary>
        private IPacemakerProcess? _startedProcess;

        public PacemakerProcessService() : this(new PacemakerProcessAdapter())
        {
        }

        internal PacemakerProcessService(IPacemakerProcessAdapter processAdapter)
        {
            _processAdapter = processAdapter;
        }

        public bool IsProcessRunning(string processName)
        {
            var processes = _processAdapter.GetProcessesByName(processName);
            try
            {
                return processes.Any(process => !process.HasExited);
            }
            finally
            {
                foreach (var process in processes)
                {
                    process.Dispose();
                }
            }
        }

        public bool RestartProcess(PacemakerConfiguration config)
        {
            var executablePath = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? CliProcessName + ".exe" : CliProcessName);
            var redirect = config.IsChildProcessOutputRedirectionEnabled;
            var startInfo = new ProcessStartInfo(executablePath, "daemon start")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = redirect,
                RedirectStandardError = redirect,
            };

            try
            {
                Logging.Info($"Starting {executablePath} daemon start");
                var process = _processAdapter.Start(startInfo);
                if (process == null)
                {
                    Logging.Error($"{CliProcessName} could not be started");
                    return false;
                }

                if (redirect)
                {
                    process.BeginOutputReadLine(line => Logging.Info($"[{CliProcessName}] {line}"));
                    process.BeginErrorReadLine(line => Logging.Warning($"[{CliProcessName}] {line}"));
                }

                Logging.Info($"Started {CliProcessName} (PID: {process.Id})");
                _startedProcess?.Dispose();
                _startedProcess = process;
                return true;
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                Logging.Error($"Failed to start {CliProcessName}: {exception.Message}");
                return false;
            }
        }
    }

    internal class PacemakerProcessAdapter : IPacemakerProcessAdapter
    {
        public IPacemakerProcess[] GetProcessesByName(string processName) =>
            Process.GetProcessesByName(processName).Select(process => (IPacemakerProcess)new PacemakerProcess(process)).ToArray();

        public IPacemakerProcess? Start(ProcessStartInfo startInfo)
        {
            var process = Process.Start(startInfo);
            return process == null ? null : new PacemakerProcess(process);
        }
    }

    internal sealed class PacemakerProcess : IPacemakerProcess
    {
        private readonly Process _process;

        public PacemakerProcess(Process process)
        {
            _process = process;
        }

        public int Id => _process.Id;
        public DateTime StartTime => _process.StartTime;
        public bool HasExited => _process.HasExited;
        public int ExitCode => _process.ExitCode;

        public void BeginOutputReadLine(Action<string> onLine)
        {
            _process.OutputDataReceived += (_, e) => { if (e.Data != null) onLine(e.Data); };
            _process.BeginOutputReadLine();
        }

        public void BeginErrorReadLine(Action<string> onLine)
        {
            _process.ErrorDataReceived += (_, e) => { if (e.Data != null) onLine(e.Data); };
            _process.BeginErrorReadLine();
        }

        public void Dispose() => _process.Dispose();
    }
}
