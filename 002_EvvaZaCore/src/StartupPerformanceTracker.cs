/*
 * Records named startup phases with Stopwatch timestamps when profiling is switched on by the
 * environment variable or a test override, and does nothing otherwise. Phases are buffered until
 * CompleteInteractiveStartup adds InteractiveReady and logs them all at once. Each line shows the
 * time since the first ProcessEntry and since the previous phase. After that flush, Mark logs each
 * phase immediately. SyncRoot guards all static state, and log calls are made after the lock is
 * released.
 */
using System.Diagnostics;
using System.Globalization;

namespace EvvaZa.Core
{
    /// <summary>
    /// Collects opt-in startup phase timings without influencing the launch path.
    /// </summary>
    public static class StartupPerformanceTracker
    {
        public const string EnvironmentVariableName = "EVVAZA_STARTUP_PROFILE";

        private static readonly object SyncRoot = new object();
        private static readonly List<(string PhaseName, long Timestamp, int ThreadId)> Events = new List<(string PhaseName, long Timestamp, int ThreadId)>();
        /// <summary>
        /// Caches the environment lookup so the variable is read at most once until ResetForTests
        /// clears it.
        /// </summary>
        private static bool? _isEnabledFromEnvironment;
        private static bool? _isEnabledOverride;
        /// <summary>
        /// Zero means the clock has not started; both Start and EnsureStarted use it as that
        /// sentinel.
        /// </summary>
        private static long _startedAt;
        private static long _lastLoggedAt;
        private static bool _hasFlushed;

        public static bool IsEnabled
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_isEnabledOverride.HasValue)
                    {
                        return _isEnabledOverride.Value;
                    }

                    var isEnabled = _isEnabledFromEnvironment ?? IsEnabledEnvironmentValue(Environment.GetEnvironmentVariable(EnvironmentVariableName));
                    _isEnabledFromEnvironment = isEnabled;
                    return isEnabled;
                }
            }
        }

        public static void Start()
        {
            if (!IsEnabled)
            {
                return;
            }

            lock (SyncRoot)
            {
                // A second Start, or a Start after Mark has already started the clock lazily,
                // keeps the original start time.
                if (_startedAt != 0)
                {
                    return;
                }

                _startedAt = Stopwatch.GetTimestamp();
                _lastLoggedAt = _startedAt;
                Events.Add(("ProcessEntry", _startedAt, Environment.CurrentManagedThreadId));
            }
        }

        public static void Mark(string phaseName)
        {
            if (!IsEnabled)
            {
                return;
            }

            string? logMessage = null;
            lock (SyncRoot)
            {
                EnsureStarted();
                var timestamp = Stopwatch.GetTimestamp();
                var threadId = Environment.CurrentManagedThreadId;

                // After the flush, a phase is logged at once with its delta from the previously
                // logged phase and is no longer added to Events.
                if (_hasFlushed)
                {
                    logMessage = CreateLogMessage(phaseName, timestamp, _lastLoggedAt, threadId);
                    _lastLoggedAt = timestamp;
                }
                else
                {
                    Events.Add((phaseName, timestamp, threadId));
                }
            }

            if (logMessage is not null)
            {
                Logging.Debug(logMessage);
            }
        }

        public static void CompleteInteractiveStartup()
        {
            if (!IsEnabled)
            {
                return;
            }

            List<(string PhaseName, long Timestamp, int ThreadId)> eventsToLog;
            long startedAt;
            lock (SyncRoot)
            {
                // Only the first call flushes; later calls return without logging again.
                if (_hasFlushed)
                {
                    return;
                }

                EnsureStarted();
                var timestamp = Stopwatch.GetTimestamp();
                Events.Add(("InteractiveReady", timestamp, Environment.CurrentManagedThreadId));
                // A copy is taken so logging can run outside the lock while other threads keep
                // marking.
                eventsToLog = Events.ToList();
                startedAt = _startedAt;
                _lastLoggedAt = timestamp;
                _hasFlushed = true;
            }

            // Starting from startedAt gives the first event, ProcessEntry, a delta of zero. For
            // example, a start at 0 ms, Mark("A") at 12 ms and completion at 30 ms log A as
            // elapsed=12.0 delta=12.0 and InteractiveReady as elapsed=30.0 delta=18.0, then a
            // total of 30.0ms.
            var previousTimestamp = startedAt;
            foreach (var evt in eventsToLog)
            {
                Logging.Debug(CreateLogMessage(evt.PhaseName, evt.Timestamp, previousTimestamp, evt.ThreadId));
                previousTimestamp = evt.Timestamp;
            }

            // The list is never empty here because InteractiveReady was just appended, so the last
            // element is always InteractiveReady.
            var startupMilliseconds = Stopwatch.GetElapsedTime(startedAt, eventsToLog[eventsToLog.Count - 1].Timestamp).TotalMilliseconds;
            Logging.Info("Startup performance completed - InteractiveReady=" + startupMilliseconds.ToString("F1", CultureInfo.InvariantCulture) + "ms");
        }

        internal static IReadOnlyList<string> GetPhaseNamesForTests()
        {
            lock (SyncRoot)
            {
                return Events.Select(startupEvent => startupEvent.PhaseName).ToList();
            }
        }

        internal static bool HasFlushedForTests
        {
            get
            {
                lock (SyncRoot)
                {
                    return _hasFlushed;
                }
            }
        }

        internal static void ResetForTests(bool? isEnabled)
        {
            lock (SyncRoot)
            {
                Events.Clear();
                _isEnabledOverride = isEnabled;
                _isEnabledFromEnvironment = null;
                _startedAt = 0;
                _lastLoggedAt = 0;
                _hasFlushed = false;
            }
        }

        private static void EnsureStarted()
        {
            // Lets Mark or CompleteInteractiveStartup start the clock when Start was never called;
            // both callers already hold SyncRoot.
            if (_startedAt != 0)
            {
                return;
            }

            _startedAt = Stopwatch.GetTimestamp();
            _lastLoggedAt = _startedAt;
            Events.Add(("ProcessEntry", _startedAt, Environment.CurrentManagedThreadId));
        }

        private static string CreateLogMessage(string phaseName, long timestamp, long previousTimestamp, int threadId)
        {
            var elapsedMilliseconds = Stopwatch.GetElapsedTime(_startedAt, timestamp).TotalMilliseconds;
            var deltaMilliseconds = Stopwatch.GetElapsedTime(previousTimestamp, timestamp).TotalMilliseconds;

            // Invariant culture keeps a period as the decimal separator, as in 12.5ms, whatever
            // the machine's locale.
            return $"StartupPerformance phase={phaseName} elapsed={elapsedMilliseconds.ToString("F1", CultureInfo.InvariantCulture)}ms delta={deltaMilliseconds.ToString("F1", CultureInfo.InvariantCulture)}ms thread={threadId.ToString(CultureInfo.InvariantCulture)}";
        }

        private static bool IsEnabledEnvironmentValue(string? value)
        {
            // Only "1" or "true" in any letter case enables tracking; null, "yes" and " 1" with a
            // leading space do not.
            return string.Equals(value, "1", StringComparison.OrdinalIgnoreCase)
                || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
