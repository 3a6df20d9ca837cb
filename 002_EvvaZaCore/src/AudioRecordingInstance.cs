/*
 * Keeps one audio recording process alive for a device and recording configuration, driven only by
 * a periodic timer callback. Each heartbeat reads ShouldCurrentlyRecord. When recording is wanted
 * and nothing is running, it starts a process through the video backend service. It watches a
 * running process for stalls and kills it so the next heartbeat restarts it, and it stops the
 * process once the wanted state turns false. Health marks, restream notifications, license usage
 * and event log entries are emitted along these paths, while DisposeExtra and the heartbeat share
 * _processHolder and _isDisposing, with a handover lock deciding which side disposes a freshly
 * started process.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    public class AudioRecordingInstance : ARecordingInstance
    {
        /// <summary>
        /// Minimum spacing between two accepted changes of the wanted recording state; it feeds
        /// minimumTimeWhichMustHaveBeenPassedAfterARecordingChange below.
        /// </summary>
        [JsonIgnore]
        public const int MinimumRecordingChangeIntervalSeconds = 1;

        /// <summary>
        /// Converts the second-based settings into the millisecond arguments that
        /// System.Threading.Timer takes.
        /// </summary>
        [JsonIgnore] public const int MillisecondsPerSecond = 1000;

        /// <summary>
        /// Period of the heartbeat timer; stall checks, restarts and state-change handling can
        /// react no faster than this.
        /// </summary>
        [JsonIgnore] public const int HeartbeatIntervalInSeconds = 5;

        /// <summary>
        /// Fires Heartbeat on thread-pool threads and also serves as the object each heartbeat
        /// locks on while it runs.
        /// </summary>
        private readonly Timer _heartbeatTimer;
        /// <summary>
        /// Wrapper for the current recording process; null means none was started yet, or the last
        /// one was stopped or killed. Written by the heartbeat and read by DisposeExtra.
        /// </summary>
        private IProcessHolder? _processHolder;
        /// <summary>
        /// Guards the moment a newly spawned process is stored, so storing it and DisposeExtra
        /// setting _isDisposing cannot interleave.
        /// </summary>
        private readonly object _processHandoverLock = new();
        /// <summary>
        /// Volatile because heartbeats read it outside any lock, on threads other than the one
        /// running DisposeExtra.
        /// </summary>
        private volatile bool _isDisposing = false;

        /// <summary>
        /// True only while a holder exists and its process has not exited; an exited holder that
        /// has not been replaced yet counts as not running.
        /// </summary>
        public override bool IsProcessRunning => _processHolder != null && !_processHolder.HasExited;

        /// <summary>
        /// Last wanted state that was accepted and announced; starting as null makes the first
        /// heartbeat always count as a change.
        /// </summary>
        protected bool? lastShouldCurrentlyRecordValue = null;
        /// <summary>
        /// MinValue makes the elapsed time on the first heartbeat huge, so the minimum interval
        /// never blocks the first announcement.
        /// </summary>
        protected DateTime lastShouldCurrentlyRecordChangeTime = DateTime.MinValue;
        protected TimeSpan minimumTimeWhichMustHaveBeenPassedAfterARecordingChange =
            TimeSpan.FromSeconds(MinimumRecordingChangeIntervalSeconds);


        public AudioRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration) : base(device,
            recordingConfiguration)
        {
            Logging.Debug(
                $"{GetType().Name}.Constructor started - Device: {device?.CustomName}, RecordingConfiguration: {recordingConfiguration?.CustomName}");
             // The configuration is expected to be on the shelf already; its startup delay
             // postpones the first heartbeat.
             var iniConfig = GlobalShelf.GetFromShelf<IIniConfiguration>();
             int startupDelaySeconds = iniConfig!.ServiceStartupDelaySeconds;
             Logging.Debug($"{GetType().Name}.Constructor - Setting up heartbeat timer with delay: {startupDelaySeconds}s, interval: {HeartbeatIntervalInSeconds}s");
             // Example: a startup delay of 10 gives a first callback after 10 000 ms and then one
             // every 5 000 ms. With a delay of 0, the first heartbeat can run almost at once on
             // another thread.
             _heartbeatTimer = new Timer(Heartbeat, null, startupDelaySeconds * MillisecondsPerSecond, HeartbeatIntervalInSeconds * MillisecondsPerSecond);
             Logging.Debug($"{GetType().Name}.Constructor completed - Heartbeat timer started");
        }

        /// <summary>
        /// Single control loop for the instance: start when recording is wanted and no process
        /// runs, monitor while one runs, then announce and act on changes of the wanted state.
        /// Early returns inside the try skip the state-change handling at its end for that run, so
        /// it happens on a later heartbeat instead.
        /// </summary>
        private void Heartbeat(object? state)
        {
            Logging.Debug($"{GetType().Name}.Heartbeat started - CompositeIdentifier: {CompositeIdentifier}");
            
            // Serialises heartbeats, because System.Threading.Timer can fire again while a slow
            // run, such as a connection test or a process start, is still going.
            using var heartbeatLock = LockHelper.Enter(_heartbeatTimer);

            // Both of these checks sit before the try, so a skipped heartbeat marks no state and
            // logs no event.
            if (CoreInitializer.HasBeenShutdown)
            {
                Logging.Debug($"{GetType().Name}.Heartbeat - Shutdown in progress, skipping heartbeat");
                return;
            }
            
            // Disposing the timer does not stop a callback that is already queued or running, so
            // this flag catches heartbeats that race with DisposeExtra.
            if (_isDisposing)
            {
                Logging.Debug($"{GetType().Name}.Heartbeat - Instance is being disposed, skipping heartbeat");
                return;
            }
            
            try
            {
                CreateTempFolderIfNotExists();

                // Read once, so every decision in this run uses the same value even if the
                // schedule flips midway.
                var shouldRecord = RecordingConfiguration.ShouldCurrentlyRecord;
                // Captured before any start or kill, so the final debug line reports the state
                // this heartbeat began with.
                var processExists = _processHolder != null;
                var processHasExited = _processHolder?.HasExited ?? true;
                Logging.Debug($"{GetType().Name}.Heartbeat - ShouldRecord: {shouldRecord}, ProcessExists: {processExists}, ProcessHasExited: {processHasExited}");

                // For audio recordings, we only use shouldCurrentlyRecord to determine if recording should be active.
                if (shouldRecord)
                {
                    // A holder whose process has exited is treated like no holder, so an
                    // unexpected exit leads to a restart within the same heartbeat.
                    if (_processHolder == null || _processHolder.HasExited)
                    {
                        // Recorded before the prerequisite checks, so it happens even when they
                        // fail or the attempt is throttled.
                        MarkRecordingStartAttempted();
                        Logging.Debug($"{GetType().Name}.Heartbeat - Need to start audio recording process");

                        // Check for device and audio configuration
                        if (Device.DefaultDeviceStream != null)
                        {
                            // A specific configuration that is not audio-only falls through to the
                            // failed branch below, the same as a missing stream.
                            var audioConfig = RecordingConfiguration.SpecificRecordingConfiguration as IOnlyAudioRecordingConfiguration;
                            if (audioConfig != null)
                            {
                                Logging.Debug($"{GetType().Name}.Heartbeat - Device stream and audio config available");

                                // If a previously running audio recording process has exited unexpectedly,
                                // properly log it like the video recording instance does.
                                if (_processHolder != null && _processHolder.HasExited)
                                {
                                    // The mark returns whether this failure is new. Repeated exits
                                    // in one failure state therefore produce a single event log
                                    // entry, but a restream failure notice every time.
                                    var shouldLogEvent = MarkRecordingFailedAndShouldLogEvent();
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Process has exited unexpectedly, logging failure");
                                    if (shouldLogEvent)
                                    {
                                        GlobalShelf.TryGetFromShelf<IEventLogService>()?
                                            .AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now,
                                                new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                                                new[] { Device.Identifier, RecordingConfiguration.Identifier }));
                                    }
                                    else
                                    {
                                        Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                                    }
                                    NotifyRestreamRecordingFailure();
                                }

                                // Test device connection before starting recording
                                Logging.Debug($"{GetType().Name}.Heartbeat - Testing device connection before starting");

                                // Returning here also skips the stall check and state-change
                                // handling for this heartbeat; the start is tried again once the
                                // reconnection interval has run out.
                                if (ShouldThrottleConnectionAttempt(out var remainingInterval))
                                {
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Skipping connection test due to reconnection interval (RemainingSeconds: {remainingInterval.TotalSeconds.ToStringInvariant()}, IntervalSeconds: {ReconnectionInterval.TotalSeconds.ToStringInvariant()})");
                                    return;
                                }

                                // A failed test writes a connection-failed entry each time, unlike
                                // process exits and stalls, which are deduplicated.
                                if (!TestDeviceConnection())
                                {
                                    MarkRecordingFailed();
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Device connection test failed, logging connection failure");

                                    // Log connection failure
                                    GlobalShelf.TryGetFromShelf<IEventLogService>()?
                                        .AddLogEntry(new ConnectionFailedEventLogEntry(DateTime.Now,
                                            new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                                            new[] { Device.Identifier, RecordingConfiguration.Identifier }));

                                    NotifyRestreamRecordingFailure();
                                    return;
                                }

                                // The connection test may take long enough for DisposeExtra to run
                                // in the meantime; no process is started in that case.
                                if (_isDisposing)
                                {
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Instance was disposed during the connection test, not starting recording");
                                    return;
                                }

                                Logging.Debug($"{GetType().Name}.Heartbeat - Starting audio recording process");
                                // The started entry is written before the spawn, so it appears
                                // even if the backend returns no holder.
                                GlobalShelf.TryGetFromShelf<IEventLogService>()?
                                    .AddLogEntry(new RecordingStartedEventLogEntry(DateTime.Now,
                                        new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                                        new[] { Device.Identifier, RecordingConfiguration.Identifier }));

                                // A missing backend service or a null result leaves
                                // startedProcessHolder null, which the else branch below treats as
                                // a failed start.
                                var startedProcessHolder = GlobalShelf.GetFromShelf<IVideoBackendService>()?
                                    .StartAudioRecordingProcess(
                                        Device,
                                        Device.DefaultDeviceStream,
                                        RecordingConfiguration,
                                        audioConfig,
                                        CompositeIdentifier,
                                        TempDirectoryPath);

                                bool wasDisposedDuringSpawn;
                                // The flag check and the store share DisposeExtra's lock. Either
                                // the store happens first and DisposeExtra later sees and disposes
                                // the holder, or the flag is already set and this heartbeat
                                // disposes the new holder itself.
                                using (LockHelper.Enter(_processHandoverLock))
                                {
                                    wasDisposedDuringSpawn = _isDisposing;
                                    if (!wasDisposedDuringSpawn)
                                    {
                                        _processHolder = startedProcessHolder;
                                    }
                                }

                                if (wasDisposedDuringSpawn)
                                {
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Instance was disposed during the process start, terminating the started process");
                                    startedProcessHolder?.Dispose();
                                    return;
                                }

                                // Null here only when the backend produced no holder, since the
                                // disposal case has already returned above.
                                if (_processHolder != null)
                                {
                                    MarkRecordingHealthy();
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Audio recording process started successfully");

                                    // Notify restream of recording success (when recording actually starts)
                                    NotifyRestreamRecordingSuccess();

                                    // Notify license usage
                                    if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var service) && service != null)
                                    {
                                        // License usage starts only after a holder was obtained,
                                        // pairing with the OnBeingInUseStopped calls on a
                                        // requested stop and in DisposeExtra.
                                        service.OnBeingInUseStarted(Device);
                                    }
                                }
                                else
                                {
                                    MarkRecordingFailed();
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Failed to start audio recording process");

                                    // Notify restream of recording failure
                                    NotifyRestreamRecordingFailure();
                                }

                                // Notify only parties interested in this specific configuration
                                RecordingConfiguration.OnPropertyChangedEveryProperty();
                                // Runs after every start attempt that got past the connection
                                // test, whether a holder was obtained or not.
                                ResetMonitoring();
                            }
                            else
                            {
                                // Without an audio-only configuration or a device stream no start
                                // is attempted; the failure is marked on every heartbeat until
                                // that changes, without any event log entry.
                                MarkRecordingFailed();
                                Logging.Debug($"{GetType().Name}.Heartbeat - Cannot start recording: Device stream or audio config unavailable");
                            }
                        }
                        else
                        {
                            MarkRecordingFailed();
                            Logging.Debug($"{GetType().Name}.Heartbeat - Cannot start recording: Device stream or audio config unavailable");
                        }
                    }
                }

                // Also true right after a successful start in this same heartbeat, so a fresh
                // process is marked healthy straight away.
                if (shouldRecord && _processHolder != null && !_processHolder.HasExited)
                {
                    MarkRecordingHealthy();
                    // Activity is checked only once ActivityCheckIntervalSeconds have passed since
                    // the last check; between checks, the heartbeat just keeps the healthy mark.
                    Logging.Debug($"{GetType().Name}.Heartbeat - Monitoring active audio recording process");
                    // Monitor the recording process
                    if (DateTime.Now - _lastFileActivityCheck > TimeSpan.FromSeconds(ActivityCheckIntervalSeconds))
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Checking audio recording activity (interval reached)");
                        
                        // Check for recording continuity and stalled processes
                        if (!CheckRecordingActivity())
                        {
                            // The count grows by one per failed check and is reset by a successful
                            // one. With a limit of 3, three failed checks in a row, each at least
                            // ActivityCheckIntervalSeconds apart, lead to the kill below.
                            _stalledCheckCount++;
                            Logging.Warning($"Audio recording for device {Device.Name} appears to be stalled (check {_stalledCheckCount}/{MaxStalledChecks})");
                            Logging.Debug($"{GetType().Name}.Heartbeat - Audio recording stall detected, count: {_stalledCheckCount}/{MaxStalledChecks}");
                            if (_stalledCheckCount >= MaxStalledChecks)
                            {
                                var shouldLogEvent = MarkRecordingFailedAndShouldLogEvent();
                                Logging.Error("Audio recording for device " + Device.Name + " is stalled, restarting...");
                                Logging.Debug($"{GetType().Name}.Heartbeat - Maximum stall checks reached, restarting audio recording");
                                if (shouldLogEvent)
                                {
                                    GlobalShelf.TryGetFromShelf<IEventLogService>()?
                                        .AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now,
                                            new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                                            new[] { Device.Identifier, RecordingConfiguration.Identifier }));
                                }
                                else
                                {
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                                }
                                NotifyRestreamRecordingFailure();
                                Logging.Debug($"{GetType().Name}.Heartbeat - Killing stalled audio recording process");
                                // Clearing _processHolder before disposing lets the next heartbeat
                                // see no holder and start a fresh process.
                                var stalledProcessHolder = _processHolder;
                                stalledProcessHolder.Kill();
                                _processHolder = null;
                                stalledProcessHolder.Dispose();
                                Logging.Debug($"{GetType().Name}.Heartbeat - Process killed, next heartbeat will restart");
                            }
                        }
                        else
                        {
                            MarkRecordingHealthy();
                            _stalledCheckCount = 0;
                            Logging.Debug($"{GetType().Name}.Heartbeat - Audio recording activity detected, stall count reset");

                            // Recording is healthy - notify restream of success
                            // This ensures success is notified even if the process was running from a previous session
                            NotifyRestreamRecordingSuccess();
                        }
                        
                        // Updated after both outcomes, so the interval counts from the last check,
                        // not from the last success.
                        _lastFileActivityCheck = DateTime.Now;
                    }
                    else
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Activity check interval not reached yet");
                    }
                }

                // Handle recording state changes for logging
                var timeSinceLastChange = DateTime.Now - lastShouldCurrentlyRecordChangeTime;
                // Comparing a nullable with a bool: null differs from both values, so the first
                // heartbeat always counts as changed.
                var hasChanged = lastShouldCurrentlyRecordValue != shouldRecord;
                // Example: a flip 0.4 s after the last accepted change is not accepted now. The
                // stored value stays the old one, so the same difference is found and accepted on
                // a later heartbeat.
                var minTimeElapsed = timeSinceLastChange > minimumTimeWhichMustHaveBeenPassedAfterARecordingChange;
                Logging.Debug($"{GetType().Name}.Heartbeat - State change check: Changed={hasChanged}, TimeSinceChange={timeSinceLastChange.TotalSeconds:F1}s, MinTimeElapsed={minTimeElapsed}");
                if (hasChanged && minTimeElapsed)
                {
                    Logging.Debug($"{GetType().Name}.Heartbeat - Audio recording state changed from {lastShouldCurrentlyRecordValue} to {shouldRecord}");
                    
                    lastShouldCurrentlyRecordValue = shouldRecord;
                    lastShouldCurrentlyRecordChangeTime = DateTime.Now;
                    // Announced only here, so subscribers get one notice per accepted transition
                    // rather than one per heartbeat.
                    InvokeShouldCurrentlyRecordHasBeenChanged();

                    // When audio recording stops, log the event (process won't be running to log it itself)
                    if (!shouldRecord && _processHolder != null)
                    {
                        MarkRecordingInactive();
                        Logging.Debug($"{GetType().Name}.Heartbeat - Stopping audio recording as shouldCurrentlyRecord=false");
                        // This stop runs only on an accepted change. A false wanted state that
                        // arrives inside the minimum interval leaves the process running until a
                        // later heartbeat accepts it.
                        var processHolderToStop = _processHolder;
                        RecordingServiceHelper.GracefullyStopRecording(processHolderToStop, GetType().Name);
                        _processHolder = null;

                        processHolderToStop.Dispose();

                        // Notify license usage
                        if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var service) && service != null)
                        {
                            service.OnBeingInUseStopped(Device);
                        }

                        // Notify restream of recording success (when recording is stopped intentionally)
                        NotifyRestreamRecordingSuccess();

                        GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingStoppedEventLogEntry(
                            DateTime.Now,
                            new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                            new[] { Device.Identifier, RecordingConfiguration.Identifier }));
                        
                        Logging.Debug($"{GetType().Name}.Heartbeat - Audio recording stopped and logged");
                    }

                    // Notify only parties interested in this specific configuration
                    RecordingConfiguration.OnPropertyChangedEveryProperty();
                }
                else
                {
                    // When shouldRecord is false, mark as inactive
                    if (!shouldRecord)
                    {
                        // A false wanted state keeps being marked inactive on every later
                        // heartbeat, including while a stop is still waiting for the minimum
                        // interval.
                        MarkRecordingInactive();
                    }
                    Logging.Debug($"{GetType().Name}.Heartbeat - No action needed: ShouldRecord={shouldRecord}, ProcessExists={processExists}, ProcessActive={!processHasExited}");
                }
                
                Logging.Debug($"{GetType().Name}.Heartbeat completed successfully");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // Any exception in the run lands here. The mark decides whether an event entry is
                // written, while the restream failure notice is sent every time.
                var shouldLogEvent = MarkRecordingFailedAndShouldLogEvent();
                Logging.Error(ex);
                Logging.Debug($"{GetType().Name}.Heartbeat - Exception occurred: {ex}");
                NotifyRestreamRecordingFailure(); // Notify restream of failure

                if (shouldLogEvent)
                {
                    // Log exception
                    GlobalShelf.TryGetFromShelf<IEventLogService>()?
                        .AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now,
                            new[] { Device.Name ?? String.Empty, RecordingConfiguration.Name ?? String.Empty },
                            new[] { Device.Identifier, RecordingConfiguration.Identifier }));
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                }
            }
        }

        /// <summary>
        /// Order matters: the flag is set under the handover lock before anything else, so a
        /// heartbeat that is just spawning a process disposes that process itself instead of
        /// storing it after this method has looked.
        /// </summary>
        protected override void DisposeExtra()
        {
            using (LockHelper.Enter(_processHandoverLock))
            {
                _isDisposing = true;
            }

            Logging.Debug($"{GetType().Name}.DisposeExtra started - ProcessHolder exists: {_processHolder != null}");
            // Dispose the timer to prevent further heartbeat executions
            _heartbeatTimer.Dispose();
            Logging.Debug($"{GetType().Name}.DisposeExtra - Heartbeat timer disposed");

            // The timer is gone, but a heartbeat that is already running may still finish; any
            // holder it stored did so before the flag was set, so it is visible here.
            if (_processHolder != null)
            {
                Logging.Debug($"{GetType().Name}.DisposeExtra - Disposing process holder");
                // Notify license usage
                GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var service);
                if (service != null)
                {
                    // Mirrors the OnBeingInUseStarted call made when a start succeeded.
                    service.OnBeingInUseStopped(Device);
                }
                // The field keeps its reference after disposal. With the timer disposed and
                // _isDisposing set, any heartbeat still queued returns before touching it.
                _processHolder.Dispose();
            }
            Logging.Debug($"{GetType().Name}.DisposeExtra completed");
        }
    }
}
