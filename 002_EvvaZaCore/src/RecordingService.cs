/*
 * Keeps one recording instance per enabled device and recording configuration pair in a concurrent
 * dictionary under a composite key, and drives these instances from three thread-pool timers
 * created by StartOperations. The sync timer makes the dictionary match the current configuration,
 * creating missing instances and disposing removed or disabled ones. The restart timer recreates
 * every instance once the configured number of hours has passed. The stale timer reads the newest
 * timestamped segment file in each instance's temp directory and recreates an instance whose
 * output has stopped advancing. Sync, full restarts, per-device restarts and StartOperations
 * serialize on _syncLock, scheduled restarts also take _restartLock, and stale checks use their
 * own non-blocking lock; nothing periodic runs until StartOperations is called, and Dispose stops
 * the timers before tearing down all instances.
 */
using System.Collections.Concurrent;
using System.Globalization;
using Newtonsoft.Json;

namespace EvvaZa.Core;

/// <summary>
/// Main service for managing recording instances. Provides automatic synchronization,
/// restart capabilities, and thread-safe operations for recording management.
/// </summary>
public class RecordingService : IRecordingService, IDisposable
{
    #region Constants

    /// <summary>
    /// Conversion factor from seconds to milliseconds for timer intervals.
    /// </summary>
    [JsonIgnore]
    public const int MillisecondsPerSecond = 1000;

    /// <summary>
    /// Interval in seconds between synchronization checks for recording instances.
    /// </summary>
    [JsonIgnore]
    public const int SyncIntervalSeconds = 10;

    /// <summary>
    /// Initial delay in minutes before starting restart checks. Prevents immediate restarts on application start.
    /// </summary>
    [JsonIgnore]
    public const int InitialRestartDelayMinutes = 5;

    /// <summary>
    /// Interval in minutes between checks for scheduled restarts.
    /// </summary>
    [JsonIgnore]
    public const int RestartCheckIntervalMinutes = 30;

    /// <summary>
    /// Interval in seconds between stale recording checks.
    /// </summary>
    [JsonIgnore]
    public const int StaleRecordingCheckIntervalSeconds = 60;

    /// <summary>
    /// Timeout for stale segment scans.
    /// </summary>
    [JsonIgnore]
    public const int StaleSegmentScanTimeoutSeconds = 5;

    /// <summary>
    /// Cooldown before retrying segment scans after a stale detection timeout.
    /// </summary>
    [JsonIgnore]
    public const int StaleSegmentScanCooldownMinutes = 5;

    /// <summary>
    /// Maximum number of newest segment candidates inspected during stale segment detection.
    /// </summary>
    [JsonIgnore]
    public const int StaleSegmentScanMaxCandidates = 5;

    #endregion

    #region Fields

    /// <summary>
    /// Timer for periodic synchronization checks. Runs every <see cref="SyncIntervalSeconds"/> seconds.
    /// </summary>
    private Timer? _syncTimer;

    /// <summary>
    /// Timer for checking scheduled restarts. Checks if restart is needed every <see cref="RestartCheckIntervalMinutes"/> minutes.
    /// </summary>
    private Timer? _restartTimer;

    /// <summary>
    /// Timer for checking and restarting stale recordings based on configured buffer.
    /// </summary>
    private Timer? _staleRecordingTimer;

    /// <summary>
    /// Set once inside StartOperations under _syncLock so that repeated calls create the timers
    /// only once; nothing shown resets it, including Dispose.
    /// </summary>
    private bool _isStarted;

    /// <summary>
    /// Thread-safe dictionary storing all active recording instances. Keys are composite identifiers of device and recording configuration.
    /// </summary>
    private readonly ConcurrentDictionary<string, IRecordingInstance> _recordingInstances = new();

    /// <summary>
    /// Lock object for synchronization operations to prevent concurrent synchronization.
    /// </summary>
    private readonly object _syncLock = new object();

    /// <summary>
    /// Lock object for restart operations to ensure thread safety during restart checks.
    /// </summary>
    private readonly object _restartLock = new object();

    /// <summary>
    /// Lock object for stale recording checks. Prevents overlapping checks if a scan runs longer than the timer interval.
    /// </summary>
    private readonly object _staleCheckLock = new object();

    /// <summary>
    /// Per-recording cooldowns for stale segment scans. Keys use the recording temp directory path.
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _staleScanCooldownsUtc = new();

    /// <summary>
    /// Timestamp of the last recording restart operation. Used to determine when next restart is due.
    /// </summary>
    private DateTime _lastRestartTime = DateTime.Now;

    /// <summary>
    /// Tracks whether the instance was disposed.
    /// </summary>
    private bool _disposedValue;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the RecordingService class. Timers are started by <see cref="StartOperations"/>.
    /// </summary>
    public RecordingService()
    {
        // The constructor only logs; all periodic work starts in StartOperations, so a constructed
        // but never started service holds no instances unless callers create them directly.
        Logging.Debug(this.GetType().Name + " constructor started - Initializing recording service");
        Logging.Debug($"{this.GetType().Name} constructor - Constants: SyncInterval={SyncIntervalSeconds}s, InitialRestartDelay={InitialRestartDelayMinutes}min, RestartCheckInterval={RestartCheckIntervalMinutes}min");

        Logging.Info("RecordingService created (timers not started yet)");
        Logging.Debug(this.GetType().Name + " constructor completed");
    }

    #endregion

    /// <summary>
    /// Creates the three timers once. The startup delay is read from the INI configuration on the
    /// shelf here, so that configuration must already be registered; calls after shutdown or after
    /// a successful start return without effect.
    /// </summary>
    public void StartOperations()
    {
        Logging.Debug(this.GetType().Name + ".StartOperations started");

        // Checked before taking the lock so that a start requested during shutdown creates no
        // timers that would then fire into a shutting-down core.
        if (CoreInitializer.HasBeenShutdown)
        {
            Logging.Debug(this.GetType().Name + ".StartOperations - Shutdown has been requested, aborting start");
            return;
        }

        using (LockHelper.Enter(_syncLock))
        {
            // Checked under _syncLock so two concurrent callers cannot both pass and create
            // duplicate timer sets.
            if (_isStarted)
            {
                Logging.Debug(this.GetType().Name + ".StartOperations - Already started, returning");
                return;
            }

            Logging.Debug(this.GetType().Name + ".StartOperations - Acquiring sync lock, setting up timers");

            Logging.Info("RecordingService.Start() called - initializing recording service timers");

            // Use startup delay from INI for initial sync timer delay
            var iniConfiguration = GlobalShelf.GetFromShelf<IIniConfiguration>();
            // Only the sync timer and the stale timer honor this delay; the restart timer uses its
            // own fixed five-minute delay.
            var startupDelaySec = iniConfiguration.ServiceStartupDelaySeconds;
            Logging.Debug($"{this.GetType().Name}.StartOperations - Retrieved IniConfiguration, delay={startupDelaySec}s");
            Logging.Info($"RecordingService: Setting up sync timer with {startupDelaySec}s startup delay and {SyncIntervalSeconds}s sync interval");
            Logging.Debug($"{GetType().Name}.StartOperations - Creating sync timer with delay={startupDelaySec * MillisecondsPerSecond}ms, interval={SyncIntervalSeconds * MillisecondsPerSecond}ms");

            // System.Threading.Timer runs callbacks on thread-pool threads and keeps firing every
            // interval even if an earlier callback is still running, so overlapping Sync calls
            // meet at _syncLock inside Sync. The catch keeps an exception from escaping onto the
            // thread pool, where an unhandled exception would end the process.
            _syncTimer = new Timer(state =>
            {
                Logging.Debug($"{GetType().Name} - Sync timer callback invoked at {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}");
                Logging.Info("RecordingService: Timer callback invoked - calling Sync method");
                try
                {
                    Sync(state);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{this.GetType().Name} - Sync timer callback failed: {ex.GetType().Name} - {ex}");
                    Logging.Error($"RecordingService: Critical error in timer callback: {ex}");
                    Logging.Error("RecordingService: Timer callback stack trace: " + ex.StackTrace);
                }
            }, null, startupDelaySec * MillisecondsPerSecond, SyncIntervalSeconds * MillisecondsPerSecond);

            // With the constants, the first restart check comes 5 × 60 × 1000 = 300000 ms after
            // start and then every 30 × 60 × 1000 = 1800000 ms, so a due restart can run up to 30
            // minutes after its interval elapses.
            var initialDelayMs = InitialRestartDelayMinutes * 60 * MillisecondsPerSecond; // Start with initial delay
            var intervalMs = RestartCheckIntervalMinutes * 60 * MillisecondsPerSecond;

            Logging.Debug($"{this.GetType().Name}.StartOperations - Creating restart timer with delay={initialDelayMs}ms, interval={intervalMs}ms");
            _restartTimer = new Timer(CheckAndRestartRecordings, null, initialDelayMs, intervalMs);

            var staleCheckIntervalMs = StaleRecordingCheckIntervalSeconds * MillisecondsPerSecond;
            // The first stale check waits at least one full check interval and never runs before
            // the startup delay: a 90 s startup delay gives 90000 ms, a 20 s delay gives 60000 ms.
            var staleCheckDelayMs = Math.Max(staleCheckIntervalMs, startupDelaySec * MillisecondsPerSecond);
            Logging.Debug($"{this.GetType().Name}.StartOperations - Creating stale recording timer with delay={staleCheckDelayMs}ms, interval={staleCheckIntervalMs}ms");
            _staleRecordingTimer = new Timer(CheckForStaleRecordings, null, staleCheckDelayMs, staleCheckIntervalMs);

            // Set only after all three timers exist, so an exception while creating them leaves
            // the flag false and lets a later call run the setup again.
            _isStarted = true;
            Logging.Debug(this.GetType().Name + ".StartOperations - Service marked as started, timers initialized");
            Logging.Info("RecordingService started successfully");
        }
    }

    /// <summary>
    /// Restart timer callback. Recreates all instances when at least
    /// AutoRecordingRestartIntervalInHours have passed since _lastRestartTime, which starts at
    /// construction time rather than at StartOperations. The configuration is reread on every tick,
    /// so changing the flag or the interval takes effect at the next check.
    /// </summary>
    private void CheckAndRestartRecordings(object? state)
    {
        if (CoreInitializer.HasBeenShutdown)
        {
            return;
        }

        Logging.Debug($"{this.GetType().Name}.CheckAndRestartRecordings started at {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}");

        var config = GlobalShelf.GetFromShelf<IIniConfiguration>();
        Logging.Debug($"{this.GetType().Name}.CheckAndRestartRecordings - Retrieved config, EnableAutoRecordingRestart: {config.EnableAutoRecordingRestart}");

        // While auto restart is disabled the elapsed time keeps growing, so enabling it later can
        // trigger a restart at the very next check.
        if (!config.EnableAutoRecordingRestart)
        {
            Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings - Auto restart disabled, exiting");
            return;
        }

        var restartIntervalHours = config.AutoRecordingRestartIntervalInHours;
        // This value is only logged; the decision below recomputes the elapsed time after the lock
        // is acquired, so a restart finished by another callback in the meantime is taken into
        // account.
        var timeSinceLastRestart = DateTime.Now - _lastRestartTime;

        Logging.Debug($"{this.GetType().Name}.CheckAndRestartRecordings - Restart interval: {restartIntervalHours}h, time since last restart: {timeSinceLastRestart.TotalHours:F2}h");

        using (LockHelper.Enter(_restartLock))
        {
            Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings - Acquired restart lock");
            // Example: with a 24 hour interval and checks at 5, 35, 65 minutes and so on, the
            // first restart runs at the first check at or past 24 hours, 24 h 05 min after
            // construction if StartOperations followed right away. An interval of 0 or less
            // restarts on every check.
            if (DateTime.Now - _lastRestartTime >= TimeSpan.FromHours(restartIntervalHours))
            {
                Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings - Restart interval reached, initiating restart");
                Logging.Info($"Scheduled restart of all recordings after {restartIntervalHours} hours is being executed");

                var recordingCount = _recordingInstances.Count;
                Logging.Debug($"{this.GetType().Name}.CheckAndRestartRecordings - Current recording instances count: {recordingCount}");

                try
                {
                    // RestartAllRecordingInstances takes _syncLock while _restartLock is held; the
                    // shown code only ever nests the two in this order, never the reverse.
                    RestartAllRecordingInstances();
                    // Updated only after the restart returns; if it throws, the old time stays and
                    // the next 30-minute check attempts the restart again.
                    _lastRestartTime = DateTime.Now;

                    // The success entry carries only the instance count taken before the restart;
                    // RestartAllRecordingInstances adds its own entry with success and error
                    // counts when any single recording failed.
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    eventLogService?.AddLogEntry(new RecordingRestartedAllEventLogEntry(DateTime.Now, new string[] { recordingCount.ToString() }));
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Error during scheduled restart of recordings: {ex}");
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    // The failure entry reuses the same entry type with two values: a zero success
                    // count first and the pre-restart instance count second.
                    eventLogService?.AddLogEntry(new RecordingRestartedAllEventLogEntry(DateTime.Now, new string[] { "0", recordingCount.ToString() }));
                }
            }
            else
            {
                Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings - Restart interval not reached yet, no action taken");
            }
            Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings - Released restart lock");
        }

        Logging.Debug(this.GetType().Name + ".CheckAndRestartRecordings completed");
    }

    /// <summary>
    /// Stale timer callback. For each running, enabled and currently scheduled video or audio
    /// instance it reads the timestamp of the newest non-empty segment file and restarts the
    /// instance when no newer segment arrived within one segment length plus the configured buffer.
    /// Each instance is handled in its own try block, so a failure on one device does not stop the
    /// others.
    /// </summary>
    private void CheckForStaleRecordings(object? state)
    {
        if (CoreInitializer.HasBeenShutdown)
        {
            return;
        }

        Logging.Debug($"{this.GetType().Name}.CheckForStaleRecordings started at {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}");
        var iniConfiguration = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var bufferMinutes = iniConfiguration.RecordingStaleSegmentBufferMinutes;
        Logging.Debug($"{this.GetType().Name}.CheckForStaleRecordings - BufferMinutes: {bufferMinutes}");

        // Non-blocking: if the previous scan, bounded by 5 s per directory but possibly covering
        // many directories, still holds the lock, this tick is dropped instead of piling up
        // threads waiting behind it.
        if (!LockHelper.TryEnter(_staleCheckLock, out var staleCheckLockScope))
        {
            Logging.Debug(this.GetType().Name + ".CheckForStaleRecordings skipped - previous run still in progress");
            return;
        }

        try
        {
            // Snapshot of the values, so instances added or removed by Sync during the scan do not
            // change this pass; an instance removed meanwhile may still be examined once.
            var activeInstances = _recordingInstances.Values.ToList();
            Logging.Debug($"{this.GetType().Name}.CheckForStaleRecordings - Instances to check: {activeInstances.Count}");

            foreach (var instance in activeInstances)
            {
                // Checked per instance so that shutdown interrupts a long scan between
                // directories.
                if (CoreInitializer.HasBeenShutdown)
                {
                    break;
                }

                try
                {
                    // Only ARecordingInstance exposes the process state, temp directory and start
                    // time used below; other implementations are skipped.
                    if (instance is not ARecordingInstance recordingInstance)
                    {
                        continue;
                    }

                    var recordingConfiguration = instance.RecordingConfiguration;
                    // Disabled configurations and ones outside their recording schedule produce no
                    // new segments, so they must not be judged stale.
                    if (recordingConfiguration?.IsEnabled != true || !recordingConfiguration.ShouldCurrentlyRecord)
                    {
                        continue;
                    }

                    var device = instance.Device;
                    if (device == null)
                    {
                        continue;
                    }

                    // A stopped process is not handled here; only a process that runs but stops
                    // writing segments is treated as stale.
                    if (!recordingInstance.IsProcessRunning)
                    {
                        continue;
                    }

                    // Fails for single-image configurations and for non-positive segment lengths,
                    // so those instances are never stale-checked.
                    if (!TryGetSegmentLengthSeconds(recordingConfiguration, out var segmentLengthSeconds))
                    {
                        continue;
                    }

                    // A directory whose last scan timed out is skipped until its cooldown ends, so
                    // one slow path does not use up 5 s of every tick.
                    if (IsStaleScanInCooldown(recordingInstance.TempDirectoryPath, out var cooldownUntilUtc))
                    {
                        Logging.Debug($"{this.GetType().Name}.CheckForStaleRecordings - Skipping stale scan for '{recordingInstance.TempDirectoryPath}' due to cooldown until {cooldownUntilUtc:yyyy-MM-dd HH:mm:ss} UTC");
                        continue;
                    }

                    // Looks at up to the 5 newest timestamped files and gives up after 5 s; false
                    // covers a missing directory, no usable file, a timeout and an error.
                    if (!TryGetLatestSegmentTimestamp(
                            recordingInstance.TempDirectoryPath,
                            TimeSpan.FromSeconds(StaleSegmentScanTimeoutSeconds),
                            StaleSegmentScanMaxCandidates,
                            out var latestSegmentTimestamp,
                            out var latestFileName,
                            out var timedOut))
                    {
                        // Only a timeout starts the cooldown; a missing directory or a directory
                        // without matching files is looked at again on the next tick.
                        if (timedOut)
                        {
                            SetStaleScanCooldown(recordingInstance.TempDirectoryPath);
                        }
                        continue;
                    }

                    // Normally finds nothing to remove, because an active cooldown skips the scan
                    // above and IsStaleScanInCooldown already drops expired entries.
                    ClearStaleScanCooldown(recordingInstance.TempDirectoryPath);

                    // Example: a 300 s segment length and a 2 minute buffer give a 7 minute
                    // window.
                    var segmentWindow = TimeSpan.FromSeconds(segmentLengthSeconds).Add(TimeSpan.FromMinutes(bufferMinutes));

                    // Don't stale-check immediately after a recording (re)start. During startup the process may still be
                    // capturing the first segment while the output file hasn't been written/flushed yet.
                    var recordingStartLocal = recordingInstance.LastRecordingStartLocal;

                    // DateTime.MinValue means no start time was recorded; the grace period is then
                    // skipped and only the segment age below decides.
                    if (recordingStartLocal != DateTime.MinValue)
                    {
                        // Example: started at 10:00 with a 7 minute window, the instance is not
                        // checked before 10:07, even if the newest file in the directory is much
                        // older and left over from before the start.
                        var firstSegmentWindowEnd = recordingStartLocal.Add(segmentWindow);

                        if (DateTime.Now < firstSegmentWindowEnd)
                        {
                            Logging.Debug($"{this.GetType().Name}.CheckForStaleRecordings - Skipping stale check for '{recordingInstance.TempDirectoryPath}' because recording started at {recordingStartLocal:yyyy-MM-dd HH:mm:ss} and first segment window ends at {firstSegmentWindowEnd:yyyy-MM-dd HH:mm:ss}.");
                            continue;
                        }
                    }

                    // Example: with the newest segment stamped 10:00 and a 7 minute window the
                    // threshold is 10:07; a check at 10:06 passes, one at 10:07 or later restarts.
                    // The timestamp comes from the file name and is compared with local time from
                    // DateTime.Now.
                    var staleThreshold = latestSegmentTimestamp.Add(segmentWindow);

                    if (DateTime.Now < staleThreshold)
                    {
                        continue;
                    }

                    // Formatted with at most two decimals for the log and the event entry: 300 s
                    // becomes 5, 90 s becomes 1.5.
                    var segmentWindowMinutes = TimeSpan.FromSeconds(segmentLengthSeconds).TotalMinutes;
                    var segmentWindowMinutesStr = segmentWindowMinutes.ToString("0.##", CultureInfo.InvariantCulture);
                    var bufferMinutesStr = CoreHelper.ToStringInvariant(bufferMinutes);
                    var latestSegmentTimestampStr = CoreHelper.ToStringInvariant(latestSegmentTimestamp, "yyyy-MM-dd HH:mm:ss");
                    var deviceName = device.Name ?? string.Empty;
                    var recordingName = recordingConfiguration.Name ?? string.Empty;

                    Logging.Warning($"Stale recording detected for device '{deviceName}' with config '{recordingName}'. Latest segment '{latestFileName}' at {latestSegmentTimestampStr} exceeded segment window ({segmentWindowMinutesStr} min + {bufferMinutesStr} min buffer). Restarting.");
                    // Returns null when the instance left the dictionary after the snapshot; then
                    // nothing is restarted and no stale event is logged. On success the reset
                    // itself also writes a separate restarted event.
                    var restartedInstance = ResetRecordingInstanceIfRunning(device, recordingConfiguration);
                    if (restartedInstance != null)
                    {
                        var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                        eventLogService?.AddLogEntry(new RecordingRestartedDueToStaleSegmentEventLogEntry(
                            DateTime.Now,
                            new string[]
                            {
                                deviceName,
                                recordingName,
                                latestSegmentTimestampStr,
                                segmentWindowMinutesStr,
                                bufferMinutesStr
                            },
                            new Guid[] { device.Identifier, recordingConfiguration.Identifier }));
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    // The null-conditional chain keeps the error message from throwing for an
                    // instance with a missing device, so the loop goes on with the next instance.
                    var instanceDeviceName = instance?.Device?.Name ?? "<unknown>";
                    Logging.Error($"Error while checking stale recording for device '{instanceDeviceName}': {ex}");
                }
            }
        }
        finally
        {
            // Releases the stale-check lock even when something throws outside the per-instance
            // catch, so later ticks are not skipped forever.
            staleCheckLockScope.Dispose();
        }

        Logging.Debug(this.GetType().Name + ".CheckForStaleRecordings completed");
    }

    /// <summary>
    /// Returns the expected spacing between segment files in seconds. Video uses LengthPerSegment
    /// directly; audio uses its LengthPerSegment unless a RecordingSettingOnlyEveryXSecond setting
    /// is present, whose interval then replaces it. Any other configuration type, or a null
    /// configuration, yields false.
    /// </summary>
    private static bool TryGetSegmentLengthSeconds(IRecordingConfiguration recordingConfiguration, out double segmentLengthSeconds)
    {
        segmentLengthSeconds = 0;

        // Video is tested first, so a configuration object implementing both interfaces would be
        // treated as video.
        if (recordingConfiguration?.SpecificRecordingConfiguration is IVideoRecordingConfiguration videoRecordingConfiguration)
        {
            segmentLengthSeconds = videoRecordingConfiguration.LengthPerSegment;
            return segmentLengthSeconds > 0;
        }

        if (recordingConfiguration?.SpecificRecordingConfiguration is IOnlyAudioRecordingConfiguration audioRecordingConfiguration)
        {
            segmentLengthSeconds = audioRecordingConfiguration.LengthPerSegment;

            var onlyEveryXSecondSetting = recordingConfiguration.SpecificRecordingConfiguration.RecordingSettings?
                .OfType<RecordingSettingOnlyEveryXSecond>()
                .FirstOrDefault();

            if (onlyEveryXSecondSetting != null)
            {
                // At least 30 s: an interval of 10 gives 30, an interval of 120 gives 120. The
                // setting replaces LengthPerSegment even when that value is larger.
                segmentLengthSeconds = Math.Max(30, onlyEveryXSecondSetting.IntervalInSeconds);
            }

            return segmentLengthSeconds > 0;
        }

        return false;
    }

    /// <summary>
    /// Runs the directory scan in a worker task so a slow file system call cannot hold up the timer
    /// callback for longer than timeout. timedOut is true only when the wait expired, letting the
    /// caller tell that case apart from an empty directory or an error.
    /// </summary>
    private static bool TryGetLatestSegmentTimestamp(string tempDirectoryPath, TimeSpan timeout, int maxCandidates, out DateTime latestSegmentTimestamp, out string? latestFileName, out bool timedOut)
    {
        latestSegmentTimestamp = default;
        latestFileName = null;
        timedOut = false;

        // A blank path or a directory that does not exist yet returns false with timedOut still
        // false, so no cooldown is set and the next tick looks again.
        if (string.IsNullOrWhiteSpace(tempDirectoryPath) || !Directory.Exists(tempDirectoryPath))
        {
            return false;
        }

        try
        {
            // A lambda cannot assign the enclosing method's out parameters, so the core result is
            // carried back as a named tuple instead.
            var scanTask = Task.Run(() =>
            {
                if (!TryGetLatestSegmentTimestampCore(tempDirectoryPath, maxCandidates, out var timestamp, out var fileName))
                {
                    return (HasValue: false, Timestamp: DateTime.MinValue, FileName: (string?)null);
                }

                return (HasValue: true, Timestamp: timestamp, FileName: fileName);
            });

            // Task.Wait with a timeout does not cancel the task: on timeout the scan keeps running
            // in the background and its result is discarded.
            if (!scanTask.Wait(timeout))
            {
                timedOut = true;
                Logging.Warning($"RecordingService.TryGetLatestSegmentTimestamp - Timed out after {CoreHelper.ToStringInvariant(timeout.TotalSeconds)}s for '{tempDirectoryPath}'.");
                return false;
            }

            // The scan finished but found no non-empty file with a parseable timestamp.
            if (!scanTask.Result.HasValue)
            {
                return false;
            }

            latestSegmentTimestamp = scanTask.Result.Timestamp;
            latestFileName = scanTask.Result.FileName;
            return true;
        }
        catch (Exception ex)
        {
            // A scan that threw inside the task surfaces here as an AggregateException from Wait;
            // timedOut stays false, so errors do not start a cooldown.
            Logging.Debug(ex);
            Logging.Error($"Error while determining latest segment timestamp in '{tempDirectoryPath}': {ex}");
            return false;
        }
    }

    /// <summary>
    /// Keeps the maxCandidates newest files whose names carry a timestamp, then walks them newest
    /// first and returns the first one with a non-zero length. Only the top directory is read.
    /// </summary>
    private static bool TryGetLatestSegmentTimestampCore(string tempDirectoryPath, int maxCandidates, out DateTime latestSegmentTimestamp, out string? latestFileName)
    {
        latestSegmentTimestamp = default;
        latestFileName = null;

        // Capacity only; the list never grows beyond maxCandidates because AddSegmentCandidate
        // replaces entries once it is full.
        var candidates = new List<(DateTime Timestamp, string FileName, string FilePath)>(Math.Max(1, maxCandidates));

        foreach (var filePath in Directory.EnumerateFiles(tempDirectoryPath, "*.*", SearchOption.TopDirectoryOnly))
        {
            var fileName = Path.GetFileName(filePath);
            // Names starting with a dot are ignored, so dot-prefixed files never count as
            // segments.
            if (string.IsNullOrWhiteSpace(fileName) || fileName.StartsWith(".", StringComparison.Ordinal))
            {
                continue;
            }

            // Files whose names carry no timestamp are skipped; the file's modification time is
            // never consulted.
            var timestamp = TargetStorage.ExtractDateTimeFromFileName(fileName);
            if (!timestamp.HasValue)
            {
                continue;
            }

            // Keeps memory bounded no matter how many segment files the directory holds.
            AddSegmentCandidate(candidates, (timestamp.Value, fileName, filePath), maxCandidates);
        }

        if (candidates.Count == 0)
        {
            return false;
        }

        // Newest first, so the loop below returns the newest usable file.
        candidates.Sort((left, right) => right.Timestamp.CompareTo(left.Timestamp));

        foreach (var candidate in candidates)
        {
            try
            {
                var fileInfo = new FileInfo(candidate.FilePath);
                // A zero-length file is treated as not yet written and the next older candidate is
                // tried, so an empty newest file does not reset the stale clock.
                if (fileInfo.Length <= 0)
                {
                    continue;
                }

                latestSegmentTimestamp = candidate.Timestamp;
                latestFileName = candidate.FileName;
                return true;
            }
            catch (Exception ex)
            {
                // A file that disappears or cannot be read between enumeration and inspection only
                // drops that candidate; the loop continues with older ones.
                Logging.Debug(ex);
                Logging.Warning($"RecordingService.TryGetLatestSegmentTimestampCore - Failed to inspect '{candidate.FileName}': {ex}");
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps the list as the maxCandidates newest entries by timestamp, with one linear pass per
    /// added file. Example with a limit of 5 holding timestamps 1 to 5: a new 6 replaces 1, while a
    /// new 0 is dropped.
    /// </summary>
    private static void AddSegmentCandidate(List<(DateTime Timestamp, string FileName, string FilePath)> candidates, (DateTime Timestamp, string FileName, string FilePath) candidate, int maxCandidates)
    {
        if (candidates.Count < maxCandidates)
        {
            candidates.Add(candidate);
            return;
        }

        var oldestIndex = 0;
        for (int i = 1; i < candidates.Count; i++)
        {
            if (candidates[i].Timestamp < candidates[oldestIndex].Timestamp)
            {
                oldestIndex = i;
            }
        }

        // Strictly newer only: a candidate equal to the oldest held timestamp does not replace it,
        // so among ties the file enumerated first stays.
        if (candidate.Timestamp > candidates[oldestIndex].Timestamp)
        {
            candidates[oldestIndex] = candidate;
        }
    }

    /// <summary>
    /// Returns true with the end time while a cooldown for the path is still active. Expired
    /// entries are removed here, so the map shrinks through this check or through a later
    /// successful scan.
    /// </summary>
    private bool IsStaleScanInCooldown(string tempDirectoryPath, out DateTime cooldownUntilUtc)
    {
        cooldownUntilUtc = default;

        if (!_staleScanCooldownsUtc.TryGetValue(tempDirectoryPath, out var cooldown))
        {
            return false;
        }

        // Example: a timeout at 12:00 UTC sets 12:05; checks at 12:01 to 12:04 skip the path, and
        // the first check at or after 12:05 removes the entry and scans again. UTC keeps local
        // clock shifts from stretching or shortening the cooldown.
        if (DateTime.UtcNow >= cooldown)
        {
            _staleScanCooldownsUtc.TryRemove(tempDirectoryPath, out _);
            return false;
        }

        cooldownUntilUtc = cooldown;
        return true;
    }

    /// <summary>
    /// Overwrites any earlier end time, so a fresh timeout starts the 5 minute cooldown again from
    /// now.
    /// </summary>
    private void SetStaleScanCooldown(string tempDirectoryPath)
    {
        var cooldownUntilUtc = DateTime.UtcNow.AddMinutes(StaleSegmentScanCooldownMinutes);
        _staleScanCooldownsUtc[tempDirectoryPath] = cooldownUntilUtc;
    }

    /// <summary>
    /// Removing a path that has no entry does nothing.
    /// </summary>
    private void ClearStaleScanCooldown(string tempDirectoryPath)
    {
        _staleScanCooldownsUtc.TryRemove(tempDirectoryPath, out _);
    }

    /// <summary>
    /// Restarts all recording instances.
    /// </summary>
    /// <remarks>
    /// This method stops and recreates all currently running recording instances,
    /// which can be useful for refreshing recording states or applying configuration changes.
    /// </remarks>
    public void RestartAllRecordingInstances()
    {
        // Holds _syncLock for the whole restart so Sync cannot add or dispose instances while they
        // are being recreated; restreams are restarted before any recording is recreated.
        using (LockHelper.Enter(_syncLock))
        {
            var instancesToRestart = _recordingInstances.Values.ToList();
            // Restream handling is skipped entirely when no restream service is registered.
            var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>();

            if (restreamService != null)
            {
                // Grouping by Identifier restarts each device's restream once even when several
                // recording instances belong to that device; only devices using restream whose
                // restream is currently active qualify.
                var activeRestreamDevices = instancesToRestart
                    .Select(instance => instance.Device)
                    .Where(device => device.UseRestream)
                    .GroupBy(device => device.Identifier)
                    .Select(group => group.First())
                    .Where(device => restreamService.IsRestreamActive(device))
                    .ToList();

                if (activeRestreamDevices.Count > 0)
                {
                    Logging.Info($"Restarting {activeRestreamDevices.Count} active restream(s) before restarting recordings");

                    foreach (var device in activeRestreamDevices)
                    {
                        try
                        {
                            // A false return and an exception both produce a failure event, but
                            // neither stops the recording restart that follows.
                            var restartSucceeded = restreamService.RestartRestream(device);
                            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                            if (eventLogService != null)
                            {
                                IEventLogEntry eventLogEntry = restartSucceeded
                                    ? new RestreamRestartedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier })
                                    : new RestreamRestartFailedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier });
                                eventLogService.AddLogEntry(eventLogEntry);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Debug(ex);
                            Logging.Warning($"Failed to restart restream for device {device.Name}: {ex}");
                            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                            eventLogService?.AddLogEntry(new RestreamRestartFailedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier }));
                        }
                    }
                }
            }

            int successCount = 0;
            int errorCount = 0;

            Logging.Info($"Restarting {instancesToRestart.Count} recordings");

            // Works on the snapshot taken above; each entry is removed, disposed and recreated
            // through ResetRecordingInstanceIfRunning.
            foreach (var instance in instancesToRestart)
            {
                try
                {
                    // A null result means the key was no longer in the dictionary at reset time,
                    // and counts as a failure.
                    var recordingInstance = ResetRecordingInstanceIfRunning(instance.Device, instance.RecordingConfiguration);
                    if (recordingInstance != null)
                    {
                        successCount++;
                    }
                    else
                    {
                        errorCount++;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    errorCount++;
                    Logging.Error($"Error restarting recording {instance.Device.Name} - {instance.RecordingConfiguration.Name}: {ex}");
                }
            }

            Logging.Info($"Restart completed: {successCount} successful, {errorCount} failed");

            // A summary entry is written only when at least one recording failed; a fully
            // successful run adds nothing here.
            if (errorCount > 0)
            {
                var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                eventLogService?.AddLogEntry(new RecordingRestartedAllEventLogEntry(DateTime.Now, new string[] { successCount.ToString(), errorCount.ToString() }));
            }
        }
    }

    /// <summary>
    /// Restarts all recording instances for a specific device.
    /// </summary>
    /// <param name="device">The device whose recordings should be restarted.</param>
    public void RestartRecordingsForDevice(IDevice device)
    {
        // A null device is logged and ignored instead of throwing.
        if (device == null)
        {
            Logging.Error("RestartRecordingsForDevice called with null device");
            return;
        }

        using (LockHelper.Enter(_syncLock))
        {
            Logging.Info($"Restarting all recordings for device {device.Name}");

            var restreamService = GlobalShelf.TryGetFromShelf<IRestreamService>();
            // Unlike the full restart, only this device's restream is considered, and only when
            // the device uses restream and the restream is active.
            if (restreamService != null && device.UseRestream && restreamService.IsRestreamActive(device))
            {
                try
                {
                    Logging.Info($"Restarting restream for device {device.Name} before restarting recordings");
                    var restartSucceeded = restreamService.RestartRestream(device);
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    if (eventLogService != null)
                    {
                        IEventLogEntry eventLogEntry = restartSucceeded
                            ? new RestreamRestartedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier })
                            : new RestreamRestartFailedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier });
                        eventLogService.AddLogEntry(eventLogEntry);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"Failed to restart restream for device {device.Name}: {ex}");
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    eventLogService?.AddLogEntry(new RestreamRestartFailedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty }, new Guid[] { device.Identifier }));
                }
            }

            // Find all recording instances for this device
            var instancesToRestart = _recordingInstances.Values
                .Where(instance => instance.Device.Identifier == device.Identifier)
                .ToList();

            // Instances were matched by device identifier rather than by reference, so instances
            // created from another object with the same identifier are included.
            int successCount = 0;
            int errorCount = 0;

            Logging.Info($"Found {instancesToRestart.Count} recordings to restart for device {device.Name}");

            foreach (var instance in instancesToRestart)
            {
                try
                {
                    Logging.Debug($"Restarting recording {instance.RecordingConfiguration.Name} for device {device.Name}");
                    var recordingInstance = ResetRecordingInstanceIfRunning(instance.Device, instance.RecordingConfiguration);
                    if (recordingInstance != null)
                    {
                        successCount++;
                        Logging.Debug($"Successfully restarted recording {instance.RecordingConfiguration.Name} for device {device.Name}");
                    }
                    else
                    {
                        errorCount++;
                        Logging.Warning($"Failed to restart recording {instance.RecordingConfiguration.Name} for device {device.Name}");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    errorCount++;
                    Logging.Error($"Error restarting recording {instance.RecordingConfiguration.Name} for device {device.Name}: {ex}");
                }
            }

            Logging.Info($"Device recordings restart completed for {device.Name}: {successCount} successful, {errorCount} failed");

            // Log the restart event
            var eventLog = GlobalShelf.TryGetFromShelf<IEventLogService>();
            // Written every time, even when no instance matched and both counts are zero.
            eventLog?.AddLogEntry(new GenericEventLogEntry(DateTime.Now, new string[] { $"Restarted recordings for device {device.Name}: {successCount} successful, {errorCount} failed" }, new Guid[] { device.Identifier }));
        }
    }

    /// <summary>
    /// Synchronizes recording instances with current configuration. Creates missing instances, stops disabled ones.
    /// </summary>
    /// <param name="state">State parameter for timer callback (unused).</param>
    /// <remarks>
    /// This method is called periodically by the _syncTimer. It ensures that recording instances
    /// match the current configuration by creating instances for enabled recordings and
    /// stopping instances for disabled recordings.
    /// </remarks>
    private void Sync(object? state)
    {
        // Makes the dictionary match the configuration: one instance per enabled pair, none for
        // pairs that are disabled or no longer configured.
        if (CoreInitializer.HasBeenShutdown)
        {
            return;
        }

        Logging.Info("RecordingService.Sync: Starting sync operation");
        // All work happens under _syncLock, the lock the restart methods hold, so a sync never
        // interleaves with a running restart.
        using (LockHelper.Enter(_syncLock))
        {
            try
            {
                var appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
                Logging.Info($"RecordingService.Sync: AppRuntime retrieved: {appRuntime != null}");
                var configuration = appRuntime?.Configuration;
                Logging.Info($"RecordingService.Sync: Configuration retrieved: {configuration != null}");

                if (configuration == null)
                {
                    Logging.Error("RecordingService.Sync: Configuration is null, cannot proceed with sync");
                    return;
                }

                // Materialized once because it is walked several times below, including once per
                // existing key during removal.
                var allPairs = configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively().ToList();

                // Debug: Log all pairs found
                Logging.Info($"RecordingService.Sync: Found {allPairs.Count} device/recording configuration pairs");
                Logging.Info($"RecordingService.Sync: Currently running {_recordingInstances.Count} recording instances");

                foreach (var pair in allPairs)
                {
                    Logging.Info($"RecordingService.Sync: Found pair - Device: '{pair.device?.Name}' (ID: {pair.device?.Identifier}), Recording: '{pair.recordingConfiguration?.Name}' (Enabled: {pair.recordingConfiguration?.IsEnabled})");
                }

                // Create instances for enabled configurations
                foreach (var pair in allPairs)
                {
                    // Only IsEnabled decides creation; ShouldCurrentlyRecord is not consulted
                    // here.
                    if (!pair.recordingConfiguration.IsEnabled)
                    {
                        Logging.Debug($"RecordingService.Sync: Skipping disabled recording configuration '{pair.recordingConfiguration.Name}' for device '{pair.device.Name}'");
                        continue;
                    }

                    var compositeIdentifier = RecordingServiceHelper.GetCompositeIdentifier(pair.device, pair.recordingConfiguration);
                    // CreateRecordingInstance would return an existing instance anyway; this check
                    // only avoids its logging and type dispatch for keys already present.
                    if (!_recordingInstances.ContainsKey(compositeIdentifier))
                    {
                        Logging.Info($"RecordingService.Sync: Creating recording instance for device '{pair.device.Name}' with configuration '{pair.recordingConfiguration.Name}'");
                        CreateRecordingInstance(pair.device, pair.recordingConfiguration);
                    }
                    else
                    {
                        Logging.Debug($"RecordingService.Sync: Recording instance already exists for device '{pair.device.Name}' with configuration '{pair.recordingConfiguration.Name}'");
                    }
                }

                // Remove instances that are no longer configured or disabled
                foreach (var instanceKey in _recordingInstances.Keys.ToHashSet())
                {
                    // Keys were copied into a set first so removal during the loop is safe; each
                    // key is found by recomputing every pair's composite key, which costs pairs ×
                    // instances comparisons per sync.
                    var configPair = allPairs.FirstOrDefault(p => RecordingServiceHelper.GetCompositeIdentifier(p.device, p.recordingConfiguration) == instanceKey);
                    // FirstOrDefault over a tuple sequence yields a default tuple with a null
                    // device when no pair matches, which marks the key as no longer configured.
                    if (configPair.device == null || !configPair.recordingConfiguration.IsEnabled)
                    {
                        if (_recordingInstances.TryRemove(instanceKey, out var instance))
                        {
                            // Removed before being disposed, so no lookup can return an instance
                            // being torn down; the stopped event is logged only when this call did
                            // the removal.
                            instance.Dispose();

                            // Log the recording stopped event
                            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                            eventLogService?.AddLogEntry(new RecordingStoppedEventLogEntry(DateTime.Now, new string[] { instance.Device.Name ?? string.Empty, instance.RecordingConfiguration.Name ?? string.Empty }, new Guid[] { instance.Device.Identifier, instance.RecordingConfiguration.Identifier }));
                        }
                    }
                }

                Logging.Info($"RecordingService.Sync: Sync operation completed. Total recording instances: {_recordingInstances.Count}");
            }
            catch (Exception ex)
            {
                // Any failure ends the rest of this pass; instances already created or removed
                // stay that way, and the next 10 s tick starts over.
                Logging.Debug(ex);
                Logging.Error($"RecordingService.Sync: Error during sync operation: {ex}");
                Logging.Error("RecordingService.Sync: Stack trace: " + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Enumerating the result while Sync adds or removes entries does not throw, because the
    /// backing dictionary is concurrent.
    /// </summary>
    public IEnumerable<IRecordingInstance> GetAllRecordingInstances()
    {
        return _recordingInstances.Values;
    }

    /// <summary>
    /// Null when no instance exists for this device and configuration pair, including a disabled
    /// pair that Sync has removed.
    /// </summary>
    public IRecordingInstance? GetRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        var key = RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration);
        return _recordingInstances.TryGetValue(key, out var instance) ? instance : null;
    }

    /// <summary>
    /// Returns the existing instance for the key if there is one; otherwise builds the instance
    /// type matching the specific configuration and adds it. IsEnabled is not checked, so an
    /// instance created for a disabled configuration is removed by the next Sync.
    /// </summary>
    public IRecordingInstance CreateRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        var key = RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration);

        Logging.Info($"CreateRecordingInstance: Attempting to create recording instance for device '{device.Name}' with configuration '{recordingConfiguration.Name}' (ID: {key})");

        if (_recordingInstances.TryGetValue(key, out var existingInstance))
        {
            Logging.Info($"CreateRecordingInstance: Instance already exists for {key}");
            return existingInstance;
        }

        ARecordingInstance instance;

        // Checked in the order video, single image, audio; the first matching interface wins.
        if (recordingConfiguration.SpecificRecordingConfiguration is IVideoRecordingConfiguration)
        {
            Logging.Info($"CreateRecordingInstance: Creating VideoRecordingInstance for {key}");
            instance = new VideoRecordingInstance(device, recordingConfiguration);
        }
        else if (recordingConfiguration.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration)
        {
            Logging.Info($"CreateRecordingInstance: Creating SingleImageRecordingInstance for {key}");
            instance = new SingleImageRecordingInstance(device, recordingConfiguration);
        }
        else if (recordingConfiguration.SpecificRecordingConfiguration is IOnlyAudioRecordingConfiguration)
        {
            Logging.Info($"CreateRecordingInstance: Creating AudioRecordingInstance for {key}");
            instance = new AudioRecordingInstance(device, recordingConfiguration);
        }
        else
        {
            Logging.Error($"CreateRecordingInstance: Unknown recording configuration type for {key}");
            // An unsupported configuration type throws without touching the dictionary; inside
            // Sync this ends the rest of that pass.
            throw new InvalidOperationException("Unknown recording configuration type.");
        }

        // Add the instance to the dictionary and check for potential race condition
        if (_recordingInstances.TryAdd(key, instance))
        {
            Logging.Info($"CreateRecordingInstance: Successfully added recording instance for {key}. Total instances: {_recordingInstances.Count}");
            return instance;
        }
        else
        {
            // If TryAdd failed, it means another thread added the instance first.
            // In this case, get the existing instance and dispose of the newly created one.
            if (_recordingInstances.TryGetValue(key, out var newlyAddedInstance))
            {
                // Another thread added the same key between the lookup and TryAdd; the surplus
                // instance is disposed and the stored one returned, so every caller ends up with
                // the same instance.
                instance.Dispose();
                return newlyAddedInstance;
            }
            else
            {
                // Reached only if the stored instance was removed again before this lookup.
                throw new InvalidOperationException("Error creating recording instance.");
            }
        }
    }

    /// <summary>
    /// Does nothing when the key is absent; the instance leaves the dictionary before Dispose runs.
    /// </summary>
    public void StopAndRemoveRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        var key = RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration);
        if (_recordingInstances.TryRemove(key, out var instance))
        {
            instance.Dispose();
        }
    }

    /// <summary>
    /// Matches on device identifier and rebuilds each key from the instance's own device and
    /// configuration, so entries are found even when the passed object is a different one with the
    /// same identifier.
    /// </summary>
    public void StopAndRemoveRecordingInstance(IDevice device)
    {
        var instancesToRemove = _recordingInstances.Values
            .Where(i => i.Device.Identifier == device.Identifier)
            .ToList();
        foreach (var instance in instancesToRemove)
        {
            StopAndRemoveRecordingInstance(instance.Device, instance.RecordingConfiguration);
        }
    }

    /// <summary>
    /// Removes entries while enumerating the concurrent dictionary's values, which does not throw;
    /// instances added concurrently may or may not be included.
    /// </summary>
    public void StopAndRemoveAllRecordingInstances()
    {
        foreach (var instance in _recordingInstances.Values)
        {
            StopAndRemoveRecordingInstance(instance.Device, instance.RecordingConfiguration);
        }
    }

    /// <summary>
    /// Replaces an instance only when one exists under the key: the old one is removed and
    /// disposed, a new one is built from the passed device and configuration, and a restarted event
    /// is logged. The new instance therefore uses the passed objects, not the ones the old instance
    /// held.
    /// </summary>
    public IRecordingInstance? ResetRecordingInstanceIfRunning(IDevice device, IRecordingConfiguration recordingConfiguration)
    {
        var key = RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration);

        if (_recordingInstances.TryGetValue(key, out var existingInstance))
        {
            // Stop and remove the existing instance
            StopAndRemoveRecordingInstance(device, recordingConfiguration);

            // Create a new instance to keep the running state
            var recordingInstance = CreateRecordingInstance(device, recordingConfiguration);

            // Log the recording restarted event
            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
            eventLogService?.AddLogEntry(new RecordingRestartedEventLogEntry(DateTime.Now, new string[] { device.Name ?? string.Empty, recordingConfiguration.Name ?? string.Empty }, new Guid[] { device.Identifier, recordingConfiguration.Identifier }));

            return recordingInstance;
        }
        // Null tells callers that nothing was restarted; the restart methods count it as a
        // failure.
        return null;
    }

    #region IDisposable Support

    /// <summary>
    /// Disposes of the recording service and stops all operations.
    /// </summary>
    /// <param name="disposing">True if disposing, false if finalizing.</param>
    protected virtual void Dispose(bool disposing)
    {
        // Makes repeated calls do nothing after the first.
        if (!_disposedValue)
        {
            // Timers are disposed before the instances so no new sync recreates what is being
            // stopped; a callback already running may still be in progress, since Timer.Dispose
            // does not wait for it.
            if (disposing)
            {
                // Dispose of timers
                _syncTimer?.Dispose();
                _restartTimer?.Dispose();
                _staleRecordingTimer?.Dispose();

                // Stop and remove all recording instances
                StopAndRemoveAllRecordingInstances();
            }

            _disposedValue = true;
        }
    }

    /// <summary>
    /// Disposes of the recording service and stops all operations.
    /// </summary>
    public void Dispose()
    {
        // GC.SuppressFinalize only matters if a derived class adds a finalizer, since none is
        // declared here.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
