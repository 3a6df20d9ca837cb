/*
 * Keeps a process-wide, thread-safe bag of process holders that CreateProcess fills and
 * KillAndClearAllProcessHolders empties. Callers can query the bag by operating-system process id.
 * Every per-holder failure while querying or killing is logged and skipped, so one bad holder does
 * not stop the rest.
 */
using System.Collections.Concurrent;
using System.Diagnostics;

namespace EvvaZa.Core
{
    public static class ProcessHolderManager
    {
        public static ConcurrentBag<IProcessHolder> ProcessHolders { get; } = new ConcurrentBag<IProcessHolder>();

        public static bool ContainsProcess(int processId)
        {
            // A holder whose Process has no id yet, for example one created here but not started,
            // throws when Id is read; that exception is logged and the search moves on.
            foreach (var processHolder in ProcessHolders)
            {
                try
                {
                    if (processHolder != null && processHolder.Process.Id == processId)
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Process might have exited
                    Logging.Debug(ex);
                }
                catch (ArgumentException ex)
                {
                    // Process might have exited
                    Logging.Debug(ex);
                }
            }
            // Also the result for an empty bag.
            return false;
        }

        public static void KillAndClearAllProcessHolders()
        {
            Logging.Debug($"ProcessHolderManager.KillAndClearAllProcessHolders started - Current process holders count: {ProcessHolders.Count}", "KillAndClearAllProcessHolders");

            var killedCount = 0;
            var errorCount = 0;

            foreach (var processHolder in ProcessHolders)
            {
                try
                {
                    Logging.Debug($"ProcessHolderManager.KillAndClearAllProcessHolders - Killing process holder: {processHolder?.GetHashCode()}", "KillAndClearAllProcessHolders");
                    // A null entry is skipped by the null-conditional call but still counted as
                    // killed.
                    processHolder?.Kill();
                    killedCount++;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    errorCount++;
                    Logging.Debug($"ProcessHolderManager.KillAndClearAllProcessHolders - Error killing process holder: {ex.GetType().Name} - {ex}", "KillAndClearAllProcessHolders");
                }
            }

            // The bag is cleared whether or not each kill succeeded, so holders whose kill failed
            // are no longer tracked.
            ProcessHolders.Clear();
            Logging.Debug($"ProcessHolderManager.KillAndClearAllProcessHolders completed - Killed: {killedCount}, Errors: {errorCount}, Cleared all from collection", "KillAndClearAllProcessHolders");
        }

        public static IProcessHolder CreateProcess(ProcessStartInfo? processStartInfo = null)
        {
            Logging.Debug($"ProcessHolderManager.CreateProcess started - ProcessStartInfo provided: {processStartInfo != null}", "CreateProcess");

            if (processStartInfo != null)
            {
                Logging.Debug($"ProcessHolderManager.CreateProcess - ProcessStartInfo: FileName='{processStartInfo.FileName}', Arguments='{processStartInfo.Arguments}', WorkingDirectory='{processStartInfo.WorkingDirectory}'", "CreateProcess");
            }

            // The process is created but never started in this method.
            var newProcess = new Process();

            if (processStartInfo != null)
            {
                // Without a start info, the process keeps its default empty StartInfo.
                newProcess.StartInfo = processStartInfo;
                Logging.Debug($"ProcessHolderManager.CreateProcess - Applied ProcessStartInfo to process", "CreateProcess");
            }

            var processHolder = new ProcessHolder(newProcess);
            Logging.Debug($"ProcessHolderManager.CreateProcess - Created ProcessHolder: {processHolder.GetHashCode()}", "CreateProcess");

            // Contains relies on ProcessHolder's equality; the new holder is added unless that
            // equality matches an existing entry.
            if (!ProcessHolders.Contains(processHolder))
            {
                ProcessHolders.Add(processHolder);
                Logging.Debug($"ProcessHolderManager.CreateProcess - Added to collection, total count: {ProcessHolders.Count}", "CreateProcess");
            }
            else
            {
                Logging.Debug($"ProcessHolderManager.CreateProcess - ProcessHolder already exists in collection", "CreateProcess");
            }

            Logging.Debug($"ProcessHolderManager.CreateProcess completed - Returning ProcessHolder: {processHolder.GetHashCode()}", "CreateProcess");
            // The holder is returned whether or not it was added to the bag.
            return processHolder;
        }
    }
}
