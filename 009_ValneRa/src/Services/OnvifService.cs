/*
 * Discovers ONVIF cameras on the network, connects to a chosen one with credentials, and reads and
 * writes its video encoder, audio encoder and imaging settings through view models. DiscoverAsync
 * fills the Devices collection, GetCameraInfoAsync stores a connected client and a loggedIn flag
 * on a CameraInfo, and each Get/Apply settings method needs that stored client before it will run.
 * The settings methods create short-lived Media, Media2 or Imaging clients on top of the stored
 * connection and dispose them when done. Apply methods clamp values to ranges that the matching
 * Get method loaded into the view model, so a Get should run before its Apply.
 */
using SolriRex.Onvif;
using SolriRex.Onvif.Discovery;
using SolriRex.Onvif.Imaging;
using SolriRex.Onvif.Media;
using SolriRex.Onvif.Media2;
using ValneRa.Models;
using ValneRa.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ValneRa.Services
{
    public class OnvifService
    {
        /// <summary>
        /// How long a discovery run waits for replies; it is fixed when the service is constructed.
        /// </summary>
        private readonly TimeSpan _timeout;

        /// <summary>
        /// Discovered cameras, rebuilt on each discovery run; DiscoverAsync changes it only through
        /// the WPF application dispatcher.
        /// </summary>
        public ObservableCollection<CameraInfo> Devices { get; } = new();

        public OnvifService(TimeSpan? discoveryTimeout = null)
        {
            // With no timeout given, discovery waits one second.
            _timeout = discoveryTimeout ?? TimeSpan.FromSeconds(1);
        }

        /// <summary>
        /// Clears the list, runs one discovery round and adds a CameraInfo for each responding
        /// device; on no replies the list is left empty.
        /// </summary>
        public async Task DiscoverAsync()
        {
            // The old entries are removed on the UI thread before the network wait, so the list is
            // empty during discovery rather than showing stale cameras.
            System.Windows.Application.Current.Dispatcher.Invoke(Devices.Clear);

            var discovery = new DiscoveryController2(_timeout);
            var devices = await discovery.RunDiscovery();

            if (devices == null || !devices.Any())
                return;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Names follow reply order, so the first device becomes "Camera 1" and the third
                // "Camera 3"; the names can change between runs if devices answer in a different
                // order.
                int deviceCounter = 0;
                foreach (var device in devices)
                {
                    deviceCounter++;
                    // Only the first advertised service address becomes DeviceUri; First throws on
                    // an empty address list and the Uri constructor throws on a malformed one,
                    // ending the loop for the remaining devices.
                    Devices.Add(new CameraInfo
                    {
                        Name = $"Camera {deviceCounter}",
                        DeviceUri = new Uri(device.ServiceAddresses.First()),
                        Address = device.EndPointAddress
                    });
                }
            });
        }

        /// <summary>
        /// Connects to a discovered camera, fills its identity fields and resolves an RTSP URL from
        /// its first media profile, leaving the new client on the CameraInfo for the settings
        /// methods to reuse.
        /// </summary>
        public async Task GetCameraInfoAsync(
            CameraInfo device,
            string username,
            string password,
            string clientCredentialType = "Basic")
        {
            try
            {
                // Only scheme, host and port are taken from DeviceUri, so any path in the
                // discovered address is not passed into these options. Enum.Parse is
                // case-sensitive and throws on an unknown credential type name; because this runs
                // before the old client is released, a bad name leaves the previous connection in
                // place.
                var config = new OnvifClientOptions()
                {
                    Scheme = device.DeviceUri.Scheme,
                    Host = device.DeviceUri.Host,
                    Port = device.DeviceUri.Port,
                    ClientCredentialType = Enum.Parse<HttpClientCredentialType>(clientCredentialType)
                };

                // With credential type None the username and password are not set on the options
                // at all.
                if (config.ClientCredentialType != HttpClientCredentialType.None)
                {
                    config.UserName = username;
                    config.Password = password;
                }

                // The previous client for this camera is released before it is replaced, so
                // calling this again does not leave the old connection open. The device counts as
                // logged out until the new connection succeeds.
                device.client?.Dispose();
                device.client = null;
                device.loggedIn = false;

                var onvifClient = new OnvifClient(config);
                await onvifClient.ConnectAsync();

                device.Manufacturer = onvifClient.DeviceInformation.Manufacturer;
                device.SerialNumber = onvifClient.DeviceInformation.SerialNumber;
                device.FirmwareVersion = onvifClient.DeviceInformation.FirmwareVersion;
                device.HardwareId = onvifClient.DeviceInformation.HardwareId;
                device.Model = onvifClient.DeviceInformation.Model;
                // The device is marked connected and given the client before the stream URI
                // lookup, so a failure in the profile or URI call still leaves a usable connection
                // with identity fields filled but RtspUrl unchanged.
                device.loggedIn = true;
                device.client = onvifClient;

                using var mediaClient = new MediaClient(onvifClient);
                var profiles = await mediaClient.GetProfilesAsync();
                // First throws if the camera reports no profiles.
                var firstProfile = profiles.Profiles.First();
                device.RtspUrl = await mediaClient.QuickOnvif_GetStreamUriAsync(firstProfile.token, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Video Settings

        /// <summary>
        /// Loads the first Media2 profile's video encoder configuration and its allowed options
        /// into the view model, replacing the lists and setting the current values and ranges.
        /// </summary>
        public async Task GetVideoSettingsAsync(CameraInfo device, VideoSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            // Create Media2 client for modern settings (H.264/H.265/profiles)
            var media2Client = new Media2Client(device.client);
            try
            {
                // Both this method and ApplyVideoSettingsAsync work on the first profile and its
                // first encoder configuration, so what is shown and what is written refer to the
                // same configuration.
                var profilesResponse = await media2Client.GetProfilesAsync(null, null);
                var profile = profilesResponse.Profiles.First();

                var configsResponse = await media2Client.GetVideoEncoderConfigurationsAsync(null, profile.token);
                var current = configsResponse.Configurations.First();

                var optionsResponse = await media2Client.GetVideoEncoderConfigurationOptionsAsync(null, profile.token);
                // A missing options array is treated as empty, which leaves the encoding list
                // empty and skips all range setup below.
                var options = optionsResponse.Options ?? Array.Empty<VideoEncoder2ConfigurationOptions>();

                // Clear for fresh bind
                vm.Encodings.Clear(); vm.Resolutions.Clear(); vm.FrameRates.Clear(); vm.Bitrates.Clear();
                vm.Qualities.Clear(); vm.GovLengths.Clear(); vm.EncodingIntervals.Clear(); vm.EncodingOptions.Clear();

                foreach (var opt in options)
                {
                    if (!string.IsNullOrWhiteSpace(opt.Encoding))
                    {
                        vm.Encodings.Add(opt.Encoding);
                        // Options are keyed by encoding name; if a camera reports the same
                        // encoding twice, the later entry wins in the dictionary while the list
                        // shows the name twice.
                        vm.EncodingOptions[opt.Encoding] = opt;
                    }
                }

                // Resolution is held as "WxH" text, e.g. 1920 by 1080 becomes "1920x1080", which
                // ApplyVideoSettingsAsync later splits on 'x'.
                vm.Resolution = $"{current.Resolution.Width}x{current.Resolution.Height}";
                vm.FrameRate = (int)current.RateControl.FrameRateLimit;
                vm.Bitrate = current.RateControl.BitrateLimit;
                vm.Quality = (int)current.Quality;
                vm.GovLength = current.GovLength;
                vm.CurrentProfile = current.Profile;

                // Ranges come only from the options for the encoding currently in use; if that
                // encoding has no entry, the resolution list stays empty and every min/max keeps
                // whatever value it had before this call.
                if (vm.EncodingOptions.TryGetValue(current.Encoding, out var encOpt))
                {
                    // Resolutions
                    if (encOpt.ResolutionsAvailable != null)
                    {
                        foreach (var res in encOpt.ResolutionsAvailable)
                            vm.Resolutions.Add($"{res.Width}x{res.Height}");
                    }

                    // Bitrate range
                    if (encOpt.BitrateRange != null)
                    {
                        vm.BitrateMin = encOpt.BitrateRange.Min;
                        vm.BitrateMax = encOpt.BitrateRange.Max;
                        // The bitrate step is a fixed value rather than one read from the camera's
                        // options.
                        vm.BitrateStep = 128;
                    }

                    // Frame rates
                    if (encOpt.FrameRatesSupported != null && encOpt.FrameRatesSupported.Length > 0)
                    {
                        // Supported frame rates are a list, so only its lowest and highest entries
                        // become the slider range; e.g. {5, 15, 25, 30} gives 5 to 30 with step 1,
                        // which also allows values not in the list.
                        vm.FrameRateMin = (int)encOpt.FrameRatesSupported.Min();
                        vm.FrameRateMax = (int)encOpt.FrameRatesSupported.Max();
                        vm.FrameRateStep = 1;
                    }

                    // GOV range
                    if (encOpt.GovLengthRange != null && encOpt.GovLengthRange.Length > 0)
                    {
                        vm.GovLengthMin = encOpt.GovLengthRange.Min();
                        vm.GovLengthMax = encOpt.GovLengthRange.Max();
                        vm.GovLengthStep = 1;
                    }

                    // Quality
                    if (encOpt.QualityRange != null)
                    {
                        vm.QualityMin = (int)encOpt.QualityRange.Min;
                        vm.QualityMax = (int)encOpt.QualityRange.Max;
                        vm.QualityStep = 1;
                    }
                }

                // Select default encoding after lists are filled
                vm.SelectedEncoding = current.Encoding;
                // The snapshot is taken only after every list, range and value has been loaded, so
                // it reflects the camera's state as read.
                vm.TakeSnapshot();
            }
            finally
            {
                (media2Client as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Writes the view model's video values back to the camera by re-reading the current
        /// encoder configuration and overwriting only the fields set here; other fields are sent
        /// back as the camera reported them.
        /// </summary>
        public async Task ApplyVideoSettingsAsync(CameraInfo device, VideoSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            var media2Client = new Media2Client(device.client);
            try
            {
                var profiles = await media2Client.GetProfilesAsync(null, null);
                var profile = profiles.Profiles.First();

                var configsResponse = await media2Client.GetVideoEncoderConfigurationsAsync(null, profile.token);
                var current = configsResponse.Configurations.First();

                // An unparsable resolution such as "1920" or "axb" keeps the camera's current
                // resolution instead of failing; "1280x720" yields width 1280 and height 720.
                if (!string.IsNullOrWhiteSpace(vm.Resolution))
                {
                    var parts = vm.Resolution.Split('x');
                    if (parts.Length == 2 &&
                        int.TryParse(parts[0], out var w) &&
                        int.TryParse(parts[1], out var h))
                    {
                        current.Resolution = new VideoResolution2 { Width = w, Height = h };
                    }
                }

                current.RateControl = current.RateControl ?? new VideoRateControl2();
                // Values are clamped to ranges loaded by GetVideoSettingsAsync, e.g. a frame rate
                // of 60 with range 1 to 30 is sent as 30; Math.Clamp throws if a min is greater
                // than its max.
                current.RateControl.FrameRateLimit = Math.Clamp(vm.FrameRate, vm.FrameRateMin, vm.FrameRateMax);
                current.RateControl.BitrateLimit = Math.Clamp(vm.Bitrate, vm.BitrateMin, vm.BitrateMax);
                current.Quality = Math.Clamp(vm.Quality, vm.QualityMin, vm.QualityMax);
                current.Encoding = vm.SelectedEncoding;

                // GOV length is only written when both range ends are positive, i.e. once the
                // camera's options supplied a GOV range.
                if (vm.GovLengthMin > 0 && vm.GovLengthMax > 0)
                {
                    current.GovLength = Math.Clamp(vm.GovLength, vm.GovLengthMin, vm.GovLengthMax);
                    current.GovLengthSpecified = true;
                }

                if (!string.IsNullOrEmpty(vm.CurrentProfile))
                    current.Profile = vm.CurrentProfile;

                current.GuaranteedFrameRate = vm.GuaranteedFrameRateSupported;
                // Setting the Specified flag makes the guaranteed frame rate value part of the
                // request even when it is false.
                current.GuaranteedFrameRateSpecified = true;

                await media2Client.SetVideoEncoderConfigurationAsync(current);
                // The snapshot is refreshed only after the camera accepted the new configuration;
                // a failed set leaves the earlier snapshot.
                vm.TakeSnapshot();
            }
            finally
            {
                (media2Client as IDisposable)?.Dispose();
            }
        }

        #endregion

        #region Audio Settings

        /// <summary>
        /// Loads the first media profile's audio encoder settings and the encodings the camera
        /// offers, keeping the raw options for later validation.
        /// </summary>
        public async Task GetAudioSettingsAsync(CameraInfo device, AudioSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            var mediaClient = new MediaClient(device.client);
            try
            {
                var profiles = await mediaClient.GetProfilesAsync();
                var profile = profiles.Profiles.First();
                var current = profile.AudioEncoderConfiguration;

                var options = await mediaClient.GetAudioEncoderConfigurationOptionsAsync(current.token, profile.token);

                vm.Encodings.Clear();
                vm.SampleRates.Clear();
                // RawOptions is what ApplyAudioSettingsAsync checks the chosen encoding, sample
                // rate and bitrate against, so Apply depends on this call having run first.
                vm.RawOptions = options.Options;

                foreach (var option in options.Options)
                {
                    // Encodings are shown as enum names, which ApplyAudioSettingsAsync parses back
                    // with Enum.TryParse.
                    vm.Encodings.Add(option.Encoding.ToString());
                }

                vm.Bitrate = current.Bitrate;
                vm.SampleRate = current.SampleRate;
                vm.Encoding = current.Encoding.ToString();

                vm.TakeSnapshot();
            }
            finally
            {
                (mediaClient as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Validates the chosen audio values against the stored options, picks the nearest
        /// supported bitrate, writes the configuration to the first profile and updates the view
        /// model with the bitrate actually sent.
        /// </summary>
        public async Task ApplyAudioSettingsAsync(CameraInfo device, AudioSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            var mediaClient = new MediaClient(device.client);
            try
            {
                var profiles = await mediaClient.GetProfilesAsync();
                var profile = profiles.Profiles.First();
                var current = profile.AudioEncoderConfiguration;

                // All checks run before anything is changed on the configuration, so a rejected
                // choice sends nothing to the camera.
                if (!Enum.TryParse<AudioEncoding>(vm.Encoding, out var encoding))
                    throw new InvalidOperationException("Invalid audio encoding.");

                var matchingOption = vm.RawOptions?.FirstOrDefault(o => o.Encoding == encoding);
                if (matchingOption == null)
                    throw new InvalidOperationException("Selected encoding is not supported.");

                // A null sample-rate list means the option imposes no restriction and any sample
                // rate is passed through.
                if (matchingOption.SampleRateList != null && !matchingOption.SampleRateList.Contains(vm.SampleRate))
                    throw new InvalidOperationException("Selected sample rate is not supported.");

                int supportedBitrate = vm.Bitrate;
                if (matchingOption.BitrateList != null && matchingOption.BitrateList.Length > 0)
                {
                    // The closest listed bitrate is chosen: with list {64, 128} and a request of
                    // 100 the distances are 36 and 28, so 128 is used; OrderBy is stable, so on a
                    // tie such as 96 the earlier entry, 64, wins.
                    supportedBitrate = matchingOption.BitrateList
                        .OrderBy(b => Math.Abs(b - vm.Bitrate))
                        .First();
                }

                current.Encoding = encoding;
                current.SampleRate = vm.SampleRate;
                current.Bitrate = supportedBitrate;

                await mediaClient.SetAudioEncoderConfigurationAsync(current, true);

                // Writing the chosen bitrate back keeps the view model and snapshot equal to what
                // was sent, not to what the user typed.
                vm.Bitrate = supportedBitrate;
                vm.TakeSnapshot();
            }
            finally
            {
                (mediaClient as IDisposable)?.Dispose();
            }
        }

        #endregion

        #region Image settings

        /// <summary>
        /// Reads the imaging ranges and current brightness, contrast, saturation and sharpness for
        /// the first video source into the view model.
        /// </summary>
        public async Task GetImageSettingsAsync(CameraInfo device, ImageSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            var mediaClient = new MediaClient(device.client);
            try
            {
                var imagingClient = new SolriRex.Onvif.Imaging.ImagingPortClient(device.client);
                try
                {
                    var sources = await mediaClient.GetVideoSourcesAsync();
                    var source = sources.VideoSources.First();

                    // Options and current values are requested for the same source token, so
                    // ranges and values refer to one sensor.
                    var options = await imagingClient.GetOptionsAsync(source.token);

                    // Min/Max
                    if (options.Brightness != null)
                    {
                        vm.BrightnessMin = options.Brightness.Min;
                        vm.BrightnessMax = options.Brightness.Max;
                    }
                    if (options.Contrast != null)
                    {
                        vm.ContrastMin = options.Contrast.Min;
                        vm.ContrastMax = options.Contrast.Max;
                    }
                    if (options.ColorSaturation != null)
                    {
                        vm.SaturationMin = options.ColorSaturation.Min;
                        vm.SaturationMax = options.ColorSaturation.Max;
                    }
                    if (options.Sharpness != null)
                    {
                        vm.SharpnessMin = options.Sharpness.Min;
                        vm.SharpnessMax = options.Sharpness.Max;
                    }

                    var current = await imagingClient.GetImagingSettingsAsync(source.token);
                    vm.Brightness = current.Brightness;
                    vm.Contrast = current.Contrast;
                    vm.Saturation = current.ColorSaturation;
                    vm.Sharpness = current.Sharpness;

                    vm.TakeSnapshot();
                }
                finally
                {
                    (imagingClient as IDisposable)?.Dispose();
                }
            }
            finally
            {
                (mediaClient as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Writes the four imaging values to the first video source after re-reading its current
        /// settings, so fields other than these four are sent back unchanged.
        /// </summary>
        public async Task ApplyImageSettingsAsync(CameraInfo device, ImageSettingsViewModel vm)
        {
            if (device.client == null || !device.loggedIn)
                throw new InvalidOperationException("Camera not connected.");

            var mediaClient = new MediaClient(device.client);
            try
            {
                var imagingClient = new SolriRex.Onvif.Imaging.ImagingPortClient(device.client);
                try
                {
                    var sources = await mediaClient.GetVideoSourcesAsync();
                    var source = sources.VideoSources.First();

                    // Set current
                    var current = await imagingClient.GetImagingSettingsAsync(source.token);
                    // Each value is clamped to the range loaded by GetImageSettingsAsync, e.g.
                    // brightness 150 with range 0 to 100 is sent as 100.
                    current.Brightness = Math.Clamp(vm.Brightness, vm.BrightnessMin, vm.BrightnessMax);
                    current.Contrast = Math.Clamp(vm.Contrast, vm.ContrastMin, vm.ContrastMax);
                    current.ColorSaturation = Math.Clamp(vm.Saturation, vm.SaturationMin, vm.SaturationMax);
                    current.Sharpness = Math.Clamp(vm.Sharpness, vm.SharpnessMin, vm.SharpnessMax);

                    await imagingClient.SetImagingSettingsAsync(source.token, current, true);

                    vm.TakeSnapshot();
                }
                finally
                {
                    (imagingClient as IDisposable)?.Dispose();
                }
            }
            finally
            {
                (mediaClient as IDisposable)?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Releases the stored client and marks the device disconnected, after which every settings
        /// method rejects it until GetCameraInfoAsync connects again.
        /// </summary>
        public void DisconnectCamera(CameraInfo device)
        {
            try
            {
                device.client?.Dispose();
                device.client = null;
                device.loggedIn = false;
            }
            catch
            {
                // ignore
            }
        }
    }
}
