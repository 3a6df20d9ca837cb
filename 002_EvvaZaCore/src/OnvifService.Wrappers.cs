using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;


namespace EvvaZa.Core {
    /// <summary>
    /// ONVIF PTZ and protocol implementation service.
    ///
    /// SINGLE SOURCE OF TRUTH: All connection tests, PTZ operations, and profile retrieval
    /// use the wrapper types selected automatically by capability detection.
    ///
    /// This class provides a unified dispatcher that routes all ONVIF operations
    /// through the configured wrapper based on device configuration.
    ///
    /// Logging: Operations are logged with "[ONVIF]" prefix for easy filtering.
    /// </summary>
    public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable {

        /// <summary>
        /// Internal cancellation token source for managing background operations within this service instance.
        /// </summary>
        private readonly CancellationTokenSource _internalCts = new();

        /// <summary>
        /// Per-device cache of a usable media profile token for PTZ commands.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _ptzProfileTokenCache = new(StringComparer.Ordinal);


        /// <summary>
        /// Initializes a new instance of the <see cref="OnvifService"/> class with default wrapper instances.
        /// Use this constructor for production code that doesn't require dependency injection.
        /// </summary>
        public OnvifService() {
            _sharpOnvifWrapper = new SharpOnvifWrapper();
            _onvifCoreWrapper = new OnvifCoreWrapper();
            _mictlanixWrapper = new MictlanixOnvifWrapper();
            _solriRexWrapper = new SolriRexOnvifWrapper();
            _xiaoFengWrapper = new XiaoFengOnvifWrapper();
            _allWrappers = [_sharpOnvifWrapper, _onvifCoreWrapper, _mictlanixWrapper, _solriRexWrapper, _xiaoFengWrapper];
            _wrappersByType = new Dictionary<OnvifLibraryType, IOnvifLibraryWrapper>
            {
                { OnvifLibraryType.SharpOnvif, _sharpOnvifWrapper },
                { OnvifLibraryType.OnvifCore, _onvifCoreWrapper },
                { OnvifLibraryType.SolriRexOnvif, _solriRexWrapper },
                { OnvifLibraryType.XiaoFengOnvif, _xiaoFengWrapper },
                { OnvifLibraryType.MictlanixOnvif, _mictlanixWrapper }
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnvifService"/> class with custom wrapper instances.
        /// This constructor enables dependency injection of custom wrappers for testing purposes.
        /// </summary>
        /// <param name="sharpOnvifWrapper">The SharpOnvifClient wrapper.</param>
        /// <param name="onvifCoreWrapper">The Onvif.Core wrapper.</param>
        /// <param name="solriRexWrapper">The SolriRexOnvif wrapper.</param>
        /// <param name="xiaoFengWrapper">The XiaoFengOnvif wrapper.</param>
        /// <param name="mictlanixWrapper">The MictlanixOnvif wrapper.</param>
        public OnvifService(IOnvifLibraryWrapper sharpOnvifWrapper = null,
                           IOnvifLibraryWrapper onvifCoreWrapper = null,
                          IOnvifLibraryWrapper mictlanixWrapper = null,
                          IOnvifLibraryWrapper solriRexWrapper = null,
                          IOnvifLibraryWrapper xiaoFengWrapper = null) {
            _sharpOnvifWrapper = sharpOnvifWrapper ?? new SharpOnvifWrapper();
            _onvifCoreWrapper = onvifCoreWrapper ?? new OnvifCoreWrapper();
            _mictlanixWrapper = mictlanixWrapper ?? new MictlanixOnvifWrapper();
            _solriRexWrapper = solriRexWrapper ?? new SolriRexOnvifWrapper();
            _xiaoFengWrapper = xiaoFengWrapper ?? new XiaoFengOnvifWrapper();
            _allWrappers = [_sharpOnvifWrapper, _onvifCoreWrapper, _mictlanixWrapper, _solriRexWrapper, _xiaoFengWrapper];
            _wrappersByType = new Dictionary<OnvifLibraryType, IOnvifLibraryWrapper>
            {
                { OnvifLibraryType.SharpOnvif, _sharpOnvifWrapper },
                { OnvifLibraryType.OnvifCore, _onvifCoreWrapper },
                { OnvifLibraryType.SolriRexOnvif, _solriRexWrapper },
                { OnvifLibraryType.XiaoFengOnvif, _xiaoFengWrapper },
                { OnvifLibraryType.MictlanixOnvif, _mictlanixWrapper }
            };
        }

        /// <summary>
        /// Moves the selected wrapper to front if it is part of the known execution order.
        /// </summary>
        private static void MoveWrapperToFront(List<OnvifLibraryType> wrapperOrder, OnvifLibraryType wrapperType) {
            var preferredIndex = wrapperOrder.IndexOf(wrapperType);
            // A result of -1 (the type is not in the list) or 0 (it is already first) leaves the
            // list unchanged, so the list never gains a duplicate.
            if (preferredIndex <= 0) {
                return;
            }

            wrapperOrder.RemoveAt(preferredIndex);
            wrapperOrder.Insert(0, wrapperType);
        }

        /// <summary>
        /// Builds wrapper execution order using explicit priority first, then preferred wrapper override.
        /// </summary>
        private static IReadOnlyList<OnvifLibraryType> GetWrapperExecutionOrderForDevice(IDevice device) {
            // A copy is made so that reordering for one device never changes the shared default
            // order.
            var executionOrder = WRAPPER_EXECUTION_ORDER.ToList();

            // A device with no PTZ settings keeps the default order. GetWrapperForDevice, by
            // contrast, dereferences PtzSettings without a null check.
            if (device.PtzSettings is not null) {
                MoveWrapperToFront(executionOrder, device.PtzSettings.OnvifLibraryType);
            }

            return executionOrder;
        }

        /// <summary>
        /// Observes faulted background tasks to avoid unobserved task exception handlers in external consumers.
        /// </summary>
        private static void AttachFaultObserver(Task task, string context) {
            if (task is null) {
                return;
            }

            // NotOnRanToCompletion together with NotOnCanceled means the continuation runs only
            // for faulted tasks. Reading t.Exception there marks the fault as observed.
            _ = task.ContinueWith(
                t => {
                    try {
                        var exception = t.Exception;
                        if (exception is not null) {
                            Logging.Warning($"[ONVIF] Background task faulted ({context}): {exception}");
                        }
                    } catch (Exception ex) {
                        //intentionally swallowing exceptions here to avoid unobserved exception issues due to logging
                        Logging.Debug(ex);
                        // The try/catch keeps a failure in logging from faulting the continuation
                        // itself, because that would leave a new unobserved exception.
                        Logging.Debug($"[ONVIF] Failed to observe task exception ({context}): {ex}");
                    }
                },
                TaskContinuationOptions.NotOnRanToCompletion
                | TaskContinuationOptions.NotOnCanceled
                | TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Gets the wrapper instance based on device configuration.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>The wrapper instance to use.</returns>
        private IOnvifLibraryWrapper GetWrapperForDevice(IDevice device) {
            // Use switch expression for cleaner code
            return device.PtzSettings.OnvifLibraryType switch {
                OnvifLibraryType.OnvifCore => _onvifCoreWrapper,
                OnvifLibraryType.SharpOnvif => _sharpOnvifWrapper,
                OnvifLibraryType.MictlanixOnvif => _mictlanixWrapper,
                OnvifLibraryType.SolriRexOnvif => _solriRexWrapper,
                OnvifLibraryType.XiaoFengOnvif => _xiaoFengWrapper,
                _ => _sharpOnvifWrapper
            };
        }

        /// <summary>
        /// Probes PTZ capability across wrappers in configured order and returns aggregated capability and failures.
        /// </summary>
        public async Task<PtzCapabilityDetectionResult> CheckPtzCapabilitiesAcrossWrappersAsync(IDevice device, Seconds timeoutInSeconds, CancellationToken cancellationToken = default) {
            var result = new PtzCapabilityDetectionResult(device?.CustomName);
            var totalTimeoutBudget = timeoutInSeconds;

            // The method reports bad input as an exception inside the result instead of throwing.
            // Only a cancellation request escapes as an exception.
            if (device?.DiscoveredDevice is null || device.DeviceCredentials is null) {
                result.AddExceptions(new ArgumentNullException(nameof(device), "Device discovery data or credentials are missing"));
                return result;
            }

            var wrapperOrder = GetWrapperExecutionOrderForDevice(device);
            Logging.Info($"[ONVIF] PTZ capability scan started: ip={device.DiscoveredDevice.IPAddress}, wrappers={string.Join(", ", wrapperOrder)}");

            var timeoutBudget = new TimeoutBudget(totalTimeoutBudget);
            foreach (var wrapperType in wrapperOrder) {
                cancellationToken.ThrowIfCancellationRequested();

                if (!_wrappersByType.TryGetValue(wrapperType, out var wrapper)) {
                    Logging.Debug($"[ONVIF] Wrapper {wrapperType} not found in dictionary during PTZ scan");
                    continue;
                }

                var supportsPtz = false;
                try {
                    Logging.Debug($"[ONVIF] Checking PTZ profiles via {wrapperType} for {device.DiscoveredDevice.IPAddress}");
                    // Checked before each wrapper so that an exhausted budget ends the scan
                    // through the TimeoutException branch.
                    timeoutBudget.ThrowIfExpired();

                    var profileResult = await wrapper.GetProfilesAsync(
                        device.DiscoveredDevice,
                        device.DeviceCredentials,
                        timeoutBudget.GetRemainingSeconds());

                    if (!profileResult.HasNoExceptions && profileResult.Exceptions.Any()) {
                        result.AddExceptions(profileResult.Exceptions);
                    }

                    var profiles = profileResult.Data?.ToList() ?? [];
                    supportsPtz = profiles.Any(p => p.HasPtzConfiguration);

                    // Focus is probed only until one wrapper reports it. Later wrappers are then
                    // asked only about PTZ profiles.
                    if (!result.SupportsFocus) {
                        var focusProfileToken = profiles
                            .Select(p => !string.IsNullOrWhiteSpace(p.VideoSourceToken) ? p.VideoSourceToken : p.Token)
                            .FirstOrDefault(token => !string.IsNullOrWhiteSpace(token));

                        if (!string.IsNullOrWhiteSpace(focusProfileToken)) {
                            var focusResult = await wrapper.IsFocusSupportedAsync(
                                device.DiscoveredDevice,
                                device.DeviceCredentials,
                                focusProfileToken,
                                timeoutBudget.GetRemainingSeconds());

                            if (!focusResult.HasNoExceptions && focusResult.Exceptions.Any()) {
                                result.AddExceptions(focusResult.Exceptions);
                            }

                            // The |= keeps focus support sticky: a later wrapper reporting false
                            // cannot clear an earlier true.
                            result.SupportsFocus |= focusResult.Data;
                        }
                    }
                } catch (TimeoutException ex) {
                    Logging.Debug(ex);
                    result.AddExceptions(ex);
                    Logging.Warning($"[ONVIF] PTZ capability check timed out for {wrapperType} on {device.DiscoveredDevice.IPAddress}: {ex}");
                    // A timeout stops the whole scan because the budget is shared, so no later
                    // wrapper would have time left. The wrapper's result is not recorded in this
                    // case.
                    break;
                } catch (Exception ex) {
                    Logging.Debug(ex);
                    result.AddExceptions(ex);
                    Logging.Warning($"[ONVIF] PTZ capability check failed for {wrapperType} on {device.DiscoveredDevice.IPAddress}: {ex}");
                }

                // Reached both after success and after a non-timeout exception, so every wrapper
                // that was tried gets a recorded result, false when it failed.
                result.RecordResult(wrapperType, supportsPtz);
                Logging.Debug($"[ONVIF] PTZ capability result ({wrapperType}): supports={supportsPtz}");

                // Stop early only when we already know this device supports both PTZ and focus.
                if (result.SupportsPtz && result.SupportsFocus) {
                    Logging.Debug($"[ONVIF] PTZ and focus capability confirmed after probing {wrapperType} on {device.DiscoveredDevice.IPAddress}; skipping remaining wrappers.");
                    break;
                }

                // Some cameras expose partial profile data on certain stacks.
                // When PTZ probing succeeds but focus remains unknown, continue with the next
                // wrappers so we can still discover focus support.
                if (supportsPtz) {
                    Logging.Debug($"[ONVIF] PTZ capability confirmed by {wrapperType} on {device.DiscoveredDevice.IPAddress}; continuing wrapper scan to probe focus support.");
                }
            }

            Logging.Info($"[ONVIF] PTZ capability scan finished: ip={device.DiscoveredDevice.IPAddress}, supportsPtz={result.SupportsPtz}, preferred={result.PreferredLibraryType}");

            return result;
        }

        /// <summary>
        /// Disposes resources held by the <see cref="OnvifService"/>.
        /// </summary>
        public void Dispose() {
            Logging.Debug($"{this.GetType().Name}.Dispose started");

            try {
                _ptzProfileTokenCache.Clear();
                // Cancel comes before Dispose because cancelling a disposed source throws. If
                // Dispose runs twice, that throw is caught below.
                _internalCts.Cancel();
                _internalCts.Dispose();
                Logging.Debug($"{this.GetType().Name}.Dispose completed - CancellationTokenSource disposed");
            } catch (ObjectDisposedException ex) {
                Logging.Debug($"{this.GetType().Name}.Dispose - ObjectDisposedException: {ex}");
                Logging.Debug(ex);
            }
        }

        /// <summary>
        /// Tests the connection and authorization to an ONVIF device by concurrently testing multiple ONVIF wrappers.
        /// </summary>
        /// <param name="device">The discovered ONVIF device to test the connection with.</param>
        /// <param name="credentials">The credentials to use for authentication.</param>
        /// <param name="timeoutInSeconds">The total timeout for the operation in seconds.</param>
        /// <returns>A FailableReturn containing the connection test result and any exceptions encountered.</returns>
        public FailableReturn<bool> TestConnectionAndAuthorization(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) {
            var totalTimeoutBudget = timeoutInSeconds;
            Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization started - Device: {device?.IPAddress}:{device?.Port}, Username: {credentials?.Username}, Timeout: {totalTimeoutBudget}s");
            Logging.Info($"[ONVIF] TestConnectionAndAuthorization started: ip={device?.IPAddress}, port={device?.Port}, user={credentials?.Username}");

            var localExceptions = new ConcurrentBag<Exception>();
            var timeoutBudget = new TimeoutBudget(totalTimeoutBudget);

            // Validate inputs
            if (device == null) {
                localExceptions.Add(new ArgumentNullException(nameof(device)));
                Logging.Info("[ONVIF] TestConnectionAndAuthorization failed: device is null");
                return new FailableReturn<bool>(false, localExceptions.ToList());
            }

            if (string.IsNullOrWhiteSpace(device.OnvifServiceAddress)) {
                // The endpoint is resolved before the credentials are checked, so the lookup
                // spends part of the shared timeout. It also runs when the credentials are
                // invalid.
                var resolveAttemptResult = ResolveOnvifEndpointIfMissing(device, timeoutBudget, nameof(TestConnectionAndAuthorization));
                if (!resolveAttemptResult.HasNoExceptions) {
                    foreach (var ex in resolveAttemptResult.Exceptions) {
                        localExceptions.Add(ex);
                    }
                }

                if (string.IsNullOrWhiteSpace(device.OnvifServiceAddress)) {
                    // The generic error is added only when the lookup reported nothing, so the
                    // caller always gets at least one exception on failure.
                    if (!localExceptions.Any()) {
                        localExceptions.Add(new InvalidOperationException("OnvifServiceAddress could not be resolved"));
                    }

                    Logging.Info($"[ONVIF] TestConnectionAndAuthorization failed: OnvifServiceAddress could not be resolved for {device.IPAddress}");
                    return new FailableReturn<bool>(false, localExceptions.ToList());
                }
            }

            if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password)) {
                localExceptions.Add(new ArgumentException("Invalid credentials: username and password are required"));
                Logging.Info("[ONVIF] TestConnectionAndAuthorization failed: Invalid credentials");
                return new FailableReturn<bool>(false, localExceptions.ToList());
            }

            var tasks = new List<Task<bool>>();
            var wrapperResults = new ConcurrentDictionary<string, bool>(StringComparer.Ordinal);
            // This source stops wrappers that have not started yet once any wrapper succeeds. It
            // is separate from _internalCts, so disposing the service does not cancel a running
            // test.
            var stopPendingWrapperLaunchesCts = new CancellationTokenSource();

            try {
                // Spawn parallel wrapper tests
                var currentWrapperIndex = 0;
                foreach (var wrapper in _allWrappers) {
                    var wrapperName = wrapper.LibraryType.ToString();
                    var wrapperIndex = currentWrapperIndex++;
                    Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization - Starting {wrapperName} test task");

                    var task = Task.Run(async () => {
                        try {
                            var launchDelayMs = wrapperIndex * TestConnectionWrapperLaunchSpacingMilliseconds;
                            if (launchDelayMs > 0) {
                                // Each wrapper starts one spacing interval after the previous one,
                                // so with a spacing of S ms the fifth wrapper (index 4) waits 4*S
                                // ms. Cancelling this token during the delay throws
                                // OperationCanceledException, which is caught below and reported
                                // as a plain false without adding an exception.
                                await Task.Delay(TimeSpan.FromMilliseconds(launchDelayMs), stopPendingWrapperLaunchesCts.Token);
                            }

                            // Re-checked after the delay because cancellation may arrive just as
                            // the delay ends. The shutdown check keeps late launches from touching
                            // the network while the app is closing.
                            if (stopPendingWrapperLaunchesCts.IsCancellationRequested || CoreInitializer.HasBeenShutdown) {
                                return false;
                            }

                            // All wrappers share one budget, so a wrapper launched later gets only
                            // the time left, not the full timeout.
                            var connResult = await wrapper.TestConnectionAsync(device, credentials, timeoutBudget.GetRemainingSeconds());
                            Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization - {wrapperName} test result: {connResult.Data}");

                            if (!connResult.HasNoExceptions && connResult.Exceptions.Any()) {
                                foreach (var ex in connResult.Exceptions) {
                                    localExceptions.Add(ex);
                                }
                            }

                            // A false result with no exceptions still adds one, so every failed
                            // wrapper leaves a trace in the returned list.
                            if (!connResult.Data) {
                                localExceptions.Add(new InvalidOperationException($"{wrapperName} connection test failed"));
                            }

                            wrapperResults[wrapperName] = connResult.Data;

                            if (connResult.Data) {
                                try {
                                    // A success cancels only the wrappers that are still waiting
                                    // out their launch delay. Wrappers already inside
                                    // TestConnectionAsync are not given this token and run to
                                    // their own timeout.
                                    stopPendingWrapperLaunchesCts.Cancel();
                                } catch (Exception ex) {
                                    Logging.Debug(ex);
                                }
                            }

                            return connResult.Data;
                        } catch (OperationCanceledException ex) {
                            Logging.Debug(ex);
                            wrapperResults[wrapperName] = false;
                            return false;
                        } catch (Exception ex) {
                            Logging.Debug(ex);
                            localExceptions.Add(ex);
                            wrapperResults[wrapperName] = false;
                            return false;
                        }
                    }, stopPendingWrapperLaunchesCts.Token);

                    // Every task gets an observer because the method may return while tasks are
                    // still running. Any fault raised later is logged instead of surfacing as an
                    // unobserved task exception.
                    AttachFaultObserver(task, $"{wrapperName} TestConnectionAndAuthorization");
                    tasks.Add(task);
                }

                Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization - Waiting for all {tasks.Count} test tasks to complete");

                // Early-exit wait: stop when at least one probe confirms a working connection or timeout elapses.
                try {
                    while (true) {
                        timeoutBudget.ThrowIfExpired();

                        if (CoreInitializer.HasBeenShutdown) {
                            Logging.Info("[ONVIF] TestConnectionAndAuthorization aborted: application shutting down");
                            break;
                        }

                        // IsCompletedSuccessfully is checked first so that reading Result never
                        // blocks and never throws for faulted or canceled tasks.
                        if (tasks.Any(task => task.IsCompletedSuccessfully && task.Result)) {
                            try {
                                stopPendingWrapperLaunchesCts.Cancel();
                            } catch (Exception ex) {
                                Logging.Debug(ex);
                            }

                            Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization - At least one wrapper succeeded, stopping wait loop early");
                            break;
                        }

                        var pendingTasks = tasks.Where(t => !t.IsCompleted).ToArray();
                        if (pendingTasks.Length == 0) {
                            break;
                        }

                        var remainingTimeout = timeoutBudget.GetRemainingTimeSpan();
                        if (remainingTimeout <= TimeSpan.Zero) {
                            break;
                        }

                        var waitSlice = remainingTimeout < TimeSpan.FromMilliseconds(50)
                            ? remainingTimeout
                            : TimeSpan.FromMilliseconds(50);

                        // The wait is done in slices of at most 50 ms so that shutdown and an
                        // early success are noticed between slices. WaitAny only says some task
                        // ended, not that it succeeded. With 120 ms left the slices run 50, 50,
                        // 20.
                        Task.WaitAny(pendingTasks, waitSlice);
                    }
                } catch (TimeoutException ex) {
                    Logging.Debug(ex);
                    localExceptions.Add(ex);
                }

                // Determine test result
                var wasSuccessful = tasks.Any(task => task.IsCompletedSuccessfully && task.Result);
                var allTasksCompleted = tasks.All(t => t.IsCompleted);

                // Only synthesize a timeout exception if some tasks are still incomplete and none succeeded
                // (and no timeout exception has been recorded yet)
                if (!allTasksCompleted && !wasSuccessful && !CoreInitializer.HasBeenShutdown) {
                    if (!localExceptions.OfType<TimeoutException>().Any()) {
                        localExceptions.Add(new TimeoutException($"Connection test timed out after {totalTimeoutBudget} seconds"));
                    }
                }

                var successfulWrappers = wrapperResults.Where(kvp => kvp.Value).Select(kvp => kvp.Key).ToList();
                Logging.Debug($"{this.GetType().Name}.TestConnectionAndAuthorization - Tasks completed: {allTasksCompleted}, Successful wrappers: {string.Join(", ", successfulWrappers)}, Exceptions: {localExceptions.Count}");

                // If no wrapper succeeded, ensure we have an exception indicating the failure
                if (!wasSuccessful && !localExceptions.Any()) {
                    localExceptions.Add(new InvalidOperationException("Connection test failed: Unable to connect to device"));
                }

                // Return true if at least one wrapper succeeded and shutdown wasn't triggered
                // Empty exception list only on successful tests during normal operation
                var finalSuccess = !CoreInitializer.HasBeenShutdown && wasSuccessful;
                // A success always returns an empty list, even when other wrappers failed and
                // their exceptions were collected. Callers may treat an empty list as meaning
                // success.
                var finalExceptions = finalSuccess
                    ? new List<Exception>()  // Empty list only on success during normal operation
                    : localExceptions.ToList();  // Always populate on failure or shutdown

                Logging.Info($"[ONVIF] TestConnectionAndAuthorization result: ip={device.IPAddress}, port={device.Port}, user={credentials?.Username}, success={finalSuccess}, exceptions={finalExceptions.Count}");
                return new FailableReturn<bool>(finalSuccess, finalExceptions);
            } finally {
                // The token is disposed while tasks may still be in their launch delay or still
                // checking it. The catch blocks around Cancel exist for that reason.
                stopPendingWrapperLaunchesCts?.Dispose();
            }
        }
    }
}
