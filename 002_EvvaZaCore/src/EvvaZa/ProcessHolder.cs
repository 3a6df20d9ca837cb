using System;
using System.Diagnostics;
using EvvaZa.Core;

namespace EvvaZa
{
    /// <summary>
    /// Holds a reference to a process and provides safe cleanup.
    /// </summary>
    public class ProcessHolder : IProcessHolder
    {
        private readonly Process _process;
        private bool _hasExitedErrorLogged;

        public ProcessHolder(Process process)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
            ProcessHolderManager.ProcessHolders.Add(this);
        }

        public void Kill()
        {
            try
            {
                if (!_process.HasExited)
                {
                    try
                    {
                        _process.Kill(entireProcessTree: true);
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        _process.Kill();
                    }

                    // Remove from global sub-process PID list if present
                    GlobalShelf.TryGetFromShelf<EvvaZa.Core.IAppRuntime>()?.Configuration.SubProcessPIDs.Remove(_process.Id);
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Error killing process: {ex}");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated process has exited.
        /// </summary>
        public bool HasExited
        {
            get
            {
                try
                {
                    return _process.HasExited;
                }
                catch (InvalidOperationException ex)
                {
                    Logging.Debug(ex);
                    // The process handles for this instance are already closed
                    LogHasExitedFailure(ex);
                    return true; // Assume process has exited if associated process is missing
                }
            }
        }

        /// <summary>
        /// Gets the value that the associated process specified when it terminated, or throws an error if the process has not exited.
        /// </summary>
        public int ExitCode
        {
            get
            {
                if (!_process.HasExited)
                {
                    throw new InvalidOperationException("Process has not exited yet.");
                }
                return _process.ExitCode;
            }
        }

        /// <summary>
        /// Waits up to the specified number of milliseconds for the process to exit.
        /// </summary>
        public bool WaitForExit(int milliseconds)
        {
            return _process.WaitForExit(milliseconds);
        }

        /// <summary>
        /// Gets the underlying Process instance.
        /// </summary>
        public Process Process => _process;

        public ProcessStartInfo StartInfo { get => _process.StartInfo; set => _process.StartInfo = value; }

        public void Dispose()
        {
            Kill();
            _process?.Dispose();
        }

        /// <summary>
        /// Public method to start a process.
        /// </summary>
        public bool Start()
        {
            if (!_process.Start())
            {
                return false;
            }

            try
            {
                if (!_process.HasExited)
                {
                    _process.PriorityClass = ProcessPriorityClass.BelowNormal;
                    Logging.Debug($"Set process priority to BelowNormal for PID {_process.Id}");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"Could not set process priority to BelowNormal for PID {_process.Id}: {ex}");
            }

            // Store PID in global configuration so it gets killed with app shutdown
            GlobalShelf.TryGetFromShelf<EvvaZa.Core.IAppRuntime>()?.Configuration.SubProcessPIDs.Add(_process.Id);

            return true;
        }

        private void LogHasExitedFailure(Exception ex)
        {
            if (_hasExitedErrorLogged)
            {
                return;
            }

            _hasExitedErrorLogged = true;
            Logging.Warning($"ProcessHolder.HasExited - Process handle not available: {ex}");
        }
    }
}
