/*
 * Periodically captures a single still image from a device's default stream into the instance's
 * temp folder, for as long as its recording configuration asks for it. The constructor starts a
 * background task that waits the configured startup delay and then runs SnapshotLoop until the
 * shared cancellation token fires or shutdown is detected. Each pass reports health through the
 * base class's Mark and Notify methods. It also counts consecutive failures, which decide when to
 * test the connection and when to write event-log entries, and tells the license usage service
 * when capturing starts and stops. DisposeExtra cancels the token, waits briefly for the task, and
 * sends a final stop notice if one is still owed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class SingleImageRecordingInstance : ARecordingInstance
{
    /// <summary>
    /// Shared by the startup delay, every wait in the loop and DisposeExtra. Cancelling it is how
    /// disposal ends the background task.
    /// </summary>
    CancellationTokenSource _snapshotCancellationTokenSource;
    Task _snapshotTask;
    /// <summary>
    /// Counts failed passes in a row, and zero means healthy. Any non-zero value makes the next
    /// capture pass test the connection first. The count resets on a successful snapshot, or when
    /// the recording conditions stop being met.
    /// </summary>
    int _consecutiveFailures = 0;
    /// <summary>
    /// True while OnBeingInUseStarted has been sent without a matching OnBeingInUseStopped. It
    /// keeps each start notice paired with exactly one stop notice.
    /// </summary>
    bool _hasNotifiedStart = false;

    // Get max failures from configuration
    private int MaxConsecutiveFailures => GlobalShelf.GetFromShelf<IIniConfiguration>().MaxConsecutiveRecordingFailures;

    /// <summary>
    /// Returns at once, and all capture work runs on a thread-pool task. With
    /// ServiceStartupDelaySeconds = 10, the first pass starts about 10 000 ms after construction.
    /// Cancelling during that delay ends the task before SnapshotLoop runs. The task is stored so
    /// that DisposeExtra can wait on it.
    /// </summary>
    public SingleImageRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration)
        : base(device, recordingConfiguration)
    {
        Logging.Debug($"{GetType().Name}.Constructor started - Device: {device?.CustomName}, RecordingConfiguration: {recordingConfiguration?.CustomName}");
        
        _snapshotCancellationTokenSource = new CancellationTokenSource();
        var delay = GlobalShelf.GetFromShelf<IIniConfiguration>().ServiceStartupDelaySeconds;

        Logging.Debug($"{GetType().Name}.Constructor - Setting up snapshot task with delay: {delay}s");
        
        _snapshotTask = Task.Run(async () =>
        {
            await Task.Delay(delay * 1000, _snapshotCancellationTokenSource.Token);
            await SnapshotLoop(_snapshotCancellationTokenSource.Token);
        });
        
        Logging.Debug(GetType().Name + ".Constructor completed - Snapshot task started");
    }

    /// <summary>
    /// Logs one RecordingStarted entry before looping. Each pass then either captures a snapshot,
    /// runs a connection test after earlier failures, or marks the instance idle or failed, and
    /// then waits one snapshot interval.
    /// </summary>
    async Task SnapshotLoop(CancellationToken token)
    {
        Logging.Debug(
            GetType().Name + ".SnapshotLoop started - CompositeIdentifier: " + CompositeIdentifier);

        // Guard against shutdown - don't start if shutdown in progress
        if (CoreInitializer.HasBeenShutdown)
        {
            Logging.Debug(GetType().Name + ".SnapshotLoop - Shutdown in progress before loop start, aborting");
            return;
        }

        // The event log service may be absent, and the null-conditional call then skips logging
        // without failing. Names fall back to empty strings, while identifiers are passed as they
        // are.
        GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingStartedEventLogEntry(DateTime.Now,
            new[]
            {
                Device.Name ?? string.Empty,
                RecordingConfiguration.Name ?? string.Empty,
            },
            new[]
            {
                Device.Identifier,
                RecordingConfiguration.Identifier,
            }
            ));
        
        Logging.Debug(GetType().Name + ".SnapshotLoop - RecordingStarted event logged, beginning loop");
        while (!token.IsCancellationRequested)
        {
            try
            {
                // Check for shutdown again in loop
                if (CoreInitializer.HasBeenShutdown)
                {
                    Logging.Debug(GetType().Name + ".SnapshotLoop - Shutdown in progress, stopping snapshot loop");
                    break;
                }

                // Called on every pass, not once, so the folder exists before each snapshot write.
                CreateTempFolderIfNotExists();

                // These three flags only feed the debug line. The condition below evaluates the
                // same checks again so that it can bind the typed single-image configuration.
                bool shouldRecord = RecordingConfiguration.ShouldCurrentlyRecord;
                bool hasConfig = RecordingConfiguration.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration;
                bool hasStream = Device.DefaultDeviceStream != null;

                Logging.Debug($"{GetType().Name}.SnapshotLoop - ShouldRecord: {shouldRecord}, HasConfig: {hasConfig}, HasStream: {hasStream}, ConsecutiveFailures: {_consecutiveFailures}");

                if (shouldRecord && 
                    RecordingConfiguration.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration singleImageRecordingConfiguration 
                    && Device.DefaultDeviceStream != null)
                {
                    // Marks the attempt before any outcome is known. The branches below then set
                    // the state to healthy or failed.
                    MarkRecordingStartAttempted();
                    // License use is reported once, on the first capturing pass after an idle
                    // period, not on every pass.
                    if (!_hasNotifiedStart)
                    {
                        if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) && licenseUsageService != null)
                        {
                            licenseUsageService.OnBeingInUseStarted(Device);
                        }
                        _hasNotifiedStart = true;
                    }

                    // Test connection if we had previous failures
                    if (_consecutiveFailures > 0)
                    {
                        Logging.Debug($"{GetType().Name}.SnapshotLoop - Testing connection due to previous failures: {_consecutiveFailures}");
                        if (!TestDeviceConnection())
                        {
                            MarkRecordingFailed();
                            _consecutiveFailures++;
                            Logging.Warning(
                                $"Connection test failed for device {Device.Name} (consecutive failures: {_consecutiveFailures})");
                            Logging.Debug($"{GetType().Name}.SnapshotLoop - Connection test failed, failure count incremented to {_consecutiveFailures}");
                            NotifyRestreamRecordingFailure();

                            // Log event only on first failure or every 5th
                            var shouldLogFailure = _consecutiveFailures == 1 || _consecutiveFailures % 5 == 0;
                            Logging.Debug($"{GetType().Name}.SnapshotLoop - ShouldLogFailure: {shouldLogFailure} (every 5th failure or first failure)");
                            if (shouldLogFailure)
                            {
                                GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(
                                    new ConnectionFailedEventLogEntry(DateTime.Now,
                                        new[]
                                        {
                                            Device.Name ?? string.Empty,
                                            RecordingConfiguration.Name ?? string.Empty,
                                        },
                                        new[]
                                        {
                                            Device.Identifier,
                                            RecordingConfiguration.Identifier,
                                        })
                                );
                            }

                            // Wait before retry
                            var delayBeforeRetry = (int)singleImageRecordingConfiguration.SnapshotEveryXSecond;
                            Logging.Debug($"{GetType().Name}.SnapshotLoop - Waiting {delayBeforeRetry}s before retry due to connection failure");
                            await Task.Delay(TimeSpan.FromSeconds(delayBeforeRetry), token);
                            continue;
                        }
                        else
                        {
                            Logging.Debug(
                                $"{GetType().Name}.SnapshotLoop - Connection test successful after previous failures");
                        }
                    }

                    // Generate filename based on configuration
                    var fileNameCustomization = RecordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings
                        ?.OfType<RecordingSettingFileNameCustomization>().FirstOrDefault();

                    var hasFileNameCustomization = fileNameCustomization != null;
                    var isFixedNameMode = fileNameCustomization?.NameMode == FileNameMode.FixedName;
                    
                    Logging.Debug($"{GetType().Name}.SnapshotLoop - HasFileNameCustomization: {hasFileNameCustomization}, IsFixedNameMode: {isFixedNameMode}");

                    var fileName = fileNameCustomization != null
                        ? fileNameCustomization.BuildFileName(DateTime.Now,
                            singleImageRecordingConfiguration.FileExtension)
                        : $"{CoreHelper.ToStringInvariant(DateTime.Now, "yyyy-MM-dd_HH-mm-ss")}{singleImageRecordingConfiguration.FileExtension}";

                    var snapshotFile = Path.Combine(TempDirectoryPath, fileName);

                    Logging.Debug($"{GetType().Name}.SnapshotLoop - Taking snapshot: {fileName}, Extension: {singleImageRecordingConfiguration.FileExtension}");
                    // If the shelf returns no video backend service, the result is false and the
                    // pass is handled like a failed capture.
                    bool success = GlobalShelf.GetFromShelf<IVideoBackendService>()?.GetLiveSnapshot(Device,
                        Device.DefaultDeviceStream, snapshotFile, RecordingConfiguration, false) ?? false;

                    Logging.Debug($"{GetType().Name}.SnapshotLoop - Snapshot operation completed, Success: {success}");

                    if (success)
                    {
                        MarkRecordingHealthy();
                        // Reset failure counter on success
                        if (_consecutiveFailures > 0)
                        {
                            Logging.Info(
                                $"Snapshot successful for device {Device.Name}, resetting failure counter (was {_consecutiveFailures})");
                            Logging.Debug($"{GetType().Name}.SnapshotLoop - Failure counter reset from {_consecutiveFailures} to 0");
                            _consecutiveFailures = 0;
                        }
                        else
                        {
                            Logging.Debug(
                                $"{GetType().Name}.SnapshotLoop - Snapshot successful, no previous failures");
                        }

                        NotifyRestreamRecordingSuccess();
                    }
                    else
                    {
                        MarkRecordingFailed();
                        _consecutiveFailures++;
                        Logging.Warning(
                            $"Snapshot failed for device {Device.Name} (consecutive failures: {_consecutiveFailures})");
                        Logging.Debug($"{GetType().Name}.SnapshotLoop - Snapshot failed, failure count incremented to {_consecutiveFailures}");
                        NotifyRestreamRecordingFailure();

                        // Log failure event only if configured number of failures reached
                        var shouldLogRecordingFailure = _consecutiveFailures >= MaxConsecutiveFailures && MarkRecordingFailedAndShouldLogEvent();
                        Logging.Debug($"{GetType().Name}.SnapshotLoop - ShouldLogRecordingFailure: {shouldLogRecordingFailure} (failures: {_consecutiveFailures}, max: {MaxConsecutiveFailures})");
                        if (shouldLogRecordingFailure)
                        {
                            GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(
                                new RecordingFailedEventLogEntry(DateTime.Now,
                                    new[]
                                    {
                                        Device.Name ?? string.Empty,
                                        RecordingConfiguration.Name ?? string.Empty,
                                    },
                                    new[]
                                    {
                                        Device.Identifier,
                                        RecordingConfiguration.Identifier,
                                    })
                            );
                        }
                    }
                }
                else
                {
                    // The capture conditions are not met. If recording is wanted but there is no
                    // single-image configuration or no default stream, the state is failed. If
                    // recording is not wanted, the state is inactive.
                    if (shouldRecord)
                    {
                        MarkRecordingFailed();
                    }
                    else
                    {
                        MarkRecordingInactive();
                    }

                    // License use stops as soon as capturing pauses, so a later resume sends a
                    // fresh start notice.
                    if (_hasNotifiedStart)
                    {
                        if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) && licenseUsageService != null)
                        {
                            licenseUsageService.OnBeingInUseStopped(Device);
                        }
                        _hasNotifiedStart = false;
                    }
                    // Leaving the capturing state clears the failure count and reports success to
                    // restream. A later resume therefore does not begin with a connection test.
                    if (_consecutiveFailures > 0)
                    {
                        _consecutiveFailures = 0;
                        NotifyRestreamRecordingSuccess();
                    }
                    Logging.Debug(
                        GetType().Name + ".SnapshotLoop - Skipping snapshot: conditions not met");
                }

                // Falls back to the default interval when the configuration is not single-image.
                // The int cast drops any fractional part, so 1.9 seconds becomes 1.
                int snapshotEveryXSecond = SingleImageRecordingConfiguration.DefaultSnapshotIntervalSeconds;
                if (RecordingConfiguration.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration intervalConfiguration)
                {
                    snapshotEveryXSecond = (int)intervalConfiguration.SnapshotEveryXSecond;
                }
                Logging.Debug($"{GetType().Name}.SnapshotLoop - Waiting {snapshotEveryXSecond}s until next iteration");

                // Raises change notifications for every property of the configuration once per
                // pass, before the wait.
                RecordingConfiguration.OnPropertyChangedEveryProperty();

                // Cancellation during this wait throws TaskCanceledException, which the first
                // catch turns into a break out of the loop.
                await Task.Delay(TimeSpan.FromSeconds(snapshotEveryXSecond), token);
            }
            catch (TaskCanceledException ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.SnapshotLoop - Task cancelled, breaking loop");
                break;
            }
            catch (Exception ex) when (!(ex is TaskCanceledException))
            {
                Logging.Debug(ex);
                var shouldLog = MarkRecordingFailedAndShouldLogEvent();
                _consecutiveFailures++;

                Logging.Error(
                    $"Exception in snapshot loop for device {Device.Name}: {ex} (consecutive failures: {_consecutiveFailures})");
                Logging.Debug($"{GetType().Name}.SnapshotLoop - Exception details: {ex}");
                NotifyRestreamRecordingFailure();

                if (shouldLog)
                {
                    GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(
                        new RecordingFailedEventLogEntry(DateTime.Now,
                            new[]
                            {
                                Device.Name ?? string.Empty,
                                RecordingConfiguration.Name ?? string.Empty,
                            },
                            new[]
                            {
                                Device.Identifier,
                                RecordingConfiguration.Identifier,
                            })
                    );
                }
                else
                {
                    Logging.Debug(GetType().Name + ".SnapshotLoop - Recording failure event already logged for this failure state, suppressing duplicate event");
                }

                // Wait before retry on exception
                int snapshotEveryXSecond = SingleImageRecordingConfiguration.DefaultSnapshotIntervalSeconds;
                if (RecordingConfiguration.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration intervalConfiguration)
                {
                    snapshotEveryXSecond = (int)intervalConfiguration.SnapshotEveryXSecond;
                }
                Logging.Debug($"{GetType().Name}.SnapshotLoop - Waiting {snapshotEveryXSecond}s after exception before retry");
                // This wait sits outside the try. A cancellation here leaves SnapshotLoop through
                // the exception rather than the break, skipping the stop notice below, and
                // DisposeExtra sends that notice instead.
                await Task.Delay(TimeSpan.FromSeconds(snapshotEveryXSecond), token);
            }
        }

        // Sends the owed stop notice when the loop ends while capturing, for example after
        // cancellation or shutdown.
        if (_hasNotifiedStart)
        {
            if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) && licenseUsageService != null)
            {
                licenseUsageService.OnBeingInUseStopped(Device);
            }
            _hasNotifiedStart = false;
        }
    }

    /// <summary>
    /// Each step has its own try, so a failure in cancelling, waiting or disposing still lets the
    /// later steps and the license stop notice run.
    /// </summary>
    protected override void DisposeExtra()
    {
        Logging.Debug(
            GetType().Name + ".DisposeExtra started - CompositeIdentifier: " + CompositeIdentifier);

        try
        {
            _snapshotCancellationTokenSource.Cancel();
            Logging.Debug(GetType().Name + ".DisposeExtra - Cancellation token cancelled");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug(
                $"{GetType().Name}.DisposeExtra - Exception cancelling token: {ex}");
        }

        try
        {
            // Waits at most one second. If the loop is still inside a snapshot call, disposal
            // carries on without it. A task that ended cancelled makes Wait throw
            // AggregateException, which the catch below logs.
            _snapshotTask.Wait(1000);
            Logging.Debug(GetType().Name + ".DisposeExtra - Snapshot task waited");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug(
                $"{GetType().Name}.DisposeExtra - Exception waiting for task: {ex}");
        }

        try
        {
            // Disposed only after the wait, so the loop's pending delays have already seen the
            // cancellation.
            _snapshotCancellationTokenSource.Dispose();
            Logging.Debug(GetType().Name + ".DisposeExtra - Cancellation token source disposed");
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug(
                $"{GetType().Name}.DisposeExtra - Exception disposing token source: {ex}");
        }

        // Covers runs in which the loop has not sent its own stop notice. Clearing the flag stops
        // a second notice from being sent.
        if (_hasNotifiedStart)
        {
            if (GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) && licenseUsageService != null)
            {
                licenseUsageService.OnBeingInUseStopped(Device);
            }
            _hasNotifiedStart = false;
        }

        Logging.Debug(GetType().Name + ".DisposeExtra completed");
    }
}
