/*
 * Runs PTZ control for one camera by wrapping an IOnvifService. Move, focus and home commands go
 * to the service, and each outcome is appended as a movement log entry to the device's
 * PtzSettings. Zoom and focus support come from PtzCapabilityCache, or from a live check that
 * combines the service's wrapper detection with a scan of the device's media profiles. Presets are
 * merged from the device listing into _localPresets, which is written back to PtzSettings.Presets
 * and saved through IAppRuntime. _localPresets, _pendingPresetTokens and the background refresh
 * state are shared through _presetRefreshLock, and reading Presets may start a background refresh
 * at most once a minute.
 */
using EvvaZa.Core;
using SharpOnvifClient;
using SharpOnvifClient.Device;
using SharpOnvifClient.Media;
using SharpOnvifClient.PTZ;
using SharpOnvifCommon;
using SharpOnvifCommon.Onvif;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.ServiceModel;
using System.Net.Sockets;

namespace EvvaZa.Core
{
    /// <summary>
    /// Controller for managing PTZ operations and state for a specific device
    /// </summary>
    public class PtzController : IPtzController, IDisposable
    {
        /// <summary>
        /// Upper bound on a logged failure reason. TruncateFailureReason keeps 509 characters and
        /// appends "...", so a 600-character reason becomes exactly 512.
        /// </summary>
        private const int FailureReasonMaxLength = 512;
        /// <summary>
        /// All move, focus, preset and capability-detection calls go through this service, always
        /// passing _device.
        /// </summary>
        private readonly IOnvifService _onvifService;
        private readonly IDevice _device;
        /// <summary>
        /// Set by GlobalShelf.TryGetFromShelf in the constructor, so it may be null.
        /// </summary>
        private readonly IEventLogService _eventLogService;
        /// <summary>
        /// Also set from GlobalShelf and may be null. CaptureThumbnailForPreset returns early
        /// without a snapshot when it is null.
        /// </summary>
        private readonly IVideoBackendService _videoBackendService;

        /// <summary>
        /// Resolves to {TempDirectoryPath}/DeviceData/{device id}. The constructor creates it and
        /// its Thumbnails subfolder, where preset snapshots are named {presetName}.jpg.
        /// </summary>
        private readonly string _deviceDataPath;
        private readonly string _presetsFilePath;
        private readonly string _thumbnailsDirectoryPath;

        /// <summary>
        /// Holds the merged preset list. It is replaced with a new list by the merge and by preset
        /// edits. Readers take a copy under _presetRefreshLock through GetLocalPresetsSnapshot.
        /// </summary>
        private List<PtzPresetInfo> _localPresets = new List<PtzPresetInfo>();
        /// <summary>
        /// Guards _pendingPresetTokens, the reads and the merge of _localPresets, and the
        /// background-refresh timestamp and task.
        /// </summary>
        private readonly object _presetRefreshLock = new object();
        /// <summary>
        /// Holds tokens of presets saved locally that the device listing has not shown yet. The
        /// merge keeps their local entries alive. A token is dropped when the device lists it, when
        /// no local preset carries it, or after a successful removal. It uses ordinal comparison,
        /// like the token checks in the merge.
        /// </summary>
        private readonly HashSet<string> _pendingPresetTokens = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Starts at MinValue, so the first read of Presets always passes the one-minute staleness
        /// check.
        /// </summary>
        private DateTime _lastBackgroundPresetRefreshUtc = DateTime.MinValue;

        /// <summary>
        /// Only stops Dispose from running its logging twice; nothing else reads it.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// A null value means not yet determined. The Load*SupportAsync methods set it to true or
        /// false, and the catch blocks force false on any exception.
        /// </summary>
        private bool? _zoomIsSupported = null;
        private bool? _focusIsSupported = null;
        /// <summary>
        /// Set by CheckPtzCapabilitiesAsync on any failed step. The Load methods read it right
        /// after awaiting that check to decide whether the result may be cached.
        /// </summary>
        private bool _lastCapabilityCheckFailed = false;
        /// <summary>
        /// Holds the last fire-and-forget refresh. TriggerBackgroundPresetRefreshIfStale checks
        /// IsCompleted on it so two refreshes never overlap.
        /// </summary>
        private Task? _backgroundPresetRefreshTask;

        /// <summary>
        /// Gets whether zoom functionality is supported by the camera
        /// </summary>
        public bool? ZoomIsSupported => _zoomIsSupported;

        /// <summary>
        /// Gets whether focus functionality is supported by the camera
        /// </summary>
        public bool? FocusIsSupported => _focusIsSupported;

        /// <summary>
        /// Loads and caches information about whether the camera supports zoom functionality
        /// </summary>
        /// <returns>Task representing the asynchronous operation</returns>
        public async Task LoadZoomSupportAsync()
        {
            // A valid cache entry answers at once. Otherwise a live check runs, the result is
            // cached only when no step failed, and any exception leaves zoom at false. The field
            // is never checked on entry, so each call without a valid cache entry contacts the
            // device again.
            Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync started - Device: {_device.CustomName} (ID: {_device.Identifier})");

            try
            {
                // Step 1: Check cache first
                var cachedCapability = PtzCapabilityCache.Instance.GetCachedCapability(_device);
                Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Cache lookup: Found={cachedCapability != null}, Valid={cachedCapability != null && PtzCapabilityCache.Instance.IsCacheValid(cachedCapability)}");

                // PtzCapabilityCache.IsCacheValid decides freshness. An entry that is found but
                // judged invalid falls through to the live check, exactly like a miss.
                if (cachedCapability != null && PtzCapabilityCache.Instance.IsCacheValid(cachedCapability))
                {
                    _zoomIsSupported = cachedCapability.SupportsZoom;
                    Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Using cached result: {_zoomIsSupported}");
                    Logging.Info($"[PTZ Controller] Using cached zoom support for {_device.CustomName}: {_zoomIsSupported}");
                    return;
                }

                Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Cache miss, checking PTZ capabilities");

                Logging.Info($"[PTZ Controller] Loading zoom support information for {_device.CustomName} ({_device.DiscoveredDevice?.IPAddress})");

                // Step 2: Get fresh capabilities using comprehensive check
                var capability = await CheckPtzCapabilitiesAsync();
                // SupportsZoom comes only from the profile scan inside CheckPtzCapabilitiesAsync,
                // so if that scan is cut short by an error, zoom reads as false.
                _zoomIsSupported = capability.SupportsZoom;

                // Also update focus support while we're at it
                if (_focusIsSupported == null)
                {
                    // Focus is filled only when still unknown, so a value set earlier by
                    // LoadFocusSupportAsync or its catch block is not overwritten here.
                    _focusIsSupported = capability.SupportsFocus;
                }


                Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Capability check result: PTZ={capability.SupportsPtz}, Zoom={capability.SupportsZoom}");

                // Step 3: Cache the result for future fast access
                if (!_lastCapabilityCheckFailed)
                {
                    // Results from a failed check are never cached, so the next load retries the
                    // device instead of reusing a false negative until the cache expires.
                    PtzCapabilityCache.Instance.CacheCapability(_device, capability);
                    Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Cached capability for future use");
                }

                Logging.Info($"[PTZ Controller] Zoom support loaded: {_zoomIsSupported} for {_device.CustomName}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync - Exception: {ex.GetType().Name} - {ex}");

                Logging.Warning($"[PTZ Controller] Error loading zoom support for {_device.CustomName}: {ex}");
                // Any exception, including one thrown by the cache, reports zoom as unsupported
                // instead of leaving it unknown. Nothing is cached, so the next call tries again.
                _zoomIsSupported = false;
            }

            Logging.Debug($"{GetType().Name}.LoadZoomSupportAsync completed - Final zoom support: {_zoomIsSupported}");
        }

        /// <summary>
        /// Loads and caches information about whether the camera supports focus functionality
        /// </summary>
        /// <returns>Task representing the asynchronous operation</returns>
        public async Task LoadFocusSupportAsync()
        {
            // Mirrors LoadZoomSupportAsync with the roles of focus and zoom swapped. It uses the
            // same cache entry and the same live check, and caches on the same condition.
            Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync started - Device: {_device.CustomName} (ID: {_device.Identifier})");

            try
            {
                // Step 1: Check cache first
                var cachedCapability = PtzCapabilityCache.Instance.GetCachedCapability(_device);
                Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Cache lookup: Found={cachedCapability != null}, Valid={cachedCapability != null && PtzCapabilityCache.Instance.IsCacheValid(cachedCapability)}");

                if (cachedCapability != null && PtzCapabilityCache.Instance.IsCacheValid(cachedCapability))
                {
                    // The cached SupportsFocus value is whatever the wrapper detection reported
                    // when the entry was stored.
                    _focusIsSupported = cachedCapability.SupportsFocus;
                    Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Using cached result: {_focusIsSupported}");
                    Logging.Info($"[PTZ Controller] Using cached focus support for {_device.CustomName}: {_focusIsSupported}");
                    return;
                }

                Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Cache miss, checking PTZ capabilities");

                  Logging.Info($"[PTZ Controller] Loading focus support information for {_device.CustomName} ({_device.DiscoveredDevice?.IPAddress})");

                // Step 2: Get fresh capabilities using comprehensive check
                var capability = await CheckPtzCapabilitiesAsync();
                // Focus support comes only from the wrapper detection step. If that step throws,
                // SupportsFocus stays at its default of false.
                _focusIsSupported = capability.SupportsFocus;

                // Also update zoom support while we're at it
                if (_zoomIsSupported == null)
                {
                    // Zoom is filled only when unknown, so a result already loaded by
                    // LoadZoomSupportAsync stays as it is.
                    _zoomIsSupported = capability.SupportsZoom;
                }


                Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Capability check result: PTZ={capability.SupportsPtz}, Focus={capability.SupportsFocus}");

                // Step 3: Cache the result for future fast access
                if (!_lastCapabilityCheckFailed)
                {
                    // Only a check with no failed step is stored, for the same reason as in
                    // LoadZoomSupportAsync.
                    PtzCapabilityCache.Instance.CacheCapability(_device, capability);
                    Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Cached capability for future use");
                }

                Logging.Info($"[PTZ Controller] Focus support loaded: {_focusIsSupported} for {_device.CustomName}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync - Exception: {ex.GetType().Name} - {ex}");

                Logging.Warning($"[PTZ Controller] Error loading focus support for {_device.CustomName}: {ex}");
                // Any exception here sets focus to false and leaves zoom untouched.
                _focusIsSupported = false;
            }

            Logging.Debug($"{GetType().Name}.LoadFocusSupportAsync completed - Final focus support: {_focusIsSupported}");
        }

        /// <summary>
        /// Comprehensive PTZ capability check with caching
        /// </summary>
        /// <returns>PTZ capability information</returns>
        private async Task<PtzCapabilityInfo> CheckPtzCapabilitiesAsync()
        {
            // Runs two independent sources in order. First comes the service's cross-wrapper
            // detection, which gives PTZ, focus and preferred library. Then comes a direct
            // GetProfiles scan, which gives zoom, spaces and limits, and ORs in PTZ. Failure of
            // either marks _lastCapabilityCheckFailed, but whatever was learned is still returned.
            Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync started - Device: {_device.CustomName}");
            // Reset on every run so a failure from an earlier check cannot block caching of this
            // one.
            _lastCapabilityCheckFailed = false;

            // These all-false defaults are what every early return hands back, minus any fields
            // the detection step filled in.
            var capability = new PtzCapabilityInfo
            {
                DeviceName = _device.CustomName,
                SupportsPtz = false,
                SupportsZoom = false,
                SupportsFocus = false
            };

            // Without an address or credentials neither step can run. The all-false result is
            // flagged as failed so the Load methods do not cache it.
            if (_device.DiscoveredDevice == null || _device.DeviceCredentials == null)
            {
                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Missing device info or credentials");
                Logging.Warning($"[PTZ Controller] Device information or credentials missing for PTZ capability check");
                _lastCapabilityCheckFailed = true;
                return capability;
            }

            // Declared outside the try so the catch blocks of the profile scan below can fall back
            // on its values.
            PtzCapabilityDetectionResult? detection = null;
            try
            {
                // Gives the service 8 seconds to probe its wrapper libraries. SupportsZoom is not
                // taken from this result and is set only by the profile scan.
                detection = await _onvifService.CheckPtzCapabilitiesAcrossWrappersAsync(_device, (Seconds)8L);
                capability.SupportsPtz = detection.SupportsPtz;
                capability.SupportsFocus = detection.SupportsFocus;
                capability.PreferredOnvifLibraryType = detection.PreferredLibraryType;
                // May rewrite the device's configured ONVIF library in place, before the profile
                // scan runs.
                ApplyPreferredBackendIfNeeded(_device, detection);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Wrapper-based PTZ detection failed for {_device.DiscoveredDevice.IPAddress}: {ex}");
                // Failure here does not stop the method. The profile scan still runs and can still
                // find PTZ and zoom on its own.
                _lastCapabilityCheckFailed = true;
            }

            try
            {
                // Create ONVIF client
                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Creating ONVIF client for {_device.DiscoveredDevice.OnvifServiceAddress}");

                // A separate direct client built from the device's service address and
                // credentials. The using declaration disposes it when the try block exits,
                // including on the early return below.
                using var onvifClient = new SimpleOnvifClient(
                    _device.DiscoveredDevice.OnvifServiceAddress,
                    _device.DeviceCredentials.Username,
                    _device.DeviceCredentials.Password
                );

                // Get profiles and check PTZ capabilities
                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Getting profiles from device");
                var profiles = await onvifClient.GetProfilesAsync();

                // When there are no profiles, the result from detection is returned unchanged. The
                // failure flag is not set on this path, so the result can still be cached if
                // detection succeeded.
                if (profiles.Profiles == null || !profiles.Profiles.Any())
                {
                    Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - No profiles found");
                    Logging.Warning($"[PTZ Controller] No media profiles found for PTZ capability check on {_device.DiscoveredDevice.IPAddress}");
                    return capability;
                }

                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Found {profiles.Profiles.Count()} profiles");

                // One PtzLimits object is shared by all profiles. A later profile with a PTZ
                // configuration overwrites earlier values, so for profiles with pan ranges -1..1
                // and then -0.5..0.5, the result is -0.5..0.5.
                var ptzLimits = new PtzLimits();
                bool ptzFound = false;
                bool zoomFound = false;

                // Check each profile for PTZ support
                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Analyzing profiles for PTZ capabilities");
                foreach (var profile in profiles.Profiles)
                {
                    // Only profiles that carry a PTZConfiguration count. One such profile anywhere
                    // makes ptzFound true.
                    if (profile.PTZConfiguration != null)
                    {
                        ptzFound = true;
                        var ptzConfig = profile.PTZConfiguration;

                        Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Found PTZ configuration in profile: {profile.Name}");

                        // Check spaces
                        if (!string.IsNullOrEmpty(ptzConfig.DefaultAbsolutePantTiltPositionSpace))
                            capability.SupportedPtzSpaces.Add($"AbsolutePanTilt: {ptzConfig.DefaultAbsolutePantTiltPositionSpace}");

                        // These descriptive strings accumulate across every profile with a PTZ
                        // configuration, so two identical profiles add each entry twice. Only the
                        // entry count is logged below.
                        if (!string.IsNullOrEmpty(ptzConfig.DefaultRelativePanTiltTranslationSpace))
                            capability.SupportedPtzSpaces.Add($"RelativePanTilt: {ptzConfig.DefaultRelativePanTiltTranslationSpace}");

                        if (!string.IsNullOrEmpty(ptzConfig.DefaultContinuousPanTiltVelocitySpace))
                            capability.SupportedPtzSpaces.Add($"ContinuousPanTilt: {ptzConfig.DefaultContinuousPanTiltVelocitySpace}");

                        // Get pan/tilt limits
                        if (ptzConfig.PanTiltLimits?.Range != null)
                        {
                            // XRange maps to pan and YRange to tilt. A missing axis range leaves
                            // that pair null, even if an earlier profile had set it.
                            ptzLimits.PanMin = ptzConfig.PanTiltLimits.Range.XRange?.Min;
                            ptzLimits.PanMax = ptzConfig.PanTiltLimits.Range.XRange?.Max;
                            ptzLimits.TiltMin = ptzConfig.PanTiltLimits.Range.YRange?.Min;
                            ptzLimits.TiltMax = ptzConfig.PanTiltLimits.Range.YRange?.Max;
                        }

                        // Check for physical zoom support with actual limits
                        if (ptzConfig.ZoomLimits != null && ptzConfig.ZoomLimits.Range != null)
                        {
                            // Zoom is detected from any of three independent signals: a zoom
                            // limits range, any default zoom space, or a default zoom speed. Any
                            // one of them sets zoomFound.
                            zoomFound = true;
                            // Zoom limits use only the X range of ZoomLimits.
                            ptzLimits.ZoomMin = ptzConfig.ZoomLimits.Range.XRange?.Min;
                            ptzLimits.ZoomMax = ptzConfig.ZoomLimits.Range.XRange?.Max;
                            capability.SupportedPtzSpaces.Add($"ZoomLimits: Min={ptzLimits.ZoomMin}, Max={ptzLimits.ZoomMax}");
                        }

                        // Check for zoom spaces (even without explicit limits)
                        if (!string.IsNullOrEmpty(ptzConfig.DefaultAbsoluteZoomPositionSpace) ||
                                 !string.IsNullOrEmpty(ptzConfig.DefaultRelativeZoomTranslationSpace) ||
                                 !string.IsNullOrEmpty(ptzConfig.DefaultContinuousZoomVelocitySpace))
                        {
                            // Counts even when no zoom limits are declared. Only one of the
                            // absolute, relative or continuous zoom spaces needs to be non-empty.
                            zoomFound = true;
                            capability.SupportedPtzSpaces.Add($"ZoomSpaces: Abs={ptzConfig.DefaultAbsoluteZoomPositionSpace}, Rel={ptzConfig.DefaultRelativeZoomTranslationSpace}, Cont={ptzConfig.DefaultContinuousZoomVelocitySpace}");
                        }

                        // Check for zoom speed configuration as another indicator
                        if (ptzConfig.DefaultPTZSpeed?.Zoom != null)
                        {
                            // A default zoom speed is treated as evidence of zoom on its own. Its
                            // x value is recorded in the spaces list.
                            zoomFound = true;
                            capability.SupportedPtzSpaces.Add($"DefaultZoomSpeed: {ptzConfig.DefaultPTZSpeed.Zoom.x}");
                        }
                    }
                }

                // PTZ is true if either source found it. Zoom comes only from this scan, and the
                // limits are whatever the last PTZ profile left.
                capability.SupportsPtz = capability.SupportsPtz || ptzFound;
                capability.SupportsZoom = zoomFound;
                capability.PtzLimits = ptzLimits;

                Logging.Debug($"{GetType().Name}.CheckPtzCapabilitiesAsync - Final capability analysis: PTZ={capability.SupportsPtz}, Zoom={capability.SupportsZoom}, Spaces={capability.SupportedPtzSpaces.Count}");
                Logging.Info($"[PTZ Controller] PTZ capabilities for {_device.DiscoveredDevice.IPAddress}: PTZ={capability.SupportsPtz}, Zoom={capability.SupportsZoom}");
            }
            catch (CommunicationException ex)
            {
                // Handle ONVIF communication errors - common on non-ONVIF cameras
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Communication error during PTZ capability check for {_device.DiscoveredDevice.IPAddress}: {ex}");
                _lastCapabilityCheckFailed = true;
                // Each catch block below applies the same fallback. Any value already taken from
                // detection is kept, and the preferred library is filled only if still empty. The
                // result is returned flagged as failed, so it is not cached.
                capability.SupportsPtz = capability.SupportsPtz || (detection?.SupportsPtz ?? false);
                capability.PreferredOnvifLibraryType ??= detection?.PreferredLibraryType;
                return capability;
            }
            catch (SocketException ex)
            {
                // Handle network connection issues (Connection refused, timeout, etc.)
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Network error during PTZ capability check for {_device.DiscoveredDevice.IPAddress}: {ex}");
                _lastCapabilityCheckFailed = true;
                // Same fallback as the communication case: detection values survive, and zoom
                // stays false because the scan did not finish.
                capability.SupportsPtz = capability.SupportsPtz || (detection?.SupportsPtz ?? false);
                capability.PreferredOnvifLibraryType ??= detection?.PreferredLibraryType;
                return capability;
            }
            catch (HttpRequestException ex)
            {
                // Handle HTTP communication issues - common with ONVIF service endpoints
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] HTTP error during PTZ capability check for {_device.DiscoveredDevice.IPAddress}: {ex}");
                _lastCapabilityCheckFailed = true;
                // Same fallback for HTTP errors from the direct client.
                capability.SupportsPtz = capability.SupportsPtz || (detection?.SupportsPtz ?? false);
                capability.PreferredOnvifLibraryType ??= detection?.PreferredLibraryType;
                return capability;
            }
            catch (TimeoutException ex)
            {
                // Handle connection timeouts
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Timeout during PTZ capability check for {_device.DiscoveredDevice.IPAddress}: {ex}");
                _lastCapabilityCheckFailed = true;
                // Same fallback for timeouts in the profile scan.
                capability.SupportsPtz = capability.SupportsPtz || (detection?.SupportsPtz ?? false);
                capability.PreferredOnvifLibraryType ??= detection?.PreferredLibraryType;
                return capability;
            }
            catch (Exception ex)
            {
                // Handle any other unexpected errors
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Unexpected error during PTZ capability check for {_device.DiscoveredDevice.IPAddress}: {ex}");
                _lastCapabilityCheckFailed = true;
                // Catches everything the more specific blocks above did not, with the same
                // fallback.
                capability.SupportsPtz = capability.SupportsPtz || (detection?.SupportsPtz ?? false);
                capability.PreferredOnvifLibraryType ??= detection?.PreferredLibraryType;
                return capability;
            }

            // Reached only when the profile scan completes and at least one profile exists. The
            // failure flag then reflects only the detection step.
            return capability;
        }

        /// <summary>
        /// Changes the device's configured ONVIF library only when detection found PTZ and named a
        /// preferred library, and the current library is not recorded in WrapperResults as
        /// supporting PTZ. For example, if the current library is X with WrapperResults[X] false,
        /// or X is missing, the preferred library Y replaces X.
        /// </summary>
        private static void ApplyPreferredBackendIfNeeded(IDevice device, PtzCapabilityDetectionResult detection)
        {
            if (!detection.SupportsPtz || !detection.PreferredLibraryType.HasValue)
            {
                return;
            }

            // Creates settings if none exist. The change is made on the device object only; this
            // method does not trigger a save.
            device.PtzSettings ??= new PtzDeviceSettings();

            var currentBackend = device.PtzSettings.OnvifLibraryType;
            // If the current library already works for PTZ, it is kept even when another library
            // is preferred.
            if (detection.WrapperResults.TryGetValue(currentBackend, out var currentBackendSupportsPtz) && currentBackendSupportsPtz)
            {
                return;
            }

            device.PtzSettings.OnvifLibraryType = detection.PreferredLibraryType.Value;
        }

        /// <summary>
        /// Initializes a new instance of the PtzController class
        /// </summary>
        /// <param name="onvifService">The ONVIF service to use for PTZ operations</param>
        /// <param name="device">The device to control</param>
        public PtzController(IOnvifService onvifService, IDevice device)
        {
            // Builds the per-device storage paths, creates the directories, fetches the optional
            // services and loads presets from the device's settings. No network call is made
            // during construction.
            Logging.Debug($"{GetType().Name} constructor started - Device: {device.CustomName} (ID: {device.Identifier})");
            _onvifService = onvifService;
            _device = device;

            // Initialize storage paths
            string deviceIdString = _device.Identifier.ToString();
            // Falls back when the identifier's text form is blank. The fallback is CustomName with
            // spaces turned into underscores ("Front Door" becomes "Front_Door"), or a random
            // GUID-based name when CustomName is null, which gives a different folder each time
            // the controller is built.
            if (string.IsNullOrWhiteSpace(deviceIdString))
            {
                deviceIdString = _device.CustomName?.Replace(" ", "_") ?? ("unknown_device_" + Guid.NewGuid().ToString("N"));
                Logging.Warning("[PTZ Controller] Device Identifier was null or empty. Using generated ID: " + deviceIdString);
            }

            // Layout is TempDirectoryPath/DeviceData/{id}, holding ptz_presets.json and a
            // Thumbnails folder.
            _deviceDataPath = System.IO.Path.Combine(CoreHelper.TempDirectoryPath, "DeviceData", deviceIdString);
            _presetsFilePath = System.IO.Path.Combine(_deviceDataPath, "ptz_presets.json");
            _thumbnailsDirectoryPath = System.IO.Path.Combine(_deviceDataPath, "Thumbnails");

            // Directory failures are only logged, so construction continues without them.
            EnsureDirectoriesExist();

            // Get optional services from the shelf
            Logging.Debug($"{GetType().Name} constructor - Getting services from GlobalShelf");
            // Both services are optional. The constructor does not fail when either is absent.
            GlobalShelf.TryGetFromShelf<IEventLogService>(out _eventLogService);
            GlobalShelf.TryGetFromShelf<IVideoBackendService>(out _videoBackendService);
            Logging.Debug($"{GetType().Name} constructor - Retrieved services: EventLog={_eventLogService != null}, VideoBackend={_videoBackendService != null}");

            // Load any persisted data
            Logging.Debug($"{GetType().Name} constructor - Loading persisted data");
            // Runs after the paths and services are set. It only copies presets already held in
            // PtzSettings into _localPresets.
            LoadLocalPresets();

            // Initialize any needed components 
            Logging.Debug($"{GetType().Name} constructor - Initializing components");
            // no persisted settings to load yet

            Logging.Debug($"{GetType().Name} constructor completed - DataPath: {_deviceDataPath}");
            Logging.Info($"[PTZ Controller] Initialized for device: {device.DiscoveredDevice?.IPAddress} ({device.CustomName}), DataPath: {_deviceDataPath}");
        }

        /// <summary>
        /// Releases the resources used by the controller
        /// </summary>
        public void Dispose()
        {
            // The standard dispose pattern. There is no finalizer in this class, so
            // SuppressFinalize has nothing to skip here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only flips _disposed. The controller holds no handles to release, and later calls do
            // nothing.
            if (!_disposed)
            {
                Logging.Debug($"{GetType().Name}.Dispose started - Device: {_device.CustomName}, Disposing: {disposing}");
                _disposed = true;
                Logging.Debug($"{GetType().Name}.Dispose completed - Device: {_device.CustomName}");
            }
        }

        #region Event Implementation

        private void EnsureDirectoriesExist()
        {
            // Directory.CreateDirectory builds every missing parent, so the first call also
            // creates DeviceData. The Exists checks only decide whether to log a creation.
            Logging.Debug($"{GetType().Name}.EnsureDirectoriesExist started - DeviceDataPath: {_deviceDataPath}, ThumbnailsPath: {_thumbnailsDirectoryPath}");

            try
            {
                if (!System.IO.Directory.Exists(_deviceDataPath))
                {
                    System.IO.Directory.CreateDirectory(_deviceDataPath);
                    Logging.Debug($"{GetType().Name}.EnsureDirectoriesExist - Created device data directory");
                }

                if (!System.IO.Directory.Exists(_thumbnailsDirectoryPath))
                {
                    System.IO.Directory.CreateDirectory(_thumbnailsDirectoryPath);
                    Logging.Debug($"{GetType().Name}.EnsureDirectoriesExist - Created thumbnails directory");
                }

                Logging.Debug($"{GetType().Name}.EnsureDirectoriesExist completed successfully");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.EnsureDirectoriesExist - Exception: {ex.GetType().Name} - {ex}");
                // Errors are swallowed here. A later thumbnail write into a missing folder fails
                // inside CaptureThumbnailForPreset, which only logs it.
                Logging.Error($"[PTZ Controller] Error creating data directories for {_device.CustomName}: {ex}");
            }
        }
        #endregion

        #region Data Persistence

        private void LoadLocalPresets()
        {
            try
            {
                // Copies the persisted list so that _localPresets is a separate list. If
                // PtzSettings or its Presets is null, the resulting exception is caught and an
                // empty list is used.
                var presets = _device.PtzSettings.Presets.ToList();
                _localPresets = presets;
                Logging.Info($"[PTZ Controller] Loaded {presets.Count} presets from persistence object for device {_device.CustomName}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"[PTZ Controller] Error loading presets from persistence object: {ex}");
                // Any load failure starts the controller with no local presets; it does not throw.
                _localPresets = new List<PtzPresetInfo>();
            }
        }

        private void SaveLocalPresets()
        {
            try
            {
                // Create a copy of presets to avoid potential race conditions during serialization
                var presetsToSave = GetLocalPresetsSnapshot().ToList();

                // Clears and refills the existing PtzSettings.Presets collection in place instead
                // of replacing it. The snapshot above takes _presetRefreshLock, which the merge
                // already holds when it calls this method.
                _device.PtzSettings.Presets.Clear();
                foreach (var preset in presetsToSave)
                {
                    _device.PtzSettings.Presets.Add(preset);
                }
                {
                    // Writes the whole persistence object, so every preset change, including each
                    // merge, causes a full save.
                    var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
                    runtime.SavePersistenceObjectState();
                }
                // Any failure in the copy or the save is logged and swallowed, so callers never
                // see a persistence error.
                Logging.Info($"[PTZ Controller] Saved {presetsToSave.Count} presets to persistence object for device {_device.CustomName}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"[PTZ Controller] Error saving presets to persistence object: {ex}");
            }
        }

        private void AppendMovementLogEntry(PtzMovementLogEntry entry)
        {
            try
            {
                // Stamps where the move came from, using the ambient
                // PtzMovementLogExecutionContext. A sequence name is recorded only when the source
                // is an action sequence.
                entry.ExecutionSourceKind = PtzMovementLogExecutionContext.CurrentSourceKind;
                entry.SequenceName = entry.ExecutionSourceKind == PtzMovementLogExecutionSourceKind.ActionSequence
                    ? PtzMovementLogExecutionContext.CurrentSequenceName
                    : null;

                // Ensures settings exist before appending. Any failure is reduced to a warning so
                // that logging never changes a move's result.
                _device.PtzSettings ??= new PtzDeviceSettings();
                _device.PtzSettings.AddMovementLogEntry(entry);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Failed to append PTZ movement log entry for {_device.CustomName}: {ex}");
            }
        }

        private static string? BuildFailureReason(IEnumerable<Exception>? exceptions, Exception? fallbackException = null)
        {
            // Builds one reason from the service's exceptions. Nulls and blank summaries are
            // dropped, duplicates are removed with ordinal comparison, and the rest are joined
            // with a blank line. For example, two TimeoutExceptions both saying "Timed out" yield
            // the single line "TimeoutException: Timed out".
            var details = exceptions?
                .Where(ex => ex != null)
                .Select(BuildFailureReasonSummary)
                .Where(text => !string.IsNullOrWhiteSpace(text))
                .Distinct(StringComparer.Ordinal)
                .ToList();

            // The fallback exception is used only when the list is null or yields no text. With
            // both missing, the reason is null.
            if (details?.Count > 0)
            {
                return string.Join(Environment.NewLine + Environment.NewLine, details);
            }

            return BuildFailureReasonSummary(fallbackException);
        }

        private static string? BuildFailureReasonSummary(Exception? exception)
        {
            if (exception == null)
            {
                return null;
            }

            // The form is "TypeName: message", or just the type name when the message is blank.
            // Each summary is capped at FailureReasonMaxLength before joining, but the joined
            // result is not capped again.
            var message = exception.Message?.Trim();
            var summary = string.IsNullOrWhiteSpace(message)
                ? exception.GetType().Name
                : exception.GetType().Name + ": " + message;

            return TruncateFailureReason(summary);
        }

        private static string TruncateFailureReason(string failureReason)
        {
            if (failureReason.Length <= FailureReasonMaxLength)
            {
                return failureReason;
            }

            // Cuts 3 characters short so that the added "..." brings the length to exactly
            // FailureReasonMaxLength.
            return failureReason.Substring(0, FailureReasonMaxLength - 3) + "...";
        }

        #endregion

        #region PTZ Movement Methods

        /// <summary>
        /// Performs continuous movement in the specified direction
        /// </summary>
        /// <param name="direction">Direction to move</param>
        /// <param name="speed">Movement speed (0.0 to 1.0)</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> ContinuousMove(PtzDirection direction, float speed)
        {
            // Forwards to the service and logs the outcome either way. result.Data is the success
            // flag, and its Exceptions supply the failure reason only when Data is false.
            Logging.Debug($"{GetType().Name}.ContinuousMove started - Device: {_device.CustomName}, Direction: {direction}, Speed: {speed}");
            // The timestamp is taken before the await, so the log shows when the move was
            // requested, not when the device answered.
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.ContinuousMove(_device, direction, speed);
                Logging.Debug($"{GetType().Name}.ContinuousMove completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.ContinuousMove,
                    Direction = direction,
                    Speed = speed,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception becomes a failed log entry with that exception as the reason,
                // and false is returned instead of propagating.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ContinuousMove - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in ContinuousMove: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.ContinuousMove,
                    Direction = direction,
                    Speed = speed,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Performs relative movement in the specified direction
        /// </summary>
        /// <param name="direction">Direction to move</param>
        /// <param name="pan">Distance to pan</param>
        /// <param name="tilt">Distance to tilt</param>
        /// <param name="speed">Optional movement speed</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> RelativeMove(PtzDirection direction, float pan, float tilt, float speed)
        {
            // Same pattern as ContinuousMove. The entry also records the requested pan and tilt
            // distances along with the direction.
            Logging.Debug($"{GetType().Name}.RelativeMove started - Device: {_device.CustomName}, Direction: {direction}, Pan: {pan}, Tilt: {tilt}, Speed: {speed}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.RelativeMove(_device, direction, pan, tilt, speed);
                Logging.Debug($"{GetType().Name}.RelativeMove completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.RelativeMove,
                    Direction = direction,
                    Pan = pan,
                    Tilt = tilt,
                    Speed = speed,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // On an exception the entry keeps the same fields as on success, with Succeeded
                // false and the exception as the reason.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.RelativeMove - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in RelativeMove: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.RelativeMove,
                    Direction = direction,
                    Pan = pan,
                    Tilt = tilt,
                    Speed = speed,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Performs absolute movement to specified position
        /// </summary>
        /// <param name="pan">Absolute pan value</param>
        /// <param name="tilt">Absolute tilt value</param>
        /// <param name="zoom">Absolute zoom value</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> AbsoluteMove(float pan, float tilt, float zoom)
        {
            // Same pattern, logging the target pan, tilt and zoom. No direction is recorded for
            // absolute moves.
            Logging.Debug($"{GetType().Name}.AbsoluteMove started - Device: {_device.CustomName}, Pan: {pan}, Tilt: {tilt}, Zoom: {zoom}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.AbsoluteMove(_device, pan, tilt, zoom);
                Logging.Debug($"{GetType().Name}.AbsoluteMove completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.AbsoluteMove,
                    Pan = pan,
                    Tilt = tilt,
                    Zoom = zoom,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception is logged as a failed AbsoluteMove with the same target
                // values.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.AbsoluteMove - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in AbsoluteMove: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.AbsoluteMove,
                    Pan = pan,
                    Tilt = tilt,
                    Zoom = zoom,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Stops any ongoing PTZ movement
        /// </summary>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> StopPtzMovement()
        {
            // Same pattern with no parameters. The log entry carries only the timestamp, the
            // outcome and the reason.
            Logging.Debug($"{GetType().Name}.StopPtzMovement started - Device: {_device.CustomName}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.StopPtzMovement(_device);
                Logging.Debug($"{GetType().Name}.StopPtzMovement completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.StopMovement,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception is logged as a failed StopMovement entry.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.StopPtzMovement - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in StopPtzMovement: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.StopMovement,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Performs continuous movement with focus control
        /// </summary>
        /// <param name="direction">Focus direction (near or far)</param>
        /// <param name="speed">Movement speed (0.0 to 1.0, default 0.5)</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> ContinuousFocusMove(FocusDirection direction, float speed)
        {
            // Same pattern for focus. It shares the FocusMove kind with RelativeFocusMove, and the
            // two differ in the log only by whether Distance is set.
            Logging.Debug($"{GetType().Name}.ContinuousFocusMove started - Device: {_device.CustomName}, Direction: {direction}, Speed: {speed}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.ContinuousFocusMove(_device, direction, speed);
                Logging.Debug($"{GetType().Name}.ContinuousFocusMove completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.FocusMove,
                    FocusDirection = direction,
                    Speed = speed,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception is logged as a failed FocusMove with the direction and speed.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ContinuousFocusMove - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in ContinuousFocusMove: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.FocusMove,
                    FocusDirection = direction,
                    Speed = speed,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Performs relative movement with focus control
        /// </summary>
        /// <param name="direction">Focus direction (near or far)</param>
        /// <param name="distance">Distance to move</param>
        /// <param name="speed">Optional movement speed</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> RelativeFocusMove(FocusDirection direction, float distance, float speed)
        {
            // Logs FocusMove with Distance filled, which separates it from continuous focus
            // entries.
            Logging.Debug($"{GetType().Name}.RelativeFocusMove started - Device: {_device.CustomName}, Direction: {direction}, Distance: {distance}, Speed: {speed}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                var result = await _onvifService.RelativeFocusMove(_device, direction, distance, speed);
                Logging.Debug($"{GetType().Name}.RelativeFocusMove completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.FocusMove,
                    FocusDirection = direction,
                    Distance = distance,
                    Speed = speed,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception is logged as a failed FocusMove with direction, distance and
                // speed.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.RelativeFocusMove - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error in RelativeFocusMove: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.FocusMove,
                    FocusDirection = direction,
                    Distance = distance,
                    Speed = speed,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }


        /// <summary>
        /// Returns the camera to its home position (pan=0, tilt=0, zoom=0)
        /// </summary>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> ReturnToHomePosition()
        {
            // Home here means an absolute move to pan 0, tilt 0, zoom 0. It does not use a home
            // preset stored on the device.
            Logging.Debug($"{GetType().Name}.ReturnToHomePosition started - Device: {_device.CustomName}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                Logging.Info($"[PTZ Controller] Returning camera to home position for {_device.CustomName} ({_device.DiscoveredDevice?.IPAddress})");

                // Calls the service's AbsoluteMove directly instead of this class's AbsoluteMove,
                // so only one log entry is written, of kind ReturnToHomePosition.
                var result = await _onvifService.AbsoluteMove(_device, 0f, 0f, 0f);
                Logging.Debug($"{GetType().Name}.ReturnToHomePosition - Absolute move result: {result.Data}");

                // The 3-second wait happens only on success, so a successful call returns about 3
                // seconds after the device accepted the move. A failed call returns at once.
                if (result.Data == true)
                {
                    Logging.Debug($"{GetType().Name}.ReturnToHomePosition - Waiting 3 seconds for movement to complete");
                    // Wait a moment for the movement to complete
                    await System.Threading.Tasks.Task.Delay(3000);
                    Logging.Info($"[PTZ Controller] Successfully returned to home position for {_device.CustomName}");
                }
                else
                {
                    Logging.Warning($"[PTZ Controller] Failed to return to home position for {_device.CustomName}");
                }

                Logging.Debug($"{GetType().Name}.ReturnToHomePosition completed - Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.ReturnToHomePosition,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                // A thrown exception is logged as a failed ReturnToHomePosition entry.
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ReturnToHomePosition - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error returning to home position: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.ReturnToHomePosition,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        #endregion

        #region Preset Management

        /// <summary>
        /// Gets the list of available presets for the camera
        /// </summary>
        /// <returns>List of preset information objects</returns>
        public async Task<IEnumerable<PtzPresetInfo>> GetPresets()
        {
            // Unlike the Presets property, this always queries the device and merges, which also
            // persists the merged list.
            Logging.Debug($"{GetType().Name}.GetPresets started - Device: {_device.CustomName}");
            try
            {
                var presets = await SyncPresetsWithDeviceAsync();
                Logging.Debug($"{GetType().Name}.GetPresets completed - Returning {presets.Count} merged presets");
                return presets;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GetPresets - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error getting presets: {ex}");
                // On failure it returns an empty sequence, not the cached _localPresets.
                return Enumerable.Empty<PtzPresetInfo>();
            }
        }

        /// <summary>
        /// Saves the current camera position as a preset
        /// </summary>
        /// <param name="presetName">Name for the preset</param>
        /// <returns>The resolved preset token, or null if failed</returns>
        public async Task<string?> SetPreset(string presetName, string? presetToken = null)
        {
            // Asks the device to store the current position, then polls the merged listing to
            // learn the token the device really uses. It returns null when no token can be
            // determined.
            Logging.Debug($"{GetType().Name}.SetPreset started - Device: {_device.CustomName}, PresetName: {presetName}, PresetToken: {presetToken ?? "None"}");
            try
            {
                var setPresetResponse = await _onvifService.SetPtzPreset(_device, presetName, presetToken);
                // The device may return no token. The matching rule in the loop below changes
                // depending on this value.
                var returnedToken = setPresetResponse.Data;

                string? resolvedToken = null;

                // Up to 4 sync attempts with a 500 ms pause between them, which adds at most 1.5 s
                // of waiting on top of the four calls. When the set call returned a token, the loop
                // stops once a listed preset has that token. Otherwise it stops at the first listed
                // preset whose name matches presetName, whose token matches presetToken, or whose
                // token equals presetName.
                for (var attempt = 1; attempt <= 4; attempt++)
                {
                    var refreshedPresets = await SyncPresetsWithDeviceAsync();
                    // Each attempt runs a full merge, so a slow device can cause up to four
                    // persistence saves. For example, if the device returns token "7" and lists it
                    // on the second attempt, only one 500 ms wait happens.
                    resolvedToken = !string.IsNullOrWhiteSpace(returnedToken)
                        ? refreshedPresets.FirstOrDefault(p => string.Equals(p.Token, returnedToken, StringComparison.Ordinal))?.Token
                        : refreshedPresets.FirstOrDefault(p =>
                        string.Equals(p.UserGivenName, presetName, StringComparison.OrdinalIgnoreCase) ||
                        (!string.IsNullOrWhiteSpace(presetToken) && string.Equals(p.Token, presetToken, StringComparison.Ordinal)) ||
                        string.Equals(p.Token, presetName, StringComparison.Ordinal))?.Token;

                    if (!string.IsNullOrWhiteSpace(resolvedToken))
                        break;

                    if (attempt < 4)
                        await Task.Delay(500);
                }

                // If polling never found the preset, the device's own returned token is trusted
                // anyway.
                if (string.IsNullOrWhiteSpace(resolvedToken) && !string.IsNullOrWhiteSpace(returnedToken))
                {
                    resolvedToken = returnedToken;
                }

                Logging.Debug($"{GetType().Name}.SetPreset completed - Resolved preset token: {resolvedToken}");
                // A blank token is normalised to null so callers only need a null check.
                return string.IsNullOrWhiteSpace(resolvedToken) ? null : resolvedToken;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.SetPreset - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error setting preset {presetName}: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Moves the camera to a saved preset position
        /// </summary>
        /// <param name="presetName">Name or token of the preset</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> GoToPreset(string presetName)
        {
            Logging.Debug($"{GetType().Name}.GoToPreset started - Device: {_device.CustomName}, PresetName: {presetName}");
            var timestamp = DateTimeOffset.UtcNow;
            try
            {
                // Resolves a name to a token from the cached list. The lookup reads Presets, which
                // may start a background refresh. If nothing matches, the input is sent unchanged
                // as the token.
                var token = ResolvePresetToken(presetName) ?? presetName;
                var result = await _onvifService.GoToPtzPreset(_device, token);
                Logging.Debug($"{GetType().Name}.GoToPreset completed - Token used: {token}, Result: {result.Data}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.GoToPreset,
                    PresetNameOrToken = token,
                    Succeeded = result.Data,
                    FailureReason = result.Data ? null : BuildFailureReason(result.Exceptions)
                });
                return result.Data;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GoToPreset - Exception: {ex.GetType().Name} - {ex}");
                // The catch logs the raw input because resolution may itself have thrown before a
                // token existed.
                Logging.Error($"[PTZ Controller] Error going to preset {presetName}: {ex}");
                AppendMovementLogEntry(new PtzMovementLogEntry
                {
                    TimestampUtc = timestamp,
                    OperationKind = PtzMovementLogOperationKind.GoToPreset,
                    PresetNameOrToken = presetName,
                    Succeeded = false,
                    FailureReason = BuildFailureReason(null, ex)
                });
                return false;
            }
        }

        /// <summary>
        /// Removes a preset from the camera
        /// </summary>
        /// <param name="presetName">Name or token of the preset</param>
        /// <returns>True if successful, false otherwise</returns>
        public async Task<bool> RemovePreset(string presetName)
        {
            Logging.Debug($"{GetType().Name}.RemovePreset started - Device: {_device.CustomName}, PresetName: {presetName}");
            try
            {
                // The local token is resolved before removal, while the entry still exists, so
                // both forms can be cleared from pending afterwards.
                var localToken = ResolveLocalPresetToken(presetName);
                var token = ResolvePresetToken(presetName) ?? presetName;

                var result = await _onvifService.RemovePtzPreset(_device, token);
                Logging.Debug($"{GetType().Name}.RemovePreset completed - Token used: {token}, Result: {result.Data}");

                // Pending entries are cleared only on success. Otherwise the next merge would
                // re-add the local preset from pending, even though the device no longer lists it.
                if (result.Data)
                {
                    using (LockHelper.Enter(_presetRefreshLock, true, null))
                    {
                        _pendingPresetTokens.Remove(token);
                        if (!string.IsNullOrWhiteSpace(localToken))
                            _pendingPresetTokens.Remove(localToken);
                    }
                }

                // The merge runs whatever the result, so a removed preset drops out of
                // _localPresets. If this merge throws, false is returned even though the device
                // call succeeded.
                await SyncPresetsWithDeviceAsync();
                return result.Data;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.RemovePreset - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error removing preset {presetName}: {ex}");
                return false;
            }
        }

        private string? ResolveLocalPresetToken(string presetNameOrToken)
        {
            // Searches only _localPresets, by name (case-insensitive) and then by token (ordinal).
            // A name match whose token is blank falls through to the token search.
            using (LockHelper.Enter(_presetRefreshLock, true, null))
            {
                var preset = _localPresets.FirstOrDefault(p =>
                    string.Equals(p.UserGivenName, presetNameOrToken, StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrWhiteSpace(preset?.Token))
                    return preset.Token;

                preset = _localPresets.FirstOrDefault(p => string.Equals(p.Token, presetNameOrToken, StringComparison.Ordinal));
                return preset?.Token;
            }
        }

        private async Task<List<PtzPresetInfo>> SyncPresetsWithDeviceAsync()
        {
            // Discards the raw device list for callers that need only the merged result.
            var (merged, _) = await SyncPresetsWithDeviceWithSnapshotAsync();
            return merged;
        }

        private async Task<(List<PtzPresetInfo> Merged, List<PtzPresetInfo> Device)> SyncPresetsWithDeviceWithSnapshotAsync()
        {
            // The caller receives both lists, so it can tell a preset confirmed on the device from
            // one kept only because it is pending. Null entries from the device are dropped before
            // merging.
            var result = await _onvifService.GetPtzPresets(_device);
            var devicePresets = result.Data.Where(p => p != null).ToList();
            var merged = MergePresetsWithDeviceSnapshot(devicePresets);
            return (merged, devicePresets);
        }

        private List<PtzPresetInfo> MergePresetsWithDeviceSnapshot(List<PtzPresetInfo> onvifPresets)
        {
            // The whole merge runs under the lock, so pending-token updates and the replacement of
            // _localPresets happen together.
            using (LockHelper.Enter(_presetRefreshLock, true, null))
            {
                var localPresets = _localPresets.ToList();
                var merged = new List<PtzPresetInfo>();

                foreach (var onvifPreset in onvifPresets)
                {
                    // A missing token becomes an empty string. The display name prefers
                    // UserGivenName, then Name, then the token, so a preset with no names and
                    // token "3" shows as "3".
                    var token = onvifPreset.Token ?? string.Empty;
                    var cameraName = !string.IsNullOrWhiteSpace(onvifPreset.UserGivenName)
                        ? onvifPreset.UserGivenName
                        : !string.IsNullOrWhiteSpace(onvifPreset.Name)
                            ? onvifPreset.Name
                            : token;

                    // The device listing confirms this token, so it is no longer pending.
                    _pendingPresetTokens.Remove(token);

                    // Matches a local entry by token or by display name (case-insensitive). A name
                    // match lets a local entry whose token changed on the device attach to the new
                    // token.
                    var localPreset = localPresets.FirstOrDefault(p =>
                        (!string.IsNullOrWhiteSpace(p.Token) && string.Equals(p.Token, token, StringComparison.Ordinal)) ||
                        (!string.IsNullOrWhiteSpace(cameraName) && string.Equals(p.UserGivenName, cameraName, StringComparison.OrdinalIgnoreCase)));

                    if (localPreset != null)
                    {
                        // Device data overwrites the token, name and position. The local
                        // UserGivenName and ThumbnailPath stay, because the same local object is
                        // reused.
                        localPreset.Token = token;
                        localPreset.Name = onvifPreset.Name;
                        localPreset.PTZPosition = onvifPreset.PTZPosition;
                        if (string.IsNullOrWhiteSpace(localPreset.UserGivenName) && !string.IsNullOrWhiteSpace(cameraName))
                            localPreset.UserGivenName = cameraName;
                        merged.Add(localPreset);
                    }
                    else
                    {
                        // Device-only presets enter the list without a thumbnail. Local presets
                        // matched by neither token nor name are left out unless they are pending.
                        merged.Add(new PtzPresetInfo
                        {
                            Token = token,
                            UserGivenName = cameraName,
                            Name = onvifPreset.Name,
                            PTZPosition = onvifPreset.PTZPosition,
                            ThumbnailPath = null
                        });
                    }
                }

                // Iterates over a copy because entries are removed inside the loop.
                foreach (var pendingToken in _pendingPresetTokens.ToList())
                {
                    var pendingPreset = localPresets.FirstOrDefault(p =>
                        string.Equals(p.Token, pendingToken, StringComparison.Ordinal));

                    if (pendingPreset == null)
                    {
                        // A pending token with no local preset has nothing to keep alive, so it is
                        // discarded.
                        _pendingPresetTokens.Remove(pendingToken);
                        continue;
                    }

                    // Adds a pending local preset only if the device pass did not already place an
                    // entry with that token.
                    if (!merged.Any(p => string.Equals(p.Token, pendingToken, StringComparison.Ordinal)))
                    {
                        merged.Add(pendingPreset);
                    }
                }

                // Every merge replaces the list and persists it, including merges run on
                // background threads.
                _localPresets = merged;
                SaveLocalPresets();
                return merged;
            }
        }

        private void TriggerBackgroundPresetRefreshIfStale()
        {
            // Limits refreshes to one start per minute and one in flight at a time. The timestamp
            // is set when the refresh starts, so a failed refresh still waits out the minute.
            var now = DateTime.UtcNow;
            using (LockHelper.Enter(_presetRefreshLock, true, null))
            {
                if (now - _lastBackgroundPresetRefreshUtc < TimeSpan.FromMinutes(1))
                    return;
                if (_backgroundPresetRefreshTask != null && !_backgroundPresetRefreshTask.IsCompleted)
                    return;

                _lastBackgroundPresetRefreshUtc = now;
                // Runs on the thread pool and is not awaited. Any exception is caught inside
                // RefreshPresetsFromDeviceAsync, so none escape the task.
                _backgroundPresetRefreshTask = Task.Run(RefreshPresetsFromDeviceAsync);
            }
        }

        private async Task RefreshPresetsFromDeviceAsync()
        {
            try
            {
                // Uses the same merge as foreground calls, so its result replaces _localPresets
                // and is persisted.
                var merged = await SyncPresetsWithDeviceAsync();
                Logging.Info($"[PTZ Controller] Background preset refresh completed for {_device.CustomName}. Count: {merged.Count}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"[PTZ Controller] Background preset refresh failed for {_device.CustomName}: {ex}");
            }
        }

        private string? ResolvePresetToken(string presetNameOrToken)
        {
            // Reads through the Presets property, so lookups use the cached list and may start a
            // background refresh. A name match returns that preset's token even if the token is
            // null.
            var presets = Presets.ToList();
            var preset = presets.FirstOrDefault(p =>
                string.Equals(p.UserGivenName, presetNameOrToken, StringComparison.OrdinalIgnoreCase));
            if (preset != null)
            {
                return preset.Token;
            }

            // Falls back to an exact token match only when no preset has that display name.
            preset = presets.FirstOrDefault(p => string.Equals(p.Token, presetNameOrToken, StringComparison.Ordinal));
            return preset?.Token;
        }

        /// <summary>
        /// Saves current camera position as a preset with automatic thumbnail generation
        /// </summary>
        /// <param name="presetName">Name for the preset</param>
        /// <returns>Tuple containing success status, preset token, and error message (if any)</returns>
        public async Task<(bool success, string? presetToken, string? errorMessage)> SavePresetWithThumbnail(string presetName)
        {
            Logging.Debug($"{GetType().Name}.SavePresetWithThumbnail started - Device: {_device.CustomName}, PresetName: {presetName}");
            try
            {
                // First save the preset using ONVIF
                var token = await SetPreset(presetName, presetToken: null);
                Logging.Debug($"{GetType().Name}.SavePresetWithThumbnail - SetPreset result: {token}");
                // Without a token the preset cannot be tracked, so the method stops before any
                // local changes or thumbnail.
                if (string.IsNullOrWhiteSpace(token))
                {
                    Logging.Debug($"{GetType().Name}.SavePresetWithThumbnail - Failed to save preset to camera");
                    return (false, null, "Failed to save preset to camera");
                }

                // Refresh presets and update our local preset info with the user-given name
                var (presets, devicePresetsSnapshot) = await SyncPresetsWithDeviceWithSnapshotAsync();

                // Looks up the merged entry by the resolved token or by the requested name.
                var presetInfo = presets.FirstOrDefault(p => string.Equals(p.Token, token, StringComparison.Ordinal) ||
                                                            string.Equals(p.UserGivenName, presetName, StringComparison.OrdinalIgnoreCase));
                // Checks the raw device list, not the merged one, so a preset kept only through
                // pending does not count as present.
                var isOnDevice = devicePresetsSnapshot.Any(p => string.Equals(p.Token, token, StringComparison.Ordinal));
                // If the preset is not found in the sync result (e.g., due to pending changes being skipped),
                // create it in the local preset list.
                if (presetInfo == null)
                {
                    // If neither lookup matched, a minimal entry is added. This reassignment of
                    // _localPresets happens outside the lock.
                    presetInfo = new PtzPresetInfo
                    {
                        Token = token,
                        UserGivenName = presetName
                    };
                    var updatedList = presets.ToList();
                    updatedList.Add(presetInfo);
                    _localPresets = updatedList;
                }

                // The requested name always wins over any name the device reported.
                presetInfo.UserGivenName = presetName;

                using (LockHelper.Enter(_presetRefreshLock, true, null))
                {
                    // A token not yet on the device is marked pending, so later merges keep this
                    // entry until the device lists it.
                    if (isOnDevice)
                        _pendingPresetTokens.Remove(token);
                    else
                        _pendingPresetTokens.Add(token);
                }

                // Capture thumbnail using current video stream
                await CaptureThumbnailForPreset(presetName);

                // Update preset info with thumbnail path
                presetInfo.ThumbnailPath = System.IO.Path.Combine(_thumbnailsDirectoryPath, $"{presetName}.jpg");
                // Persists the name and the thumbnail path set just above. That path is
                // {presetName}.jpg in Thumbnails and is set even when capture was skipped or
                // failed. For example, "Gate" maps to Thumbnails/Gate.jpg.
                SaveLocalPresets();
                Logging.Debug($"{GetType().Name}.SavePresetWithThumbnail completed - Success: true, Token: {token}");
                return (true, token, null);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.SavePresetWithThumbnail - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error saving preset with thumbnail: {ex}");
                // Returns the full exception text as the error message.
                return (false, null, ex.ToString());
            }
        }

        /// <summary>
        /// Updates the user given name for a preset
        /// </summary>
        /// <param name="presetToken">The preset token to update</param>
        /// <param name="newUserGivenName">The new user given name</param>
        /// <returns>True if the update was successful, false otherwise</returns>
        public async Task<bool> UpdatePresetUserGivenName(string presetToken, string newUserGivenName)
        {
            Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName started - Device: {_device.CustomName}, PresetToken: {presetToken}, NewName: {newUserGivenName}");
            try
            {
                // Taken before the rename so the local entry, with its thumbnail, can be recovered
                // if the next device listing omits the preset.
                var localSnapshot = GetLocalPresetsSnapshot();
                var result = await _onvifService.UpdatePtzPresetName(_device, presetToken, newUserGivenName);

                // Renames on the device first. On failure no local state changes.
                if (!result.Data)
                {
                    Logging.Warning($"[PTZ Controller] Failed to rename preset on device for token {presetToken}");
                    return false;
                }

                await SyncPresetsWithDeviceAsync();

                var mergedPresets = GetLocalPresetsSnapshot();
                // The == string comparison is ordinal, consistent with the other token checks.
                var presetInfo = mergedPresets.FirstOrDefault(p => p.Token == presetToken);
                if (presetInfo != null)
                {
                    Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName - Found existing local preset, updating name");
                    // The snapshot shares its preset objects with _localPresets, so this edit
                    // applies to the same object the merge just stored. The list is then
                    // reassigned and saved.
                    presetInfo.UserGivenName = newUserGivenName;
                    _localPresets = mergedPresets;
                    SaveLocalPresets();
                    Logging.Info($"[PTZ Controller] Updated preset name: {presetToken} -> {newUserGivenName}");
                    Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName completed - Updated existing preset");
                    return true;
                }

                // If the refreshed listing lacks the preset, the pre-rename local entry is renamed
                // and re-added so its data is kept.
                var renamedLocalPreset = localSnapshot.FirstOrDefault(p => p.Token == presetToken);
                if (renamedLocalPreset != null)
                {
                    Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName - Device refresh did not return the preset yet, preserving local entry");
                    renamedLocalPreset.UserGivenName = newUserGivenName;
                    mergedPresets.Add(renamedLocalPreset);
                    _localPresets = mergedPresets;
                    SaveLocalPresets();
                    Logging.Info($"[PTZ Controller] Preserved local preset name after rename: {presetToken} -> {newUserGivenName}");
                    Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName completed - Preserved local preset info");
                    return true;
                }

                Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName - No local preset found, creating new preset info");
                // With no device or local entry, a bare entry holding only token and name is
                // created. All three branches report success, since the device rename succeeded.
                var newPresetInfo = new PtzPresetInfo
                {
                    Token = presetToken,
                    UserGivenName = newUserGivenName
                };
                mergedPresets.Add(newPresetInfo);
                _localPresets = mergedPresets;
                SaveLocalPresets();
                Logging.Info($"[PTZ Controller] Created new preset info: {presetToken} -> {newUserGivenName}");
                Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName completed - Created new preset info");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.UpdatePresetUserGivenName - Exception: {ex.GetType().Name} - {ex}");
                Logging.Error($"[PTZ Controller] Error updating preset name: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Captures a thumbnail image for the specified preset using the current video stream
        /// </summary>
        /// <param name="presetName">Name of the preset to capture thumbnail for</param>
        /// <returns>Task representing the asynchronous operation</returns>
        private async Task CaptureThumbnailForPreset(string presetName)
        {
            Logging.Debug($"{GetType().Name}.CaptureThumbnailForPreset started - PresetName: {presetName}");
            try
            {
                // Snapshots are optional. Without the video service the method returns quietly and
                // the preset stays saved.
                if (_videoBackendService is null)
                {
                    Logging.Debug($"{GetType().Name}.CaptureThumbnailForPreset - VideoBackendService not available");
                    return;
                }

                // The file name is the preset name as given, so two saves under the same name
                // target the same file.
                var thumbnailPath = System.IO.Path.Combine(_thumbnailsDirectoryPath, $"{presetName}.jpg");
                Logging.Debug($"{GetType().Name}.CaptureThumbnailForPreset - Capturing thumbnail to: {thumbnailPath}");

                // Take a snapshot using the existing video backend service
                await _videoBackendService.TakeSnapshotAndSaveAsync(_device, thumbnailPath);

                Logging.Info($"[PTZ Controller] Captured thumbnail for preset {presetName}: {thumbnailPath}");
                Logging.Debug($"{GetType().Name}.CaptureThumbnailForPreset completed successfully");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.CaptureThumbnailForPreset - Exception: {ex.GetType().Name} - {ex}");
                Logging.Warning($"[PTZ Controller] Failed to capture thumbnail for preset {presetName}: {ex}");
                // Don't throw - thumbnail failure shouldn't prevent preset from being saved
            }
        }

        /// <summary>
        /// Moves camera continuously in the specified direction (IPtzController interface method)
        /// </summary>
        public async Task ContinuousMoveAsync(PtzDirection direction, double speed)
        {
            // Adapts the interface's double speed to float and discards the success flag.
            await ContinuousMove(direction, (float)speed);
        }

        /// <summary>
        /// Stops any ongoing PTZ movement (IPtzController interface method)
        /// </summary>
        public async Task StopMovementAsync()
        {
            // Discards the success flag; failures are seen only in logs and the movement log.
            await StopPtzMovement();
        }

        /// <summary>
        /// Gets the presets for the current device (IPtzController interface property)
        /// </summary>
        public IEnumerable<PtzPresetInfo> Presets
        {
            get
            {
                // Returns the cached copy at once. Any refresh started afterwards changes only
                // what later reads see.
                var snapshot = GetLocalPresetsSnapshot();
                TriggerBackgroundPresetRefreshIfStale();
                return snapshot;
            }
        }

        private List<PtzPresetInfo> GetLocalPresetsSnapshot()
        {
            // The copy is shallow: the list is new, but its PtzPresetInfo objects are shared with
            // _localPresets, so editing a preset from a snapshot edits the cached one too.
            using (LockHelper.Enter(_presetRefreshLock, true, null))
            {
                return _localPresets.ToList();
            }
        }
        #endregion
    }
}
