using SharpOnvifClient;
using SharpOnvifCommon.Onvif;

namespace EvvaZa.Core
{
    /// <summary>
    /// Implements the camera wrapper on top of SharpOnvifClient's SimpleOnvifClient. Like the other
    /// wrappers, every call catches its own exceptions and returns them inside a FailableReturn
    /// together with a fallback value (false, null, an empty list or NightMode.NotSupported).
    /// </summary>
    public class SharpOnvifWrapper : IOnvifLibraryWrapper
    {
        public OnvifLibraryType LibraryType => OnvifLibraryType.SharpOnvif;

        /// <summary>
        /// Runs one call on a client for the device's service address (or the standard path on its
        /// IP and port), cancelled when the timeout runs out.
        /// </summary>
        private static async Task<FailableReturn<T>> RunAsync<T>(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds, T fallback,
            Func<SimpleOnvifClient, CancellationToken, Task<T>> call, [System.Runtime.CompilerServices.CallerMemberName] string operation = "")
        {
            var exceptions = new List<Exception>();
            try
            {
                if (device?.IPAddress == null || device?.Port == null)
                {
                    exceptions.Add(new ArgumentException("Device IP or Port is null"));
                    return new FailableReturn<T>(fallback, exceptions);
                }
                if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
                {
                    exceptions.Add(new ArgumentException("Invalid credentials"));
                    return new FailableReturn<T>(fallback, exceptions);
                }

                var address = !string.IsNullOrWhiteSpace(device.OnvifServiceAddress)
                    ? device.OnvifServiceAddress
                    : $"http://{device.IPAddress}:{device.Port}/onvif/device_service";
                using var client = new SimpleOnvifClient(address, credentials.Username, credentials.Password);
                using var cts = new CancellationTokenSource(new TimeoutBudget(timeoutInSeconds).GetRemainingTimeSpan());
                var result = await call(client, cts.Token).ConfigureAwait(false);
                return new FailableReturn<T>(result, exceptions);
            }
            catch (Exception ex)
            {
                ex.Debug();
                Logging.Debug($"SharpOnvifWrapper.{operation} failed: {ex}");
                exceptions.Add(ex);
                return new FailableReturn<T>(fallback, exceptions);
            }
        }

        public Task<FailableReturn<bool>> TestConnectionAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) => await client.GetDeviceInformationAsync(ct) != null);

        public Task<FailableReturn<OnvifDeviceInfo>> GetDeviceInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) =>
            RunAsync<OnvifDeviceInfo>(device, credentials, timeoutInSeconds, null, async (client, ct) =>
            {
                var info = await client.GetDeviceInformationAsync(ct);
                return new OnvifDeviceInfo
                {
                    Manufacturer = info.Manufacturer,
                    Model = info.Model,
                    FirmwareVersion = info.FirmwareVersion,
                    SerialNumber = info.SerialNumber,
                    HardwareId = info.HardwareId
                };
            });

        public Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, Enumerable.Empty<OnvifProfile>(), async (client, ct) =>
                (await client.GetProfilesAsync(ct)).Profiles?.Select(p => new OnvifProfile
                {
                    Token = p.token,
                    VideoSourceToken = p.VideoSourceConfiguration?.SourceToken ?? string.Empty,
                    Name = p.Name,
                    Width = p.VideoEncoderConfiguration?.Resolution?.Width,
                    Height = p.VideoEncoderConfiguration?.Resolution?.Height,
                    FrameRateLimit = p.VideoEncoderConfiguration?.RateControl?.FrameRateLimit,
                    HasPtzConfiguration = p.PTZConfiguration != null
                }).ToList() ?? Enumerable.Empty<OnvifProfile>());

        public Task<FailableReturn<string?>> GetStreamUriAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) =>
            RunAsync<string?>(device, credentials, timeoutInSeconds, null, async (client, ct) => (await client.GetStreamUriAsync(profileToken, ct)).MediaUri?.Uri);

        public Task<FailableReturn<bool>> ContinuousMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, PtzDirection direction, float speed, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                var velocity = direction switch
                {
                    PtzDirection.ZoomIn => new PTZSpeed { Zoom = new Vector1D { x = speed } },
                    PtzDirection.ZoomOut => new PTZSpeed { Zoom = new Vector1D { x = -speed } },
                    _ => new PTZSpeed { PanTilt = new Vector2D { x = PanSign(direction) * speed, y = TiltSign(direction) * speed } },
                };
                await client.ContinuousMoveAsync(profileToken, velocity, ct);
                return true;
            });

        private static float PanSign(PtzDirection direction) => direction switch
        {
            PtzDirection.Left or PtzDirection.UpLeft or PtzDirection.DownLeft => -1f,
            PtzDirection.Right or PtzDirection.UpRight or PtzDirection.DownRight => 1f,
            _ => 0f,
        };

        private static float TiltSign(PtzDirection direction) => direction switch
        {
            PtzDirection.Up or PtzDirection.UpLeft or PtzDirection.UpRight => 1f,
            PtzDirection.Down or PtzDirection.DownLeft or PtzDirection.DownRight => -1f,
            _ => 0f,
        };

        /// <summary>A NaN zoom leaves the zoom axis out.</summary>
        private static PTZVector Vector(float pan, float tilt, float zoom) =>
            new() { PanTilt = new Vector2D { x = pan, y = tilt }, Zoom = float.IsNaN(zoom) ? null : new Vector1D { x = zoom } };

        public Task<FailableReturn<bool>> RelativeMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, float speed, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                var speedVector = new PTZSpeed { PanTilt = new Vector2D { x = speed, y = speed }, Zoom = float.IsNaN(zoom) ? null : new Vector1D { x = speed } };
                await client.RelativeMoveAsync(profileToken, Vector(pan, tilt, zoom), speedVector, ct);
                return true;
            });

        public Task<FailableReturn<bool>> AbsoluteMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await client.AbsoluteMoveAsync(profileToken, Vector(pan, tilt, zoom), null, ct);
                return true;
            });

        public Task<FailableReturn<bool>> StopAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await client.StopAsync(profileToken, ct);
                return true;
            });

        public Task<FailableReturn<bool>> IsFocusSupportedAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                var options = (await client.GetMoveOptionsAsync(videoSourceToken, ct)).MoveOptions;
                return options?.Continuous != null || options?.Relative != null || options?.Absolute != null;
            });

        /// <summary>Focus moves need manual focus, so auto focus is switched off first.</summary>
        private static async Task EnsureManualFocusAsync(SimpleOnvifClient client, string videoSourceToken, CancellationToken ct)
        {
            var settings = (await client.GetImagingSettingsAsync(videoSourceToken, ct)).ImagingSettings
                ?? throw new InvalidOperationException("Failed to get current imaging settings");
            settings.Focus ??= new FocusConfiguration20();
            if (settings.Focus.AutoFocusMode == AutoFocusMode.MANUAL)
            {
                return;
            }
            settings.Focus.AutoFocusMode = AutoFocusMode.MANUAL;
            await client.SetImagingSettingsAsync(videoSourceToken, settings, ct);
        }

        public Task<FailableReturn<bool>> ContinuousFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float speed, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await EnsureManualFocusAsync(client, videoSourceToken, ct);
                var signedSpeed = direction == FocusDirection.Far ? Math.Abs(speed) : -Math.Abs(speed);
                await client.MoveFocusAsync(videoSourceToken, new FocusMove { Continuous = new ContinuousFocus { Speed = signedSpeed } }, ct);
                return true;
            });

        public Task<FailableReturn<bool>> RelativeFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float distance, float speed, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await EnsureManualFocusAsync(client, videoSourceToken, ct);
                var signedDistance = direction == FocusDirection.Far ? Math.Abs(distance) : -Math.Abs(distance);
                await client.MoveFocusAsync(videoSourceToken, new FocusMove { Relative = new RelativeFocus { Distance = signedDistance, Speed = Math.Abs(speed), SpeedSpecified = true } }, ct);
                return true;
            });

        public Task<FailableReturn<bool>> StopFocusAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await client.StopFocusAsync(videoSourceToken, ct);
                return true;
            });

        public Task<FailableReturn<IEnumerable<OnvifPreset>>> GetPresetsAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, Enumerable.Empty<OnvifPreset>(), async (client, ct) =>
                (await client.GetPresetsAsync(profileToken, ct)).Preset?.Select(p => new OnvifPreset
                {
                    Token = p.token ?? string.Empty,
                    Name = p.Name ?? p.token ?? "Unknown"
                }).ToList() ?? Enumerable.Empty<OnvifPreset>());

        public Task<FailableReturn<string?>> SetPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetName, string? presetToken, Seconds timeoutInSeconds) =>
            RunAsync<string?>(device, credentials, timeoutInSeconds, null, async (client, ct) => (await client.SetPresetAsync(profileToken, presetName, presetToken, ct)).PresetToken);

        public Task<FailableReturn<bool>> GoToPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await client.GotoPresetAsync(profileToken, presetToken, ct);
                return true;
            });

        public Task<FailableReturn<bool>> RemovePresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                await client.RemovePresetAsync(profileToken, presetToken, ct);
                return true;
            });

        /// <summary>
        /// The device information, the profiles and each profile's stream URI; a failed part is
        /// recorded under its name with "_Error" and the rest is still gathered.
        /// </summary>
        public async Task<FailableReturn<Dictionary<string, object?>>> GatherAllRawInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var rawData = new Dictionary<string, object?>();
            return await RunAsync(device, credentials, timeoutInSeconds, rawData, async (client, ct) =>
            {
                async Task Store(string name, Func<Task<object?>> read)
                {
                    try
                    {
                        rawData[name] = await read();
                    }
                    catch (Exception ex)
                    {
                        ex.Debug();
                        rawData[name + "_Error"] = ex.ToString();
                    }
                }

                await Store("GetDeviceInformation", async () => await client.GetDeviceInformationAsync(ct));
                var profiles = (await client.GetProfilesAsync(ct)).Profiles ?? [];
                rawData["GetProfiles"] = profiles;
                foreach (var profile in profiles)
                {
                    await Store($"GetStreamUri_{profile.token}", async () => (await client.GetStreamUriAsync(profile.token, ct)).MediaUri?.Uri);
                }
                return rawData;
            });
        }

        public Task<FailableReturn<NightMode>> GetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, NightMode.NotSupported, async (client, ct) =>
            {
                var settings = (await client.GetImagingSettingsAsync(videoSourceToken, ct)).ImagingSettings;
                if (settings == null || !settings.IrCutFilterSpecified)
                {
                    return NightMode.NotSupported;
                }
                return settings.IrCutFilter switch
                {
                    IrCutFilterMode.ON => NightMode.On,
                    IrCutFilterMode.OFF => NightMode.Off,
                    IrCutFilterMode.AUTO => NightMode.Auto,
                    _ => NightMode.NotSupported
                };
            });

        public Task<FailableReturn<bool>> SetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, NightMode mode, Seconds timeoutInSeconds) =>
            RunAsync(device, credentials, timeoutInSeconds, false, async (client, ct) =>
            {
                var settings = (await client.GetImagingSettingsAsync(videoSourceToken, ct)).ImagingSettings;
                if (settings == null)
                {
                    return false;
                }
                settings.IrCutFilter = mode switch
                {
                    NightMode.On => IrCutFilterMode.ON,
                    NightMode.Off => IrCutFilterMode.OFF,
                    _ => IrCutFilterMode.AUTO
                };
                settings.IrCutFilterSpecified = true;
                await client.SetImagingSettingsAsync(videoSourceToken, settings, ct);
                return true;
            });
    }
}
