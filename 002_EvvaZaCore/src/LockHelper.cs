/*
 * Wraps Monitor, SemaphoreSlim and Interlocked calls so each can write a debug line tagged with
 * the caller's member, file and line, which the compiler fills in through the caller-info
 * attributes. Lock and semaphore entry methods return IDisposable scopes; disposing a scope
 * releases what was taken and logs the exit against the site that acquired it. Timed waits return
 * false on timeout and log a matching Failed line, with async timed waits routed through
 * WaitAsyncCore so that line is written only after the wait completes. The three message builders
 * share one "[Sync] action name=… thread=…" layout and format numbers with the invariant culture.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    public static class LockHelper
    {
        /// <summary>
        /// Logs first and only then blocks in Monitor.Enter with no timeout, so a thread stuck here
        /// still leaves its Enter line as the last trace. Monitor is reentrant: the same thread can
        /// enter again, and each returned scope must then be disposed once. Disposal must happen on
        /// the acquiring thread, because Monitor.Exit throws SynchronizationLockException for a
        /// thread that does not own the lock.
        /// </summary>
        public static IDisposable Enter(object syncRoot, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The null check comes before any logging, so a null argument throws without producing
            // a log line.
            if (syncRoot == null)
            {
                throw new ArgumentNullException(nameof(syncRoot));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildLockMessage("Lock.Enter", name, syncRoot),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            Monitor.Enter(syncRoot);
            // The scope keeps the caller information captured here, so its Lock.Exit line points
            // at the acquiring call and not at the place where Dispose runs.
            return new MonitorScope(syncRoot, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Tries the lock once without waiting. The out scope is assigned on both paths: it is null
        /// on failure and a releasing scope on success, so callers must test the bool before
        /// disposing.
        /// </summary>
        public static bool TryEnter(object syncRoot, out IDisposable scope, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (syncRoot == null)
            {
                throw new ArgumentNullException(nameof(syncRoot));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildLockMessage("Lock.TryEnter", name, syncRoot),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            // Monitor.TryEnter without a timeout returns at once when another thread holds the
            // lock, so failure here means contention right now and not a timeout.
            if (!Monitor.TryEnter(syncRoot))
            {
                scope = null;

                if (logThisLine)
                {
                    Logging.Debug(BuildLockMessage("Lock.TryEnter.Failed", name, syncRoot),
                        memberName, sourceFilePath, sourceLineNumber);
                }

                return false;
            }

            scope = new MonitorScope(syncRoot, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
            return true;
        }

        /// <summary>
        /// This is the timed variant of the non-blocking TryEnter. The timeout goes through
        /// unchanged to Monitor.TryEnter, where -1 (Timeout.Infinite) waits forever and other
        /// negative values throw ArgumentOutOfRangeException. The Failed line omits the timeout,
        /// which appears only on the preceding TryEnter line.
        /// </summary>
        public static bool TryEnter(object syncRoot, int millisecondsTimeout, out IDisposable scope,
            bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (syncRoot == null)
            {
                throw new ArgumentNullException(nameof(syncRoot));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildLockMessage("Lock.TryEnter", name, syncRoot,
                        "timeoutMs=" + Invariant(millisecondsTimeout)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            if (!Monitor.TryEnter(syncRoot, millisecondsTimeout))
            {
                scope = null;

                if (logThisLine)
                {
                    Logging.Debug(BuildLockMessage("Lock.TryEnter.Failed", name, syncRoot),
                        memberName, sourceFilePath, sourceLineNumber);
                }

                return false;
            }

            scope = new MonitorScope(syncRoot, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
            return true;
        }

        /// <summary>
        /// Owns one successful Monitor entry and releases it exactly once. It also carries the
        /// acquiring call site so the exit can be logged as part of that same operation.
        /// </summary>
        private sealed class MonitorScope : IDisposable
        {
            private readonly object _syncRoot;
            private readonly bool _logThisLine;
            private readonly string _name;
            private readonly string _memberName;
            private readonly string _sourceFilePath;
            private readonly int _sourceLineNumber;
            /// <summary>
            /// Set on the first Dispose so that a second Dispose returns early. Without it, a
            /// repeated Dispose would call Monitor.Exit again, releasing an outer reentrant hold or
            /// throwing.
            /// </summary>
            private bool _disposed;

            public MonitorScope(object syncRoot, bool logThisLine, string name, string memberName,
                string sourceFilePath, int sourceLineNumber)
            {
                _syncRoot = syncRoot;
                _logThisLine = logThisLine;
                _name = name;
                _memberName = memberName;
                _sourceFilePath = sourceFilePath;
                _sourceLineNumber = sourceLineNumber;
            }

            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                // The lock is released before the exit is logged, so log writing does not extend
                // the hold time. As a result, another thread's Lock.Enter line can appear before
                // this Lock.Exit line.
                Monitor.Exit(_syncRoot);

                if (_logThisLine)
                {
                    Logging.Debug(BuildLockMessage("Lock.Exit", _name, _syncRoot),
                        _memberName, _sourceFilePath, _sourceLineNumber);
                }
            }
        }

        /// <summary>
        /// Blocks until a count is available, with no timeout and no result. The count in the log
        /// is read before waiting and is only a snapshot; other threads can change it before Wait
        /// runs.
        /// </summary>
        public static void Wait(SemaphoreSlim semaphore, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.Wait", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            semaphore.Wait();
        }

        /// <summary>
        /// Returns false when the timeout passes without a count being taken. CurrentCount is read
        /// again for the Failed line, so that line shows the count at the moment of failure rather
        /// than at the start.
        /// </summary>
        public static bool Wait(SemaphoreSlim semaphore, int millisecondsTimeout, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.Wait", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(millisecondsTimeout)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            var entered = semaphore.Wait(millisecondsTimeout);
            if (!entered && logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.Wait.Failed", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return entered;
        }

        public static bool Wait(SemaphoreSlim semaphore, TimeSpan timeout, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.Wait", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(timeout.TotalMilliseconds)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            var entered = semaphore.Wait(timeout);
            if (!entered && logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.Wait.Failed", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return entered;
        }

        /// <summary>
        /// Returns the semaphore's own task without wrapping it. Only the start is logged, because
        /// an untimed wait has no false result to report.
        /// </summary>
        public static Task WaitAsync(SemaphoreSlim semaphore, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return semaphore.WaitAsync();
        }

        /// <summary>
        /// Cancellation surfaces as an OperationCanceledException from the returned task. No Failed
        /// line is written for it, since that task is not observed here.
        /// </summary>
        public static Task WaitAsync(SemaphoreSlim semaphore, CancellationToken cancellationToken,
            bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return semaphore.WaitAsync(cancellationToken);
        }

        /// <summary>
        /// SemaphoreSlim.WaitAsync is called synchronously here, after the start line.
        /// WaitAsyncCore only observes the resulting task so it can log a timeout; with a timeout
        /// of 0 the task can already be complete.
        /// </summary>
        public static Task<bool> WaitAsync(SemaphoreSlim semaphore, int millisecondsTimeout, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(millisecondsTimeout)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return WaitAsyncCore(semaphore.WaitAsync(millisecondsTimeout), semaphore, logThisLine, name, memberName,
                sourceFilePath, sourceLineNumber);
        }

        public static Task<bool> WaitAsync(SemaphoreSlim semaphore, TimeSpan timeout, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(timeout.TotalMilliseconds)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return WaitAsyncCore(semaphore.WaitAsync(timeout), semaphore, logThisLine, name, memberName,
                sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// This variant has both a timeout and a token. A timeout yields false and a Failed line,
        /// while cancellation faults the task and WaitAsyncCore rethrows it without logging.
        /// </summary>
        public static Task<bool> WaitAsync(SemaphoreSlim semaphore, int millisecondsTimeout,
            CancellationToken cancellationToken, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(millisecondsTimeout)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return WaitAsyncCore(semaphore.WaitAsync(millisecondsTimeout, cancellationToken), semaphore,
                logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
        }

        public static Task<bool> WaitAsync(SemaphoreSlim semaphore, TimeSpan timeout,
            CancellationToken cancellationToken, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.WaitAsync", name, semaphore.CurrentCount,
                        extra: "timeoutMs=" + Invariant(timeout.TotalMilliseconds)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return WaitAsyncCore(semaphore.WaitAsync(timeout, cancellationToken), semaphore, logThisLine, name,
                memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Overload resolution sends a variable typed SemaphoreSlim here and not to Enter(object).
        /// A semaphore held in an object-typed variable would instead be locked as a plain Monitor
        /// object and its count would not change.
        /// </summary>
        public static IDisposable Enter(SemaphoreSlim semaphore, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Reuses the untimed Wait for the null check and the log line. If Wait throws, no
            // scope is created, so no count is released for a wait that never succeeded.
            Wait(semaphore, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
            return new SemaphoreScope(semaphore, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// The await has no ConfigureAwait(false), so the scope is created back on the captured
        /// context. Disposing the result releases exactly one count, matching the one count taken.
        /// </summary>
        public static async Task<IDisposable> EnterAsync(SemaphoreSlim semaphore, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            await WaitAsync(semaphore, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
            return new SemaphoreScope(semaphore, logThisLine, name, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Returns what SemaphoreSlim.Release returns, which is the count before the release. If
        /// the release would exceed the semaphore's maximum it throws SemaphoreFullException, and
        /// no line is logged.
        /// </summary>
        public static int Release(SemaphoreSlim semaphore, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            var previousCount = semaphore.Release();
            // The new count is derived from the returned value rather than read from CurrentCount,
            // because another thread could change the count right after Release. For example,
            // previous 0 logs count=1 previousCount=0.
            var currentCount = previousCount + 1;
            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.Release", name, currentCount, previousCount: previousCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return previousCount;
        }

        /// <summary>
        /// Here a previous count of 2 with releaseCount 3 logs count=5 previousCount=2
        /// releaseCount=3. A releaseCount below 1 makes SemaphoreSlim throw
        /// ArgumentOutOfRangeException before anything is logged.
        /// </summary>
        public static int Release(SemaphoreSlim semaphore, int releaseCount, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (semaphore == null)
            {
                throw new ArgumentNullException(nameof(semaphore));
            }

            var previousCount = semaphore.Release(releaseCount);
            var currentCount = previousCount + releaseCount;
            if (logThisLine)
            {
                Logging.Debug(
                    BuildSemaphoreMessage("Semaphore.Release", name, currentCount, previousCount: previousCount,
                        extra: "releaseCount=" + Invariant(releaseCount)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return previousCount;
        }

        /// <summary>
        /// This is the semaphore counterpart of MonitorScope. Unlike a Monitor, a semaphore has no
        /// owning thread, so this scope may be disposed on any thread, including after an await.
        /// </summary>
        private sealed class SemaphoreScope : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;
            private readonly bool _logThisLine;
            private readonly string _name;
            private readonly string _memberName;
            private readonly string _sourceFilePath;
            private readonly int _sourceLineNumber;
            private bool _disposed;

            public SemaphoreScope(SemaphoreSlim semaphore, bool logThisLine, string name, string memberName,
                string sourceFilePath, int sourceLineNumber)
            {
                _semaphore = semaphore;
                _logThisLine = logThisLine;
                _name = name;
                _memberName = memberName;
                _sourceFilePath = sourceFilePath;
                _sourceLineNumber = sourceLineNumber;
            }

            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                // Each scope gives back one count, matching the single Wait or WaitAsync behind
                // it. The _disposed flag stops a second Dispose from releasing a count that was
                // never taken.
                var previousCount = _semaphore.Release();
                var currentCount = previousCount + 1;
                if (_logThisLine)
                {
                    Logging.Debug(
                        BuildSemaphoreMessage("Semaphore.Release", _name, currentCount, previousCount: previousCount),
                        _memberName, _sourceFilePath, _sourceLineNumber);
                }
            }
        }

        /// <summary>
        /// Interlocked.Increment returns the new value, and the old one is derived as after - 1.
        /// For example, 4 becomes after=5, before=4. At int.MaxValue the default unchecked
        /// arithmetic wraps the new value to int.MinValue, and before wraps back to int.MaxValue.
        /// </summary>
        public static int Increment(ref int location, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var valueAfter = Interlocked.Increment(ref location);
            var valueBefore = valueAfter - 1;
            if (logThisLine)
            {
                Logging.Debug(BuildInterlockedMessage("Interlocked.Increment", name, valueBefore, valueAfter),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueAfter;
        }

        public static int Decrement(ref int location, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The old value is derived as after + 1, so 5 logs before=5 after=4.
            var valueAfter = Interlocked.Decrement(ref location);
            var valueBefore = valueAfter + 1;
            if (logThisLine)
            {
                Logging.Debug(BuildInterlockedMessage("Interlocked.Decrement", name, valueBefore, valueAfter),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueAfter;
        }

        /// <summary>
        /// Interlocked.Exchange returns the replaced value, which is logged as before. The written
        /// value is logged as after, even though another thread may overwrite it before the log
        /// line is written.
        /// </summary>
        public static int Exchange(ref int location, int value, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var valueBefore = Interlocked.Exchange(ref location, value);
            if (logThisLine)
            {
                Logging.Debug(BuildInterlockedMessage("Interlocked.Exchange", name, valueBefore, value),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueBefore;
        }

        public static long Exchange(ref long location, long value, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var valueBefore = Interlocked.Exchange(ref location, value);
            if (logThisLine)
            {
                Logging.Debug(BuildInterlockedMessage("Interlocked.Exchange", name, valueBefore, value),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueBefore;
        }

        /// <summary>
        /// Interlocked.Read gives an atomic 64-bit read even on 32-bit processes. Since nothing
        /// changes, the same value is logged as both before and after.
        /// </summary>
        public static long Read(ref long location, bool logThisLine = true, string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var value = Interlocked.Read(ref location);
            if (logThisLine)
            {
                Logging.Debug(BuildInterlockedMessage("Interlocked.Read", name, value, value),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return value;
        }

        /// <summary>
        /// Interlocked.CompareExchange returns the original value and writes only when that value
        /// equals comparand. For example, with location 3, comparand 3 and value 7, it returns 3
        /// and logs after=7. With location 5 it returns 5 and logs after=5. Callers detect success
        /// by comparing the return value with comparand.
        /// </summary>
        public static int CompareExchange(ref int location, int value, int comparand, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var valueBefore = Interlocked.CompareExchange(ref location, value, comparand);
            // The value after the call is inferred from the returned value and is not read back,
            // so it reflects this call only.
            var valueAfter = valueBefore == comparand ? value : valueBefore;
            if (logThisLine)
            {
                Logging.Debug(
                    BuildInterlockedMessage("Interlocked.CompareExchange", name, valueBefore, valueAfter,
                        extra: "comparand=" + Invariant(comparand)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueBefore;
        }

        public static long CompareExchange(ref long location, long value, long comparand, bool logThisLine = true,
            string name = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            var valueBefore = Interlocked.CompareExchange(ref location, value, comparand);
            var valueAfter = valueBefore == comparand ? value : valueBefore;
            if (logThisLine)
            {
                Logging.Debug(
                    BuildInterlockedMessage("Interlocked.CompareExchange", name, valueBefore, valueAfter,
                        extra: "comparand=" + Invariant(comparand)),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return valueBefore;
        }

        /// <summary>
        /// Observes a timed wait that has already started and logs only when it yields false.
        /// ConfigureAwait(false) lets the continuation run on a pool thread, so the Failed line's
        /// thread id can differ from the one on the start line. Cancellation and other exceptions
        /// pass through unlogged.
        /// </summary>
        private static async Task<bool> WaitAsyncCore(Task<bool> waitTask, SemaphoreSlim semaphore, bool logThisLine,
            string name,
            string memberName,
            string sourceFilePath, int sourceLineNumber)
        {
            var entered = await waitTask.ConfigureAwait(false);
            if (!entered && logThisLine)
            {
                Logging.Debug(BuildSemaphoreMessage("Semaphore.WaitAsync.Failed", name, semaphore.CurrentCount),
                    memberName, sourceFilePath, sourceLineNumber);
            }

            return entered;
        }

        /// <summary>
        /// A null or blank name is shown as "-". The id comes from RuntimeHelpers.GetHashCode,
        /// which ignores overridden GetHashCode, so one object keeps the same id across Enter and
        /// Exit lines, although two different objects may share an id. The extra text is appended
        /// only when it is non-blank.
        /// </summary>
        private static string BuildLockMessage(string action, string name, object syncRoot, string? extra = null)
        {
            var lockName = string.IsNullOrWhiteSpace(name) ? "-" : name;
            var threadId = Invariant(Environment.CurrentManagedThreadId);
            var instanceId = Invariant(RuntimeHelpers.GetHashCode(syncRoot));

            var message = $"[Sync] {action} name={lockName} id={instanceId} thread={threadId}";
            if (!string.IsNullOrWhiteSpace(extra))
            {
                message += " " + extra;
            }

            return message;
        }

        /// <summary>
        /// previousCount is appended only when supplied, which only the Release paths do. Wait
        /// lines carry the count read before waiting.
        /// </summary>
        private static string BuildSemaphoreMessage(string action, string name, int currentCount,
            int? previousCount = null, string? extra = null)
        {
            var semaphoreName = string.IsNullOrWhiteSpace(name) ? "-" : name;
            var threadId = Invariant(Environment.CurrentManagedThreadId);

            var message =
                $"[Sync] {action} name={semaphoreName} count={Invariant(currentCount)} thread={threadId}";
            if (previousCount.HasValue)
            {
                message += " previousCount=" + Invariant(previousCount.Value);
            }

            if (!string.IsNullOrWhiteSpace(extra))
            {
                message += " " + extra;
            }

            return message;
        }

        /// <summary>
        /// Takes long values so that both the int and long Interlocked wrappers share one format;
        /// int values widen without loss.
        /// </summary>
        private static string BuildInterlockedMessage(string action, string name, long before, long after,
            string? extra = null)
        {
            var counterName = string.IsNullOrWhiteSpace(name) ? "-" : name;
            var threadId = Invariant(Environment.CurrentManagedThreadId);

            var message =
                $"[Sync] {action} name={counterName} before={Invariant(before)} after={Invariant(after)} thread={threadId}";
            if (!string.IsNullOrWhiteSpace(extra))
            {
                message += " " + extra;
            }

            return message;
        }

        /// <summary>
        /// Formats with the invariant culture, so numbers in log lines do not depend on the current
        /// culture's formatting.
        /// </summary>
        private static string Invariant(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Invariant(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Invariant(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
