/*
 * Asks the ONVIF and RTSP discovery services to check each configured device's IP address, records
 * every reported change in the event log and saves persistence state after it.
 * StartOperationsAsync schedules one delayed startup, which starts a low-priority periodic thread
 * and triggers one immediate check. The periodic thread then calls CheckForChangedIPAddresses once
 * per configured interval. Each check runs on its own thread, and an exchanged flag makes a new
 * check skip while one is still running. Dispose cancels a shared token source that the startup
 * delay, the interval waits and the validation calls all observe, then waits up to two seconds
 * each for the startup task and the periodic thread.
 */
using CoreHelper = EvvaZa.Core.CoreHelper;
using LockHelper = EvvaZa.Core.LockHelper;

namespace EvvaZa.Core;

/// <summary>
/// Background service that periodically checks for IP address changes in configured devices.
/// </summary>
public sealed class IPAddressChangeMonitoringService : IIPAddressChangeMonitoringService
{
    /// <summary>
    /// Used when the constructor receives null, giving a five second delay before the first check.
    /// </summary>
    private const int DefaultStartupDelayMilliseconds = 5000;
    /// <summary>
    /// Passed as the per-protocol validation timeout.
    /// </summary>
    private const int IPValidationTimeoutSeconds = 60;
    /// <summary>
    /// Fixed at construction; a zero value starts checks as soon as the startup task runs.
    /// </summary>
    private readonly TimeSpan _startupDelay;
    /// <summary>
    /// Guards _isDisposed, _startupTask and _periodicIPAddressCheckThread, so startup and Dispose
    /// cannot interleave their checks and assignments.
    /// </summary>
    private readonly object _lifecycleLock = new();
    /// <summary>
    /// Cancelled by Dispose and passed to or polled by every delay, wait and validation call, so
    /// one Cancel stops all background work.
    /// </summary>
    private readonly CancellationTokenSource _disposeCancellationTokenSource = new();
    private Thread? _periodicIPAddressCheckThread;
    private Task? _startupTask;
    /// <summary>
    /// Is 0 when idle and 1 while a validation thread runs; it is set by exchange in
    /// CheckForChangedIPAddresses and reset in that thread's finally block.
    /// </summary>
    private int _ipAddressCheckInProgress;
    private bool _isDisposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="IPAddressChangeMonitoringService"/> class.
    /// </summary>
    /// <param name="startupDelay">The delay before beginning IP address checks at startup.</param>
    public IPAddressChangeMonitoringService(TimeSpan? startupDelay = null)
    {
        _startupDelay = startupDelay ?? TimeSpan.FromMilliseconds(DefaultStartupDelayMilliseconds);
    }

    /// <summary>
    /// Starts the IP address change monitoring service asynchronously.
    /// This includes setting up a periodic check if configured and starting an initial IP address check.
    /// </summary>
    /// <returns>A task that represents the asynchronous startup operation.</returns>
    public Task StartOperationsAsync()
    {
        Logging.Debug($"{GetType().Name}.{nameof(StartOperationsAsync)} started");

        using (LockHelper.Enter(_lifecycleLock))
        {
            if (_isDisposed)
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartOperationsAsync)} - Service already disposed");
                return Task.CompletedTask;
            }

            // Repeated calls return the same task, so the delay, the periodic thread and the
            // immediate check are set up at most once per instance.
            if (_startupTask is not null)
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartOperationsAsync)} - Startup already scheduled");
                return _startupTask;
            }

            // The async method runs synchronously only until its first unfinished await, the
            // startup delay, so the task is stored while the lock is held.
            _startupTask = StartOperationsCoreAsync();
            return _startupTask;
        }
    }

    private async Task StartOperationsCoreAsync()
    {
        Logging.Info($"IPAddressChangeMonitoringService starting with {_startupDelay.TotalMilliseconds}ms delay");

        try
        {
            // If Dispose cancels during the delay, Task.Delay throws; the filter swallows that
            // exception only when this service's own token caused it.
            await Task.Delay(_startupDelay, _disposeCancellationTokenSource.Token);
        }
        catch (OperationCanceledException exception) when (_disposeCancellationTokenSource.IsCancellationRequested)
        {
            Logging.Debug(exception);
            Logging.Debug($"{GetType().Name}.{nameof(StartOperationsCoreAsync)} - Startup cancelled");
            return;
        }

        // Covers a cancellation that arrives just after the delay has finished.
        if (_disposeCancellationTokenSource.IsCancellationRequested)
        {
            Logging.Debug($"{GetType().Name}.{nameof(StartOperationsCoreAsync)} - Stop requested before startup work");
            return;
        }

        // Start periodic IP address checking
        Logging.Debug($"{GetType().Name}.{nameof(StartOperationsCoreAsync)} - Starting periodic IP address check");
        StartPeriodicIPAddressCheck();

        // Start immediate IP address check
        Logging.Debug($"{GetType().Name}.{nameof(StartOperationsCoreAsync)} - Triggering immediate IP address validation");
        // Not forced, so with AutoCheckIPAddressChanges off neither this call nor the periodic
        // thread validates anything; only a caller passing force true does.
        CheckForChangedIPAddresses(force: false);
    }

    /// <summary>
    /// Returns as soon as the worker thread is started; it does not wait for validation to finish.
    /// </summary>
    public void CheckForChangedIPAddresses(bool force = false)
    {
        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} started - Force: {force}");
        if (_isDisposed || _disposeCancellationTokenSource.IsCancellationRequested)
        {
            Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Service is stopping, skipping");
            return;
        }

        var configuration = GlobalShelf.GetFromShelf<IIniConfiguration>();
        bool autoCheckEnabled = configuration.AutoCheckIPAddressChanges;
        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - AutoCheckIPAddressChanges: {autoCheckEnabled}, Force: {force}");

        // Force overrides only the auto-check setting; the protocol switches below still apply.
        // For example, force true, auto-check off, ONVIF on and RTSP off runs the ONVIF pass only.
        if ( ! force && ! autoCheckEnabled)
        {
            Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Skipping IP check (not forced and auto-check disabled)");
            return;
        }

        // Both flags are read once here, so the worker thread uses these values even if the
        // configuration changes while it runs.
        bool validateOnvifDevices = configuration.OnvifDiscoveryEnabled;
        bool validateRtspDevices = configuration.RtspDiscoveryEnabled;
        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - OnvifDiscoveryEnabled: {validateOnvifDevices}, RtspDiscoveryEnabled: {validateRtspDevices}");
        
        if (!validateOnvifDevices && !validateRtspDevices)
        {
            Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Skipping IP check because all protocol validations are disabled");
            return;
        }

        // Prevent concurrent executions.
        if (LockHelper.Exchange(ref _ipAddressCheckInProgress, 1) == 1)
        {
            Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Skipping because another IP validation is already running");
            return;
        }
        
        // From here the flag is 1 and only the worker's finally block resets it to 0, so any
        // return added before the thread starts would block all later checks.
        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Starting combined IP validation thread");

        // Create a combined thread that runs both validations sequentially
        CoreHelper.StartThread(() =>
        {
            // The wrapper's task is waited on synchronously, so the dedicated thread stays busy
            // until both passes and the flag reset are done.
            CoreHelper.TryCatchLogAndIgnore(async () =>
            {
                try
                {
                    // Check ONVIF devices
                    if (validateOnvifDevices)
                    {
                        // The device list is read again for each protocol, so each pass uses the
                        // list as it stands when that pass begins.
                        var devices = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.GetAllDevicesRecursively().ToList();
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Starting ONVIF IP validation for {devices.Count} devices");
                        // The 60 second timeout and the dispose token are passed through; results
                        // arrive as an async stream that is consumed as it is produced.
                        var onvifValidationReturns = GlobalShelf.GetFromShelf<IOnvifService>().ValidateOrUpdateDeviceIPsAsync(devices, IPValidationTimeoutSeconds, _disposeCancellationTokenSource.Token);
                        await ProcessIpValidationResultsAsync("ONVIF", onvifValidationReturns);
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - ONVIF IP validation completed");
                    }
                    else
                    {
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - ONVIF IP validation disabled");
                    }

                    // A Dispose during the ONVIF pass skips RTSP; the finally block still clears
                    // the in-progress flag.
                    if (_disposeCancellationTokenSource.IsCancellationRequested)
                    {
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Stop requested before RTSP validation");
                        return;
                    }

                    // Check RTSP devices
                    if (validateRtspDevices)
                    {
                        var devices = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.GetAllDevicesRecursively().ToList();
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Starting RTSP IP validation for {devices.Count} devices");
                        var rtspValidationReturns = GlobalShelf.GetFromShelf<IRtspScannerService>().ValidateOrUpdateDeviceIPsAsync(devices, IPValidationTimeoutSeconds, _disposeCancellationTokenSource.Token);
                        await ProcessIpValidationResultsAsync("RTSP", rtspValidationReturns);
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - RTSP IP validation completed");
                    }
                    else
                    {
                        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - RTSP IP validation disabled");
                    }
                }
                finally
                {
                    // Runs even when a pass throws, so one failed check does not block all later
                    // ones.
                    LockHelper.Exchange(ref _ipAddressCheckInProgress, 0);
                    Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - Combined validation completed");
                }
            }).GetAwaiter().GetResult();
        }, ThreadPriority.Lowest);

        Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} completed - Combined validation thread started");
    }

    /// <summary>
    /// Reads the stream item by item. For each item it logs any exceptions, still reads Data, and
    /// acts only when IPHasBeenChanged is true. On a change it writes an event-log entry and saves
    /// persistence state. Every item is logged at Info level.
    /// </summary>
    private async Task ProcessIpValidationResultsAsync(string protocol, IAsyncEnumerable<FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>> results)
    {
        await foreach (var result in results)
        {
            if (!result.HasNoExceptions && result.Exceptions.Any())
            {
                foreach (var exception in result.Exceptions)
                {
                    Logging.Error(exception);
                }
            }

            var validationReturn = result.Data;
            if (validationReturn.IPHasBeenChanged == true)
            {
                Logging.Debug($"{GetType().Name}.{nameof(CheckForChangedIPAddresses)} - {protocol} IP change detected for device: {validationReturn.Device?.Name}");
                // The entry's values are, in order, device name, old address and new address; each
                // missing value becomes an empty string.
                GlobalShelf.GetFromShelf<IEventLogService>().AddLogEntry(new IPAddressHasBeenChangedLogEntry(DateTime.Now, new[] { validationReturn.Device?.Name ?? String.Empty, validationReturn.OldIPAddress?.ToString() ?? String.Empty, validationReturn.NewIPAddress?.ToString() ?? String.Empty }));
                
                try
                {
                    // State is saved after each changed device; a save failure is logged and the
                    // loop moves on to the next result.
                    GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
                }
                catch (Exception exception)
                {
                    Logging.Debug(exception);
                    Logging.Error(exception);
                }
            }

            Logging.Info(validationReturn.ToString());
        }
    }

    /// <summary>
    /// Auto-check and the interval are read once here, so a running thread keeps its interval until
    /// the service is recreated.
    /// </summary>
    private void StartPeriodicIPAddressCheck()
    {
        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} started");
        
        // Check if periodic checking is enabled
        var configuration = GlobalShelf.GetFromShelf<IIniConfiguration>();
        bool autoCheckEnabled = configuration.AutoCheckIPAddressChanges;
        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - AutoCheckIPAddressChanges: {autoCheckEnabled}");
        
        if ( ! autoCheckEnabled)
        {
            Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Auto IP address check disabled, returning");
            return;
        }
        
        // Values below 1 are clamped. For example, 0 or −5 gives a 1 minute interval and 15 stays
        // 15.
        int intervalInMinutes = Math.Max(1, (int)(long)configuration.IPAddressCheckIntervalMinutes);
        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Starting periodic thread with {intervalInMinutes} minute interval");

        using (LockHelper.Enter(_lifecycleLock))
        {
            if (_isDisposed)
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Service already disposed");
                return;
            }

            // A finished thread is replaced, but a live one is kept, so at most one periodic
            // thread runs.
            if (_periodicIPAddressCheckThread is not null && _periodicIPAddressCheckThread.IsAlive)
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Periodic thread already running");
                return;
            }

            _periodicIPAddressCheckThread = new Thread(() =>
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Periodic IP check thread started");

                // The first check waits a full interval because startup has just triggered an
                // immediate check.
                if (WaitForNextCheck(intervalInMinutes, "before first periodic check"))
                {
                    Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Periodic IP check thread terminated");
                    return;
                }

                while (_disposeCancellationTokenSource.IsCancellationRequested == false)
                {
                    try
                    {
                        var devices = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.GetAllDevicesRecursively().ToList();
                        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Found {devices.Count} devices to check");
                        
                        if (devices.Count > 0)
                        {
                            // Not forced, so turning auto-check off at runtime makes each tick a
                            // no-op while the thread keeps looping.
                            CheckForChangedIPAddresses(force: false);
                        }
                        else
                        {
                            Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - No devices to check, skipping IP validation");
                        }
                    }
                    catch (Exception exception)
                    {
                        // Failures from reading devices or starting a check are logged and the
                        // loop continues to the next interval.
                        Logging.Debug(exception);
                        Logging.Error($"Error during periodic IP address check: {exception}");
                        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Exception details: {exception}");
                    }

                    if (WaitForNextCheck(intervalInMinutes, "before next check"))
                    {
                        break;
                    }
                }
                Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Periodic IP check thread terminated");
            })
            {
                Priority = ThreadPriority.Lowest,
            };
            _periodicIPAddressCheckThread.Start();
        }
        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} completed - Periodic thread started");
    }

    /// <summary>
    /// Waits in one-second slices, intervalInMinutes × 60 of them (a 5 minute interval means up to
    /// 300 waits). Returns true as soon as the dispose token is signalled, or false after the full
    /// interval.
    /// </summary>
    private bool WaitForNextCheck(int intervalInMinutes, string waitDescription)
    {
        Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Waiting {intervalInMinutes} minutes {waitDescription}");
        for (int i = 0; i < intervalInMinutes * 60; i++)
        {
            if (_disposeCancellationTokenSource.Token.WaitHandle.WaitOne(1000))
            {
                Logging.Debug($"{GetType().Name}.{nameof(StartPeriodicIPAddressCheck)} - Stop requested while waiting {waitDescription}");
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Releases all resources used by the <see cref="IPAddressChangeMonitoringService"/> instance.
    /// </summary>
    /// <remarks>
    /// This method waits briefly for the startup task and the periodic check thread to finish before returning.
    /// It's important to call this method to avoid race conditions and ensure resources are properly released.
    /// </remarks>
    public void Dispose()
    {
        // The flag is set and the token cancelled under the lock, but the waits happen outside it,
        // so other lock holders are not blocked for up to four seconds.
        Logging.Debug($"{GetType().Name}.{nameof(Dispose)} started");
        Thread? periodicThread;
        Task? startupTask;

        using (LockHelper.Enter(_lifecycleLock))
        {
            if (_isDisposed)
            {
                Logging.Debug($"{GetType().Name}.{nameof(Dispose)} - Service already disposed");
                return;
            }

            // Start methods check this flag under the same lock, so after this point they cannot
            // schedule a new startup or periodic thread.
            _isDisposed = true;
            _disposeCancellationTokenSource.Cancel();
            periodicThread = _periodicIPAddressCheckThread;
            startupTask = _startupTask;
        }

        if (startupTask is not null && !startupTask.IsCompleted)
        {
            try
            {
                // This returns false on timeout without throwing. The filter catches only faults
                // made entirely of cancellations, so any other failure is thrown out of Dispose.
                startupTask.Wait(TimeSpan.FromSeconds(2));
            }
            catch (AggregateException exception) when (exception.InnerExceptions.All(inner => inner is OperationCanceledException))
            {
                Logging.Debug(exception);
            }
        }

        // Wait for periodic thread to finish
        if (periodicThread is not null && periodicThread.IsAlive)
        {
            Logging.Debug($"{GetType().Name}.{nameof(Dispose)} - Waiting for periodic IP check thread to terminate (2s timeout)");
            // Join returns after at most two seconds whether or not the thread has exited; Dispose
            // continues either way.
            periodicThread.Join(2000);
            Logging.Debug($"{GetType().Name}.{nameof(Dispose)} - Periodic IP check thread terminated: {!periodicThread.IsAlive}");
        }

        // Disposed only after the waits above, so the startup task and periodic thread have had a
        // chance to observe the cancellation.
        _disposeCancellationTokenSource.Dispose();
        Logging.Debug($"{GetType().Name}.{nameof(Dispose)} completed");
    }
}
