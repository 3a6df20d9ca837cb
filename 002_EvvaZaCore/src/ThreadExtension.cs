using System.Threading;

namespace EvvaZa.Core
{

    public static class ThreadExtension
    {
        /// <summary>
        /// The value is compared for exact equality, so combined states such as a background thread
        /// that is also sleeping return false.
        /// </summary>
        public static bool IsRunningOrWaiting(this Thread thread) => thread.ThreadState == ThreadState.Running || thread.ThreadState == ThreadState.WaitSleepJoin;
    }

}
