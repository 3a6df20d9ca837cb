/*
 * Wraps Avalonia's UI-thread dispatcher so that every access check, job run, post and invocation
 * can write a debug log line tagged with the calling member, file and line. Each public method
 * settles on a priority, optionally logs through BuildDispatcherMessage and then forwards to
 * Dispatcher.UIThread. The priority is Background for RunInDispatcher and Default for the other
 * posting and invoking methods. The methods differ in how they treat a missing dispatcher:
 * CheckAccess reports no access, RunJobs does nothing, TryPost returns false, and Post and the
 * InvokeAsync overloads throw InvalidOperationException. No state is kept, and every call reads
 * Dispatcher.UIThread again.
 */
using Avalonia.Threading;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// True when Avalonia exposes a UI dispatcher; it does not say whether the current thread
        /// is the UI thread.
        /// </summary>
        public static bool HasUIThread => Dispatcher.UIThread != null;

        /// <summary>
        /// Returns true only when a UI dispatcher exists and the calling thread owns it; the
        /// caller-info parameters are filled in at the call site and passed on to Logging.Debug, so
        /// the log names the caller rather than this helper.
        /// </summary>
        public static bool CheckAccess(bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Dispatcher dispatcher = Dispatcher.UIThread;
            var hasUiThread = dispatcher != null;
            // The && stops before dispatcher.CheckAccess when there is no dispatcher, so a missing
            // UI thread gives false instead of an exception.
            var canAccess = dispatcher != null && dispatcher.CheckAccess();
            if (logThisLine)
            {
                // From a worker thread this typically logs "hasUiThread=True canAccess=False".
                Logging.Debug(BuildDispatcherMessage("CheckAccess", name, null, $"hasUiThread={hasUiThread} canAccess={canAccess}"), memberName, sourceFilePath, sourceLineNumber);
            }
            return canAccess;
        }

        /// <summary>
        /// Asks the UI dispatcher to run its queued jobs; a null priority is passed through
        /// unchanged and leaves the priority field out of the log.
        /// </summary>
        public static void RunJobs(DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("RunJobs", name, priority), memberName, sourceFilePath, sourceLineNumber);
            }
            // The null-conditional call makes this a silent no-op when there is no UI dispatcher.
            Dispatcher.UIThread?.RunJobs(priority);
        }

        /// <summary>
        /// Fire-and-forget post whose default priority is Background rather than the Default used
        /// by Post, so the work is queued below Default-priority work.
        /// </summary>
        public static void RunInDispatcher(Action action, DispatcherPriority? dispatcherPriority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The caller info is forwarded explicitly; without it Post would record
            // RunInDispatcher as the call site.
            Post(action, dispatcherPriority ?? DispatcherPriority.Background, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Queues action on the UI thread and returns without waiting; a null action throws
        /// ArgumentNullException, and a missing dispatcher throws InvalidOperationException only
        /// after the log line is written.
        /// </summary>
        public static void Post(Action action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // A null priority becomes DispatcherPriority.Default, and this resolved value is the
            // one the log shows.
            var selectedPriority = priority ?? DispatcherPriority.Default;
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("Post", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }

            var dispatcher = Dispatcher.UIThread;
            if (dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher.UIThread is not available.");
            }

            dispatcher.Post(action, selectedPriority);
        }

        /// <summary>
        /// Behaves like Post, but a missing UI dispatcher is reported by returning false rather
        /// than by throwing; a null action still throws.
        /// </summary>
        public static bool TryPost(Action action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var selectedPriority = priority ?? DispatcherPriority.Default;
            var dispatcher = Dispatcher.UIThread;
            // The dispatcher is checked before logging, so a skipped post is logged as
            // Post.SkippedNoUIThread rather than Post.
            if (dispatcher == null)
            {
                if (logThisLine)
                {
                    Logging.Debug(BuildDispatcherMessage("Post.SkippedNoUIThread", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
                }
                return false;
            }

            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("Post", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }
            dispatcher.Post(action, selectedPriority);
            return true;
        }

        /// <summary>
        /// Queues action and returns the DispatcherOperation for the caller to await or inspect;
        /// the null and dispatcher checks match Post.
        /// </summary>
        public static DispatcherOperation InvokeAsync(Action action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var selectedPriority = priority ?? DispatcherPriority.Default;
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("InvokeAsync", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }

            var dispatcher = Dispatcher.UIThread;
            if (dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher.UIThread is not available.");
            }

            return dispatcher.InvokeAsync(action, selectedPriority);
        }

        /// <summary>
        /// Result-returning variant, logged as InvokeAsyncResult so it can be told apart from the
        /// void overload in the log.
        /// </summary>
        public static DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var selectedPriority = priority ?? DispatcherPriority.Default;
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("InvokeAsyncResult", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }

            var dispatcher = Dispatcher.UIThread;
            if (dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher.UIThread is not available.");
            }

            return dispatcher.InvokeAsync(action, selectedPriority);
        }

        /// <summary>
        /// Overload for functions that return a Task; the Task from Avalonia's matching InvokeAsync
        /// overload is handed straight back to the caller.
        /// </summary>
        public static Task InvokeAsync(Func<Task> action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var selectedPriority = priority ?? DispatcherPriority.Default;
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("InvokeAsyncTask", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }

            var dispatcher = Dispatcher.UIThread;
            if (dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher.UIThread is not available.");
            }

            return dispatcher.InvokeAsync(action, selectedPriority);
        }

        /// <summary>
        /// Typed counterpart of the Task overload, logged as InvokeAsyncTaskResult.
        /// </summary>
        public static Task<TResult> InvokeAsync<TResult>(Func<Task<TResult>> action, DispatcherPriority? priority = null, bool logThisLine = true, string name = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var selectedPriority = priority ?? DispatcherPriority.Default;
            if (logThisLine)
            {
                Logging.Debug(BuildDispatcherMessage("InvokeAsyncTaskResult", name, selectedPriority), memberName, sourceFilePath, sourceLineNumber);
            }

            var dispatcher = Dispatcher.UIThread;
            if (dispatcher == null)
            {
                throw new InvalidOperationException("Dispatcher.UIThread is not available.");
            }

            return dispatcher.InvokeAsync(action, selectedPriority);
        }

        /// <summary>
        /// Builds the shared log format; for example, RunJobs with no name and no priority on
        /// managed thread 5 gives "[Dispatcher] RunJobs name=- thread=5".
        /// </summary>
        private static string BuildDispatcherMessage(string action, string name, DispatcherPriority? priority, string extra = null)
        {
            // Null, empty or whitespace names are shown as "-", so the name field always has a
            // value.
            var displayName = string.IsNullOrWhiteSpace(name) ? "-" : name;
            var thread = CoreHelper.ToStringInvariant(Environment.CurrentManagedThreadId);
            var message = $"[Dispatcher] {action} name={displayName} thread={thread}";
            // Priority and extra text are appended only when present, so CheckAccess lines carry
            // the two flags and no priority.
            if (priority != null)
            {
                message += $" priority={priority.Value}";
            }
            if (!string.IsNullOrWhiteSpace(extra))
            {
                message += " " + extra;
            }
            return message;
        }
    }
}
