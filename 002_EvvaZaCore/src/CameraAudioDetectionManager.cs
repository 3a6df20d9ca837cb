using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Manages audio detection for multiple cameras
    /// </summary>
    public class CameraAudioDetectionManager : IDisposable
    {
        /// <summary>
        /// Holds one extractor per device, keyed by the device identifier's string form. A key is
        /// present only while that device's extractor is registered, so it doubles as the "is
        /// monitoring" flag.
        /// </summary>
        private readonly ConcurrentDictionary<string, FFmpegAudioExtractor> _extractors = new ConcurrentDictionary<string, FFmpegAudioExtractor>();
        private readonly IAudioDetectionService _audioDetectionService;
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the CameraAudioDetectionManager
        /// </summary>
        public CameraAudioDetectionManager()
        {
            // A single detection service instance is shared by every extractor this manager
            // creates, so category changes and statistics apply across all cameras.
            _audioDetectionService = new AudioDetectionService();
        }

        /// <summary>
        /// Starts audio detection for a specific camera device
        /// </summary>
        /// <param name="device">The camera device</param>
        public async Task StartAudioDetectionAsync(IDevice device)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));

            // A device without a default stream is skipped with a warning instead of an exception,
            // so bulk starts are not aborted by one such device.
            if (device.DefaultDeviceStream == null)
            {
                Logging.Warning($"Audio detection was not started for device {device.CustomName} because it has no default stream.");
                return;
            }

            var deviceId = device.Identifier.ToString();

            // This check and the TryAdd below are separate steps, so two concurrent starts for the
            // same device can both pass here; TryAdd decides which one wins.
            if (_extractors.ContainsKey(deviceId))
            {
                Logging.Debug($"Audio detection already active for device: {device.CustomName}");
                return;
            }

            try
            {
                Logging.Info($"Starting audio detection for device: {device.CustomName}");

                var extractor = new FFmpegAudioExtractor(device, _audioDetectionService);

                // The extractor is registered before it starts, so a concurrent start for the same
                // device sees the key and returns early instead of launching a second FFmpeg
                // process.
                if (_extractors.TryAdd(deviceId, extractor))
                {
                    await extractor.StartExtractionAsync();

                    // Log the start
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    eventLogService?.AddLogEntry(new GenericEventLogEntry(
                        DateTime.Now,
                        new[] { $"Audio detection started for {device.CustomName}" },
                        new[] { device.Identifier }));
                }
                else
                {
                    // Losing the TryAdd race means another call already owns this device, so this
                    // unused extractor is disposed rather than leaked.
                    extractor.Dispose();
                    Logging.Warning($"Failed to add audio extractor for device: {device.CustomName}");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error starting audio detection for device {device.CustomName}: {ex}");

                // Clean up on error
                if (_extractors.TryRemove(deviceId, out var failedExtractor))
                {
                    failedExtractor.Dispose();
                }

                // The extractor is removed and disposed before rethrowing, so a failed start
                // leaves no key behind and a later start can retry.
                throw;
            }
        }

        /// <summary>
        /// Stops audio detection for a specific camera device
        /// </summary>
        /// <param name="device">The camera device</param>
        public async Task StopAudioDetectionAsync(IDevice device)
        {
            if (device == null)
                return;

            var deviceId = device.Identifier.ToString();

            // Removing first means the device reads as not monitored even if stopping then throws;
            // errors are logged and not rethrown.
            if (_extractors.TryRemove(deviceId, out var extractor))
            {
                Logging.Info($"Stopping audio detection for device: {device.CustomName}");

                try
                {
                    await extractor.StopExtractionAsync();
                    extractor.Dispose();

                    // Log the stop
                    var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
                    eventLogService?.AddLogEntry(new GenericEventLogEntry(
                        DateTime.Now,
                        new[] { $"Audio detection stopped for {device.CustomName}" },
                        new[] { device.Identifier }));
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Error stopping audio detection for device {device.CustomName}: {ex}");
                }
            }
        }

        /// <summary>
        /// Starts audio detection for all configured devices
        /// </summary>
        public async Task StartAudioDetectionForAllDevicesAsync()
        {
            var appRuntime = GlobalShelf.TryGetFromShelf<IAppRuntime>();
            if (appRuntime == null)
            {
                Logging.Warning("AppRuntime not available");
                return;
            }

            var devices = appRuntime.Configuration.GetAllDevicesRecursively();
            var tasks = new List<Task>();
            foreach (var device in devices)
            {
                // Only devices that pass ShouldMonitorDevice are started, and the logged count
                // reflects those started, not all configured devices.
                if (ShouldMonitorDevice(device))
                    tasks.Add(StartAudioDetectionAsync(device));
            }

            // Start detection for all devices in parallel
            await Task.WhenAll(tasks);

            Logging.Info($"Started audio detection for {tasks.Count} devices");
        }

        /// <summary>
        /// Stops audio detection for all devices
        /// </summary>
        public async Task StopAllAudioDetectionAsync()
        {
            var stopTasks = new List<Task>();

            // The values are copied with ToList so the dictionary can be cleared while the stop
            // tasks are still running.
            foreach (var extractor in _extractors.Values.ToList())
            {
                stopTasks.Add(Task.Run(async () =>
                {
                    try
                    {
                        await extractor.StopExtractionAsync();
                        extractor.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Error($"Error stopping audio extractor: {ex}");
                    }
                }));
            }

            // Keys are cleared before the stops finish, so IsMonitoringDevice reports false while
            // FFmpeg processes may still be shutting down.
            _extractors.Clear();

            await Task.WhenAll(stopTasks);

            Logging.Info("Stopped all audio detection");
        }

        /// <summary>
        /// Checks if audio detection is active for a device
        /// </summary>
        /// <param name="deviceId">The device ID</param>
        /// <returns>True if audio detection is active</returns>
        public bool IsMonitoringDevice(string deviceId)
        {
            return _extractors.ContainsKey(deviceId);
        }

        /// <summary>
        /// Gets a list of devices currently being monitored
        /// </summary>
        /// <returns>List of device IDs</returns>
        public IEnumerable<string> GetMonitoredDevices()
        {
            return _extractors.Keys.ToList();
        }

        /// <summary>
        /// Updates audio detection settings for all active extractors
        /// </summary>
        /// <param name="enabledCategories">List of enabled sound categories</param>
        /// <param name="globalThreshold">Global confidence threshold</param>
        public async Task UpdateAudioDetectionSettingsAsync(List<string> enabledCategories, float globalThreshold = 0.5f)
        {
            // Update settings in the audio detection service
            _audioDetectionService.SetEnabledCategories(enabledCategories);

            // globalThreshold is only logged here; the extractors pass their own fixed threshold
            // to the detection service.
            Logging.Info($"Updated audio detection settings: {enabledCategories.Count} categories enabled, threshold: {globalThreshold}");

            // Reinitialize the service while cameras are being monitored
            if (_extractors.Any())
            {
                await _audioDetectionService.InitializeAsync();
            }
        }

        /// <summary>
        /// Gets statistics for audio detection
        /// </summary>
        /// <returns>Audio detection statistics</returns>
        public AudioDetectionStatistics GetStatistics()
        {
            return _audioDetectionService.GetStatistics();
        }

        private bool ShouldMonitorDevice(IDevice device)
        {
            if (device.DefaultDeviceStream == null)
                return false;

            // Every path returns false, so the bulk start and device-change handlers never start
            // monitoring on their own.
            return false;
        }

        /// <summary>
        /// Called when a device is added to the configuration
        /// </summary>
        /// <param name="device">The new device</param>
        public async Task OnDeviceAddedAsync(IDevice device)
        {
            if (ShouldMonitorDevice(device))
            {
                await StartAudioDetectionAsync(device);
            }
        }

        /// <summary>
        /// Called when a device is removed from the configuration
        /// </summary>
        /// <param name="device">The removed device</param>
        public async Task OnDeviceRemovedAsync(IDevice device)
        {
            await StopAudioDetectionAsync(device);
        }

        /// <summary>
        /// Called when device configuration changes
        /// </summary>
        /// <param name="device">The changed device</param>
        public async Task OnRecordingConfigurationChangedAsync(IDevice device)
        {
            var shouldMonitor = ShouldMonitorDevice(device);
            // Uses the same identifier-to-string key as the dictionary so the lookup matches
            // entries added by StartAudioDetectionAsync.
            var isCurrentlyMonitoring = IsMonitoringDevice(device.Identifier.ToString());

            if (shouldMonitor && !isCurrentlyMonitoring)
            {
                await StartAudioDetectionAsync(device);
            }
            else if (!shouldMonitor && isCurrentlyMonitoring)
            {
                await StopAudioDetectionAsync(device);
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            // Blocks on the async stop; every extractor is stopped before the shared detection
            // service is disposed, since extractors call into it.
            StopAllAudioDetectionAsync().GetAwaiter().GetResult();
            _audioDetectionService?.Dispose();

            _disposed = true;
        }
    }
}
