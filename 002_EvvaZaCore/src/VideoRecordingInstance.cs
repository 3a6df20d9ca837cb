/*
 * Drives one video recording for a device and a recording configuration by polling on a timer.
 * Each heartbeat compares whether the configuration wants recording with whether a backend process
 * is alive, and then starts, monitors or stops that process. A start passes a reconnection
 * throttle and a device connection test before the video backend service launches the process.
 * Failures update health markers, send restream notices and write event-log entries, and some of
 * those entries are deduplicated per failure state. A running process gets periodic output checks
 * and is stopped after repeated stalled checks, so the next heartbeat starts it again. Disposal
 * can race with a running heartbeat, so a disposing flag and a handover lock decide which side
 * disposes a newly started process.
 */
using System;

using Newtonsoft.Json;

using System.Threading;

namespace EvvaZa.Core;

/// <summary>
/// The whole recording lifecycle runs inside the timer callback: the constructor arms the timer,
/// and DisposeExtra tears it down together with any process still held.
/// </summary>
public class VideoRecordingInstance : ARecordingInstance
{
    private Timer _heartbeatTimer;
    [JsonIgnore]
    public const Int32 MinimumRecordingChangeIntervalSeconds = 1;
    [JsonIgnore]
    public const Int32 MillisecondsPerSecond = 1000;
    [JsonIgnore]
    public const Int32 HeartbeatIntervalInSeconds = 5;

    /// <summary>
    /// The backend process this instance currently owns. Null means none was started or the last
    /// one was stopped on purpose, and the heartbeat treats that like an exited process when
    /// recording is wanted.
    /// </summary>
    private IProcessHolder _processHolder = null;
    /// <summary>
    /// Volatile so that the timer thread sees the flag set by the disposing thread, even in the
    /// early checks that read it without a lock. It only ever goes from false to true.
    /// </summary>
    private volatile bool _isDisposing = false;
    /// <summary>
    /// The last recording wish that was acted on. It is null at first, so the first tick that
    /// reaches the change check always counts as a change.
    /// </summary>
    protected Boolean? lastShouldCurrentlyRecordValue = null;
    /// <summary>
    /// Both conditions are needed, because a holder whose process exited stays in the field until a
    /// later heartbeat replaces or clears it.
    /// </summary>
    public override Boolean IsProcessRunning => _processHolder != null && _processHolder.HasExited == false;
    /// <summary>
    /// Guards only two steps: Heartbeat storing a new process holder and DisposeExtra setting the
    /// disposing flag, which puts those two steps in a fixed order.
    /// </summary>
    private readonly Object _processHandoverLock = new Object();

    /// <summary>
    /// MinValue makes the first elapsed-time check pass, since Now minus MinValue spans thousands
    /// of years.
    /// </summary>
    protected DateTime lastShouldCurrentlyRecordChangeTime = DateTime.MinValue;
    /// <summary>
    /// A debounce window of 1 second before a change of the recording wish is acted on. Heartbeat
    /// ticks are about 5 seconds apart, so a change seen on a later tick normally passes it.
    /// </summary>
    protected TimeSpan minimumTimeWhichMustHaveBeenPassedAfterARecordingChange = TimeSpan.FromSeconds(MinimumRecordingChangeIntervalSeconds);

    public VideoRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration) : base(device, recordingConfiguration)
    {
        Logging.Debug($"{GetType().Name}.Constructor started - Device: {device?.CustomName}, RecordingConfiguration: {recordingConfiguration?.CustomName}");
        Int32 startupDelaySeconds = GlobalShelf.GetFromShelf<IIniConfiguration>().ServiceStartupDelaySeconds;
        Logging.Debug($"{GetType().Name}.Constructor - Setting up heartbeat timer with delay: {startupDelaySeconds}s, interval: {HeartbeatIntervalInSeconds}s");
        // Due time and period are in milliseconds. For example, a startup delay of 10 seconds
        // gives a first tick after 10000 ms and then one every 5000 ms.
        _heartbeatTimer = new Timer(Heartbeat, null, startupDelaySeconds * MillisecondsPerSecond, HeartbeatIntervalInSeconds * MillisecondsPerSecond);
        Logging.Debug($"{GetType().Name}.Constructor completed - Heartbeat timer started");
    }

    /// <summary>
    /// One tick of the control loop. It reads the configuration and process state, takes exactly
    /// one of three branches (start, monitor a live process, or nothing to do), then runs the
    /// change check, which is where a process is stopped once recording is no longer wanted.
    /// Exceptions are caught here, so a failing tick is reported like a recording failure instead
    /// of escaping the timer callback.
    /// </summary>
    private void Heartbeat(object? state)
    {
        Logging.Debug($"{GetType().Name}.Heartbeat started - CompositeIdentifier: {CompositeIdentifier}");

        // Every tick enters on the same timer object, so overlapping ticks go through this one
        // lock target.
        using (LockHelper.Enter(_heartbeatTimer))
        {
            // Both early exits skip every state change, including the change check at the end of
            // the tick.
            if (CoreInitializer.HasBeenShutdown)
            {
                Logging.Debug($"{GetType().Name}.Heartbeat - Shutdown in progress, skipping heartbeat");
                return;
            }

            if (_isDisposing)
            {
                Logging.Debug($"{GetType().Name}.Heartbeat - Instance is being disposed, skipping heartbeat");
                return;
            }

            try
            {
                CreateTempFolderIfNotExists();

                var isEnabled = RecordingConfiguration.IsEnabled;
                var useRestream = Device.UseRestream;
                var selectedStream = (RecordingConfiguration as RecordingConfiguration)?.SelectedDeviceStream ?? Device.DefaultDeviceStream;
                var shouldCurrentlyRecord = RecordingConfiguration.ShouldCurrentlyRecord;
                var processExists = _processHolder != null;
                // A missing holder counts as exited, so the log below shows ProcessActive=false
                // both for no process and for a dead one.
                var processHasExited = _processHolder?.HasExited ?? true;

                Logging.Debug($"{GetType().Name}.Heartbeat - IsEnabled: {isEnabled}, UseRestream: {useRestream}, SelectedStream: {selectedStream?.Name ?? "null"}");
                Logging.Debug($"{GetType().Name}.Heartbeat - ShouldRecord: {shouldCurrentlyRecord}, ProcessExists: {processExists}, ProcessHasExited: {processHasExited}");

                // Start branch: recording is wanted and there is either no holder or its process
                // has exited. A stalled process removed by the monitor branch arrives here on the
                // next tick.
                if (shouldCurrentlyRecord && (_processHolder == null || _processHolder.HasExited))
                {
                    // Marked before the throttle and the connection test, so the attempt is
                    // recorded even when this tick returns early.
                    MarkRecordingStartAttempted();

                    Logging.Debug($"{GetType().Name}.Heartbeat - Need to start recording process");

                    // Needs both a default device stream and a video-specific configuration.
                    // Without them the recording is only marked failed, and nothing is launched or
                    // written to the event log.
                    if (Device.DefaultDeviceStream != null && RecordingConfiguration.SpecificRecordingConfiguration is IVideoRecordingConfiguration videoRecordingConfiguration)
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Device stream and video config available");

                        // A holder that is present but exited means the previous process ended by
                        // itself. A process that was never started or was stopped on purpose
                        // leaves the field null instead.
                        if (_processHolder != null && _processHolder.HasExited)
                        {
                            // Returns whether this failure should be logged. Repeated ticks in the
                            // same failure state write the event only once, while the restream
                            // failure notice below is sent every time.
                            var shouldLogFailureEvent = MarkRecordingFailedAndShouldLogEvent();
                            var processExitCode = TryGetExitCode(_processHolder);
                            Logging.Debug($"{GetType().Name}.Heartbeat - Process has exited unexpectedly (ExitCode: {processExitCode}), logging failure");

                            if (shouldLogFailureEvent == true)
                            {
                                GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now, new[]
                                {
                                    Device.Name ?? String.Empty,
                                    RecordingConfiguration.Name ?? String.Empty
                                }, new[]
                                {
                                    Device.Identifier,
                                    RecordingConfiguration.Identifier
                                }));
                            }
                            else
                            {
                                Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                            }

                            NotifyRestreamRecordingFailure();
                        }

                        Logging.Debug($"{GetType().Name}.Heartbeat - Testing device connection before starting");

                        // If the reconnection interval has not elapsed, the tick ends here before
                        // any connection test. This return also skips the change check at the end
                        // of the tick.
                        if (ShouldThrottleConnectionAttempt(out var remainingSeconds))
                        {
                            Logging.Debug($"{GetType().Name}.Heartbeat - Skipping connection test due to reconnection interval (RemainingSeconds: {remainingSeconds.TotalSeconds.ToStringInvariant()}, IntervalSeconds: {ReconnectionInterval.TotalSeconds.ToStringInvariant()})");
                            return;
                        }

                        // Unlike an exited process, a failed connection test writes a
                        // connection-failed event on every tick that reaches it, with no
                        // deduplication.
                        if (TestDeviceConnection() == false)
                        {
                            MarkRecordingFailed();

                            Logging.Debug($"{GetType().Name}.Heartbeat - Device connection test failed, logging connection failure");
                            GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new ConnectionFailedEventLogEntry(DateTime.Now, new[]
                            {
                                Device.Name ?? String.Empty,
                                RecordingConfiguration.Name ?? String.Empty
                            }, new[]
                            {
                                Device.Identifier,
                                RecordingConfiguration.Identifier
                            }));

                            NotifyRestreamRecordingFailure();

                            return;
                        }

                        // DisposeExtra may have run during the connection test. Checking again
                        // here keeps a disposed instance from launching a new process.
                        if (_isDisposing)
                        {
                            Logging.Debug($"{GetType().Name}.Heartbeat - Instance was disposed during the connection test, not starting recording");
                            return;
                        }

                        Logging.Debug($"{GetType().Name}.Heartbeat - Starting video recording process");
                        GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingStartedEventLogEntry(DateTime.Now, new[]
                        {
                            Device.Name ?? String.Empty,
                            RecordingConfiguration.Name ?? String.Empty
                        }, new[]
                        {
                            Device.Identifier,
                            RecordingConfiguration.Identifier
                        }));

                        // The process starts from the default device stream, not the selected
                        // stream logged above. If the shelf lookup yields null, the
                        // null-conditional makes processHolder null, and that is handled as a
                        // failed start below.
                        IProcessHolder? processHolder = GlobalShelf.GetFromShelf<IVideoBackendService>()?.StartVideoRecordingProcess(Device, Device.DefaultDeviceStream, RecordingConfiguration, videoRecordingConfiguration, CompositeIdentifier, TempDirectoryPath);

                        bool mustDisposeProcessHolder;
                        // The flag is read and the holder stored under the same lock DisposeExtra
                        // uses to set the flag. Either the holder is stored first and DisposeExtra
                        // disposes it, or the flag is already seen here and this tick disposes the
                        // process itself.
                        using (LockHelper.Enter(_processHandoverLock))
                        {
                            mustDisposeProcessHolder = _isDisposing;
                            if (mustDisposeProcessHolder == false)
                            {
                                _processHolder = processHolder;
                            }
                        }

                        if (mustDisposeProcessHolder == true)
                        {
                            Logging.Debug($"{GetType().Name}.Heartbeat - Instance was disposed during the process start, terminating the started process");
                            processHolder?.Dispose();
                            return;
                        }

                        // Reads the field that was just stored. Null here means the start call
                        // returned no holder.
                        if (_processHolder != null)
                        {
                            MarkRecordingHealthy();
                            Logging.Debug($"{GetType().Name}.Heartbeat - Recording process started successfully");
                            NotifyRestreamRecordingSuccess();

                            // License usage is reported as started only after a holder was
                            // obtained.
                            if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService))
                            {
                                licenseUsageService?.OnBeingInUseStarted(Device);
                            }
                        }
                        else
                        {
                            MarkRecordingFailed();
                            Logging.Debug($"{GetType().Name}.Heartbeat - Failed to start recording process");
                            NotifyRestreamRecordingFailure();
                        }

                        // Runs after every launch attempt that got this far, whether or not a
                        // holder came back, followed by ResetMonitoring.
                        RecordingConfiguration.OnPropertyChangedEveryProperty();
                        ResetMonitoring();
                    }
                    else
                    {
                        MarkRecordingFailed();
                        Logging.Debug($"{GetType().Name}.Heartbeat - Cannot start recording: Device stream or video config unavailable");
                    }
                }
                else if (shouldCurrentlyRecord && _processHolder != null && !_processHolder.HasExited)
                {
                    // Monitor branch: the process is alive, so the recording is marked healthy on
                    // each tick even before any activity check.
                    MarkRecordingHealthy();
                    Logging.Debug($"{GetType().Name}.Heartbeat - Monitoring active recording process");

                    // Periodically check if recording is actually producing output
                    Boolean activityCheckIsRequired = ((DateTime.Now - _lastFileActivityCheck) > TimeSpan.FromSeconds(ActivityCheckIntervalSeconds));
                    if (activityCheckIsRequired == true)
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Checking recording activity (interval reached)");
                        // The check runs only when the activity interval has passed, not on every
                        // heartbeat.
                        if (CheckRecordingActivity() == false)
                        {
                            // Counts consecutive checks that found no activity. A check that finds
                            // activity resets the count to zero.
                            _stalledCheckCount++;
                            Logging.Warning($"Recording for device {Device.Name} appears to be stalled (check {_stalledCheckCount}/{MaxStalledChecks})");
                            Logging.Debug($"{GetType().Name}.Heartbeat - Recording stall detected, count: {_stalledCheckCount}/{MaxStalledChecks}");

                            // For example, with MaxStalledChecks of 3, the third consecutive check
                            // without activity stops the process. These checks are spaced by the
                            // activity interval, not by the heartbeat.
                            if (_stalledCheckCount >= MaxStalledChecks)
                            {
                                var shouldLogFailureEvent = MarkRecordingFailedAndShouldLogEvent();
                                Logging.Error($"Recording for device {Device.Name} is stalled, restarting...");
                                Logging.Debug($"{GetType().Name}.Heartbeat - Maximum stall checks reached, restarting recording");
                                if (shouldLogFailureEvent == true)
                                {
                                    GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now, new[]
                                    {
                                        Device.Name ?? String.Empty,
                                        RecordingConfiguration.Name ?? String.Empty
                                    }, new[]
                                    {
                                        Device.Identifier,
                                        RecordingConfiguration.Identifier
                                    }));
                                }
                                else
                                {
                                    Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                                }

                                NotifyRestreamRecordingFailure();

                                Logging.Debug($"{GetType().Name}.Heartbeat - Gracefully stopping stalled recording process");
                                // The holder is copied to a local, stopped gracefully, and the
                                // field is cleared before disposal. The next tick then sees null
                                // and takes the start branch.
                                var processHolderToStop = _processHolder;
                                RecordingServiceHelper.GracefullyStopRecording(processHolderToStop, GetType().Name);

                                _processHolder = null;
                                processHolderToStop.Dispose();

                                Logging.Debug($"{GetType().Name}.Heartbeat - Process killed, next heartbeat will restart");
                            }
                        }
                        else
                        {
                            MarkRecordingHealthy();
                            _stalledCheckCount = 0; // Reset stall counter when activity is detected
                            Logging.Debug($"{GetType().Name}.Heartbeat - Recording activity detected, stall count reset");
                            NotifyRestreamRecordingSuccess();
                        }
                        // Stamped after every check, whether it passed or failed, so the next
                        // interval counts from this check.
                        _lastFileActivityCheck = DateTime.Now;
                    }
                    else
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Activity check interval not reached yet");
                    }
                }
                else
                {
                    if (shouldCurrentlyRecord == false)
                    {
                        // Recording is disabled via configuration - clear any stale failure state.
                        MarkRecordingInactive();
                    }

                    Logging.Debug($"{GetType().Name}.Heartbeat - No action needed: ShouldRecord={shouldCurrentlyRecord}, ProcessExists={processExists}, ProcessActive={!processHasExited}");
                }

                {
                    // Runs on every tick that gets this far, whichever branch ran above. It
                    // compares the wish with the last value acted on, not with the previous tick.
                    TimeSpan timeSinceLastChange = DateTime.Now - lastShouldCurrentlyRecordChangeTime;
                    Boolean hasChanged = (lastShouldCurrentlyRecordValue != shouldCurrentlyRecord);
                    Boolean hasMinimumTimePassed = timeSinceLastChange > minimumTimeWhichMustHaveBeenPassedAfterARecordingChange;
                    Logging.Debug($"{GetType().Name}.Heartbeat - State change check: Changed={hasChanged}, TimeSinceChange={timeSinceLastChange.TotalSeconds:F1}s, MinTimeElapsed={hasMinimumTimePassed}");

                    // A change that falls inside the debounce window is not stored, so it is
                    // compared again on the next tick and acted on then if it still differs.
                    if (hasChanged && hasMinimumTimePassed)
                    {
                        Logging.Debug($"{GetType().Name}.Heartbeat - Recording state changed from {lastShouldCurrentlyRecordValue} to {shouldCurrentlyRecord}");
                        lastShouldCurrentlyRecordValue = shouldCurrentlyRecord;
                        lastShouldCurrentlyRecordChangeTime = DateTime.Now;

                        InvokeShouldCurrentlyRecordHasBeenChanged();

                        // Stopping on purpose happens only here, on a change to false. With a null
                        // holder, only the notification and the property change run.
                        if (shouldCurrentlyRecord == false && _processHolder != null)
                        {
                            MarkRecordingInactive();

                            Logging.Debug($"{GetType().Name}.Heartbeat - Stopping recording as shouldCurrentlyRecord=false");

                            // Follows the same order as the stall path: local copy, graceful stop,
                            // clear the field, then dispose. In addition, license usage is
                            // reported as stopped, a stopped event is logged, and the restream
                            // side is told of success rather than failure.
                            var processHolderToStop = _processHolder;
                            RecordingServiceHelper.GracefullyStopRecording(processHolderToStop, GetType().Name);

                            _processHolder = null;
                            processHolderToStop.Dispose();

                            if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService))
                            {
                                licenseUsageService?.OnBeingInUseStopped(Device);
                            }

                            NotifyRestreamRecordingSuccess();

                            GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingStoppedEventLogEntry(DateTime.Now, new[]
                            {
                                Device.Name ?? String.Empty,
                                RecordingConfiguration.Name ?? String.Empty
                            }, new[]
                            {
                                Device.Identifier,
                                RecordingConfiguration.Identifier
                            }));

                            Logging.Debug($"{GetType().Name}.Heartbeat - Recording stopped and logged");
                        }

                        // Raised for each change that is acted on, whether or not a process was
                        // stopped.
                        RecordingConfiguration.OnPropertyChangedEveryProperty();
                    }

                    Logging.Debug($"{GetType().Name}.Heartbeat completed successfully");
                }
            }
            catch (Exception exception)
            {
                Logging.Debug(exception);
                // Uses the same once-per-failure-state rule as the other failure paths. The
                // restream failure notice goes out on every caught exception.
                var shouldLogFailureEvent = MarkRecordingFailedAndShouldLogEvent();
                Logging.Error(exception);
                Logging.Debug($"{GetType().Name}.Heartbeat - Exception occurred: {exception}");
                NotifyRestreamRecordingFailure();

                if (shouldLogFailureEvent == true)
                {
                    GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingFailedEventLogEntry(DateTime.Now, new[]
                    {
                        Device.Name ?? String.Empty,
                        RecordingConfiguration.Name ?? String.Empty
                    }, new[]
                    {
                        Device.Identifier,
                        RecordingConfiguration.Identifier
                    }));
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.Heartbeat - Recording failure event already logged for this failure state, suppressing duplicate event");
                }
            }
        }
    }

    /// <summary>
    /// Builds text for the debug log. It returns the exit code when the underlying process has
    /// exited, "running" when it has not or no Process object is present, and an "unavailable" text
    /// naming the exception type when reading the code throws.
    /// </summary>
    private static String TryGetExitCode(IProcessHolder processHolder)
    {
        try
        {
            if (processHolder.Process != null && processHolder.Process.HasExited)
            {
                return processHolder.Process.ExitCode.ToStringInvariant();
            }
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return $"unavailable ({exception.GetType().Name})";
        }

        return "running";
    }

    /// <summary>
    /// Sets the disposing flag under the handover lock first, so a heartbeat that is about to store
    /// a new holder sees the flag and disposes that process itself. Timer.Dispose() without a wait
    /// handle does not wait for a running callback, so a tick already in progress may still finish,
    /// and the flag checks inside Heartbeat cover that case.
    /// </summary>
    protected override void DisposeExtra()
    {
        using (LockHelper.Enter(_processHandoverLock))
        {
            _isDisposing = true;
        }

        Logging.Debug($"{GetType().Name}.DisposeExtra started - ProcessHolder exists: {_processHolder != null}");
        _heartbeatTimer.Dispose();
        Logging.Debug($"{GetType().Name}.DisposeExtra - Heartbeat timer disposed");

        // Reports license usage as stopped and disposes the current holder directly, without the
        // graceful stop that Heartbeat uses.
        if (_processHolder != null)
        {
            Logging.Debug($"{GetType().Name}.DisposeExtra - Disposing process holder");
            GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService);
            licenseUsageService?.OnBeingInUseStopped(Device);
            _processHolder.Dispose();
        }

        // Called at the end, whether or not a process was held.
        RecordingConfiguration.OnPropertyChangedEveryProperty();
        Logging.Debug($"{GetType().Name}.DisposeExtra completed");
    }
}
