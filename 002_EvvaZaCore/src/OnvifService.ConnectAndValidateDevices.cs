/*
 * Connects to an ONVIF camera and builds a Device with its streams, and revalidates a batch of
 * saved devices, moving any whose MAC address now answers at a different IP.
 * ConnectAndGetOnvifFunctionalDevice first tests login, with at most one endpoint scan as a
 * fallback. It then tries the library wrappers in WRAPPER_EXECUTION_ORDER, merging profiles by
 * token and streams by URI until some wrapper has produced a stream.
 * ValidateOrUpdateDeviceIPsAsync runs one short discovery, matches each device by MAC through
 * TryUpdateDeviceIpFromDiscoveredDevices, then calls the connect method with a slice of a shared
 * TimeoutBudget. Its results are yielded only after every device has been processed.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace EvvaZa.Core;

public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable
{
    /// <summary>
    /// Returns the device, or null with the gathered exceptions. All waits draw on one
    /// TimeoutBudget, so the login test, endpoint scans, every wrapper call and the one-second
    /// pauses share timeoutInSeconds. Only a failed test, a shutdown, no profiles at all, or an
    /// exception escaping the wrapper loop yield null. A device with profiles but no stream URIs is
    /// still returned, with an empty stream list.
    /// </summary>
    public FailableReturn<Device?> ConnectAndGetOnvifFunctionalDevice(IDiscoveredDevice discovered,
        IDeviceCredentials credentials, Seconds timeoutInSeconds)
    {
        Logging.Info($"[ONVIF] ConnectAndGetOnvifFunctionalDevice started: ip={discovered.IPAddress}, port={discovered.Port}, user={credentials.Username}");
        var localExceptions = new List<Exception>();
        // Created before the endpoint scan so the scan's time counts against the same total.
        var budget = new TimeoutBudget(timeoutInSeconds);

        // Background raw-information tasks add only to these two lists, under rawInfoLock; what
        // they have added by the time a result is built is copied into it.
        var rawInfoLock = new object();
        var rawInfoExceptions = new List<Exception>();
        var rawInfoData = new List<string>();

        // Makes the endpoint scan run at most once per call: either here, when no service address
        // is known, or later after a failed login test, never both.
        var triedEndpointScanFallback = false;
        if (string.IsNullOrWhiteSpace(discovered.OnvifServiceAddress))
        {
            triedEndpointScanFallback = true;
            // The resolver reports through discovered.OnvifServiceAddress, which the second
            // fallback below re-reads after calling it. Exceptions from this first scan are kept
            // whatever the test result.
            var fallbackResolution = ResolveOnvifEndpointIfMissing(discovered, budget, nameof(ConnectAndGetOnvifFunctionalDevice));
            if (!fallbackResolution.HasNoExceptions)
            {
                localExceptions.AddRange(fallbackResolution.Exceptions);
            }
        }

        try
        {
            Logging.Info("[ONVIF] Testing connection before getting device info...");
            var testConnectionResult = TestConnectionAndAuthorization(discovered, credentials, budget.GetRemainingSeconds());
            // A device that had a service address but failed the test gets one scan. If the scan
            // leaves the address blank, the test is not repeated and the first failure stands.
            if (!testConnectionResult.Data && !triedEndpointScanFallback)
            {
                Logging.Info($"[ONVIF] Initial connection test failed, trying endpoint scan fallback for {discovered.IPAddress}");
                triedEndpointScanFallback = true;
                var fallbackResolution = ResolveOnvifEndpointIfMissing(discovered, budget, nameof(ConnectAndGetOnvifFunctionalDevice));
                if (!string.IsNullOrWhiteSpace(discovered.OnvifServiceAddress))
                {
                    Logging.Info($"[ONVIF] Endpoint scan fallback resolved service address: {discovered.OnvifServiceAddress}");
                    testConnectionResult = TestConnectionAndAuthorization(discovered, credentials, budget.GetRemainingSeconds());
                }

                // Scan errors are kept only when the retry also failed; if the retried test passes
                // they are dropped.
                if (!testConnectionResult.Data && fallbackResolution.Exceptions.Any())
                {
                    localExceptions.AddRange(fallbackResolution.Exceptions);
                }
            }
            Logging.Info($"[ONVIF] Connection test result: {testConnectionResult.Data}, exceptions: {testConnectionResult.Exceptions.Count}");
            if (!testConnectionResult.Data)
            {
                if (testConnectionResult.Exceptions.Any())
                {
                    localExceptions.AddRange(testConnectionResult.Exceptions);
                }
                // Ensures a failed result never carries an empty exception list, so callers
                // checking HasNoExceptions see the failure.
                if (!localExceptions.Any())
                {
                    localExceptions.Add(new InvalidOperationException("Failed to connect to device"));
                }
                Logging.Info("[ONVIF] ConnectAndGetOnvifFunctionalDevice failed: connection test failed");
                return new FailableReturn<Device?>(null, localExceptions);
            }

            var rawDataList = new List<string>();
            var functionalDevice = new Device
            {
                DiscoveredDevice = discovered,
                DeviceCredentials = credentials
            };
            var allProfiles = new List<OnvifProfile>();
            // Keyed by stream URI so two profiles that resolve to the same URI produce one
            // DeviceStream.
            var streamsByUrl = new Dictionary<string, DeviceStream>();

            Logging.Info($"[ONVIF] Starting sequential wrapper execution. Order: {string.Join(", ", WRAPPER_EXECUTION_ORDER.Select(w => w.ToString()))}");

            // Wrappers are tried one at a time in a fixed order. A later wrapper runs only while
            // no stream has been found. A type missing from _wrappersByType is skipped without the
            // settle pause.
            foreach (var libraryType in WRAPPER_EXECUTION_ORDER)
            {
                // This check sits outside the per-wrapper try, so an expired budget here leaves
                // the loop through the outer catch and the call returns null. The check inside the
                // try only records the exception for that wrapper.
                budget.ThrowIfExpired();
                if (!_wrappersByType.TryGetValue(libraryType, out var wrapper))
                {
                    Logging.Info($"[ONVIF] Wrapper {libraryType} not found in dictionary, skipping");
                    continue;
                }

                var wrapperName = wrapper.LibraryType.ToString();
                Logging.Info($"[ONVIF] Starting attempt with {wrapperName} wrapper");

                try
                {
                    Logging.Info($"[ONVIF] Trying {wrapperName} wrapper for device {discovered.IPAddress}");
                    budget.ThrowIfExpired();
                    var remainingTimeout = budget.GetRemainingSeconds();
                    // Run on the thread pool and polled below, since this method is synchronous.
                    // The wrapper receives the budget left at this moment.
                    var task = Task.Run(async () => await wrapper.GetProfilesAsync(discovered, credentials, remainingTimeout));
                    AttachFaultObserver(task, $"{wrapperName} GetProfilesAsync");
                    var completed = false;
                    // A deadline taken from the same snapshot: with 12.4 s left, the loop below
                    // polls in 50 ms steps for at most 12.4 s.
                    var wrapDeadline = DateTime.UtcNow.AddSeconds(remainingTimeout);
                    // Polling in 50 ms slices lets a shutdown interrupt the wait within about 50
                    // ms instead of after the full timeout.
                    while (DateTime.UtcNow < wrapDeadline && !CoreInitializer.HasBeenShutdown)
                    {
                        if (task.Wait(TimeSpan.FromMilliseconds(50)))
                        {
                            completed = true;
                            break;
                        }
                    }
                    // Shutdown outranks a completed task: even if profiles arrived, the call
                    // returns null, copying in any raw-information errors gathered so far.
                    if (CoreInitializer.HasBeenShutdown)
                    {
                        Logging.Info($"[ONVIF] {wrapperName} aborted due to shutdown");
                        localExceptions.Add(new OperationCanceledException("ConnectAndGetOnvifFunctionalDevice aborted due to shutdown"));
                        using (LockHelper.Enter(rawInfoLock, true)) { localExceptions.AddRange(rawInfoExceptions); }
                        return new FailableReturn<Device?>(null, localExceptions);
                    }
                    // The timed-out task is not cancelled and may still finish in the background.
                    // The wrapper is skipped, and the continue also skips the settle pause at the
                    // end of the pass.
                    if (!completed)
                    {
                        Logging.Info($"[ONVIF] {wrapperName} timed out after {remainingTimeout} seconds");
                        localExceptions.Add(new TimeoutException($"{wrapperName} timed out"));
                        continue;
                    }

                    // Result does not block here because the wait above saw the task complete. A
                    // faulted task rethrows here, into the wrapper catch.
                    var result = task.Result;
                    var profiles = result.Data;
                    // A wrapper may return profiles together with exceptions; both are used.
                    if (!result.HasNoExceptions)
                    {
                        localExceptions.AddRange(result.Exceptions);
                        Logging.Info($"[ONVIF] {wrapperName} failed with {result.Exceptions.Count()} exceptions");
                    }

                    Logging.Info($"[ONVIF] {wrapperName} returned {profiles?.Count() ?? 0} profiles, Success={result.HasNoExceptions}");
                    if (profiles != null)
                    {
                        foreach (var profile in profiles)
                        {
                            Logging.Info($"[ONVIF] {wrapperName} profile: Token={profile.Token}, Name={profile.Name}");
                        }
                    }

                    if (profiles != null && profiles.Any())
                    {
                        Logging.Info($"[ONVIF] {wrapperName} has profiles, processing them");
                        foreach (var profile in profiles)
                        {
                            // Profiles are merged by Token across wrappers. A later duplicate
                            // replaces the stored one only if it carries Width, Height or
                            // FrameRateLimit. E.g. wrapper A gives token "p1" with no size and
                            // wrapper B gives "p1" with Width 1920, so B's copy is kept; a later
                            // sizeless copy would be ignored. The replacement is appended, so list
                            // order changes.
                            var existing = allProfiles.FirstOrDefault(p => p.Token == profile.Token);
                            if (existing == null)
                            {
                                allProfiles.Add(profile);
                                continue;
                            }

                            var hasMoreData = profile.Width != null || profile.Height != null || profile.FrameRateLimit != null;
                            if (!hasMoreData)
                            {
                                continue;
                            }

                            allProfiles.Remove(existing);
                            allProfiles.Add(profile);
                        }

                        // Serializes this wrapper's full profile list, duplicates included, for
                        // the device RawData assembled after the loop.
                        rawDataList.Add(GeneralSerializer.Instance.Serialize(profiles));

                        Logging.Info($"[ONVIF] Getting stream URIs sequentially for {profiles.Count()} profiles from {wrapperName}");
                        foreach (var profile in profiles)
                        {
                            try
                            {
                                // Blocks on the async call. Each request gets whatever budget is
                                // left, so later profiles get less time.
                                var uriResult = wrapper.GetStreamUriAsync(discovered, credentials, profile.Token, budget.GetRemainingSeconds()).GetAwaiter().GetResult();
                                // These exceptions are kept even when a URI was also returned.
                                if (!uriResult.HasNoExceptions && uriResult.Exceptions.Any())
                                {
                                    localExceptions.AddRange(uriResult.Exceptions);
                                }
                                var streamUri = uriResult.Data;
                                Logging.Info($"[ONVIF] {wrapperName} stream URI for {profile.Token}: {streamUri ?? "null"}");

                                if (!string.IsNullOrWhiteSpace(streamUri))
                                {
                                    var newStream = new DeviceStream
                                    {
                                        Name = profile.Name,
                                        CustomName = profile.Name,
                                        URL = streamUri,
                                        Width = profile.Width.HasValue ? (Pixel)profile.Width.Value : null,
                                        Height = profile.Height.HasValue ? (Pixel)profile.Height.Value : null,
                                        FrameRateLimit = profile.FrameRateLimit.HasValue ? (FrameRate)profile.FrameRateLimit.Value : null
                                    };
                                    // Stream RawData is filled only in debug mode; it pairs the
                                    // serialized profile with its URI.
                                    if (GlobalShelf.GetFromShelf<IIniConfiguration>().DebugMode)
                                    {
                                        var streamRawData = GeneralSerializer.Instance.SerializeToXML(new List<string> { GeneralSerializer.Instance.Serialize(profile), streamUri });
                                        newStream.RawData = streamRawData;
                                        Logging.Info($"[ONVIF] Stream RawData captured: {streamRawData}");
                                    }
                                    else
                                    {
                                        newStream.RawData = null;
                                    }
                                    // if stream not exist OR (if new profile have width & height)
                                    if (!streamsByUrl.ContainsKey(streamUri) || (newStream.Width != null && newStream.Height != null))
                                    {
                                        // E.g. profile 1 yields URI U with no size and profile 2
                                        // yields U at 1280x720, so profile 2's stream wins. A
                                        // third profile without both dimensions would not
                                        // overwrite it.
                                        streamsByUrl[streamUri] = newStream;
                                    }
                                }

                                Logging.Info("[ONVIF] Waiting 1 second before next stream URI request");
                                // Spaces stream URI requests one second apart through the budget.
                                // An exception above skips this pause.
                                budget.Sleep(1000);
                            }
                            catch (Exception exception)
                            {
                                // Stream URI failures thrown as exceptions are only logged. Unlike
                                // failures reported in uriResult, they never reach the returned
                                // exceptions.
                                Logging.Debug(exception);
                                Logging.Debug($"{wrapperName} failed to get stream URI for profile {profile.Token}: {exception}");
                            }
                        }

                        // This fire-and-forget task is not waited for. It writes only to the
                        // rawInfo lists under rawInfoLock, so its results show up only if it
                        // finishes before a result is built.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                // One such task starts for each wrapper that returned profiles, so
                                // several may run at once when more than one wrapper gets that
                                // far.
                                var allRawResult = await wrapper.GatherAllRawInformationAsync(discovered, credentials, budget.GetRemainingSeconds());
                                using (LockHelper.Enter(rawInfoLock, true))
                                {
                                    if (!allRawResult.HasNoExceptions && allRawResult.Exceptions.Any())
                                    {
                                        rawInfoExceptions.AddRange(allRawResult.Exceptions);
                                    }
                                    // The data is added even when the result also has exceptions.
                                    rawInfoData.Add(GeneralSerializer.Instance.Serialize(allRawResult.Data));
                                }
                            }
                            catch (Exception exception)
                            {
                                Logging.Debug(exception);
                                Logging.Debug($"{wrapperName} GatherAllRawInformationAsync failed: {exception}");
                            }
                        });

                        // streamsByUrl accumulates across wrappers, so this stops at the first
                        // wrapper after which any stream exists. The break also skips the settle
                        // pause below.
                        if (streamsByUrl.Any())
                        {
                            Logging.Info($"[ONVIF] {wrapperName} found streams, stopping further attempts");
                            break;
                        }
                    }
                    else
                    {
                        Logging.Info($"[ONVIF] {wrapperName} returned no profiles, continuing to next wrapper");
                    }
                }
                catch (Exception exception)
                {
                    // An exception from one wrapper, including a budget expiry inside this try or
                    // a faulted task, is recorded, and the next wrapper is tried after the pause.
                    // If time is gone, the next pass's budget check then ends the loop.
                    Logging.Debug(exception);
                    Logging.Info($"[ONVIF] {wrapperName} wrapper failed with exception: {exception}");
                    Logging.Debug($"{wrapperName} wrapper failed in ConnectAndGetOnvifFunctionalDevice: {exception}");
                    localExceptions.Add(exception);
                }

                // Delay to let the camera settle between wrapper attempts
                Logging.Info($"[ONVIF] Waiting 1 second to let camera settle after {wrapperName} attempt");
                // Runs after a wrapper that returned no profiles, one whose profiles gave no
                // stream, or one that threw.
                budget.Sleep(1000);
            }

            Logging.Info($"[ONVIF] Checking profiles: allProfiles.Count = {allProfiles.Count}");
            // Success needs only profiles; the stream set may still be empty.
            if (!allProfiles.Any())
            {
                Logging.Error($"[ONVIF] No profiles returned from any wrapper for device {discovered.IPAddress}. Exceptions: {localExceptions.Count}");
                if (!localExceptions.Any())
                {
                    localExceptions.Add(new InvalidOperationException("No profiles returned from any wrapper"));
                }
                return new FailableReturn<Device?>(null, localExceptions);
            }

            Logging.Info($"[ONVIF] Total profiles found: {allProfiles.Count}, Total streams: {streamsByUrl.Count}");
            foreach (var stream in streamsByUrl.Values)
            {
                functionalDevice.DeviceStreams.Add(stream);
                Logging.Info($"[ONVIF] Added stream to device: Name={stream.Name}, URL={stream.URL}");
            }

            if (GlobalShelf.GetFromShelf<IIniConfiguration>().DebugMode)
            {
                // The lock is needed because background tasks may still be appending to
                // rawInfoData. Entries from tasks that have not finished yet are missed.
                using (LockHelper.Enter(rawInfoLock, true)) { rawDataList.AddRange(rawInfoData); }
                var deviceRawData = GeneralSerializer.Instance.SerializeToXML(rawDataList);
                functionalDevice.RawData = deviceRawData;
                Logging.Info($"[ONVIF] Device RawData captured during connect: {deviceRawData}");
            }
            else
            {
                functionalDevice.RawData = null;
            }

            Logging.Info($"[ONVIF] ConnectAndGetOnvifFunctionalDevice successful: ip={discovered.IPAddress}, port={discovered.Port}, streams={functionalDevice.DeviceStreams.Count}");
            foreach (var stream in functionalDevice.DeviceStreams)
            {
                Logging.Info($"[ONVIF] Final stream in device: Name={stream.Name}, URL={stream.URL}");
            }
            // Exceptions from wrappers that failed before a later one succeeded are dropped; a
            // returned device always comes with an empty list.
            return new FailableReturn<Device?>(functionalDevice, new List<Exception>());
        }
        catch (Exception exception)
        {
            // Reached by failures outside the per-wrapper try, such as an expired budget at the
            // top of a loop pass or an exception from the login test. Raw-information errors
            // collected so far are appended.
            Logging.Debug(exception);
            localExceptions.Add(exception);
            using (LockHelper.Enter(rawInfoLock, true)) { localExceptions.AddRange(rawInfoExceptions); }
            Logging.Info($"[ONVIF] Exception in ConnectAndGetOnvifFunctionalDevice: ip={discovered.IPAddress}, port={discovered.Port}, error={exception}");
            return new FailableReturn<Device?>(null, localExceptions);
        }
    }

    /// <summary>
    /// Validates devices in order and produces one result per device actually processed. Results
    /// are collected in resultDict and yielded only at the end, so consumers receive nothing until
    /// the last device finishes. Device Identifiers must be unique, since the Add below throws on a
    /// repeat and sits outside the try.
    /// </summary>
    public async IAsyncEnumerable<FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>>
        ValidateOrUpdateDeviceIPsAsync(IEnumerable<IDevice> devices, Seconds timeoutInSeconds, [EnumeratorCancellation]CancellationToken cancellationToken = default)
    {
        var budget = new TimeoutBudget(timeoutInSeconds);
        var resultDict = new Dictionary<Guid, FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>>();
            var deviceArr = devices.ToArray();
            var overallTimeout = budget.GetRemainingSeconds();
            // Taken before discovery, so the two-second discovery counts against overallTimeout
            // too.
            var overallStartTime = DateTime.UtcNow;
            // Devices are discovered once, with a two-second wait, and the list is shared across
            // all devices. No further scan runs during validation.
            var discoveredDevicesForUpdateList = new List<IDiscoveredDevice>();
            await foreach (var discoveredDevice in DiscoverAsync((Seconds)2L, cancellationToken))
            {
                discoveredDevicesForUpdateList.Add(discoveredDevice);
            }
            var discoveredDevicesForUpdate = discoveredDevicesForUpdateList.ToArray();

            Logging.Info($"[ONVIF] ValidateOrUpdateDeviceIPsAsync started: {deviceArr.Length} devices, timeout={overallTimeout}");

            // Pairs each device with its zero-based index, used for progress logs and for counting
            // the devices still to go.
            foreach (var (device, index) in deviceArr.Select((d, i) => (d, i)))
            {
                if (CoreInitializer.HasBeenShutdown)
                {
                    Logging.Info($"[ONVIF] ValidateOrUpdateDeviceIPsAsync aborted due to shutdown after {index} devices");
                    break;
                }
                var elapsed = DateTime.UtcNow - overallStartTime;
                // Checked only before a device starts, so a device already in progress can run
                // past the limit. Devices not reached get no result entry.
                if (elapsed.TotalSeconds > overallTimeout)
                {
                    Logging.Info($"[ONVIF] ValidateOrUpdateDeviceIPsAsync timeout approaching after {elapsed.TotalSeconds}s, processed {index}/{deviceArr.Length} devices");
                    break;
                }

                var exceptionsList = new List<Exception>();
                var returnObject = new INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn { Device = device };
                // Added before the work so resultDict.Count counts every device attempted, even
                // one that throws.
                resultDict.Add(device.Identifier, new FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>(returnObject, exceptionsList));

                try
                {
                    Logging.Info($"[ONVIF] Processing device {index + 1}/{deviceArr.Length}: {device.DiscoveredDevice?.IPAddress}");

                    // May change the device's IP, port and service address in place, so the
                    // connect call below uses the updated endpoint.
                    var ipUpdated = TryUpdateDeviceIpFromDiscoveredDevices(
                        device,
                        discoveredDevicesForUpdate,
                        GlobalShelf.GetFromShelf<IPlatformHelper>(),
                        out var oldIPAddress,
                        out var newIPAddress);

                    // ipUpdated is true for any MAC match, even when the address is unchanged;
                    // IPHasBeenChanged compares the two addresses to tell the cases apart.
                    if (ipUpdated)
                    {
                        Logging.Info($"[ONVIF] Device {device.Name} IP updated from {oldIPAddress} to {device.DiscoveredDevice?.IPAddress} (resolved by MAC)");
                        returnObject.IPHasBeenChanged = !Equals(oldIPAddress, newIPAddress);
                        returnObject.OldIPAddress = oldIPAddress;
                        returnObject.NewIPAddress = newIPAddress;
                    }

                    // The remaining count includes the current device, so the leftover budget is
                    // split across it and the devices after it.
                    var connectionTimeout = GetValidateOrUpdateConnectionTimeout(budget, deviceArr.Length - index);
                    // A null DiscoveredDevice or DeviceCredentials throws before the connect
                    // method's try. It ends in this method's catch below, which marks the device
                    // offline.
                    var connectionResult = ConnectAndGetOnvifFunctionalDevice(
                        device.DiscoveredDevice!,
                        device.DeviceCredentials!,
                        connectionTimeout);

                    Logging.Info($"[ONVIF] ConnectAndGetOnvifFunctionalDevice result: Success={connectionResult.HasNoExceptions}, Device={(connectionResult.Data != null ? "not null" : "null")}");

                    // A result counts as failed if it has exceptions or no device; a successful
                    // connect carries an empty exception list.
                    if (!connectionResult.HasNoExceptions || connectionResult.Data == null)
                    {
                        // Errors are recorded and the device marked offline only when no MAC match
                        // was found. After a match, the entry leaves IsReachable unset, carries no
                        // exceptions, and keeps WasOnlineInLastTest as it was.
                        if (!ipUpdated)
                        {
                            if (connectionResult.Exceptions.Count != 0)
                            {
                                exceptionsList.AddRange(connectionResult.Exceptions);
                            }
                            Logging.Info($"[ONVIF] Updating device status to Offline due to connection failure");
                            device.WasOnlineInLastTest = false;
                            returnObject.IsReachable = false;
                        }
                    }
                    else
                    {
                        // Endpoint path: connection succeeded
                        device.WasOnlineInLastTest = true;
                        returnObject.IsReachable = true;

                        // Given the same per-device timeout as the connect call, not what is left
                        // of it.
                        var ptzTokenResult = await GetProfileTokenAsync(device, connectionTimeout);
                        if (ptzTokenResult.HasNoExceptions && !string.IsNullOrWhiteSpace(ptzTokenResult.Data))
                        {
                            // Only when a profile token was found is PtzSettings created if
                            // missing. An unset or Unknown library type then defaults to
                            // OnvifCore.
                            if (device.PtzSettings == null)
                            {
                                device.PtzSettings = new PtzDeviceSettings();
                            }
                            if (device.PtzSettings.OnvifLibraryType == null
                                || device.PtzSettings.OnvifLibraryType == OnvifLibraryType.Unknown)
                            {
                                device.PtzSettings.OnvifLibraryType = OnvifLibraryType.OnvifCore;
                            }
                            var wrapperType = device.PtzSettings?.OnvifLibraryType ?? OnvifLibraryType.OnvifCore;
                            if (Enum.IsDefined(typeof(OnvifLibraryType), wrapperType))
                            {
                                Logging.Info($"[ONVIF PTZ] Cached PTZ profile token '{ptzTokenResult.Data}' for {device.DiscoveredDevice!.IPAddress} (wrapper: {wrapperType}).");
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logging.Debug(exception);
                    Logging.Info($"[ONVIF] Exception in ValidateOrUpdateDeviceIPsAsync for device {device.DiscoveredDevice?.IPAddress}: {exception}");
                    exceptionsList.Add(exception);
                    // Wrapped separately so a failing status setter still lets the result be
                    // stored, with its error added to the list.
                    try
                    {
                        device.WasOnlineInLastTest = false;
                        returnObject.IsReachable = false;
                    }
                    catch (Exception statusException)
                    {
                        Logging.Debug(statusException);
                        exceptionsList.Add(statusException);
                    }
                }
                // The return value is a struct: the entry added above holds a copy, so it takes
                // the finished one.
                resultDict[device.Identifier].Data = returnObject;
            }

            var totalTime = DateTime.UtcNow - overallStartTime;
            Logging.Info($"[ONVIF] ValidateOrUpdateDeviceIPsAsync completed: processed {resultDict.Count}/{deviceArr.Length} devices in {totalTime.TotalSeconds}s");

            foreach (var deviceResult in resultDict.Values)
            {
                yield return deviceResult;
            }
    }
    
    /// <summary>
    /// Looks for the device's MAC among freshly discovered devices and, on a match, moves the
    /// device to that entry's IP and port. Returns true for any match, and false when the device
    /// has no DiscoveredDevice or no entry matches.
    /// </summary>
    internal static bool TryUpdateDeviceIpFromDiscoveredDevices(
        IDevice device,
        IEnumerable<IDiscoveredDevice> discoveredDevices,
        IPlatformHelper? platformHelper,
        out IPAddress? oldIPAddress,
        out IPAddress? newIPAddress)
    {
        // Set before the null check so both out values are assigned on every path; both are null
        // when DiscoveredDevice is null.
        oldIPAddress = device.DiscoveredDevice?.IPAddress;
        newIPAddress = oldIPAddress;

        if (device.DiscoveredDevice == null)
        {
            return false;
        }

        // A missing MAC is resolved from the current IP through the platform helper and written
        // back, so later calls skip the lookup.
        var deviceMacAddress = device.DiscoveredDevice.MACAddress;
        if (deviceMacAddress == null &&
            platformHelper != null &&
            device.DiscoveredDevice.IPAddress != null &&
            platformHelper.TryGetMACAddressFromIPAddress(device.DiscoveredDevice.IPAddress, out var resolvedMacAddress))
        {
            deviceMacAddress = resolvedMacAddress;
            device.DiscoveredDevice.MACAddress = resolvedMacAddress;
        }

        // FirstOrDefault stops at the first match, so MAC lookups for discovered entries run only
        // up to that entry. Resolved MACs are written onto the discovered entries, which the
        // caller reuses for every device.
        var discoveredDeviceWithSameMac = discoveredDevices.FirstOrDefault(d =>
        {
            var discoveredMacAddress = d.MACAddress;
            if (discoveredMacAddress == null &&
                platformHelper != null &&
                platformHelper.TryGetMACAddressFromIPAddress(d.IPAddress, out var resolvedDiscoveredMac))
            {
                discoveredMacAddress = resolvedDiscoveredMac;
                d.MACAddress = resolvedDiscoveredMac;
            }

            // A device whose MAC stayed unknown matches nothing, since a blank MAC never compares
            // equal.
            return AreEquivalentMacAddresses(discoveredMacAddress, deviceMacAddress);
        });

        if (discoveredDeviceWithSameMac == null)
        {
            return false;
        }

        // IP and Port are overwritten even when unchanged. The service address is copied only when
        // the discovered entry has a non-blank one; otherwise the stored one is kept.
        device.DiscoveredDevice.IPAddress = discoveredDeviceWithSameMac.IPAddress;
        device.DiscoveredDevice.Port = discoveredDeviceWithSameMac.Port;
        if (!string.IsNullOrWhiteSpace(discoveredDeviceWithSameMac.OnvifServiceAddress))
        {
            device.DiscoveredDevice.OnvifServiceAddress = discoveredDeviceWithSameMac.OnvifServiceAddress;
        }

        newIPAddress = discoveredDeviceWithSameMac.IPAddress;
        // Precedence makes this "old is known and differs". A null old address gives null and then
        // false, so endpoints are not rewritten; equal addresses also give false.
        if (!oldIPAddress?.Equals(newIPAddress) ?? false)
        {
            DeviceEndpointIPAddressUpdater.UpdateDeviceEndpointsForIpChange(device, oldIPAddress, newIPAddress);
        }

        return true;
    }

    /// <summary>
    /// Holds back ValidateOrUpdateDeviceIPsDiscoveryReserveSeconds, splits the rest evenly over the
    /// remaining devices, then caps the share at
    /// ValidateOrUpdateDeviceIPsConnectionTimeoutCapSeconds. E.g. 100.7 s left floors to 100; if
    /// the reserve leaves 90 and 4 devices remain, integer division gives 22, and then the cap
    /// applies. Each step clamps to at least 1 before the cap.
    /// </summary>
    private static Seconds GetValidateOrUpdateConnectionTimeout(TimeoutBudget budget, int remainingDeviceCount)
    {
        var remainingDevices = Math.Max(1, remainingDeviceCount);
        var remainingBudgetSeconds = Math.Max(1, (int)Math.Floor(budget.GetRemainingSeconds().Value));
        var remainingAfterReserve = Math.Max(1, remainingBudgetSeconds - ValidateOrUpdateDeviceIPsDiscoveryReserveSeconds);
        var perDeviceTimeout = Math.Max(1, remainingAfterReserve / remainingDevices);
        return new Seconds(Math.Min(ValidateOrUpdateDeviceIPsConnectionTimeoutCapSeconds, perDeviceTimeout));
    }
    
    /// <summary>
    /// Compares two MACs after normalization with an ordinal string compare. Null or blank on
    /// either side never counts as equal, even to another blank.
    /// </summary>
    internal static bool AreEquivalentMacAddresses(MACAddress? first, MACAddress? second)
    {
        var normalizedFirst = NormalizeMacAddress(first);
        var normalizedSecond = NormalizeMacAddress(second);

        if (string.IsNullOrWhiteSpace(normalizedFirst) || string.IsNullOrWhiteSpace(normalizedSecond))
        {
            return false;
        }

        return string.Equals(normalizedFirst, normalizedSecond, StringComparison.Ordinal);
    }

    /// <summary>
    /// Removes every non-hex character and upper-cases, so "aa:bb:cc:dd:ee:ff", "AA-BB-CC-DD-EE-FF"
    /// and "aabb.ccdd.eeff" all become "AABBCCDDEEFF". A value made only of separators normalizes
    /// to empty and so matches nothing.
    /// </summary>
    private static string NormalizeMacAddress(MACAddress? macAddress) =>
        string.IsNullOrWhiteSpace(macAddress?.Value)
            ? string.Empty
            : Regex.Replace(macAddress.Value, "[^0-9A-Fa-f]", string.Empty).ToUpperInvariant();

    /// <summary>
    /// Joins the Identifier in "D" form (hyphenated GUID), the wrapper type, the service address
    /// and the username with '|'. A missing address or username gives an empty segment, and a
    /// change to any part gives a different key.
    /// </summary>
    private static string BuildPtzProfileTokenCacheKey(IDevice device, OnvifLibraryType wrapperType)
    {
        var key = device.Identifier.ToString("D");
        var serviceAddress = device.DiscoveredDevice?.OnvifServiceAddress ?? string.Empty;
        var username = device.DeviceCredentials?.Username ?? string.Empty;
        return $"{key}|{wrapperType}|{serviceAddress}|{username}";
    }

    /// <summary>
    /// Creates PtzSettings if missing and sets the wrapper type. It returns early, without logging,
    /// when that type is already set.
    /// </summary>
    private static void UpdatePreferredPtzWrapper(IDevice device, OnvifLibraryType wrapperType)
    {
        if (device.PtzSettings == null)
        {
            device.PtzSettings = new PtzDeviceSettings();
        }

        if (device.PtzSettings.OnvifLibraryType == wrapperType)
        {
            return;
        }

        Logging.Info($"[ONVIF PTZ] Switching PTZ wrapper to {wrapperType} for {device.DiscoveredDevice?.IPAddress} after profile-token resolution.");
        device.PtzSettings.OnvifLibraryType = wrapperType;
    }
}
