/*
 * Wraps the Onvif.Core client library behind IOnvifLibraryWrapper, turning a discovered device's
 * IP, port and credentials into device, media, PTZ and imaging calls. Public methods build a new
 * client on each call from "IP:port" plus the username and password, and wait on every library
 * call through a TimeoutBudget created from timeoutInSeconds. Failures inside each try come back
 * as a FailableReturn holding a fallback value (false, null, an empty sequence or
 * NightMode.NotSupported) and the collected exceptions, not as a throw. Focus moves first switch
 * the camera to manual focus through EnsureManualFocusAsync. GatherAllRawInformationAsync instead
 * fans dozens of queries out as parallel tasks into one locked dictionary.
 */
using System.Collections.Concurrent;
using EvvaZa.Core;
using Onvif.Core.Client;
using Onvif.Core.Client.Common;
using Onvif.Core.Client.Device;
using Onvif.Core.Client.Imaging;
using Onvif.Core.Client.Media;
using Onvif.Core.Client.Ptz;

namespace EvvaZa.Core
{
    /// <summary>
    /// Has no fields, so nothing is cached or shared between calls; each method opens its own
    /// library client, uses it for one or a few requests and drops it.
    /// </summary>
    public class OnvifCoreWrapper : IOnvifLibraryWrapper
    {
        /// <summary>
        /// Reports OnvifCore as the backend behind this IOnvifLibraryWrapper implementation.
        /// </summary>
        public OnvifLibraryType LibraryType => OnvifLibraryType.OnvifCore;

        /// <summary>
        /// A connection counts as good only when a device client can be created and
        /// GetDeviceInformation returns a non-null response; the response's content is not
        /// inspected, and any failure yields false with the exception instead of a throw.
        /// </summary>
        public async Task<FailableReturn<bool>> TestConnectionAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                // Input is checked before any network work; a null device or a missing IP or port
                // returns false with an ArgumentException and nothing is sent.
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.TestConnectionAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<bool>(false, exceptions);
                }
                // IsNullOrWhiteSpace means a username or password made only of spaces is rejected
                // the same way as a null one.
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.TestConnectionAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                // The same budget instance goes to both waits below rather than one being made per
                // step, so client creation and the request are tracked against one
                // timeoutInSeconds.
                var budget = new TimeoutBudget(timeoutInSeconds);
                // The endpoint handed to the factory is just the IP and port joined by a colon; no
                // scheme or path is added here.
                var deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var response = await deviceClient.GetDeviceInformationAsync(new GetDeviceInformationRequest())
                    .WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(response != null, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                // Timeouts only go through ex.Debug(); the general handler below also writes a
                // Logging.Debug line with the full exception text.
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.TestConnectionAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Uses the same validate, create client, request sequence as TestConnectionAsync, but maps
        /// the device's reply into the library-neutral OnvifDeviceInfo.
        /// </summary>
        public async Task<FailableReturn<OnvifDeviceInfo>> GetDeviceInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.GetDeviceInformationAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.GetDeviceInformationAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }

                var budget = new TimeoutBudget(timeoutInSeconds);
                var deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var info = await deviceClient.GetDeviceInformationAsync(new GetDeviceInformationRequest())
                    .WaitWithBudgetAsync(budget);
                // A null reply returns a null value with an empty exception list, so callers see
                // no device info and no exception explaining why.
                if (info == null)
                {
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }

                // Only these five fields are copied across; anything else in the library's
                // response is dropped.
                var result = new OnvifDeviceInfo
                {
                    Manufacturer = info.Manufacturer,
                    Model = info.Model,
                    FirmwareVersion = info.FirmwareVersion,
                    SerialNumber = info.SerialNumber,
                    HardwareId = info.HardwareId
                };

                return new FailableReturn<OnvifDeviceInfo>(result, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GetDeviceInformationAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
            }
        }

        /// <summary>
        /// Reads the media profiles and flattens each into an OnvifProfile that carries the tokens
        /// later needed by GetStreamUriAsync, the PTZ methods and the focus methods.
        /// </summary>
        public async Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.GetProfilesAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    // Invalid input returns an empty sequence rather than null, so the value can
                    // be enumerated without a null check even on failure.
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.GetProfilesAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }

                // A media client, not the device client, is needed because profiles belong to the
                // media service.
                var budget = new TimeoutBudget(timeoutInSeconds);
                var mediaClient = await OnvifClientFactory.CreateMediaClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var response = await mediaClient.GetProfilesAsync().WaitWithBudgetAsync(budget);
                // A missing reply or a null Profiles array gives an empty sequence with no
                // exception, the same shape as a device that really has no profiles.
                if (response?.Profiles == null)
                {
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }

                var result = new List<OnvifProfile>();
                // Each optional branch is null-tolerant: a profile without
                // VideoSourceConfiguration gets an empty VideoSourceToken, one without an encoder
                // configuration gets null Width, Height and FrameRateLimit, and
                // HasPtzConfiguration is true only when PTZConfiguration is present.
                foreach (var p in response.Profiles)
                {
                    result.Add(new OnvifProfile
                    {
                        Token = p.token,
                        VideoSourceToken = p.VideoSourceConfiguration?.SourceToken ?? string.Empty,
                        Name = p.Name,
                        Width = p.VideoEncoderConfiguration?.Resolution?.Width,
                        Height = p.VideoEncoderConfiguration?.Resolution?.Height,
                        FrameRateLimit = p.VideoEncoderConfiguration?.RateControl?.FrameRateLimit,
                        HasPtzConfiguration = p.PTZConfiguration != null
                    });
                }

                // The exceptions list is still empty here, so a successful read carries no errors.
                return new FailableReturn<IEnumerable<OnvifProfile>>(result, exceptions);
            }
            catch (Exception ex)
            {
                // This method has no separate TimeoutException branch, so a timeout here also gets
                // the Logging.Debug line with the full exception text.
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GetProfilesAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
            }
        }

        /// <summary>
        /// Asks the device for the playback URI of one media profile; the profileToken normally
        /// comes from a profile returned by GetProfilesAsync.
        /// </summary>
        public async Task<FailableReturn<string?>> GetStreamUriAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.GetStreamUriAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<string?>(null, exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.GetStreamUriAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<string?>(null, exceptions);
                }
                // The profile token is checked too, because the request below is meaningless
                // without one; blank or whitespace tokens return null with an ArgumentException.
                if (string.IsNullOrWhiteSpace(profileToken))
                {
                    Logging.Debug("OnvifCoreWrapper.GetStreamUriAsync: ProfileToken is null or empty");
                    exceptions.Add(new ArgumentException("ProfileToken is null or empty"));
                    return new FailableReturn<string?>(null, exceptions);
                }

                var budget = new TimeoutBudget(timeoutInSeconds);
                var mediaClient = await OnvifClientFactory.CreateMediaClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                // Requests a unicast RTP stream carried over RTSP, so the URI returned is the RTSP
                // form for that profile.
                var streamSetup = new StreamSetup
                {
                    Stream = StreamType.RTPUnicast,
                    Transport = new Transport { Protocol = TransportProtocol.RTSP }
                };
                var response = await mediaClient.GetStreamUriAsync(streamSetup, profileToken)
                    .WaitWithBudgetAsync(budget);
                // A null reply or a null Uri both give a null value with an empty exception list,
                // so a missing URI is not reported as an error here.
                return new FailableReturn<string?>(response?.Uri, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GetStreamUriAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
        }

        /// <summary>
        /// Starts pan, tilt or zoom motion in one of ten directions at the given speed; ending the
        /// motion is left to StopAsync. With no up-front checks, a null device or credentials
        /// throws inside the try and comes back as false with that exception.
        /// </summary>
        public async Task<FailableReturn<bool>> ContinuousMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, PtzDirection direction, float speed, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                // The velocity starts empty and only the axis matching the direction is filled, so
                // a pan or tilt request leaves Zoom unassigned and a zoom request leaves PanTilt
                // unassigned.
                var velocity = new PTZSpeed();

                // Positive x pans right and positive y tilts up; diagonals use the full speed on
                // both axes, e.g. UpLeft with speed 0.5 sends PanTilt x = -0.5, y = 0.5. A
                // direction not listed assigns no axis at all.
                switch (direction)
                {
                    case PtzDirection.Up:
                        velocity.PanTilt = new Vector2D { x = 0, y = speed };
                        break;
                    case PtzDirection.Down:
                        velocity.PanTilt = new Vector2D { x = 0, y = -speed };
                        break;
                    case PtzDirection.Left:
                        velocity.PanTilt = new Vector2D { x = -speed, y = 0 };
                        break;
                    case PtzDirection.Right:
                        velocity.PanTilt = new Vector2D { x = speed, y = 0 };
                        break;
                    case PtzDirection.UpLeft:
                        velocity.PanTilt = new Vector2D { x = -speed, y = speed };
                        break;
                    case PtzDirection.UpRight:
                        velocity.PanTilt = new Vector2D { x = speed, y = speed };
                        break;
                    case PtzDirection.DownLeft:
                        velocity.PanTilt = new Vector2D { x = -speed, y = -speed };
                        break;
                    case PtzDirection.DownRight:
                        velocity.PanTilt = new Vector2D { x = speed, y = -speed };
                        break;
                    // Zoom uses the one-dimensional vector: ZoomIn with speed 0.3 sends x = 0.3,
                    // ZoomOut sends x = -0.3.
                    case PtzDirection.ZoomIn:
                        velocity.Zoom = new Vector1D { x = speed };
                        break;
                    case PtzDirection.ZoomOut:
                        velocity.Zoom = new Vector1D { x = -speed };
                        break;
                }

                // Success only means the device accepted the request without an exception before
                // the budget ran out.
                await ptzClient.ContinuousMoveAsync(profileToken, velocity, null).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.ContinuousMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Moves by an offset from the current position; pan and tilt are always sent, while zoom
        /// is optional through a NaN value.
        /// </summary>
        public async Task<FailableReturn<bool>> RelativeMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, float speed, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                // NaN in zoom means no zoom change: both the translation and the speed then leave
                // Zoom null, e.g. pan 0.1, tilt -0.2, zoom NaN, speed 0.5 sends translation (0.1,
                // -0.2) and speed (0.5, 0.5) with no zoom part. Any other value, including 0, is
                // sent.
                var hasZoom = !float.IsNaN(zoom);
                var translation = new PTZVector
                {
                    PanTilt = new Vector2D { x = pan, y = tilt },
                    Zoom = hasZoom ? new Vector1D { x = zoom } : null
                };
                // The same speed value is used unchanged for pan, tilt and, when present, zoom; it
                // is not sign-adjusted to match the offsets.
                var speedVector = new PTZSpeed
                {
                    PanTilt = new Vector2D { x = speed, y = speed },
                    Zoom = hasZoom ? new Vector1D { x = speed } : null
                };
                await ptzClient.RelativeMoveAsync(profileToken, translation, speedVector).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.RelativeMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Moves to a target position; pan and tilt are always sent, and zoom uses the same NaN
        /// convention as RelativeMoveAsync to be left out.
        /// </summary>
        public async Task<FailableReturn<bool>> AbsoluteMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var hasZoom = !float.IsNaN(zoom);
                var position = new PTZVector
                {
                    PanTilt = new Vector2D { x = pan, y = tilt },
                    Zoom = hasZoom ? new Vector1D { x = zoom } : null
                };
                // The speed is fixed at 1.0 on each sent axis, so callers cannot choose how fast
                // the absolute move runs.
                var speedVector = new PTZSpeed
                {
                    PanTilt = new Vector2D { x = 1.0f, y = 1.0f },
                    Zoom = hasZoom ? new Vector1D { x = 1.0f } : null
                };
                await ptzClient.AbsoluteMoveAsync(profileToken, position, speedVector).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.AbsoluteMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Ends motion started by ContinuousMoveAsync or any other PTZ move on the given profile.
        /// </summary>
        public async Task<FailableReturn<bool>> StopAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                // Both flags are true, so pan/tilt and zoom are stopped together in one request.
                await ptzClient.StopAsync(profileToken, true, true).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.StopAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Focus counts as supported when GetMoveOptions reports any of continuous, relative or
        /// absolute focus moves; a null options object gives false with no exception.
        /// </summary>
        public async Task<FailableReturn<bool>> IsFocusSupportedAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                // The helper validates input and throws ArgumentException on bad data, which the
                // general handler below turns into false; it builds its own TimeoutBudget, and a
                // new one is created here for the request.
                var imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                var budget = new TimeoutBudget(timeoutInSeconds);
                var options = await imagingClient.GetMoveOptionsAsync(videoSourceToken).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(options?.Continuous != null || options?.Relative != null || options?.Absolute != null, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.IsFocusSupportedAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Drives focus continuously toward Far or Near until StopFocusAsync is called; the video
        /// source token, not a profile token, identifies the target.
        /// </summary>
        public async Task<FailableReturn<bool>> ContinuousFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float speed, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                var budget = new TimeoutBudget(timeoutInSeconds);
                // Must run before MoveAsync: it switches the camera to manual focus if needed, and
                // throws InvalidOperationException when the current settings cannot be read, which
                // ends the call with false.
                await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);
                // The direction alone decides the sign and the caller's sign is ignored, e.g.
                // speed 0.3 or -0.3 both become 0.3 for Far and -0.3 for Near.
                var normalizedSpeed = direction == FocusDirection.Far ? Math.Abs(speed) : -Math.Abs(speed);
                await imagingClient.MoveAsync(
                    videoSourceToken,
                    new FocusMove
                    {
                        Continuous = new ContinuousFocus { Speed = normalizedSpeed }
                    }).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.ContinuousFocusMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Moves focus by a set distance in the chosen direction at the given speed, after the same
        /// switch to manual focus as ContinuousFocusMoveAsync.
        /// </summary>
        public async Task<FailableReturn<bool>> RelativeFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float distance, float speed, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                var budget = new TimeoutBudget(timeoutInSeconds);
                await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);
                // As with the speed above, only direction sets the sign, e.g. distance 2 or -2
                // becomes -2 for Near and 2 for Far.
                var normalizedDistance = direction == FocusDirection.Far ? Math.Abs(distance) : -Math.Abs(distance);
                // Speed is sent as its absolute value, and SpeedSpecified must be true for the
                // generated XML type to include Speed in the request at all.
                await imagingClient.MoveAsync(
                    videoSourceToken,
                    new FocusMove
                    {
                        Relative = new RelativeFocus
                        {
                            Distance = normalizedDistance,
                            Speed = Math.Abs(speed),
                            SpeedSpecified = true
                        }
                    }).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.RelativeFocusMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Stops any focus motion on the video source; unlike the move methods it does not touch
        /// the focus mode first.
        /// </summary>
        public async Task<FailableReturn<bool>> StopFocusAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                var budget = new TimeoutBudget(timeoutInSeconds);
                await imagingClient.StopAsync(videoSourceToken).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.StopFocusAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Lists the stored PTZ presets of a profile as token and name pairs that SetPresetAsync,
        /// GoToPresetAsync and RemovePresetAsync work with.
        /// </summary>
        public async Task<FailableReturn<IEnumerable<OnvifPreset>>> GetPresetsAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var response = await ptzClient.GetPresetsAsync(profileToken).WaitWithBudgetAsync(budget);
                // A null reply or a null Preset array gives an empty sequence with no exception.
                if (response?.Preset == null)
                {
                    return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
                }

                var result = new List<OnvifPreset>();
                // Missing values get fallbacks: a preset with token "p1" and no name is named
                // "p1", and one with neither gets an empty Token and the name "Unknown".
                foreach (var preset in response.Preset)
                {
                    result.Add(new OnvifPreset
                    {
                        Token = preset.token ?? string.Empty,
                        Name = preset.Name ?? preset.token ?? "Unknown"
                    });
                }

                return new FailableReturn<IEnumerable<OnvifPreset>>(result, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GetPresetsAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
            }
        }

        /// <summary>
        /// Stores the current PTZ position as a preset; presetToken may be null and is passed
        /// through as-is, and the token in the device's reply is what the caller gets back.
        /// </summary>
        public async Task<FailableReturn<string?>> SetPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetName, string? presetToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var request = new SetPresetRequest { ProfileToken = profileToken, PresetName = presetName, PresetToken = presetToken };
                var response = await ptzClient.SetPresetAsync(request).WaitWithBudgetAsync(budget);
                // A null reply yields a null token with an empty exception list, so a missing
                // token is not reported as an error here.
                return new FailableReturn<string?>(response?.PresetToken, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.SetPresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
        }

        /// <summary>
        /// Sends the camera to a stored preset at speed 1 on pan, tilt and zoom; callers cannot
        /// choose the speed.
        /// </summary>
        public async Task<FailableReturn<bool>> GoToPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var speed = new PTZSpeed { PanTilt = new Vector2D { x = 1, y = 1 }, Zoom = new Vector1D { x = 1 } };
                await ptzClient.GotoPresetAsync(profileToken, presetToken, speed).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GoToPresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Deletes one preset from the profile; the token usually comes from GetPresetsAsync or
        /// SetPresetAsync.
        /// </summary>
        public async Task<FailableReturn<bool>> RemovePresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                var budget = new TimeoutBudget(timeoutInSeconds);
                var ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                await ptzClient.RemovePresetAsync(profileToken, presetToken).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.RemovePresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Collects the raw reply of many device and media queries into one dictionary for
        /// inspection; each query runs as its own task, so one failing call is recorded and the
        /// rest still finish.
        /// </summary>
        public async Task<FailableReturn<Dictionary<string, object?>>> GatherAllRawInformationAsync(
            IDiscoveredDevice device,
            IDeviceCredentials credentials,
            Seconds timeoutInSeconds)
        {
            // Keys are query names: a successful call stores its raw library object under its
            // name, a failed one stores ex.ToString() under name + "_Error", and client creation
            // failures use DeviceClient_Error or MediaClient_Error.
            var rawData = new Dictionary<string, object?>();
            var exceptions = new List<Exception>();
            // This line sits outside any try, so a null device throws to the caller instead of
            // coming back in the FailableReturn; a null credentials object fails later inside the
            // tries and is recorded as an _Error entry.
            var deviceAddress = $"{device.IPAddress}:{device.Port}";
            // One budget instance is shared by both client creations and every queued query.
            var budget = new TimeoutBudget(timeoutInSeconds);
            // Every queued query task lands here so they can all be awaited together before
            // returning.
            var tasks = new List<Task>();

            // DeviceClient methods
            DeviceClient deviceClient;
            try
            {
                // If this throws, no device queries are queued, but the media section below still
                // runs.
                deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(deviceAddress, credentials.Username, credentials.Password).WaitWithBudgetAsync(budget);
                
                // Only queues work: Task.Run starts the query and tasks.Add runs right away on the
                // calling flow, so the list is written in sequence and awaiting this helper
                // returns at once without waiting for the query.
                async Task FetchAndStoreBasic(string methodName, Func<Task<object?>> func)
                {
                    tasks.Add(Task.Run(async () => {
                        try {
                            var result = await func().WaitWithBudgetAsync(budget);
                            // The lock is needed because many tasks write into the same plain
                            // Dictionary at once.
                            using (LockHelper.Enter(rawData, true)) { rawData[methodName] = result; }
                        } catch (Exception ex) { 
                            ex.Debug();
                            // A failed query only marks its own key, e.g. a GetUsers failure
                            // stores GetUsers_Error, and the other tasks keep running.
                            using (LockHelper.Enter(rawData, true)) { rawData[methodName + "_Error"] = ex.ToString(); }
                        }
                    }));
                }

                // Queries are queued in this order but run concurrently, so the order in which
                // keys reach rawData can differ from this list.
                await FetchAndStoreBasic("GetDeviceInformation", async () => await deviceClient.GetDeviceInformationAsync(new GetDeviceInformationRequest()));
                await FetchAndStoreBasic("GetServices", async () => await deviceClient.GetServicesAsync(true));
                await FetchAndStoreBasic("GetSystemDateAndTime", async () => await deviceClient.GetSystemDateAndTimeAsync());
                await FetchAndStoreBasic("GetCapabilities", async () => await deviceClient.GetCapabilitiesAsync(new CapabilityCategory[] { CapabilityCategory.All }));
                await FetchAndStoreBasic("GetSystemBackup", async () => await deviceClient.GetSystemBackupAsync());
                await FetchAndStoreBasic("GetSystemSupportInformation", async () => await deviceClient.GetSystemSupportInformationAsync());
                await FetchAndStoreBasic("GetScopes", async () => await deviceClient.GetScopesAsync());
                await FetchAndStoreBasic("GetDiscoveryMode", async () => await deviceClient.GetDiscoveryModeAsync());
                await FetchAndStoreBasic("GetRemoteDiscoveryMode", async () => await deviceClient.GetRemoteDiscoveryModeAsync());
                await FetchAndStoreBasic("GetDPAddresses", async () => await deviceClient.GetDPAddressesAsync());
                await FetchAndStoreBasic("GetRemoteUser", async () => await deviceClient.GetRemoteUserAsync());
                await FetchAndStoreBasic("GetUsers", async () => await deviceClient.GetUsersAsync());
                await FetchAndStoreBasic("GetWsdlUrl", async () => await deviceClient.GetWsdlUrlAsync());
                await FetchAndStoreBasic("GetHostname", async () => await deviceClient.GetHostnameAsync());
                await FetchAndStoreBasic("GetDNS", async () => await deviceClient.GetDNSAsync());
                await FetchAndStoreBasic("GetNTP", async () => await deviceClient.GetNTPAsync());
                await FetchAndStoreBasic("GetDynamicDNS", async () => await deviceClient.GetDynamicDNSAsync());
                await FetchAndStoreBasic("GetNetworkInterfaces", async () => await deviceClient.GetNetworkInterfacesAsync());
                await FetchAndStoreBasic("GetNetworkProtocols", async () => await deviceClient.GetNetworkProtocolsAsync());
                await FetchAndStoreBasic("GetNetworkDefaultGateway", async () => await deviceClient.GetNetworkDefaultGatewayAsync());
                await FetchAndStoreBasic("GetZeroConfiguration", async () => await deviceClient.GetZeroConfigurationAsync());
                await FetchAndStoreBasic("GetIPAddressFilter", async () => await deviceClient.GetIPAddressFilterAsync());
                await FetchAndStoreBasic("GetAccessPolicy", async () => await deviceClient.GetAccessPolicyAsync());
                await FetchAndStoreBasic("GetCertificates", async () => await deviceClient.GetCertificatesAsync());
                await FetchAndStoreBasic("GetCertificatesStatus", async () => await deviceClient.GetCertificatesStatusAsync());
                await FetchAndStoreBasic("GetClientCertificateMode", async () => await deviceClient.GetClientCertificateModeAsync());
                await FetchAndStoreBasic("GetRelayOutputs", async () => await deviceClient.GetRelayOutputsAsync());
                await FetchAndStoreBasic("GetCACertificates", async () => await deviceClient.GetCACertificatesAsync());
                await FetchAndStoreBasic("GetDot1XConfigurations", async () => await deviceClient.GetDot1XConfigurationsAsync());
                await FetchAndStoreBasic("GetStorageConfigurations", async () => await deviceClient.GetStorageConfigurationsAsync());
                await FetchAndStoreBasic("GetGeoLocation", async () => await deviceClient.GetGeoLocationAsync());
                await FetchAndStoreBasic("GetServiceCapabilities", async () => await deviceClient.GetServiceCapabilitiesAsync());
            }
            catch (Exception ex)
            {
                // Reached when the device client cannot be created; queries already queued before
                // a throw still run and are awaited below.
                ex.Debug();
                rawData["DeviceClient_Error"] = ex.ToString();
            }

            // MediaClient methods
            try
            {
                // The media client is created after the device queries were queued, so those
                // queries may already be running and writing while this waits.
                var mediaClient = await OnvifClientFactory.CreateMediaClientAsync(deviceAddress, credentials.Username, credentials.Password).WaitWithBudgetAsync(budget);
                
                // Same queue-and-record pattern as FetchAndStoreBasic, bound to the media client
                // and sharing the same tasks list and budget.
                async Task FetchAndStoreMedia(string methodName, Func<Task<object?>> func)
                {
                    tasks.Add(Task.Run(async () => {
                        try {
                            var result = await func().WaitWithBudgetAsync(budget);
                            using (LockHelper.Enter(rawData, true)) { rawData[methodName] = result; }
                        } catch (Exception ex) { 
                            ex.Debug();
                            using (LockHelper.Enter(rawData, true)) { rawData[methodName + "_Error"] = ex.ToString(); }
                        }
                    }));
                }

                await FetchAndStoreMedia("GetProfiles", async () => await mediaClient.GetProfilesAsync());
                await FetchAndStoreMedia("GetVideoSources", async () => await mediaClient.GetVideoSourcesAsync());
                await FetchAndStoreMedia("GetAudioSources", async () => await mediaClient.GetAudioSourcesAsync());
                await FetchAndStoreMedia("GetVideoEncoderConfigurations", async () => await mediaClient.GetVideoEncoderConfigurationsAsync());
                await FetchAndStoreMedia("GetAudioEncoderConfigurations", async () => await mediaClient.GetAudioEncoderConfigurationsAsync());
                await FetchAndStoreMedia("GetVideoSourceConfigurations", async () => await mediaClient.GetVideoSourceConfigurationsAsync());
                await FetchAndStoreMedia("GetAudioSourceConfigurations", async () => await mediaClient.GetAudioSourceConfigurationsAsync());
            }
            catch (Exception ex) 
            { 
                ex.Debug();
                // The lock is taken here because device query tasks may still be writing to
                // rawData.
                using (LockHelper.Enter(rawData, true)) { rawData["MediaClient_Error"] = ex.ToString(); }
            }

            // Waits for every queued query; each task catches its own failures, so those failures
            // are already recorded in rawData.
            await Task.WhenAll(tasks);
            // Per-query failures are reported through the _Error keys in rawData, not through the
            // exceptions list.
            return new FailableReturn<Dictionary<string, object?>>(rawData, exceptions);
        }

        /// <summary>
        /// Reads the IR cut filter setting of a video source and maps it to NightMode; anything
        /// that cannot be read or mapped comes back as NotSupported.
        /// </summary>
        public async Task<FailableReturn<NightMode>> GetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.GetNightModeAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.GetNightModeAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }

                var budget = new TimeoutBudget(timeoutInSeconds);
                var imagingClient = await OnvifClientFactory.CreateImagingClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                // Imaging settings are read per video source, so the token must be a video source
                // token, such as OnvifProfile.VideoSourceToken.
                var settings = await imagingClient.GetImagingSettingsAsync(videoSourceToken)
                    .WaitWithBudgetAsync(budget);

                // IrCutFilterSpecified tells whether the device included the value at all; without
                // it the enum field holds only a default, so NotSupported is returned with no
                // exception.
                if (settings == null || !settings.IrCutFilterSpecified)
                {
                    Logging.Debug("OnvifCoreWrapper.GetNightModeAsync: IrCutFilter not specified");
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }

                // Direct one-to-one mapping; an IrCutFilterMode value outside ON, OFF and AUTO
                // falls through to NotSupported.
                var mode = settings.IrCutFilter switch
                {
                    Onvif.Core.Client.Common.IrCutFilterMode.ON => NightMode.On,
                    Onvif.Core.Client.Common.IrCutFilterMode.OFF => NightMode.Off,
                    Onvif.Core.Client.Common.IrCutFilterMode.AUTO => NightMode.Auto,
                    _ => NightMode.NotSupported
                };

                return new FailableReturn<NightMode>(mode, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.GetNightModeAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
            }
        }

        /// <summary>
        /// Sets the IR cut filter by reading the current imaging settings, changing only
        /// IrCutFilter and writing the whole settings object back, so other imaging values are
        /// resent as read.
        /// </summary>
        public async Task<FailableReturn<bool>> SetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, NightMode mode, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    Logging.Debug("OnvifCoreWrapper.SetNightModeAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<bool>(false, exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("OnvifCoreWrapper.SetNightModeAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                var budget = new TimeoutBudget(timeoutInSeconds);
                var imagingClient = await OnvifClientFactory.CreateImagingClientAsync(
                    $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                    .WaitWithBudgetAsync(budget);
                var settings = await imagingClient.GetImagingSettingsAsync(videoSourceToken)
                    .WaitWithBudgetAsync(budget);

                // Without the current settings there is nothing safe to write back, so the call
                // stops with an InvalidOperationException rather than sending a partial object.
                if (settings == null)
                {
                    Logging.Debug("OnvifCoreWrapper.SetNightModeAsync: Failed to get current settings");
                    exceptions.Add(new InvalidOperationException("Failed to get current settings"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                // NotSupported and any other unlisted value map to AUTO, e.g.
                // SetNightModeAsync(..., NightMode.NotSupported, ...) leaves the camera in
                // automatic IR cut mode.
                settings.IrCutFilter = mode switch
                {
                    NightMode.On => Onvif.Core.Client.Common.IrCutFilterMode.ON,
                    NightMode.Off => Onvif.Core.Client.Common.IrCutFilterMode.OFF,
                    NightMode.Auto => Onvif.Core.Client.Common.IrCutFilterMode.AUTO,
                    _ => Onvif.Core.Client.Common.IrCutFilterMode.AUTO // Default to AUTO if NotSupported
                };
                // The Specified flag must be set, or the generated XML type would leave
                // IrCutFilter out of the request and the change would not reach the device.
                settings.IrCutFilterSpecified = true;

                // The third argument is true here, while EnsureManualFocusAsync passes false for
                // the same parameter.
                await imagingClient.SetImagingSettingsAsync(videoSourceToken, settings, true).WaitWithBudgetAsync(budget);

                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                ex.Debug();
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"OnvifCoreWrapper.SetNightModeAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Shared setup for the focus methods: it validates input and throws ArgumentException
        /// instead of returning a FailableReturn, relying on each caller's catch block to convert
        /// the failure.
        /// </summary>
        private static async Task<ImagingClient> CreateImagingClientAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            if (device?.IPAddress == null || device?.Port == null)
            {
                throw new ArgumentException("Device IP or Port is null");
            }
            if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
            {
                throw new ArgumentException("Invalid credentials");
            }

            // This budget covers only client creation; the caller makes its own budget for the
            // requests that follow.
            var budget = new TimeoutBudget(timeoutInSeconds);
            return await OnvifClientFactory.CreateImagingClientAsync(
                $"{device.IPAddress}:{device.Port}", credentials.Username, credentials.Password)
                .WaitWithBudgetAsync(budget);
        }

        /// <summary>
        /// Puts the video source into manual focus if it isn't already, which the focus MoveAsync
        /// calls run after; it reuses the caller's budget and throws InvalidOperationException when
        /// the settings cannot be read.
        /// </summary>
        private static async Task EnsureManualFocusAsync(ImagingClient imagingClient, string videoSourceToken, TimeoutBudget budget)
        {
            var settings = await imagingClient.GetImagingSettingsAsync(videoSourceToken).WaitWithBudgetAsync(budget);
            if (settings == null)
            {
                throw new InvalidOperationException("Failed to get current imaging settings");
            }
            // A missing Focus section is replaced with a new one so the mode can be checked and
            // set without a null reference.
            settings.Focus ??= new FocusConfiguration20();
            // Already manual means no write is sent, saving a round trip on repeated focus moves.
            if (settings.Focus.AutoFocusMode == Onvif.Core.Client.Common.AutoFocusMode.MANUAL)
            {
                return;
            }
            // Only the focus mode is changed; the rest of the settings read above are written back
            // unchanged.
            settings.Focus.AutoFocusMode = Onvif.Core.Client.Common.AutoFocusMode.MANUAL;
            await imagingClient.SetImagingSettingsAsync(videoSourceToken, settings, false).WaitWithBudgetAsync(budget);
        }
    }
}
