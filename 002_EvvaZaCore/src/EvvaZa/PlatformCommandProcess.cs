/*
 * Wraps an IProcessHolder as an IPlatformCommandProcess: the underlying Process's redirected
 * output and error lines are re-raised as string events, and start, wait, kill, exit state and
 * disposal go straight to the holder. The adapter builds each instance from a ProcessStartInfo
 * through ProcessHolderManager.CreateProcess. Callers subscribe to the events, call Start, then
 * call BeginOutputReadLine and BeginErrorReadLine before any lines arrive.
 */
using System;
using System.Diagnostics;
using EvvaZa.Core;

namespace EvvaZa
{
    public sealed class PlatformCommandProcess : IPlatformCommandProcess
    {
        private readonly IProcessHolder _processHolder;

        public event Action<string?>? OutputDataReceived;
        public event Action<string?>? ErrorDataReceived;

        public PlatformCommandProcess(IProcessHolder processHolder)
        {
            _processHolder = processHolder;
            // The handlers are attached once, at construction, so lines read before a consumer
            // subscribes are dropped. A null Data value, which Process reports when a stream
            // closes, is passed on unchanged.
            _processHolder.Process.OutputDataReceived += (_, eventArgs) => OutputDataReceived?.Invoke(eventArgs.Data);
            _processHolder.Process.ErrorDataReceived += (_, eventArgs) => ErrorDataReceived?.Invoke(eventArgs.Data);
        }

        public bool HasExited => _processHolder.HasExited;
        public int ExitCode => _processHolder.ExitCode;

        public bool Start() => _processHolder.Start();

        public void BeginOutputReadLine() => _processHolder.Process.BeginOutputReadLine();

        public void BeginErrorReadLine() => _processHolder.Process.BeginErrorReadLine();

        public bool WaitForExit(int milliseconds) => _processHolder.WaitForExit(milliseconds);

        public void Kill() => _processHolder.Kill();

        public void Dispose() => _processHolder.Dispose();
    }

    public sealed class PlatformCommandProcessAdapter : IPlatformCommandProcessAdapter
    {
        public IPlatformCommandProcess Create(ProcessStartInfo startInfo)
        {
            return new PlatformCommandProcess(ProcessHolderManager.CreateProcess(startInfo));
        }
    }
}
