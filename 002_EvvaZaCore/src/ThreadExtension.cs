using System.Threading;

namespace EvvaZa.Core
{

    public static class ThreadExtension
    {
        /// <summary>
        /// The Background flag is masked out before the comparison, so a background thread that is
        /// running or sleeping counts as well.
        /// </summary>
        public static bool IsRunningOrWaiting(this Thread thread) => (thread.ThreadState & ~ThreadState.Background) is ThreadState.Running or ThreadState.WaitSleepJoin;
    }

}
