using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mictlanix.DotNet.Onvif;

namespace EvvaZa.Core
{
    /// <summary>
    /// Holds no instance fields, so one instance can serve calls for any number of devices; each
    /// call opens its own library client.
    /// </summary>
    public class MictlanixOnvifWrapper : IOnvifLibraryWrapper
    {
        /// <summary>
        /// Reports which OnvifLibraryType this implementation stands for, letting code that holds
        /// only the interface tell implementations apart.
        /// </summary>
        public OnvifLibraryType LibraryType => OnvifLibraryType.MictlanixOnvif;
        /// <summary>
        /// Returns true only when a device client can be built and GetDeviceInformation answers
        /// within the budget; the content of the answer is not looked at, so any reply counts. A
        /// failure yields false together with the argument, timeout or library exception that ended
        /// the attempt.
        /// </summary>
        public async Task<FailableReturn<bool>> TestConnectionAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            // Carries the exception that ends the call; failure results return it, while success
            // results are built with a fresh empty list.
            List<Exception> exceptions = new List<Exception>();
            try
            {
                // The null-conditional access makes a null device count as a missing address and
                // take this early return instead of throwing NullReferenceException.
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.TestConnectionAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<bool>(false, exceptions);
                }
                // Blank or whitespace-only usernames and passwords are rejected the same as null,
                // so the factory is only called with non-blank credentials.
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.TestConnectionAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<bool>(false, exceptions);
                }
                // Created only after validation passes and handed to both awaited steps below, so
                // client creation and the information request share one budget built from
                // timeoutInSeconds.
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                // The address is the device's IP and port joined with a colon; the same format is
                // built in every method here.
                Mictlanix.DotNet.Onvif.Device.DeviceClient deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Awaited only to prove that the device answers with these credentials; the
                // response fields are not read.
                var deviceInfo = await deviceClient.GetDeviceInformationAsync(new Mictlanix.DotNet.Onvif.Device.GetDeviceInformationRequest())
                    .WaitWithBudgetAsync(budget);

                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                // Timeouts are logged and returned like other failures, only without the extra
                // message that names the method.
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // Logs the exception a second time with the method name in front, which makes the
                // log entry traceable to this call.
                Logging.Debug($"MictlanixOnvifWrapper.TestConnectionAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Follows the same validation, client and request steps as TestConnectionAsync but copies
        /// the reply into an OnvifDeviceInfo; on every failure path the value is null.
        /// </summary>
        public async Task<FailableReturn<OnvifDeviceInfo>> GetDeviceInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetDeviceInformationAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    // Validation failures return a null value together with an ArgumentException
                    // describing the missing input.
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }

                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetDeviceInformationAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }

                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Device.DeviceClient deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                var deviceInfo = await deviceClient.GetDeviceInformationAsync(
                    new Mictlanix.DotNet.Onvif.Device.GetDeviceInformationRequest()).WaitWithBudgetAsync(budget);
                // A null response yields a null value with an empty exception list, so callers
                // have to check the value and not only the list to notice this case.
                if (deviceInfo is null)
                {
                    return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
                }

                // The five string fields are copied unchanged, so any field the device leaves out
                // arrives as null in OnvifDeviceInfo.
                return new FailableReturn<OnvifDeviceInfo>(new OnvifDeviceInfo
                {
                    Manufacturer = deviceInfo.Manufacturer,
                    Model = deviceInfo.Model,
                    FirmwareVersion = deviceInfo.FirmwareVersion,
                    SerialNumber = deviceInfo.SerialNumber,
                    HardwareId = deviceInfo.HardwareId
                }, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GetDeviceInformationAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
            }
        }

        /// <summary>
        /// Lists the media profiles of a device through a media client and reduces each to an
        /// OnvifProfile; every failure path returns an empty sequence instead of null. There is
        /// only a general catch here, so timeouts are logged with the extra method-name message as
        /// well.
        /// </summary>
        public async Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetProfilesAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    // An empty sequence rather than null is returned here and on every other
                    // failure path, so callers can enumerate the value without a null check.
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }

                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetProfilesAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }

                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                // Profiles come from the media service, so this method builds a media client
                // rather than the device client used above.
                Mictlanix.DotNet.Onvif.Media.MediaClient mediaClient = await OnvifClientFactory.CreateMediaClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Both awaits share the budget created just above.
                var profilesResponse = await mediaClient.GetProfilesAsync().WaitWithBudgetAsync(budget);
                // A null response is reported as an empty profile list with no exceptions, the
                // same shape as a device that has no profiles.
                if (profilesResponse is null)
                {
                    return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
                }

                var profiles = new List<OnvifProfile>();
                // If the response's Profiles array is itself null, this foreach throws and the
                // catch below returns an empty sequence carrying that exception.
                foreach (var profile in profilesResponse.Profiles)
                {
                    // Missing nested configurations never throw here: VideoSourceToken falls back
                    // to an empty string, Width, Height and FrameRateLimit stay null when the
                    // encoder configuration or its parts are absent, and HasPtzConfiguration is
                    // true only when the profile carries a PTZ configuration.
                    profiles.Add(new OnvifProfile
                    {
                        Token = profile.token,
                        VideoSourceToken = profile.VideoSourceConfiguration?.SourceToken ?? string.Empty,
                        Name = profile.Name,
                        Width = profile.VideoEncoderConfiguration?.Resolution?.Width,
                        Height = profile.VideoEncoderConfiguration?.Resolution?.Height,
                        FrameRateLimit = profile.VideoEncoderConfiguration?.RateControl?.FrameRateLimit,
                        HasPtzConfiguration = profile.PTZConfiguration is not null
                    });
                }

                // On success the list that was collected is returned with the still-empty
                // exception list.
                return new FailableReturn<IEnumerable<OnvifProfile>>(profiles, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GetProfilesAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
            }
        }

        /// <summary>
        /// Asks the device for the stream URI of one profile and returns it as a plain string;
        /// blank device, credential or profile-token input fails before any network call is made.
        /// </summary>
        public async Task<FailableReturn<string>> GetStreamUriAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetStreamUriAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<string>(null, exceptions);
                }

                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetStreamUriAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<string>(null, exceptions);
                }

                // A blank profile token is rejected up front, since the URI request below needs
                // one to name the profile.
                if (string.IsNullOrWhiteSpace(profileToken))
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetStreamUriAsync: ProfileToken is null or empty");
                    exceptions.Add(new ArgumentException("ProfileToken is null or empty"));
                    return new FailableReturn<string>(null, exceptions);
                }

                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                // The stream URI comes from the media service, so a media client is built here.
                Mictlanix.DotNet.Onvif.Media.MediaClient mediaClient = await OnvifClientFactory.CreateMediaClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Requests unicast RTP carried over RTSP; the device answers with the URI for that
                // stream type and transport.
                Mictlanix.DotNet.Onvif.Common.StreamSetup streamSetup = new Mictlanix.DotNet.Onvif.Common.StreamSetup
                {
                    Stream = Mictlanix.DotNet.Onvif.Common.StreamType.RTPUnicast,
                    Transport = new Mictlanix.DotNet.Onvif.Common.Transport
                    {
                        Protocol = Mictlanix.DotNet.Onvif.Common.TransportProtocol.RTSP
                    }
                };

                // The profile token from the caller picks which of the device's profiles the URI
                // belongs to.
                var uriResponse = await mediaClient.GetStreamUriAsync(streamSetup, profileToken).WaitWithBudgetAsync(budget);
                // A null response gives a null URI, which is still returned with an empty
                // exception list, so a null value alone does not mean an exception was caught.
                var streamUri = uriResponse?.Uri;

                return new FailableReturn<string>(streamUri, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<string>(null, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GetStreamUriAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<string>(null, exceptions);
            }
        }

        /// <summary>
        /// Starts a continuous pan, tilt or zoom movement in one direction at the given speed. No
        /// argument checks run here; a null device or credentials throws inside the try while the
        /// address is built and comes back as false with that exception.
        /// </summary>
        public async Task<FailableReturn<bool>> ContinuousMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, PtzDirection direction, float speed, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                // This budget covers PTZ client creation and the move request below.
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Starts with neither axis set; each case fills only the axis it moves, so a pan
                // or tilt command carries no zoom component and a zoom command carries no pan or
                // tilt component.
                Mictlanix.DotNet.Onvif.Common.PTZSpeed velocity = new Mictlanix.DotNet.Onvif.Common.PTZSpeed();

                // Signs follow one rule: positive y moves up, positive x moves right and positive
                // zoom zooms in. A direction that matches none of the cases leaves the velocity
                // empty, and it is still sent.
                switch (direction)
                {
                    case PtzDirection.Up:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = 0f, y = speed };
                        break;
                    case PtzDirection.Down:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = 0f, y = -speed };
                        break;
                    case PtzDirection.Left:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = -speed, y = 0f };
                        break;
                    case PtzDirection.Right:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = speed, y = 0f };
                        break;
                    case PtzDirection.UpLeft:
                        // Diagonals use the full speed on both axes without scaling, so speed 0.5
                        // with UpLeft sends x = -0.5 and y = 0.5.
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = -speed, y = speed };
                        break;
                    case PtzDirection.UpRight:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = speed, y = speed };
                        break;
                    case PtzDirection.DownLeft:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = -speed, y = -speed };
                        break;
                    case PtzDirection.DownRight:
                        velocity.PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = speed, y = -speed };
                        break;
                    case PtzDirection.ZoomIn:
                        // Zoom commands fill only the one-dimensional zoom component, leaving
                        // PanTilt unset.
                        velocity.Zoom = new Mictlanix.DotNet.Onvif.Common.Vector1D { x = speed };
                        break;
                    case PtzDirection.ZoomOut:
                        velocity.Zoom = new Mictlanix.DotNet.Onvif.Common.Vector1D { x = -speed };
                        break;
                }

                // No timeout is sent with the move, so from this class StopAsync is the way to end
                // it.
                await ptzClient.ContinuousMoveAsync(profileToken, velocity, null).WaitWithBudgetAsync(budget);
                // True only means the device accepted the command; the camera may still be moving.
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.ContinuousMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Moves by an offset from the current position. A zoom of NaN means "leave zoom alone":
        /// both the translation and the speed then omit the zoom component. For example pan 0.1,
        /// tilt -0.2, zoom NaN and speed 0.5 send a translation of (0.1, -0.2) and a pan-tilt speed
        /// of (0.5, 0.5) with no zoom in either.
        /// </summary>
        public async Task<FailableReturn<bool>> RelativeMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, float speed, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // NaN is the only zoom value that leaves zoom out; every other value, zero
                // included, is sent as a zoom offset.
                bool hasZoom = !float.IsNaN(zoom);
                Mictlanix.DotNet.Onvif.Common.PTZVector translation = new Mictlanix.DotNet.Onvif.Common.PTZVector
                {
                    PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = pan, y = tilt },
                    Zoom = hasZoom ? new Mictlanix.DotNet.Onvif.Common.Vector1D { x = zoom } : null
                };

                // The single speed argument is used for pan, tilt and, when present, zoom.
                Mictlanix.DotNet.Onvif.Common.PTZSpeed velocity = new Mictlanix.DotNet.Onvif.Common.PTZSpeed
                {
                    PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = speed, y = speed },
                    Zoom = hasZoom ? new Mictlanix.DotNet.Onvif.Common.Vector1D { x = speed } : null
                };

                // Translation and speed are sent together in one request after both objects are
                // fully built.
                await ptzClient.RelativeMoveAsync(profileToken, translation, velocity).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.RelativeMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Moves to an absolute position, leaving zoom out when zoom is NaN, just as
        /// RelativeMoveAsync does.
        /// </summary>
        public async Task<FailableReturn<bool>> AbsoluteMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                bool hasZoom = !float.IsNaN(zoom);
                Mictlanix.DotNet.Onvif.Common.PTZVector position = new Mictlanix.DotNet.Onvif.Common.PTZVector
                {
                    PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = pan, y = tilt },
                    Zoom = hasZoom ? new Mictlanix.DotNet.Onvif.Common.Vector1D { x = zoom } : null
                };

                // The speed is fixed at 1 on every axis that is sent; the signature has no speed
                // argument to change it.
                Mictlanix.DotNet.Onvif.Common.PTZSpeed velocity = new Mictlanix.DotNet.Onvif.Common.PTZSpeed
                {
                    PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = 1f, y = 1f },
                    Zoom = hasZoom ? new Mictlanix.DotNet.Onvif.Common.Vector1D { x = 1f } : null
                };

                // Position and speed are sent together for the profile given by profileToken.
                await ptzClient.AbsoluteMoveAsync(profileToken, position, velocity).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.AbsoluteMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Halts PTZ motion for the profile; the two true arguments ask the device to stop both
        /// pan-tilt and zoom, which ends moves started by ContinuousMoveAsync.
        /// </summary>
        public async Task<FailableReturn<bool>> StopAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Like the other PTZ methods, this one gets its own client and its own budget.
                await ptzClient.StopAsync(profileToken, true, true).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.StopAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Returns true when the imaging service reports any continuous, relative or absolute focus
        /// move option for the video source. A null options response gives false with an empty
        /// exception list, and invalid device or credentials come back as false with the
        /// ArgumentException thrown by the helper.
        /// </summary>
        public async Task<FailableReturn<bool>> IsFocusSupportedAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                // The helper validates the input and builds the client under its own budget; the
                // budget on the next line is started afterwards and covers only the calls that
                // follow.
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Common.MoveOptions20 moveOptions = await imagingClient.GetMoveOptionsAsync(videoSourceToken).WaitWithBudgetAsync(budget);
                // Any one of the three move kinds is enough for focus to count as supported.
                bool isSupported =
                    moveOptions?.Continuous is not null ||
                    moveOptions?.Relative is not null ||
                    moveOptions?.Absolute is not null;

                return new FailableReturn<bool>(isSupported, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.IsFocusSupportedAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Switches the source to manual focus if needed, then starts a continuous focus move. The
        /// caller's sign on speed is ignored: Far makes it positive and every other direction
        /// negative, so speed -0.3 gives 0.3 for Far and -0.3 for Near.
        /// </summary>
        public async Task<FailableReturn<bool>> ContinuousFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float speed, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                // Runs before the move so the focus mode is already MANUAL when the move command
                // arrives; if the mode check or switch fails, the move is never sent.
                await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);

                // Every direction except Far counts as near here, since only Far is tested.
                float directionalSpeed = direction == FocusDirection.Far ? Math.Abs(speed) : -Math.Abs(speed);

                // Only the Continuous part of FocusMove is filled, so the device receives a
                // continuous focus request and nothing else.
                await imagingClient.MoveAsync(
                    videoSourceToken,
                    new Mictlanix.DotNet.Onvif.Common.FocusMove
                    {
                        Continuous = new Mictlanix.DotNet.Onvif.Common.ContinuousFocus
                        {
                            Speed = directionalSpeed
                        }
                    }).WaitWithBudgetAsync(budget);

                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.ContinuousFocusMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Switches to manual focus if needed, then moves focus by a signed distance: Far makes the
        /// distance positive and any other direction negative, while speed is always sent as its
        /// absolute value.
        /// </summary>
        public async Task<FailableReturn<bool>> RelativeFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float distance, float speed, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);

                // For example distance 0.2 with Near becomes -0.2, and distance -0.2 with Far
                // becomes 0.2.
                float directionalDistance = direction == FocusDirection.Far ? Math.Abs(distance) : -Math.Abs(distance);
                await imagingClient.MoveAsync(
                    videoSourceToken,
                    new Mictlanix.DotNet.Onvif.Common.FocusMove
                    {
                        Relative = new Mictlanix.DotNet.Onvif.Common.RelativeFocus
                        {
                            Distance = directionalDistance,
                            Speed = Math.Abs(speed),
                            SpeedSpecified = true
                        }
                    }).WaitWithBudgetAsync(budget);

                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.RelativeFocusMoveAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Stops any focus movement on the video source; unlike the move methods it leaves the
        /// focus mode as it is.
        /// </summary>
        public async Task<FailableReturn<bool>> StopFocusAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await CreateImagingClientAsync(device, credentials, timeoutInSeconds);
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                // Uses the budget started after the helper returned the client.
                await imagingClient.StopAsync(videoSourceToken).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new List<Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.StopFocusAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Lists the PTZ presets stored for a profile. A null response or a null preset array gives
        /// an empty sequence with no exceptions, the same shape as a device without presets.
        /// </summary>
        public async Task<FailableReturn<IEnumerable<OnvifPreset>>> GetPresetsAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();
            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                var response = await ptzClient.GetPresetsAsync(profileToken).WaitWithBudgetAsync(budget);
                if (response?.Preset == null)
                {
                    return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
                }

                List<OnvifPreset> presets = new List<OnvifPreset>();
                foreach (var preset in response.Preset)
                {
                    // Each preset gets a non-null Token, using an empty string when the device
                    // sends none, and a Name that falls back to the token and then to "Unknown"; a
                    // preset with no name and token "3" is listed with Name "3".
                    presets.Add(new OnvifPreset
                    {
                        Token = preset.token ?? string.Empty,
                        Name = preset.Name ?? preset.token ?? "Unknown"
                    });
                }

                return new FailableReturn<IEnumerable<OnvifPreset>>(presets, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GetPresetsAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
            }
        }

        /// <summary>
        /// Stores the current PTZ position as a preset and returns the token the device reports. In
        /// ONVIF a request without a PresetToken asks the device to create a new preset, and one
        /// with a token asks it to overwrite that preset, so null presetToken here means "create".
        /// </summary>
        public async Task<FailableReturn<string?>> SetPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetName, string? presetToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();
            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // The request object form is used so that a null presetToken can be passed through
                // as given.
                var response = await ptzClient.SetPresetAsync(new Mictlanix.DotNet.Onvif.Ptz.SetPresetRequest
                {
                    ProfileToken = profileToken,
                    PresetToken = presetToken,
                    PresetName = presetName
                }).WaitWithBudgetAsync(budget);

                // A null response gives a null token with an empty exception list; null therefore
                // does not always mean an exception was caught.
                return new FailableReturn<string?>(response?.PresetToken, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.SetPresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<string?>(null, exceptions);
            }
        }

        /// <summary>
        /// Moves the camera to a stored preset at full speed, with speed 1 on pan, tilt and zoom.
        /// </summary>
        public async Task<FailableReturn<bool>> GoToPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();
            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Unlike the move methods, both the zoom and the pan-tilt speed are always filled
                // here.
                Mictlanix.DotNet.Onvif.Common.PTZSpeed speed = new Mictlanix.DotNet.Onvif.Common.PTZSpeed
                {
                    Zoom = new Mictlanix.DotNet.Onvif.Common.Vector1D { x = 1f },
                    PanTilt = new Mictlanix.DotNet.Onvif.Common.Vector2D { x = 1f, y = 1f }
                };

                await ptzClient.GotoPresetAsync(profileToken, presetToken, speed).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GoToPresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Deletes one preset of a profile; the device identifies it by presetToken, the token
        /// GetPresetsAsync and SetPresetAsync return.
        /// </summary>
        public async Task<FailableReturn<bool>> RemovePresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();
            try
            {
                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Ptz.PTZClient ptzClient = await OnvifClientFactory.CreatePTZClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                await ptzClient.RemovePresetAsync(profileToken, presetToken).WaitWithBudgetAsync(budget);
                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.RemovePresetAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Collects raw, unconverted responses from many device and media queries into one
        /// dictionary keyed by query name, running the queries in parallel. A failed query leaves
        /// its exception text under the name with "_Error" appended, and a failed client creation
        /// is recorded under DeviceClient_Error or MediaClient_Error with that client's queries
        /// skipped. Errors travel only inside the dictionary; the returned exception list stays
        /// empty.
        /// </summary>
        public async Task<FailableReturn<Dictionary<string, object>>> GatherAllRawInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var rawData = new Dictionary<string, object>();
            var exceptions = new List<Exception>();
            // Built before any try block, so a null device throws out of this method instead of
            // being returned as a failed result.
            string deviceAddress = $"{device.IPAddress}:{device.Port}";
            // One budget is shared by both client creations and by every query started below.
            TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
            // Every task started by RunAndRecord is added here so the method can wait for all of
            // them before returning.
            var tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();

            // Starts func on the thread pool and adds the task to the list; the task stores either
            // the result or the exception text under methodName, so no query failure escapes it.
            void RunAndRecord(string methodName, Func<System.Threading.Tasks.Task<object>> func)
            {
                tasks.Add(System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        var result = await func().WaitWithBudgetAsync(budget);
                        // Written under the lock because queries finish concurrently and
                        // Dictionary is not built for concurrent writes.
                        using (LockHelper.Enter(rawData, true, null)) { rawData[methodName] = result; }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        // The error key is distinct from the success key, for example
                        // "GetHostname_Error", so a reader checks for both forms of each name.
                        using (LockHelper.Enter(rawData, true, null)) { rawData[methodName + "_Error"] = ex.ToString(); }
                    }
                }));
            }

            try
            {
                // If this creation fails, the catch below runs before any device query has been
                // queued, so none of the twelve device queries starts.
                var deviceClient = await OnvifClientFactory.CreateDeviceClientAsync(deviceAddress, credentials.Username, credentials.Password).WaitWithBudgetAsync(budget);
                RunAndRecord("GetDeviceInformation", async () => await deviceClient.GetDeviceInformationAsync(new Mictlanix.DotNet.Onvif.Device.GetDeviceInformationRequest()));
                // The true argument asks the device to include each service's capabilities in the
                // reply.
                RunAndRecord("GetServices", async () => await deviceClient.GetServicesAsync(true));
                RunAndRecord("GetSystemDateAndTime", async () => await deviceClient.GetSystemDateAndTimeAsync());
                // CapabilityCategory.All requests every capability category in one call.
                RunAndRecord("GetCapabilities", async () => await deviceClient.GetCapabilitiesAsync(new Mictlanix.DotNet.Onvif.Common.CapabilityCategory[] { Mictlanix.DotNet.Onvif.Common.CapabilityCategory.All }));
                RunAndRecord("GetScopes", async () => await deviceClient.GetScopesAsync());
                RunAndRecord("GetDiscoveryMode", async () => await deviceClient.GetDiscoveryModeAsync());
                RunAndRecord("GetHostname", async () => await deviceClient.GetHostnameAsync());
                RunAndRecord("GetDNS", async () => await deviceClient.GetDNSAsync());
                RunAndRecord("GetNTP", async () => await deviceClient.GetNTPAsync());
                RunAndRecord("GetNetworkInterfaces", async () => await deviceClient.GetNetworkInterfacesAsync());
                RunAndRecord("GetNetworkProtocols", async () => await deviceClient.GetNetworkProtocolsAsync());
                RunAndRecord("GetNetworkDefaultGateway", async () => await deviceClient.GetNetworkDefaultGatewayAsync());
            }
            catch (Exception ex) { Logging.Debug(ex); rawData["DeviceClient_Error"] = ex.ToString(); }

            try
            {
                // Uses the same budget, so time spent on the device client and its started queries
                // counts against it too.
                var mediaClient = await OnvifClientFactory.CreateMediaClientAsync(deviceAddress, credentials.Username, credentials.Password).WaitWithBudgetAsync(budget);
                // The seven media queries run alongside any device queries already queued.
                RunAndRecord("GetProfiles", async () => await mediaClient.GetProfilesAsync());
                RunAndRecord("GetVideoSources", async () => await mediaClient.GetVideoSourcesAsync());
                RunAndRecord("GetAudioSources", async () => await mediaClient.GetAudioSourcesAsync());
                RunAndRecord("GetVideoEncoderConfigurations", async () => await mediaClient.GetVideoEncoderConfigurationsAsync());
                RunAndRecord("GetAudioEncoderConfigurations", async () => await mediaClient.GetAudioEncoderConfigurationsAsync());
                RunAndRecord("GetVideoSourceConfigurations", async () => await mediaClient.GetVideoSourceConfigurationsAsync());
                RunAndRecord("GetAudioSourceConfigurations", async () => await mediaClient.GetAudioSourceConfigurationsAsync());
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                // Taken under the lock because device queries started above may already be writing
                // to rawData.
                using (LockHelper.Enter(rawData, true, null)) { rawData["MediaClient_Error"] = ex.ToString(); }
            }

            // Each task catches its own exceptions, so this wait does not fault because of a
            // failed query and returns once every query has finished.
            await System.Threading.Tasks.Task.WhenAll(tasks);
            return new FailableReturn<Dictionary<string, object>>(rawData, exceptions);
        }

        /// <summary>
        /// Reads the IR cut filter setting of a video source and maps ON, OFF and AUTO to
        /// NightMode.On, Off and Auto; a device that reports no such setting gives NotSupported.
        /// </summary>
        public async Task<FailableReturn<NightMode>> GetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetNightModeAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    // Every failure path, validation included, reports NotSupported, so the value
                    // alone cannot tell a failure from a device without the setting; the exception
                    // list can.
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }

                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetNightModeAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }

                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await OnvifClientFactory.CreateImagingClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                Mictlanix.DotNet.Onvif.Common.ImagingSettings20 settings = await imagingClient.GetImagingSettingsAsync(
                    videoSourceToken).WaitWithBudgetAsync(budget);

                // IrCutFilterSpecified tells whether the device sent the IR cut filter element at
                // all; when it did not, NotSupported is returned with an empty exception list as a
                // normal answer, not an error.
                if (settings is null || !settings.IrCutFilterSpecified)
                {
                    Logging.Debug("MictlanixOnvifWrapper.GetNightModeAsync: IrCutFilter not specified");
                    return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
                }

                // Any mode value other than the three listed also maps to NotSupported.
                NightMode mode = settings.IrCutFilter switch
                {
                    Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.ON => NightMode.On,
                    Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.OFF => NightMode.Off,
                    Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.AUTO => NightMode.Auto,
                    _ => NightMode.NotSupported
                };

                return new FailableReturn<NightMode>(mode, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.GetNightModeAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
            }
        }

        /// <summary>
        /// Sets the IR cut filter by reading the current imaging settings, changing only that field
        /// and writing the whole object back, so the other settings are sent again as they were
        /// read.
        /// </summary>
        public async Task<FailableReturn<bool>> SetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, NightMode mode, Seconds timeoutInSeconds)
        {
            List<Exception> exceptions = new List<Exception>();

            try
            {
                if (device?.IPAddress is null || device?.Port is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.SetNightModeAsync: Device IP or Port is null");
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    Logging.Debug("MictlanixOnvifWrapper.SetNightModeAsync: Invalid credentials");
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
                Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient = await OnvifClientFactory.CreateImagingClientAsync(
                    $"{device.IPAddress}:{device.Port}",
                    credentials.Username,
                    credentials.Password).WaitWithBudgetAsync(budget);

                // Read first so the write below carries the device's current values for every
                // other imaging setting.
                Mictlanix.DotNet.Onvif.Common.ImagingSettings20 currentSettings = await imagingClient.GetImagingSettingsAsync(
                    videoSourceToken).WaitWithBudgetAsync(budget);

                if (currentSettings is null)
                {
                    Logging.Debug("MictlanixOnvifWrapper.SetNightModeAsync: Failed to get current settings");
                    exceptions.Add(new InvalidOperationException("Failed to get current settings"));
                    return new FailableReturn<bool>(false, exceptions);
                }

                // Any mode other than On, Off or Auto, NotSupported included, is written as AUTO.
                currentSettings.IrCutFilter = mode switch
                {
                    NightMode.On => Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.ON,
                    NightMode.Off => Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.OFF,
                    NightMode.Auto => Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.AUTO,
                    _ => Mictlanix.DotNet.Onvif.Common.IrCutFilterMode.AUTO
                };
                // Without this flag the XmlSerializer convention would leave the IR cut filter out
                // of the request, and the device would not receive the change.
                currentSettings.IrCutFilterSpecified = true;

                // The trailing true is the ONVIF ForcePersistence flag, asking the device to keep
                // the change; EnsureManualFocusAsync passes false instead.
                await imagingClient.SetImagingSettingsAsync(
                    videoSourceToken,
                    currentSettings,
                    true).WaitWithBudgetAsync(budget);

                return new FailableReturn<bool>(true, new System.Collections.Generic.List<System.Exception>());
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"MictlanixOnvifWrapper.SetNightModeAsync failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<bool>(false, exceptions);
            }
        }

        /// <summary>
        /// Validates device and credentials the same way the public methods do, but throws
        /// ArgumentException instead of returning; each caller's general catch turns that into a
        /// failed result. Its budget covers only the client creation.
        /// </summary>
        private static async Task<Mictlanix.DotNet.Onvif.Imaging.ImagingClient> CreateImagingClientAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            if (device?.IPAddress is null || device?.Port is null)
            {
                throw new ArgumentException("Device IP or Port is null");
            }

            if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
            {
                throw new ArgumentException("Invalid credentials");
            }

            TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
            return await OnvifClientFactory.CreateImagingClientAsync(
                $"{device.IPAddress}:{device.Port}",
                credentials.Username,
                credentials.Password).WaitWithBudgetAsync(budget);
        }

        /// <summary>
        /// Makes sure the source is in manual focus mode before a focus move. It reads the current
        /// imaging settings, returns without writing when the mode is already MANUAL, and otherwise
        /// sets MANUAL and writes the settings back. A null settings response throws
        /// InvalidOperationException, which the calling method returns as false.
        /// </summary>
        private static async Task EnsureManualFocusAsync(Mictlanix.DotNet.Onvif.Imaging.ImagingClient imagingClient, string videoSourceToken, TimeoutBudget budget)
        {
            // Uses the caller's budget, so this read and the possible write count against the same
            // budget as the focus move that follows.
            Mictlanix.DotNet.Onvif.Common.ImagingSettings20 settings = await imagingClient.GetImagingSettingsAsync(videoSourceToken).WaitWithBudgetAsync(budget);
            if (settings is null)
            {
                throw new InvalidOperationException("Failed to get current imaging settings");
            }

            // Attaches an empty focus configuration when the device sent none, so the mode check
            // and assignment below have an object to work on.
            settings.Focus ??= new Mictlanix.DotNet.Onvif.Common.FocusConfiguration20();
            if (settings.Focus.AutoFocusMode == Mictlanix.DotNet.Onvif.Common.AutoFocusMode.MANUAL)
            {
                // Skipping the write when focus is already manual saves one round trip on every
                // focus move after the first.
                return;
            }

            settings.Focus.AutoFocusMode = Mictlanix.DotNet.Onvif.Common.AutoFocusMode.MANUAL;
            // The whole settings object read above goes back with only the focus mode changed, and
            // false leaves ForcePersistence off.
            await imagingClient.SetImagingSettingsAsync(videoSourceToken, settings, false).WaitWithBudgetAsync(budget);
        }
    }
}
