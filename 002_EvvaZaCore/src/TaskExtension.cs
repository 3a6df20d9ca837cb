/*
 * Reports whether a task is still running or in any waiting status; Created, faulted, canceled and
 * completed tasks return false.
 */
using System.Threading.Tasks;

namespace EvvaZa.Core
{

    public static class TaskExtension
    {
        public static bool IsRunningOrWaiting(this Task task) =>
            task.Status == TaskStatus.Running ||
            task.Status == TaskStatus.WaitingForActivation ||
            task.Status == TaskStatus.WaitingForChildrenToComplete ||
            task.Status == TaskStatus.WaitingToRun;
    }

}
