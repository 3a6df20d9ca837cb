/*
 * Gathers raw device information from an ONVIF device by first checking connection and
 * authorization, then querying it through two client wrappers at once and bundling every result
 * into one XML string. Three top-level tasks run concurrently: each wrapper's full raw dump, and a
 * structured pass that fans out into four tasks for device information, profiles and up to two
 * stream URIs per wrapper. All tasks write into one shared list of raw strings and one shared
 * exception list, each guarded by LockHelper, and every call takes its timeout from one shared
 * budget. The caller receives whatever was gathered plus the collected exceptions, so data and
 * errors can both be present.
 */
using System.Diagnostics;

namespace EvvaZa.Core;

public partial class OnvifService
{
    /// <summary>
    /// Returns a FailableReturn whose Data is null when the connection test fails or when no task
    /// produced anything. Otherwise Data is the XML-serialized list of raw strings. Exceptions come
    /// back alongside partial data rather than replacing it, so a caller should inspect both.
    /// timeoutInSeconds bounds the whole gathering run, not each call.
    /// </summary>
    public FailableReturn<string> ConnectAndGatherAllRawDeviceInformation(IDiscoveredDevice discovered,
        IDeviceCredentials credentials, Seconds timeoutInSeconds)
    {
        Logging.Debug(
            $"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation started - Device: {discovered.IPAddress}:{discovered.Port}, Username: {credentials.Username}, Timeout: {timeoutInSeconds}s");
        Logging.Info(
            $"[ONVIF] ConnectAndGatherAllRawDeviceInformation started: ip={discovered.IPAddress}, port={discovered.Port}, user={credentials.Username}");
        // Every gathering task writes here from a thread-pool thread, so each write below goes
        // through LockHelper.Enter on this same list object.
        var localExceptions = new List<Exception>();
        // Holds one string per successful result: serialized dictionaries, device info and profile
        // lists, plus plain "StreamUri_token: uri" lines. Entries are added in task completion
        // order, so their order can differ between runs.
        var rawDataList = new List<string>();

        // One shared time budget for every call made while gathering.
        var budget = new TimeoutBudget(timeoutInSeconds);

        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Testing connection and authorization");

        // Runs before any gathering, so an unreachable device or rejected credentials ends the
        // method early instead of starting the concurrent remote calls below. It receives the full
        // remaining budget, and whatever time it uses is no longer available to the gatherers that
        // follow.
        var connectionTest = TestConnectionAndAuthorization(discovered, credentials, budget.GetRemainingSeconds());
        if (!connectionTest.Data)
        {
            Logging.Debug(
                $"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Connection/authorization test failed with {connectionTest.Exceptions.Count} exceptions");
            localExceptions.AddRange(connectionTest.Exceptions);
            // No lock is taken here because no task has started yet. The caller gets null data and
            // only the connection test's exceptions.
            return new FailableReturn<string>(null, localExceptions);
        }
        
        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Connection/authorization test successful");

        // Create device object
        var device = new Device
        {
            DiscoveredDevice = discovered,
            DeviceCredentials = credentials
        };

        // Set up initial task list for main gathering tasks
        var tasks = new List<Task>();
        
        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Created device object and starting information gathering tasks");

        // Primary gathering task - Full OnvifCore wrapper
        tasks.Add(Task.Run(async () =>
        {
            // Each wrapper's full dump and the structured pass run in parallel, so total time is
            // bounded by the slowest of them rather than their sum.
            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Starting OnvifCore wrapper information gathering task");
            try
            {
                // The remaining seconds are read when this task starts running, not when it is
                // queued, so a delayed start hands the wrapper a smaller timeout.
                var coreInfo = await _onvifCoreWrapper.GatherAllRawInformationAsync(discovered, credentials, budget.GetRemainingSeconds());
                
                // Exceptions reported in the result are kept even when Data is also filled, so one
                // partly failed dump contributes both data and errors.
                if (!coreInfo.HasNoExceptions && coreInfo.Exceptions.Any())
                {
                    using (LockHelper.Enter(localExceptions, true))
                    {
                        localExceptions.AddRange(coreInfo.Exceptions);
                    }
                }

                var dataDict = coreInfo.Data;
                if (dataDict != null && dataDict.Any())
                {
                    using (LockHelper.Enter(rawDataList, true))
                    {
                        // The whole dictionary becomes a single entry in rawDataList, however many
                        // items it holds.
                        var coreRawData = GeneralSerializer.Instance.Serialize(dataDict);
                        rawDataList.Add(coreRawData);
                        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore wrapper gathered {dataDict.Count} items, added {coreRawData.Length} chars to rawData");
                    }
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore wrapper returned no data");
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by the wrapper is caught here and added to the shared list,
                // so this task does not fault and does not make Task.WaitAll below throw.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore wrapper failed: {ex.GetType().Name} - {ex}");
                using (LockHelper.Enter(localExceptions, true))
                {
                    localExceptions.Add(ex);
                }
            }
        }));

        // Secondary gathering task - SharpOnvif wrapper
        tasks.Add(Task.Run(async () =>
        {
            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Starting SharpOnvif wrapper information gathering task");
            try
            {
                // Mirrors the OnvifCore task with the SharpOnvif wrapper. Both results are kept
                // side by side, with no merging or deduplication of overlapping information.
                var sharpInfo = await _sharpOnvifWrapper.GatherAllRawInformationAsync(discovered, credentials, budget.GetRemainingSeconds());
                
                if (!sharpInfo.HasNoExceptions && sharpInfo.Exceptions.Any())
                {
                    using (LockHelper.Enter(localExceptions, true))
                    {
                        localExceptions.AddRange(sharpInfo.Exceptions);
                    }
                }

                var dataDict = sharpInfo.Data;
                if (dataDict != null && dataDict.Any())
                {
                    using (LockHelper.Enter(rawDataList, true))
                    {
                        var sharpRawData = GeneralSerializer.Instance.Serialize(dataDict);
                        rawDataList.Add(sharpRawData);
                        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif wrapper gathered {dataDict.Count} items, added {sharpRawData.Length} chars to rawData");
                    }
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif wrapper returned no data");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif wrapper failed: {ex.GetType().Name} - {ex}");
                using (LockHelper.Enter(localExceptions, true))
                {
                    localExceptions.Add(ex);
                }
            }
        }));

        // Alternative gathering task using direct ONVIF methods for device info, profiles, and stream URIs
        tasks.Add(Task.Run(async () =>
        {
            // This task completes only once all four structured subtasks finish, so the main wait
            // treats it as one task whose duration is that of its slowest subtask.
            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Starting structured data gathering");
            var structuredTasks = new List<Task>();

            // Gather device information using both wrappers
            structuredTasks.Add(Task.Run(async () =>
            {
                try
                {
                    // Device information is fetched separately from the full dumps, so the same
                    // details can appear both inside a dump and as their own entry.
                    var coreDevInfo = await _onvifCoreWrapper.GetDeviceInformationAsync(discovered, credentials, budget.GetRemainingSeconds());
                    if (!coreDevInfo.HasNoExceptions && coreDevInfo.Exceptions.Any())
                    {
                        using (LockHelper.Enter(localExceptions, true))
                        {
                            localExceptions.AddRange(coreDevInfo.Exceptions);
                        }
                    }

                    var deviceInfo = coreDevInfo.Data;
                    // A null Data adds nothing here; exceptions listed in the result were already
                    // kept above.
                    if (deviceInfo != null)
                    {
                        using (LockHelper.Enter(rawDataList, true))
                        {
                            var devInfoRaw = GeneralSerializer.Instance.Serialize(deviceInfo);
                            rawDataList.Add(devInfoRaw);
                            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore device info added");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the top-level tasks, exceptions thrown inside the structured subtasks
                    // are only logged and do not reach the returned exception list.
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore device info failed: {ex}");
                }
            }));

            structuredTasks.Add(Task.Run(async () =>
            {
                try
                {
                    var sharpDevInfo = await _sharpOnvifWrapper.GetDeviceInformationAsync(discovered, credentials, budget.GetRemainingSeconds());
                    if (!sharpDevInfo.HasNoExceptions && sharpDevInfo.Exceptions.Any())
                    {
                        using (LockHelper.Enter(localExceptions, true))
                        {
                            localExceptions.AddRange(sharpDevInfo.Exceptions);
                        }
                    }

                    var deviceInfo = sharpDevInfo.Data;
                    if (deviceInfo != null)
                    {
                        using (LockHelper.Enter(rawDataList, true))
                        {
                            var devInfoRaw = GeneralSerializer.Instance.Serialize(deviceInfo);
                            rawDataList.Add(devInfoRaw);
                            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif device info added");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif device info failed: {ex}");
                }
            }));

            // Gather profiles and stream URIs using both wrappers
            structuredTasks.Add(Task.Run(async () =>
            {
                try
                {
                    // Only Data is read from the profiles result, so exceptions reported in it are
                    // not collected. A thrown exception falls to the outer catch below and is only
                    // logged.
                    var profiles = (await _onvifCoreWrapper.GetProfilesAsync(discovered, credentials, budget.GetRemainingSeconds())).Data;
                    // A null or empty profile collection skips both the profile entry and every
                    // stream URI lookup.
                    if (profiles != null && profiles.Any())
                    {
                        using (LockHelper.Enter(rawDataList, true))
                        {
                            var profilesRaw = GeneralSerializer.Instance.Serialize(profiles);
                            rawDataList.Add(profilesRaw);
                            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore profiles added: {profiles.Count()}");
                        }

                        // Gather stream URIs for first few profiles only
                        foreach (var profile in profiles.Take(2))
                        {
                            // The try sits inside the loop so that a failed lookup for one profile
                            // does not stop the next. Take(2) limits lookups to the first two
                            // profiles in returned order: with five profiles, only the first two
                            // get a stream URI entry.
                            try
                            {
                                // The lookups run one after another, each reading the budget when
                                // it starts, so the second profile's call receives less time than
                                // the first.
                                var coreStreamInfo = await _onvifCoreWrapper.GetStreamUriAsync(discovered, credentials, profile.Token, budget.GetRemainingSeconds());
                                if (!coreStreamInfo.HasNoExceptions && coreStreamInfo.Exceptions.Any())
                                {
                                    using (LockHelper.Enter(localExceptions, true))
                                    {
                                        localExceptions.AddRange(coreStreamInfo.Exceptions);
                                    }
                                }

                                var streamUri = coreStreamInfo.Data;
                                if (!string.IsNullOrEmpty(streamUri))
                                {
                                    using (LockHelper.Enter(rawDataList, true))
                                    {
                                        // Stream URIs are stored as plain text, not serialized.
                                        // Both wrappers use the same prefix and profile token, so
                                        // two entries with the same label can appear, one from
                                        // each wrapper.
                                        rawDataList.Add($"StreamUri_{profile.Token}: {streamUri}");
                                        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore stream URI added for profile {profile.Token}");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.Debug(ex);
                                Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore stream URI failed for profile {profile.Token}: {ex}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - OnvifCore profiles failed: {ex}");
                }
            }));

            structuredTasks.Add(Task.Run(async () =>
            {
                try
                {
                    // Repeats the OnvifCore profile and stream URI steps with the SharpOnvif
                    // wrapper, with the same two-profile limit and the same handling of failures.
                    var profiles = (await _sharpOnvifWrapper.GetProfilesAsync(discovered, credentials, budget.GetRemainingSeconds())).Data;
                    if (profiles != null && profiles.Any())
                    {
                        using (LockHelper.Enter(rawDataList, true))
                        {
                            var profilesRaw = GeneralSerializer.Instance.Serialize(profiles);
                            rawDataList.Add(profilesRaw);
                            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif profiles added: {profiles.Count()}");
                        }

                        // Gather stream URIs for first few profiles only
                        foreach (var profile in profiles.Take(2))
                        {
                            try
                            {
                                var sharpStreamInfo = await _sharpOnvifWrapper.GetStreamUriAsync(discovered, credentials, profile.Token, budget.GetRemainingSeconds());
                                if (!sharpStreamInfo.HasNoExceptions && sharpStreamInfo.Exceptions.Any())
                                {
                                    using (LockHelper.Enter(localExceptions, true))
                                    {
                                        localExceptions.AddRange(sharpStreamInfo.Exceptions);
                                    }
                                }

                                var streamUri = sharpStreamInfo.Data;
                                if (!string.IsNullOrEmpty(streamUri))
                                {
                                    using (LockHelper.Enter(rawDataList, true))
                                    {
                                        rawDataList.Add($"StreamUri_{profile.Token}: {streamUri}");
                                        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif stream URI added for profile {profile.Token}");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.Debug(ex);
                                Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif stream URI failed for profile {profile.Token}: {ex}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - SharpOnvif profiles failed: {ex}");
                }
            }));

            // Each subtask catches its own exceptions, so this await normally completes without
            // throwing once all four have finished.
            await Task.WhenAll(structuredTasks);
            Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Structured data gathering completed");
        }));

        // Wait for all main tasks to complete within the remaining budget
        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - Waiting for {tasks.Count} main gathering tasks to complete");
        // Task.WaitAll with a timeout returns false instead of throwing when time runs out. Tasks
        // still running are not cancelled and may keep adding to both shared lists after this
        // point.
        var allTasksCompleted = Task.WaitAll(tasks.ToArray(), budget.GetRemainingTimeSpan());

        // On timeout the method still returns with whatever was collected so far, plus a
        // TimeoutException that names the original timeout rather than the time actually left.
        if (!allTasksCompleted)
        {
            using (LockHelper.Enter(localExceptions, true))
            {
                localExceptions.Add(new TimeoutException(
                    $"ConnectAndGatherAllRawDeviceInformation timed out after {timeoutInSeconds} seconds"));
            }
        }
        
        // This message is also written after a timeout, when some tasks may still be running.
        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation - All main gathering tasks completed");

        string? finalRawData = null;
        // The lock is still needed here: a task left running after a timeout can add to the list
        // while it is being serialized.
        using (LockHelper.Enter(rawDataList, true))
        {
            if (rawDataList.Count > 0)
            {
                // When nothing was gathered, finalRawData stays null, so a caller sees null rather
                // than an empty serialized list.
                finalRawData = GeneralSerializer.Instance.SerializeToXML(rawDataList);
            }
        }

        // Logs the complete raw XML at Info level, so the log entry grows with everything
        // gathered.
        Logging.Info("[ONVIF] Raw device data captured: " + finalRawData);
        Logging.Debug($"{GetType().Name}.ConnectAndGatherAllRawDeviceInformation completed - RawData: {finalRawData?.Length ?? 0} chars, Exceptions: {localExceptions.Count}");
        Logging.Info($"[ONVIF] ConnectAndGatherAllRawDeviceInformation completed: ip={discovered.IPAddress}, rawDataSize={finalRawData?.Length ?? 0}, exceptions={localExceptions.Count}");
        List<Exception> exceptionsSnapshot;
        using (LockHelper.Enter(localExceptions, true))
        {
            // Copies the exception list under the lock, so the returned list is not changed by
            // tasks that outlived the wait.
            exceptionsSnapshot = localExceptions.ToList();
        }
        // Data and exceptions are independent here: a non-null result together with a non-empty
        // exception list means partial success.
        return new FailableReturn<string>(finalRawData, exceptionsSnapshot);
    }
}
