/*
 * Main window view model that ties ONVIF camera discovery, per-tab camera settings, RTMP push,
 * YouTube restreaming and overlay/PIP loading to one selected camera. Selecting a camera
 * subscribes to its change notifications, and the move of that camera into a connected state
 * triggers a delayed reload of the YouTube or overlay tab. Changing SelectedTabIndex hides the
 * overlay, weather and PIP components and then starts the matching Load method without awaiting
 * it. Each Load method disables its tab flag, raises IsBusyLocal while it talks to a service, and
 * re-enables the tab only on success. IsBusy merges this object's busy flag with the Overlay and
 * YouTubeStreaming children, whose IsBusy changes are forwarded.
 */
using CommunityToolkit.Mvvm.Input;
using ValneRa.Helpers;
using ValneRa.Models;
using ValneRa.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ValneRa.ViewModels
{
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Exposes the service's own collection rather than a copy, so DiscoverAsync clearing and
        /// refilling it is what bound views see.
        /// </summary>
        public ObservableCollection<CameraInfo> Cameras
            => _onvifService.Devices;

        /// <summary>
        /// Last connected-state result seen for the selected camera; HandleCameraState compares
        /// against it so reloads fire only on a not-ready to ready transition.
        /// </summary>
        private bool _wasCameraReady;
        private CameraInfo _selectedCamera;
        public CameraInfo SelectedCamera
        {
            get => _selectedCamera;
            // Unhooks the previous camera first so its later property changes can no longer
            // trigger HandleCameraState for the wrong selection.
            set
            {
                if (_selectedCamera == value)
                    return;

                if (_selectedCamera != null)
                {
                    _selectedCamera.PropertyChanged -= Camera_PropertyChanged;
                }

                _selectedCamera = value;
                // Resetting to false makes a camera that is already connected when selected count
                // as a rising edge.
                _wasCameraReady = false;

                if (_selectedCamera != null)
                {
                    _selectedCamera.PropertyChanged += Camera_PropertyChanged;
                    // Evaluated immediately because a camera that is already ready raises no
                    // further Address, loggedIn or client change to react to.
                    HandleCameraState(_selectedCamera);
                }

                OnPropertyChanged();
            }
        }

        private string _videoInfo;
        public string VideoInfo
        {
            get => _videoInfo;
            set
            {
                _videoInfo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Passed as the authentication kind to GetCameraInfoAsync; the setter accepts any string
        /// and does not check it against CredentialTypes.
        /// </summary>
        public string CredentialType
        {
            get => _credentialType;
            set
            {
                _credentialType = value;
                OnPropertyChanged();
            }
        }

        private int _selectedTabIndex;

        /// <summary>
        /// Ignores an unchanged value, so re-selecting the current tab neither hides components nor
        /// reloads.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                if (_selectedTabIndex == value)
                    return;

                _selectedTabIndex = value;
                OnPropertyChanged();
                // Runs before any load, so overlay, weather and PIP are switched off on every tab
                // change, including into the overlay tab, whose load sets PipEnabled back on.
                HideComponents();

                if (_selectedTabIndex == (int)AppTab.VideoSettings && SelectedCamera != null)
                {
                    // The task is discarded, so the setter returns at once and the load finishes
                    // later, reporting its own errors through message boxes.
                    _ = LoadVideoSettingsAsync();
                }
                else if (_selectedTabIndex == (int)AppTab.AudioSettings && SelectedCamera != null)
                {
                    _ = LoadAudioSettingsAsync();
                }
                else if (_selectedTabIndex == (int)AppTab.ImageSettings && SelectedCamera != null)
                {
                    _ = LoadImageSettingsAsync();
                }
                else if (_selectedTabIndex == (int)AppTab.RtmpPush && SelectedCamera != null)
                {
                    _ = LoadRtmpPushSettingsAsync();
                }
                else if (_selectedTabIndex == (int)AppTab.YoutubeStreaming && SelectedCamera != null)
                {
                    _ = LoadYouTubeStreamingSettingsAsync();
                }
                else if (_selectedTabIndex == (int)AppTab.OverlayPipSettings && SelectedCamera != null)
                {
                    _ = LoadOverlaySettingsAsync();
                }
            }
        }

        private OverlayViewModel _overlay;
        /// <summary>
        /// Besides forwarding IsBusy, hands the child a delegate to LoadOverlaySettingsAsync; the
        /// old child's delegate is cleared so it can no longer reload through this instance.
        /// </summary>
        public OverlayViewModel Overlay
        {
            get => _overlay;
            set
            {
                if (_overlay != null)
                {
                    _overlay.PropertyChanged -= Child_PropertyChanged;
                    _overlay.ReloadOverlayAction = null;
                }

                _overlay = value;

                if (_overlay != null)
                {
                    _overlay.PropertyChanged += Child_PropertyChanged;
                    _overlay.ReloadOverlayAction = LoadOverlaySettingsAsync;
                }

                OnPropertyChanged();
            }
        }

        private YouTubeStreamingViewModel _youTubeStreaming;
        /// <summary>
        /// Swaps the IsBusy forwarding subscription from the old child to the new one.
        /// </summary>
        public YouTubeStreamingViewModel YouTubeStreaming
        {
            get => _youTubeStreaming;
            set
            {
                if (_youTubeStreaming != null)
                {
                    _youTubeStreaming.PropertyChanged -= Child_PropertyChanged;
                }

                _youTubeStreaming = value;

                if (_youTubeStreaming != null)
                {
                    _youTubeStreaming.PropertyChanged += Child_PropertyChanged;
                }

                OnPropertyChanged();
            }
        }

        private bool _isBusyLocal;

        /// <summary>
        /// Also raises IsBusy because IsBusy is computed from this flag and has no setter of its
        /// own.
        /// </summary>
        public bool IsBusyLocal
        {
            get => _isBusyLocal;
            set
            {
                if (_isBusyLocal == value) return;

                _isBusyLocal = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Both children are dereferenced without null checks, so Overlay and YouTubeStreaming must
        /// be assigned before anything reads IsBusy.
        /// </summary>
        public bool IsBusy => _isBusyLocal || YouTubeStreaming.IsBusy || Overlay.IsBusy;

        /// <summary>
        /// Used with VideoHeight by LoadOverlaySettingsAsync as divisors for overlay positions; a
        /// value of zero or less there is treated as no stream having been played.
        /// </summary>
        private double _videoWidth;
        public double VideoWidth
        {
            get => _videoWidth;
            set
            {
                _videoWidth = value;
                OnPropertyChanged();
            }
        }

        private double _videoHeight;
        public double VideoHeight
        {
            get => _videoHeight;
            set
            {
                _videoHeight = value;
                OnPropertyChanged();
            }
        }

        public event Action OverlayLayoutChanged;

        /// <summary>
        /// Lets other code raise OverlayLayoutChanged; invoking with no subscribers does nothing.
        /// </summary>
        public void RaiseOverlayLayoutChanged()
        {
            OverlayLayoutChanged?.Invoke();
        }

        public event Action PlayCameraStream;

        public string ValneRaUsername
        {
            get => _valneRaUsername;
            set
            {
                if (_valneRaUsername == value) return;

                _valneRaUsername = value;
                OnPropertyChanged();
            }
        }

        public string UserType
        {
            get => _userType;
            set
            {
                if (_userType == value) return;

                _userType = value;
                OnPropertyChanged();
            }
        }

        private int _maxStreams;
        public int MaxStreams
        {
            get => _maxStreams;
            set
            {
                if (_maxStreams == value) return;

                _maxStreams = value;
                OnPropertyChanged();
            }
        }

        public string UserLimitStatus
        {
            get => _userLimitStatus;
            set
            {
                if (_userLimitStatus == value) return;

                _userLimitStatus = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by LoadUserLimitAsync and left unchanged when loading the limit fails.
        /// </summary>
        private bool _canGetMoreStreams;
        public bool CanGetMoreStreams
        {
            get => _canGetMoreStreams;
            set
            {
                if (_canGetMoreStreams == value) return;

                _canGetMoreStreams = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Single ONVIF service instance shared by discovery, Cameras and every settings load and
        /// apply call.
        /// </summary>
        private readonly OnvifService _onvifService = new(TimeSpan.FromSeconds(1));
        public string Username { get; set; } = "admin";
        public string Password { get; set; } = "admin";
        public ObservableCollection<string> CredentialTypes { get; } = new() { "None", "Digest", "Basic" };

        private string _credentialType = "Digest";

        private readonly IDahuaRtmpService _rtmpService = new DahuaRtmpService();
        public VideoSettingsViewModel VideoSettings { get; } = new VideoSettingsViewModel();
        public AudioSettingsViewModel AudioSettings { get; } = new AudioSettingsViewModel();
        public ImageSettingsViewModel ImageSettings { get; } = new ImageSettingsViewModel();
        public RtmpPushSettingsViewModel RtmpPushSettings { get; } = new RtmpPushSettingsViewModel();

        private readonly RestreamService _restreamService = new RestreamService();

        private string _valneRaUsername = "";
        private string _userType = "Loading...";
        private string _userLimitStatus = string.Empty;

        /// <summary>
        /// Cancels the pending delayed reload when another rising edge arrives, so only the latest
        /// one proceeds.
        /// </summary>
        CancellationTokenSource _cts;

        public MainViewModel()
        {
            // Reads the name stored in application-wide properties; a missing key or null value
            // yields an empty string. Application.Current must exist when this runs.
            ValneRaUsername = Application.Current.Properties.Contains("Username")
                ? Application.Current.Properties["Username"]?.ToString() ?? string.Empty
                : string.Empty;
        }

        /// <summary>
        /// Re-raises only IsBusy, since that is the one property computed from the children's
        /// state.
        /// </summary>
        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsBusy))
                OnPropertyChanged(nameof(IsBusy));
        }

        public async Task DiscoverAsync()
        {
            // Cleared before discovery starts, so entries from an earlier run are gone even if the
            // new run finds nothing.
            _onvifService.Devices.Clear();
            await _onvifService.DiscoverAsync();
        }

        public async Task GetCameraSettingsAsync()
        {
            if (SelectedCamera == null)
                return;

            await _onvifService.GetCameraInfoAsync(SelectedCamera, Username, Password, CredentialType);
            // Switches to the camera info tab through the setter, which hides overlay components;
            // if that tab is already selected the setter does nothing.
            SelectedTabIndex = (int)AppTab.CameraInfo;
        }

        /// <summary>
        /// The tab flag is cleared first so it stays disabled whenever the method returns early or
        /// fails; it becomes true only after the settings are read.
        /// </summary>
        public async Task LoadVideoSettingsAsync()
        {
            VideoSettings.VideoSettingsTabEnabled = false;
            if (SelectedCamera == null) return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                return;

            try
            {
                IsBusyLocal = true;
                VideoSettings.SetCameraIdentity(SelectedCamera.Manufacturer, SelectedCamera.Model);
                await _onvifService.GetVideoSettingsAsync(SelectedCamera, VideoSettings);

                VideoSettings.VideoSettingsTabEnabled = true;
            }
            catch (Exception ex)
            {
                // Cleared before the modal dialog so the busy state ends while the message is
                // shown; the finally block then sets the same value, which the setter ignores.
                IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        /// <summary>
        /// Unlike the load, this checks only for a selected camera and not the client or login
        /// state.
        /// </summary>
        public async Task ApplyVideoSettingsAsync()
        {
            if (SelectedCamera == null)
                return;

            await _onvifService.ApplyVideoSettingsAsync(SelectedCamera, VideoSettings);
        }

        public void CancelVideoSettings()
        {
            // Reverts edits through the settings object's snapshot without contacting the camera.
            VideoSettings.RestoreSnapshot();
        }

        public async Task LoadAudioSettingsAsync()
        {
            AudioSettings.AudioSettingsTabEnabled = false;
            if (SelectedCamera == null) return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                return;

            try
            {
                IsBusyLocal = true;
                AudioSettings.SetCameraIdentity(SelectedCamera?.Manufacturer, SelectedCamera?.Model);
                await _onvifService.GetAudioSettingsAsync(SelectedCamera, AudioSettings);
                // Called after the read so the profile list reflects the values just loaded.
                AudioSettings.RefreshProfiles();

                AudioSettings.AudioSettingsTabEnabled = true;
            }
            catch (Exception)
            {
                IsBusyLocal = false;
                // Every failure shows this fixed text, regardless of the exception's own message.
                MessageBox.Show("This camera doesn't support querying audio settings via ONVIF", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        public async Task ApplyAudioSettingsAsync()
        {
            if (SelectedCamera == null)
                return;

            await _onvifService.ApplyAudioSettingsAsync(SelectedCamera, AudioSettings);
        }

        public void CancelAudioSettings()
        {
            AudioSettings.RestoreSnapshot();
        }

        public async Task LoadImageSettingsAsync()
        {
            ImageSettings.ImageSettingsTabEnabled = false;
            if (SelectedCamera == null) return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                return;

            try
            {
                IsBusyLocal = true;
                await _onvifService.GetImageSettingsAsync(SelectedCamera, ImageSettings);
                ImageSettings.ImageSettingsTabEnabled = true;
            }
            catch (Exception ex)
            {
                IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        public async Task ApplyImageSettingsAsync()
        {
            if (SelectedCamera == null)
                return;

            await _onvifService.ApplyImageSettingsAsync(SelectedCamera, ImageSettings);
        }

        public void CancelImageSettings()
        {
            ImageSettings.RestoreSnapshot();
        }

        public async Task LoadRtmpPushSettingsAsync()
        {
            // Checks only for a selected camera: the RTMP service is reached by address and
            // credentials, and no tab-enabled flag is changed here.
            if (SelectedCamera == null) return;

            try
            {
                IsBusyLocal = true;
                await _rtmpService.GetRtmpPushSettingsAsync(SelectedCamera.Address, Username, Password, RtmpPushSettings);
            }
            catch (Exception ex)
            {
                IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        public async Task<RtmpApplyResult> ApplyRtmpPushSettingsAsync()
        {
            // No camera is reported as a result value, while a camera that is not connected raises
            // an exception, so callers must handle both.
            if (SelectedCamera == null)
                return RtmpApplyResult.NoCamera;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                throw new InvalidOperationException("Camera not connected.");

            return await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(SelectedCamera.Address, Username, Password,
                RtmpPushSettings.RtmpUrl, RtmpPushSettings.IsEnabled, false);
        }

        public void CancelRtmpPushSettings()
        {
            RtmpPushSettings.RestoreSnapshot();
        }

        public async Task<RtmpApplyResult> CheckCompatibleCameraAsync()
        {
            if (SelectedCamera == null)
                return RtmpApplyResult.NoCamera;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                throw new InvalidOperationException("Camera not connected.");

            // Same guards as ApplyRtmpPushSettingsAsync, returning the service's compatibility
            // verdict directly.
            return await _rtmpService.CheckCompatibleCamera(SelectedCamera.Address, Username, Password);
        }

        public async Task LoadYouTubeStreamingSettingsAsync()
        {
            YouTubeStreaming.YouTubeStreamingTabEnabled = false;
            if (SelectedCamera == null) return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                return;

            // Set before the compatibility check; each early return below clears it itself because
            // this part sits outside the try/finally.
            IsBusyLocal = true;

            var result = await _rtmpService.CheckCompatibleCamera(SelectedCamera.Address, Username, Password);

            // Only these three results stop the load with a message; any other result goes on to
            // the slave check.
            if (result == RtmpApplyResult.VideoNotH264)
            {
                IsBusyLocal = false;
                MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            else if (result == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
            {
                IsBusyLocal = false;
                MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            else if (result == RtmpApplyResult.Failed)
            {
                IsBusyLocal = false;
                MessageBox.Show("The camera is not compatible!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var (isSuccess, resp, message) = await _restreamService.CheckCameraIsSlaveAsync(
                    SelectedCamera.Manufacturer,
                    SelectedCamera.Model,
                    SelectedCamera.SerialNumber);

                if (!isSuccess)
                {
                    IsBusyLocal = false;
                    MessageBox.Show("Failed to check camera type: " + message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // A slave camera sets IsMasterStream to false; a non-slave result leaves whatever
                // value it already had.
                if (resp.IsSlave)
                {
                    YouTubeStreaming.IsMasterStream = false;
                }

                YouTubeStreaming.YouTubeStreamingTabEnabled = true;
            }
            catch (Exception ex)
            {
                IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        public async Task LoadOverlaySettingsAsync()
        {
            Overlay.OverlayTabEnabled = false;
            if (SelectedCamera == null) return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
                return;

            IsBusyLocal = true;
            // Same compatibility gate as the YouTube tab, with the same three stopping results and
            // messages.
            var result = await _rtmpService.CheckCompatibleCamera(SelectedCamera.Address, Username, Password);

            if (result == RtmpApplyResult.VideoNotH264)
            {
                IsBusyLocal = false;
                MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            else if (result == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
            {
                IsBusyLocal = false;
                MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            else if (result == RtmpApplyResult.Failed)
            {
                IsBusyLocal = false;
                MessageBox.Show("The camera is not compatible!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var (isSuccess, resp, message) = await _restreamService.CheckCameraIsSlaveAsync(
                    SelectedCamera.Manufacturer,
                    SelectedCamera.Model,
                    SelectedCamera.SerialNumber);

                if (!isSuccess)
                {
                    IsBusyLocal = false;
                    MessageBox.Show("Failed to check camera type: " + message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Overlay and PIP loading stops here for slave cameras, leaving the tab disabled.
                if (resp.IsSlave)
                {
                    IsBusyLocal = false;
                    MessageBox.Show("Only the master camera can work with Overlay and PIP features.", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Returns explicitly because the second block below must not run when the camera
                // check failed.
                return;
            }

            try
            {
                // A null RestreamId means no livestream is active, and the restream service is
                // queried by this id.
                if (YouTubeStreaming?.RestreamId == null)
                {
                    IsBusyLocal = false;
                    MessageBox.Show("Please activate a YouTube livestream first!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                var imageWidth = VideoWidth;
                var imageHeight = VideoHeight;
                // The values divide the server's overlay positions below, so zero would produce
                // infinities; a negative one is rejected too.
                if (imageWidth <= 0 || imageHeight <= 0)
                {
                    IsBusyLocal = false;
                    MessageBox.Show("Please play the camera stream first!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                Overlay.OverlayImagePath = "";

                // Only the first image entry and the first weather entry are applied; when a type
                // is absent its Overlay fields keep their previous values.
                var overlays = await _restreamService.GetOverlaysAsync(YouTubeStreaming.RestreamId.Value);
                foreach (var overlay in overlays)
                {
                    if (overlay.type == "image")
                    {
                        Overlay.OverlayEnabled = overlay.enabled;
                        Overlay.OverlayDisplayPath = overlay.image_url;
                        Overlay.OverlayOpacity = overlay.opacity;
                        Overlay.OverlayXPercentTmp = overlay.x_percent;
                        Overlay.OverlayYPercentTmp = overlay.y_percent;
                        Overlay.OverlayWidthPercentTmp = overlay.width_percent;
                        Overlay.OverlayHeightPercentTmp = overlay.height_percent;
                        // The server value is divided by the current video size; for example an x
                        // value of 480 with VideoWidth 1920 gives 0.25.
                        Overlay.OverlayXPercent = Overlay.OverlayXPercentTmp / imageWidth;
                        Overlay.OverlayYPercent = Overlay.OverlayYPercentTmp / imageHeight;
                        Overlay.OverlayWidthPercent = Overlay.OverlayWidthPercentTmp / imageWidth;
                        Overlay.OverlayHeightPercent = Overlay.OverlayHeightPercentTmp / imageHeight;
                        break;
                    }
                }
                foreach (var overlay in overlays)
                {
                    if (overlay.type == "weather")
                    {
                        Overlay.WeatherEnabled = overlay.enabled;
                        Overlay.WeatherOpacity = overlay.opacity;
                        Overlay.WeatherXPercentTmp = overlay.x_percent;
                        Overlay.WeatherYPercentTmp = overlay.y_percent;
                        Overlay.WeatherWidthPercentTmp = overlay.width_percent;
                        Overlay.WeatherHeightPercentTmp = overlay.height_percent;
                        Overlay.WeatherXPercent = Overlay.WeatherXPercentTmp / imageWidth;
                        Overlay.WeatherYPercent = Overlay.WeatherYPercentTmp / imageHeight;
                        Overlay.WeatherWidthPercent = Overlay.WeatherWidthPercentTmp / imageWidth;
                        Overlay.WeatherHeightPercent = Overlay.WeatherHeightPercentTmp / imageHeight;

                        // A city is set only when the name and both coordinates are present;
                        // otherwise any previous selection is cleared.
                        if (!string.IsNullOrWhiteSpace(overlay.city_name) && overlay.city_lat.HasValue && overlay.city_lon.HasValue)
                        {
                            Overlay.SelectedCity = new CityDto
                            {
                                Name = overlay.city_name!,
                                Lat = Convert.ToDouble(overlay.city_lat),
                                Lon = Convert.ToDouble(overlay.city_lon)
                            };
                        }
                        else
                        {
                            Overlay.SelectedCity = null;
                        }

                        // Enum.Parse throws on a null or unmatched template name, and that
                        // exception ends up in the outer catch as a load failure, leaving the tab
                        // disabled.
                        Overlay.SelectedTemplate = (WeatherTemplate)Enum.Parse(typeof(WeatherTemplate), overlay.weather_template!, ignoreCase: true);
                        break;
                    }
                }

                // Set unconditionally, so the slave camera branch below always runs.
                Overlay.PipEnabled = true;

                if (Overlay.PipEnabled)
                {
                    // Another slave camera load is already in progress, so this call stops without
                    // enabling the tab.
                    if (Overlay.IsLoadingSlaveCameras)
                    {
                        IsBusyLocal = false;
                        return;
                    }

                    Overlay.IsLoadingSlaveCameras = true;

                    try
                    {
                        var (ok, slaveCams, message) = await _restreamService.GetSlaveNoLivestreamCamerasAsync(YouTubeStreaming.RestreamId.Value);
                        if (!ok)
                        {
                            IsBusyLocal = false;
                            MessageBox.Show("Couldn't get slave cameras.\n" + message, "Get Slave Cameras Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                            // Returning here runs the inner finally, which resets
                            // IsLoadingSlaveCameras, and then the outer one; the tab stays
                            // disabled.
                            return;
                        }

                        // Rebuilt from scratch each time, so cameras removed on the server
                        // disappear from the list.
                        Overlay.SlaveCameras.Clear();

                        // Display names count from 1 in the order the server returned them; the
                        // third camera becomes "Slave Camera 3".
                        var count = 1;
                        foreach (var cam in slaveCams)
                        {
                            // Preview canvas values start fixed at 320 by 180 at the origin with
                            // PipLayoutInitialized false, while Left, Top, Width and Height carry
                            // the server's stored PIP placement.
                            Overlay.SlaveCameras.Add(new SlaveCameraPipItem
                            {
                                CameraId = cam.Id,
                                DisplayId = $"Slave Camera {count}",
                                Manufacturer = cam.Manufacturer ?? string.Empty,
                                Model = cam.Model ?? string.Empty,
                                SerialNumber = cam.SerialNumber ?? string.Empty,
                                RtspUrl = Overlay.GetCameraInputUrl(cam),
                                Enabled = cam.PipEnabled,
                                DelayTime = cam.DelaySeconds.ToString(CultureInfo.InvariantCulture),
                                Audio = cam.AudioEnabled,
                                CanvasLeft = 0,
                                CanvasTop = 0,
                                PreviewWidth = 320,
                                PreviewHeight = 180,
                                PipLayoutInitialized = false,
                                Left = cam.PipX,
                                Top = cam.PipY,
                                Width = cam.PipWidth,
                                Height = cam.PipHeight
                            });

                            count++;
                        }

                        IsBusyLocal = false;
                        // An empty list is only reported; the tab is still enabled below.
                        if (Overlay.SlaveCameras.Count == 0)
                        {
                            MessageBox.Show("No slave cameras were found.", "Slave Cameras", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        IsBusyLocal = false;
                        MessageBox.Show("Couldn't get slave cameras.\n" + ex.Message, "Get Slave Cameras Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        IsBusyLocal = false;
                        Overlay.IsLoadingSlaveCameras = false;
                    }
                }

                // Reached only when every check passed and the slave camera load did not return
                // early.
                Overlay.OverlayTabEnabled = true;
            }
            catch (Exception ex)
            {
                IsBusyLocal = false;
                MessageBox.Show($"Failed to load Overlays and PIPs: {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusyLocal = false;
            }
        }

        /// <summary>
        /// With showLoadingWait false, the status is cleared instead of showing a loading text, and
        /// IsBusyLocal is never touched, so this can run in the background.
        /// </summary>
        public async Task LoadUserLimitAsync(bool showLoadingWait = true)
        {
            if (showLoadingWait)
            {
                UserLimitStatus = "Loading account limits...";
            }
            else
            {
                UserLimitStatus = string.Empty;
            }

            try
            {
                if (showLoadingWait)
                {
                    IsBusyLocal = true;
                }

                var dto = await _restreamService.GetMyUserLimitAsync();
                // A null result is treated as a failure: type Unknown, zero streams, and the
                // return still runs the finally block.
                if (dto == null)
                {
                    UserType = "Unknown";
                    MaxStreams = 0;
                    UserLimitStatus = "Unable to load account limits.";
                    return;
                }

                UserType = FormatUserType(dto.UserType);
                MaxStreams = dto.MaxStreams;
                UserLimitStatus = string.Empty;
                // Compares the raw server value case-sensitively, before FormatUserType changes
                // its casing.
                CanGetMoreStreams = dto.UserType == "free" || dto.UserType=="subscribed";
            }
            catch (HttpRequestException)
            {
                if (showLoadingWait)
                {
                    IsBusyLocal = false;
                }

                UserType = "Unknown";
                MaxStreams = 0;
                UserLimitStatus = "Unable to connect to the server.";
            }
            catch (Exception)
            {
                if (showLoadingWait)
                {
                    IsBusyLocal = false;
                }

                UserType = "Unknown";
                MaxStreams = 0;

                UserLimitStatus = "Unable to load account limits.";
            }
            finally
            {
                if (showLoadingWait)
                {
                    IsBusyLocal = false;
                }
            }
        }

        /// <summary>
        /// Capitalises the first character and lowercases the rest; "SUBSCRIBED" becomes
        /// "Subscribed", a single "x" becomes "X", and null or whitespace becomes "Unknown".
        /// </summary>
        private static string FormatUserType(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "Unknown";
            }

            return char.ToUpperInvariant(value[0]) + value[1..].ToLowerInvariant();
        }

        /// <summary>
        /// Overlay must be assigned, since the SelectedTabIndex setter calls this on every change.
        /// </summary>
        public void HideComponents()
        {
            Overlay.OverlayEnabled = false;
            Overlay.WeatherEnabled = false;
            Overlay.PipEnabled = false;
        }

        private void HandleCameraState(CameraInfo cam)
        {
            if (cam == null)
                return;

            // Ready means a client exists, login succeeded and an address is set; all three are
            // needed.
            bool isReady = cam.client != null && cam.loggedIn && !string.IsNullOrEmpty(cam.Address);

            // Rising edge only
            if (isReady && !_wasCameraReady)
            {
                _ = HandleAddressChangedAsync();
            }

            // Recorded on every call, so a drop to not-ready re-arms the trigger for the next
            // connection.
            _wasCameraReady = isReady;
        }

        /// <summary>
        /// Reacts only to the three properties that make up readiness; other camera changes are
        /// ignored.
        /// </summary>
        private void Camera_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var cam = (CameraInfo)sender;
            if (e.PropertyName == nameof(CameraInfo.Address) ||
                e.PropertyName == nameof(CameraInfo.loggedIn) ||
                e.PropertyName == nameof(CameraInfo.client))
            {
                HandleCameraState(cam);
            }
        }

        private async Task HandleAddressChangedAsync()
        {
            // Cancelling the previous source ends its pending delay, so two rising edges 300 ms
            // apart leave only the second one to reload.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();

            try
            {
                // The 800 ms wait lets rapid state changes settle; a cancellation surfaces as
                // TaskCanceledException and ends this run quietly.
                await Task.Delay(800, _cts.Token);

                // Runs before the reload so the YouTube view model drops its session for the
                // earlier camera state.
                await YouTubeStreaming.SoftLogoutAsync();

                // Other tabs are not reloaded here; they load the next time the tab is selected.
                if (SelectedCamera != null)
                {
                    // YouTube tab index = 5, Overlay tab index = 6
                    if (SelectedTabIndex == (int)AppTab.YoutubeStreaming)
                    {
                        await LoadYouTubeStreamingSettingsAsync();
                    }
                    else if (SelectedTabIndex == (int)AppTab.OverlayPipSettings)
                    {
                        await LoadOverlaySettingsAsync();
                    }
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception)
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string prop = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }
}
