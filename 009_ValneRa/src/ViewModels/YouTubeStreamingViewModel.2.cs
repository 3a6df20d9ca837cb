/*
 * Drives the YouTube streaming panel for a selected camera. It signs in to YouTube through the
 * streaming service, loads the channels, and lets the user start, stop, pause and resume a live
 * broadcast that the camera pushes over RTMP to a relay. Going live first asks the restream
 * service whether the account may start another stream. It then creates or reuses a YouTube live
 * stream, starts a backend restream record, reconfigures the camera's RTMP push in two passes, and
 * sends tokens and stream details through a platform sync. The camera, its credentials and the
 * signed-in user come from the shared main view model, while the stream key, broadcast id and
 * restream id are kept here and cleared on logout.
 */
using CommunityToolkit.Mvvm.Input;
using ValneRa.Models;
using ValneRa.Services;
using Google.Apis.YouTube.v3.Data;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// View model for the streaming view, with commands wired in the constructor. Stop, pause and
    /// resume each need BroadcastId, RestreamId, a selected camera and a selected channel. Only
    /// GoLiveAsync, or the restore check in AuthorizeAsync, sets all of these.
    /// </summary>
    public class YouTubeStreamingViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Source of the selected camera, username and password. The expression-bodied properties
        /// below read them again on every access instead of keeping copies.
        /// </summary>
        private readonly MainViewModel _mainVM;
        private readonly IYouTubeStreamingService _youTubeService;
        private readonly IDahuaRtmpService _rtmpService;
        /// <summary>
        /// Created by the field initializer rather than injected, so each instance has its own
        /// restream client. It handles the limit check, the stream lookup, starting and stopping
        /// records, platform sync and camera-type updates.
        /// </summary>
        private readonly RestreamService _restreamService = new RestreamService();

        /// <summary>
        /// YouTube Channels that are available for creating Livestreams.
        /// </summary>
        public ObservableCollection<YouTubeChannelInfo> Channels { get; } = new();

        /// <summary>
        /// Cancellation source for the status polling loop. StartPolling cancels the current
        /// source, if any, before creating a new one.
        /// </summary>
        private System.Threading.CancellationTokenSource? _pollCts;

        private bool _isAuthorized;
        private YouTubeChannelInfo? _selectedChannel;
        /// <summary>
        /// Stream key and broadcast id come from a successful create or live-status check, and both
        /// logouts reset them to null.
        /// </summary>
        private string? _streamKey;
        private string? _broadcastId;
        /// <summary>
        /// Id of the backend restream record. It is stored only after a successful start and both
        /// camera passes in GoLiveAsync, or when AuthorizeAsync finds a recorded restream.
        /// </summary>
        private int? _restreamId;
        private YouTubeLiveStatus _liveStatus = YouTubeLiveStatus.None;
        private string? _otherStreamKey;
        private string? _otherStreamId;
        private string? _otherStreamTitle;
        private YouTubeLatencyMode _latencyMode;
        private string? _statusMessage;
        private bool _isMasterStream = true;        
        private bool _isBusy;
        private bool _youTubeStreamingTabEnabled = false;

        public YouTubeStreamingViewModel(
            MainViewModel mainVM,
            IYouTubeStreamingService service,
            IDahuaRtmpService rtmpService)
        {
            _mainVM = mainVM;
            _youTubeService = service;
            _rtmpService = rtmpService;

            // None of the commands gets a CanExecute delegate. The Can* properties are separate
            // values, raised on change so the view can bind them.
            AuthorizeCommand = new AsyncRelayCommand(AuthorizeAsync);
            LogoutCommand = new AsyncRelayCommand(LogoutAsync);
            CreateStreamCommand = new AsyncRelayCommand(CreateStreamAsync);
            RefreshStatusCommand = new AsyncRelayCommand(RefreshStatusAsync);
            CheckOtherStreamCommand = new AsyncRelayCommand(CheckOtherStreamAsync);
            GoLiveCommand = new AsyncRelayCommand(GoLiveAsync);
            StopLiveCommand = new AsyncRelayCommand(StopLiveAsync);
            PauseLiveCommand = new AsyncRelayCommand(PauseLiveAsync);
            ResumeLiveCommand = new AsyncRelayCommand(ResumeLiveAsync);
            ApplySlaveStreamCommand = new AsyncRelayCommand(ApplySlaveStreamAsync);

            // Normal is the starting latency mode. SoftLogoutAsync restores it, while LogoutAsync
            // leaves whatever the user picked.
            LatencyMode = YouTubeLatencyMode.Normal;
        }

        public bool IsAuthorized
        {
            get => _isAuthorized;
            set
            {
                // The Can* flags are re-raised only when Set reports a real change. Assigning the
                // same value again raises nothing.
                if (Set(ref _isAuthorized, value))
                {
                    RaisePropertyChanged(nameof(CanGoLive));
                    RaisePropertyChanged(nameof(CanStopLive));
                    RaisePropertyChanged(nameof(CanPauseLive));
                    RaisePropertyChanged(nameof(CanResumeLive));
                }
            }
        }

        public YouTubeChannelInfo? SelectedChannel
        {
            get => _selectedChannel;
            set
            {
                // Choosing the channel that is already selected returns early, so UseChannelAsync
                // is not called a second time.
                if (_selectedChannel == value) return;

                _selectedChannel = value;

                // Raised directly rather than through Set, because the field is already assigned
                // and the channel switch below has to follow it.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedChannel)));

                // A setter cannot await, so the service call runs fire-and-forget.
                // OnChannelSelectedAsync catches its own exceptions and reports them through
                // StatusMessage. Setting null, as both logouts do, skips the service call.
                _ = OnChannelSelectedAsync(value);
            }
        }

        public string? StreamKey
        {
            get => _streamKey;
            set => Set(ref _streamKey, value);
        }

        public string? BroadcastId
        {
            get => _broadcastId;
            set => Set(ref _broadcastId, value);
        }

        public int? RestreamId
        {
            get => _restreamId;
            set => Set(ref _restreamId, value);
        }

        public YouTubeLiveStatus LiveStatus
        {
            get => _liveStatus;
            set
            {
                if (Set(ref _liveStatus, value))
                {
                    RaisePropertyChanged(nameof(CanGoLive));
                    RaisePropertyChanged(nameof(CanStopLive));
                    RaisePropertyChanged(nameof(CanPauseLive));
                    RaisePropertyChanged(nameof(CanResumeLive));
                }
            }
        }

        public string? OtherStreamKey
        {
            get => _otherStreamKey;
            set => Set(ref _otherStreamKey, value);
        }

        public string? OtherStreamId
        {
            get => _otherStreamId;
            set => Set(ref _otherStreamId, value);
        }

        public string? OtherStreamTitle
        {
            get => _otherStreamTitle;
            set => Set(ref _otherStreamTitle, value);
        }

        public YouTubeLatencyMode LatencyMode
        {
            get => _latencyMode;
            set => Set(ref _latencyMode, value);
        }

        /// <summary>
        /// Lists every YouTubeLatencyMode value for a picker, so a new enum member appears here
        /// with no other change.
        /// </summary>
        public IEnumerable<YouTubeLatencyMode> LatencyModes =>
            Enum.GetValues(typeof(YouTubeLatencyMode))
                .Cast<YouTubeLatencyMode>();

        public string? StatusMessage
        {
            get => _statusMessage;
            set => Set(ref _statusMessage, value);
        }

        /// <summary>
        /// Checks whether the current stream is the master.
        /// </summary>
        public bool IsMasterStream
        {
            get => _isMasterStream;
            set
            {
                // The same equality check Set performs, written out by hand before raising the
                // change.
                if (_isMasterStream == value) return;

                _isMasterStream = value;

                RaisePropertyChanged(nameof(IsMasterStream));
            }
        }

        /// <summary>
        /// Set to true while a YouTube, backend or camera call is running. It is only a bindable
        /// flag and does not block commands itself.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => Set(ref _isBusy, value);
        }

        public bool YouTubeStreamingTabEnabled
        {
            get => _youTubeStreamingTabEnabled;
            set { Set(ref _youTubeStreamingTabEnabled, value); }
        }

        /// <summary>
        /// Current connected camera.
        /// </summary>
        public CameraInfo? SelectedCamera => _mainVM.SelectedCamera;

        /// <summary>
        /// Camera credentials are read from the main view model each time. The RTMP calls pass them
        /// on with the null-forgiving operator, unchanged.
        /// </summary>
        public string? Username => _mainVM.Username;

        public string? Password => _mainVM.Password;

        public ICommand AuthorizeCommand { get; }
        public ICommand LogoutCommand { get; }
        public ICommand CreateStreamCommand { get; }
        public ICommand RefreshStatusCommand { get; }
        public ICommand CheckOtherStreamCommand { get; }
        public ICommand GoLiveCommand { get; }
        public ICommand StopLiveCommand { get; }
        public ICommand PauseLiveCommand { get; }
        public ICommand ResumeLiveCommand { get; }
        public ICommand ApplySlaveStreamCommand { get; }

        /// <summary>
        /// Going live needs a signed-in session and any status other than Live. Stop, pause and
        /// resume are offered only while the status is Live. No notification ties these flags to
        /// the camera or the channel.
        /// </summary>
        public bool CanGoLive => IsAuthorized && LiveStatus != YouTubeLiveStatus.Live;

        public bool CanStopLive => LiveStatus == YouTubeLiveStatus.Live;

        public bool CanPauseLive => LiveStatus == YouTubeLiveStatus.Live;

        public bool CanResumeLive => LiveStatus == YouTubeLiveStatus.Live;

        /// <summary>
        /// Tells the service which channel to use once one is picked. The finally block clears
        /// IsBusy, so a failed UseChannelAsync still ends with IsBusy false and a message that
        /// includes the exception text.
        /// </summary>
        private async Task OnChannelSelectedAsync(YouTubeChannelInfo? channel)
        {
            if (channel == null)
                return;

            try
            {
                IsBusy = true;

                // Persist selected channel through service
                await _youTubeService.UseChannelAsync(channel.Id);

                StatusMessage = $"Using channel: {channel.Title}";
            }
            catch (Exception ex)
            {
                StatusMessage = $"Failed to select channel: {ex.Message}";
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Public entry that sets IsAuthorized from whether the service already holds a valid
        /// token. It loads no channels, so Channels stays empty until AuthorizeAsync runs.
        /// </summary>
        public async Task InitializeAsync()
        {
            IsAuthorized = await _youTubeService.HasValidTokenAsync();
        }

        /// <summary>
        /// Runs the interactive sign-in, reloads the channels and selects the first. If a connected
        /// camera is already selected, it checks whether that camera is live on YouTube so the
        /// stream key, broadcast id and restream id can be restored. Last, it maps the sign-in
        /// result to a status message.
        /// </summary>
        private async Task AuthorizeAsync()
        {
            IsBusy = true;

            var result = await _youTubeService.AuthorizeAsync();

            // Any result other than Success, such as QuotaExceeded, leaves the user unauthorized
            // and skips both the channel load and the camera check.
            IsAuthorized = result == YouTubeStreamingResult.Success;

            if (IsAuthorized)
            {
                // Cleared before refilling so that signing in again does not add the same channels
                // twice.
                Channels.Clear();

                // Channels are added in the order the service returns them, and the first becomes
                // the default. An empty list leaves SelectedChannel null, which also skips the
                // camera check below.
                foreach (var channel in await _youTubeService.GetChannelsAsync())
                {
                    Channels.Add(channel);
                }

                // DEFAULT = first channel
                SelectedChannel =
                    Channels.FirstOrDefault();

                // If there's already a connected camera then check it's status.
                if (SelectedCamera != null && SelectedCamera.client != null && SelectedCamera.loggedIn && SelectedChannel != null)
                {
                    // Asks the backend for the last YouTube stream recorded for this channel and
                    // this camera identity (manufacturer, model and serial number).
                    var restreamResult = await _restreamService.GetLatestPlatformStreamAsync(
                        new LatestPlatformStreamRequestDto
                        {
                            Platform = "youtube",
                            AccountId = SelectedChannel?.Id,
                            CameraManufacturer = SelectedCamera.Manufacturer,
                            CameraModel = SelectedCamera.Model,
                            CameraSerialNumber = SelectedCamera.SerialNumber
                        }
                    );

                    // NotFound is handled as "nothing recorded": liveStreamID stays null and
                    // CheckLiveStatusAsync runs with no id to verify against. Any other failure
                    // skips the whole restore.
                    if (restreamResult.Success || restreamResult.StatusCode == HttpStatusCode.NotFound)
                    {
                        /// Get LiveStreamID for verification from the database.
                        string? liveStreamID = null;
                        // Data is read only after a Success. A NotFound response has no data to
                        // read.
                        if (restreamResult.Success && restreamResult.Data != null)
                        {
                            liveStreamID = restreamResult.Data.StreamId;
                        }

                        // Returns the check outcome, the live status, and the YouTube stream and
                        // broadcast objects that the sync below uses.
                        var (liveCheck, status, liveStream, broadcast) =
                        await _youTubeService.CheckLiveStatusAsync(SelectedCamera, liveStreamID);

                        // Stored even when the check itself failed, so the Can* flags follow
                        // whatever status CheckLiveStatusAsync reported.
                        LiveStatus = status;

                        // Only a successful check that reports Live restores the stream key and
                        // broadcast id. Any other status leaves them as they were.
                        if (liveCheck.Result == YouTubeStreamingResult.Success &&
                            LiveStatus == YouTubeLiveStatus.Live)
                        {
                            StreamKey = liveCheck.StreamKey;
                            BroadcastId = liveCheck.BroadcastId;

                            /// Check if it's available on the database.
                            var setting = new RestreamSetting(
                                StreamKey,
                                SelectedCamera.Manufacturer,
                                SelectedCamera.Model,
                                SelectedCamera.SerialNumber,
                                "live",
                                "youtube",
                                "rtmp_push",
                                "");

                            // The setting is built from the same values GoLiveAsync passes to
                            // StartAsync, so this lookup uses the keys the started record was
                            // created with.
                            var latestRestream = await _restreamService.GetLatestAsync(setting);
                            // With no backend record, RestreamId stays unset, and stop, pause and
                            // resume return early because they require it.
                            if (latestRestream != null)
                            {
                                RestreamId = latestRestream.restream_id;

                                // Refreshes the backend record with the current tokens and the
                                // YouTube stream and broadcast details. Expiry is IssuedUtc plus
                                // the token lifetime, defaulting to 3600 seconds: a token issued
                                // at 10:00 UTC with no ExpiresInSeconds expires at 11:00 UTC. If
                                // the credential or token is missing, the ?. chain makes the sum
                                // null.
                                var syncResult = await _restreamService.SyncPlatformAsync(
                                    new PlatformSyncDto
                                    {
                                        RestreamId = RestreamId.Value,
                                        Platform = "youtube",
                                        AccountId = SelectedChannel?.Id,
                                        AccountName = SelectedChannel?.Title,
                                        DisplayName = SelectedChannel?.Title,

                                        AccessToken = _youTubeService.GetCredential()?.Token?.AccessToken,
                                        RefreshToken = _youTubeService.GetCredential()?.Token?.RefreshToken,
                                        AccessTokenExpiry =
                                            _youTubeService.GetCredential()?.Token?.IssuedUtc +
                                            TimeSpan.FromSeconds(
                                                _youTubeService.GetCredential()?.Token?.ExpiresInSeconds ?? 3600
                                                            ),

                                        StreamKey = StreamKey ?? "",
                                        StreamId = liveStream?.Id,
                                        StreamName = liveStream?.Snippet?.Title,
                                        StreamStatus = "active",

                                        BroadcastId = BroadcastId ?? "",
                                        Title = broadcast?.Snippet?.Title,
                                        LifeCycleStatus = broadcast?.Status?.LifeCycleStatus,
                                        RecordingStatus = broadcast?.Status?.RecordingStatus,
                                        PrivacyStatus = broadcast?.Status?.PrivacyStatus
                                    }
                                );
                            }
                        }
                    }
                }
            }

            // Known results get fixed texts, and any other value shows its enum name. This runs
            // for failed sign-ins as well, since it sits outside the IsAuthorized branch.
            StatusMessage = result switch
            {
                YouTubeStreamingResult.Success => "Authorized successfully",

                YouTubeStreamingResult.AuthorizationFailed =>
                    "Authorization failed",

                YouTubeStreamingResult.LiveNotEnabled =>
                    "Live Streaming not enabled",

                YouTubeStreamingResult.QuotaExceeded =>
                    "Google API Quota exceeded",

                _ => result.ToString()
            };

            IsBusy = false;
        }

        /// <summary>
        /// Full logout through the service, followed by clearing all stream state held here.
        /// SelectedChannel is set to null last. Its setter raises the change, and
        /// OnChannelSelectedAsync returns at once for null.
        /// </summary>
        private async Task LogoutAsync()
        {
            await _youTubeService.LogoutAsync();

            IsAuthorized = false;
            StreamKey = null;
            BroadcastId = null;
            RestreamId = null;
            LiveStatus = YouTubeLiveStatus.None;
            StatusMessage = "Logged out";

            Channels.Clear();
            SelectedChannel = null;
        }

        /// <summary>
        /// Same as LogoutAsync, with three differences. It calls the service's SoftLogoutAsync, it
        /// empties the status text instead of showing "Logged out", and it also resets LatencyMode
        /// to Normal.
        /// </summary>
        public async Task SoftLogoutAsync()
        {
            await _youTubeService.SoftLogoutAsync();

            IsAuthorized = false;
            StreamKey = null;
            BroadcastId = null;
            RestreamId = null;
            LiveStatus = YouTubeLiveStatus.None;
            StatusMessage = "";
            LatencyMode = YouTubeLatencyMode.Normal;

            Channels.Clear();
            SelectedChannel = null;
        }

        /// <summary>
        /// Stops the backend restream record, resets the camera's RTMP push, then ends the YouTube
        /// broadcast, in that order. A missing broadcast id, camera, restream id or channel returns
        /// without a message; only a disconnected camera shows one. If the backend stop fails, the
        /// method returns before touching the camera or YouTube.
        /// </summary>
        private async Task StopLiveAsync()
        {
            if (BroadcastId == null)
                return;

            if (SelectedCamera == null)
                return;

            if (RestreamId == null)
                return;

            if (SelectedChannel == null)
                return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
            {
                MessageBox.Show(
                "Camera not connected.",
                "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

                return;
            }

            try
            {
                IsBusy = true;

                var restreamResult = await _restreamService.StopAsync(
                    RestreamId.Value
                );

                // A refusal from the backend shows the service's message and returns. The finally
                // block still clears IsBusy.
                if (restreamResult.success == false)
                {
                    StatusMessage = restreamResult.message;
                    return;
                }

                // Called with an empty URL and both flags false, the same arguments used by pause
                // and by the first pass of go-live.
                var applySettingsResult =
                await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                    SelectedCamera.Address,
                    Username!, Password!, "", false, false);

                // On either rejection the method returns before StopBroadcastAsync, after the
                // backend restream has already been stopped.
                if (applySettingsResult == RtmpApplyResult.VideoNotH264)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }
                if (applySettingsResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }

                // BroadcastId is known to be non-null here because of the guard at the top.
                var result =
                await _youTubeService.StopBroadcastAsync(
                    BroadcastId);

                if (result == YouTubeStreamingResult.Success)
                {
                    // Completed turns CanGoLive back on and turns off the stop, pause and resume
                    // flags.
                    LiveStatus = YouTubeLiveStatus.Completed;
                    StatusMessage = "Live stopped";
                }
                else
                {
                    StatusMessage = result.ToString();
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                // An exception from any of the three calls is shown in a message box, and
                // LiveStatus is left as it was.
                IsBusy = false;
                System.Windows.MessageBox.Show(ex.Message + "",
                "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Pausing acts only on the camera. It reapplies the RTMP push with an empty URL and both
        /// flags false. It leaves the backend record and the YouTube broadcast as they are, and
        /// LiveStatus stays Live, so Resume remains available. The guards match those in
        /// StopLiveAsync.
        /// </summary>
        private async Task PauseLiveAsync()
        {
            if (BroadcastId == null)
                return;

            if (SelectedCamera == null)
                return;

            if (RestreamId == null)
                return;

            if (SelectedChannel == null)
                return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
            {
                MessageBox.Show(
                "Camera not connected.",
                "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

                return;
            }

            try
            {
                IsBusy = true;

                var applySettingsPauseResult =
                await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                    SelectedCamera.Address,
                    Username!, Password!, "", false, false);

                if (applySettingsPauseResult == RtmpApplyResult.VideoNotH264)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }
                if (applySettingsPauseResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }

                // Only the status text records the pause, because no LiveStatus value is set for
                // it.
                StatusMessage = "Live paused";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                System.Windows.MessageBox.Show(ex.Message + "",
                "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resuming points the camera's RTMP push back at the relay, using the per-user, per-camera
        /// path and the first flag set to true. This is the same call as the second pass in
        /// GoLiveAsync.
        /// </summary>
        private async Task ResumeLiveAsync()
        {
            if (BroadcastId == null)
                return;

            if (SelectedCamera == null)
                return;

            if (RestreamId == null)
                return;

            if (SelectedChannel == null)
                return;

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
            {
                MessageBox.Show(
                "Camera not connected.",
                "Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

                return;
            }

            try
            {
                IsBusy = true;

                // The path is built the same way as in GoLiveAsync, so the camera pushes again to
                // the relay path it used when the stream started.
                object? userId = System.Windows.Application.Current.Properties["UserId"];
                string customPath =
                $"ValneRa_CAM-{userId}-{SelectedCamera.Manufacturer}-{SelectedCamera.Model}-{SelectedCamera.SerialNumber}";

                var applySettingsResumeResult =
                await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                    SelectedCamera.Address,
                    Username!, Password!, $"rtmp://203.0.113.10:1935/{customPath}", true, false);

                if (applySettingsResumeResult == RtmpApplyResult.VideoNotH264)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }
                if (applySettingsResumeResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                        "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }

                StatusMessage = "Live resumed";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                System.Windows.MessageBox.Show(ex.Message + "",
                "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Starts a stream in this order: camera and channel checks, the account limit check,
        /// lookup of a recorded YouTube stream, creation of the YouTube stream and broadcast, and a
        /// backend restream record. After that come two RTMP passes on the camera, a platform sync,
        /// and marking the camera as master. A codec or resolution rejection in either pass stops
        /// the just-started restream record before returning. This method never sets LiveStatus.
        /// </summary>
        private async Task GoLiveAsync()
        {
            if (SelectedCamera == null)
            {
                MessageBox.Show(
                    "Please select a camera first.",
                    "Info",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return;
            }

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
            {
                MessageBox.Show(
                    "Camera not connected.",
                    "Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            // With no channel selected the method returns silently, before IsBusy is set.
            if (SelectedChannel == null)
            {
                return;
            }

            IsBusy = true;
            // Checks the account's online streams against the allowed maximum.
            // CancellationToken.None means the check cannot be cancelled from here.
            var reconcileResult =
            await _restreamService.ReconcileYouTubeStatusDetailedAsync(
                CancellationToken.None);

            // A failed check, or one without data, blocks going live rather than assuming there is
            // room for another stream.
            if (!reconcileResult.IsSuccess || reconcileResult.Data == null)
            {
                IsBusy = false;
                MessageBox.Show(
                    "Unable to verify YouTube status.",
                    "Apply failed",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            var reconcile = reconcileResult.Data;

            // Informational UI display
            StatusMessage =
                $"{reconcile.ActualOnlineStreams} of {reconcile.MaxStreams} streams are online.";

            // Example: 3 streams online against a maximum of 2, with an excess of 1, gives "3 of 2
            // streams are online. The account is over the limit by 1 stream(s)." Any warnings
            // follow, one per line. This text is set even when the start is refused below.
            if (reconcile.OverLimit)
            {
                StatusMessage +=
                    $" The account is over the limit by {reconcile.ExcessStreams} stream(s).";
            }

            if (reconcile.Warnings.Count > 0)
            {
                StatusMessage +=
                    Environment.NewLine +
                    string.Join(Environment.NewLine, reconcile.Warnings);
            }

            // The service decides CanStartAnotherStream. The status text built above stays visible
            // alongside this dialog.
            if (!reconcile.CanStartAnotherStream)
            {
                IsBusy = false;
                MessageBox.Show(
                    $" The account has reached the limit with {reconcile.MaxStreams} stream(s).",
                    "Apply failed",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            /// At this stage the user hasn't reached it's the limit of YouTube streams
            /// So we check the database and get the latest Streams so that we handle it locally.
            string? liveStreamID = null;
            // The same lookup AuthorizeAsync makes. A recorded StreamId is passed to
            // CreateLiveStreamAsync as liveStreamID.
            var latestRestream = await _restreamService.GetLatestPlatformStreamAsync(
                new LatestPlatformStreamRequestDto
                {
                    Platform = "youtube",
                    AccountId = SelectedChannel?.Id,
                    CameraManufacturer = SelectedCamera.Manufacturer,
                    CameraModel = SelectedCamera.Model,
                    CameraSerialNumber = SelectedCamera.SerialNumber
                }
            );

            // NotFound continues with a null id, and any other failure aborts before YouTube is
            // contacted.
            if (!latestRestream.Success && latestRestream.StatusCode != HttpStatusCode.NotFound)
            {
                IsBusy = false;
                MessageBox.Show(
                    "Unable to verify YouTube LiveStream ID.",
                    "Apply failed",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;                
            }
            if (latestRestream.Success && latestRestream.Data != null)
            {
                liveStreamID = latestRestream.Data.StreamId;
            }

            object? userId = System.Windows.Application.Current.Properties["UserId"];
            // The relay path identifies the user and the camera. For example, user 7 with camera
            // "Maker", model "M1", serial "S123" gives "ValneRa_CAM-7-Maker-M1-S123". A missing
            // "UserId" entry reads as null and formats as empty, giving
            // "ValneRa_CAM--Maker-M1-S123".
            string customPath =
                $"ValneRa_CAM-{userId}-{SelectedCamera.Manufacturer}-{SelectedCamera.Model}-{SelectedCamera.SerialNumber}";

            // Proceed with creating or reusing LiveStream
            var createResult =
            await _youTubeService.CreateLiveStreamAsync(SelectedCamera, LatencyMode, liveStreamID, customPath);

            // The create result nests a Result, which holds the outcome, the stream key and the
            // broadcast id. It also carries the liveStream and broadcast objects used later in the
            // sync.
            if (createResult.Result.Result == YouTubeStreamingResult.Success)
            {
                StreamKey = createResult.Result.StreamKey;
                BroadcastId = createResult.Result.BroadcastId;
                StatusMessage = "Stream created";

                // Start broadcast
                RestreamSetting setting = new RestreamSetting(
                    StreamKey,
                    SelectedCamera.Manufacturer,
                    SelectedCamera.Model,
                    SelectedCamera.SerialNumber,
                    "live",
                    "youtube",
                    "rtmp_push",
                    "");

                // Starts the backend restream record with the same setting values AuthorizeAsync
                // uses for its lookup. If this fails, the method returns before the camera is
                // touched.
                var result = await _restreamService.StartAsync(setting);
                if (result.success == false)
                {
                    StatusMessage = result.message;
                    IsBusy = false;
                    return;
                }

                try
                {
                    // First pass: an empty URL with both flags false. It is checked like the
                    // second pass, and a rejection stops the record that was just started, using
                    // result.id.
                    var applySettingsResult =
                    await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                        SelectedCamera.Address,
                        Username!, Password!, "", false, false);

                    if (applySettingsResult == RtmpApplyResult.VideoNotH264)
                    {
                        // result.id is treated as non-null after a successful start.
                        await _restreamService.StopAsync(result.id!.Value);
                        IsBusy = false;
                        System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }
                    if (applySettingsResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    {
                        await _restreamService.StopAsync(result.id!.Value);
                        IsBusy = false;
                        System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }

                    // Second pass: points the camera at the relay path built above with the first
                    // flag true, the same call ResumeLiveAsync makes.
                    applySettingsResult =
                    await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                        SelectedCamera.Address,
                        Username!, Password!, $"rtmp://203.0.113.10:1935/{customPath}", true, false);

                    if (applySettingsResult == RtmpApplyResult.VideoNotH264)
                    {
                        await _restreamService.StopAsync(result.id!.Value);
                        IsBusy = false;
                        System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }
                    if (applySettingsResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    {
                        await _restreamService.StopAsync(result.id!.Value);
                        IsBusy = false;
                        System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }

                    /// DB interim
                    RestreamId = result.id!.Value;

                    // RestreamId is stored only after both camera passes succeed, so a rejected
                    // camera setting leaves no id for stop, pause or resume. The sync sends the
                    // same fields as in AuthorizeAsync, but takes the stream and broadcast details
                    // from createResult.
                    var syncResult = await _restreamService.SyncPlatformAsync(
                        new PlatformSyncDto
                        {
                            RestreamId = RestreamId.Value,
                            Platform = "youtube",
                            AccountId = SelectedChannel?.Id,
                            AccountName = SelectedChannel?.Title,
                            DisplayName = SelectedChannel?.Title,

                            AccessToken =
                                _youTubeService.GetCredential()?.Token?.AccessToken,

                            RefreshToken =
                                _youTubeService.GetCredential()?.Token?.RefreshToken,

                            AccessTokenExpiry =
                                _youTubeService.GetCredential()?.Token?.IssuedUtc +
                                TimeSpan.FromSeconds(
                                    _youTubeService.GetCredential()?.Token?.ExpiresInSeconds ?? 3600
                                ),

                            StreamKey = StreamKey ?? "",

                            StreamId = createResult.liveStream?.Id,
                            StreamName =
                                createResult.liveStream?.Snippet?.Title,

                            StreamStatus = "active",

                            BroadcastId = BroadcastId ?? "",

                            Title =
                                createResult.broadcast?.Snippet?.Title,

                            LifeCycleStatus =
                                createResult.broadcast?.Status?.LifeCycleStatus,

                            RecordingStatus =
                                createResult.broadcast?.Status?.RecordingStatus,

                            PrivacyStatus =
                                createResult.broadcast?.Status?.PrivacyStatus
                        }
                    );

                    /// The master is running its stream,
                    /// so mark the camera as master in the database.
                    try
                    {
                        // Records this camera as "master" by its identity. ApplySlaveStreamAsync
                        // writes "slave_no_livestream" under the same key. A failure here is only
                        // reported, and the stream already started keeps running.
                        var databaseResult = await _restreamService.UpdateCameraTypeByIdentityAsync(SelectedCamera.Manufacturer, SelectedCamera.Model, SelectedCamera.SerialNumber, "master");
                        if (databaseResult.success == false)
                        {
                            IsBusy = false;
                            MessageBox.Show(databaseResult.Message ?? "Failed to update camera type.",
                            "Update Failed",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);

                            return;
                        }

                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        MessageBox.Show(ex.Message + "",
                    "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        IsBusy = false;
                    }

                    /// Once done resset to false.
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    System.Windows.MessageBox.Show(ex.Message + "",
                    "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            else
            {
                // CreateLiveStreamAsync did not succeed, so its result's enum name is shown and no
                // restream record is started.
                StatusMessage = createResult.Result.Result.ToString();
            }

            IsBusy = false;
        }

        private async Task CreateStreamAsync()
        {
        }

        /// <summary>
        /// Reads the broadcast's current status from YouTube and stores it, which updates the Can*
        /// flags. Before a broadcast id exists it does nothing.
        /// </summary>
        private async Task RefreshStatusAsync()
        {
            if (BroadcastId == null)
                return;

            IsBusy = true;

            var (_, status) =
                await _youTubeService.GetLiveStatusAsync(BroadcastId);

            LiveStatus = status;

            IsBusy = false;
        }

        /// <summary>
        /// Looks up a stream from a key the user typed and shows its id and title. Blank input or a
        /// signed-out session returns silently. A key that is not found leaves the previous
        /// OtherStreamId and OtherStreamTitle in place.
        /// </summary>
        private async Task CheckOtherStreamAsync()
        {
            if (!IsAuthorized)
                return;

            if (string.IsNullOrWhiteSpace(OtherStreamKey))
                return;

            IsBusy = true;

            var stream =
                await _youTubeService.FindStreamByStreamKeyAsync(
                    OtherStreamKey);

            // Cleared before the result is handled, so IsBusy is already false while the not-found
            // dialog is open.
            IsBusy = false;

            if (stream != null)
            {
                OtherStreamId = stream.Id;
                OtherStreamTitle =
                    stream.Snippet?.Title;
            }
            else
            {
                MessageBox.Show(
                    "Stream key not found.",
                    "Info",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Makes this camera a slave. It records "slave_no_livestream" for the camera on the
        /// backend, then runs the same two RTMP passes as GoLiveAsync: a reset, then a push to the
        /// relay path. It creates no YouTube stream and no restream record. The backend write comes
        /// first, so if the camera rejects the settings the backend already lists it as a slave.
        /// </summary>
        private async Task ApplySlaveStreamAsync()
        {
            if (SelectedCamera == null)
            {
                MessageBox.Show(
                    "Please select a camera first.",
                    "Info",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return;
            }

            if (SelectedCamera.client == null || SelectedCamera.loggedIn == false)
            {
                MessageBox.Show(
                    "Camera not connected.",
                    "Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            IsBusy = true;

            try
            {
                var databaseResult = await _restreamService.UpdateCameraTypeByIdentityAsync(SelectedCamera.Manufacturer, SelectedCamera.Model, SelectedCamera.SerialNumber, "slave_no_livestream");
                if (databaseResult.success == false)
                {
                    IsBusy = false;
                    MessageBox.Show(databaseResult.Message ?? "Failed to update camera type.",
                    "Update Failed",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                    return;
                }

                try
                {
                    var applySettingsResult =
                    await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                        SelectedCamera.Address,
                        Username!, Password!, "", false, false);

                    if (applySettingsResult == RtmpApplyResult.VideoNotH264)
                    {
                        IsBusy = false;
                        System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }
                    if (applySettingsResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    {
                        IsBusy = false;
                        System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }

                    object? userId = System.Windows.Application.Current.Properties["UserId"];
                    string customPath =
                    $"ValneRa_CAM-{userId}-{SelectedCamera.Manufacturer}-{SelectedCamera.Model}-{SelectedCamera.SerialNumber}";

                    applySettingsResult =
                    await _rtmpService.ApplyRtmpPushSettingsIfCompatibleAsync(
                        SelectedCamera.Address,
                        Username!, Password!, $"rtmp://203.0.113.10:1935/{customPath}", true, false);

                    if (applySettingsResult == RtmpApplyResult.VideoNotH264)
                    {
                        IsBusy = false;
                        System.Windows.MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }
                    if (applySettingsResult == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    {
                        IsBusy = false;
                        System.Windows.MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!",
                            "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }

                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;

                    System.Windows.MessageBox.Show(ex.Message + "",
                    "Apply failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;

                MessageBox.Show(ex.Message + "",
                "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Starts a background loop that asks YouTube for the broadcast status every 5 seconds
        /// while BroadcastId is set, and stores the result in LiveStatus. Exceptions in a round are
        /// swallowed so the loop continues. The loop runs on a thread-pool thread, so the
        /// LiveStatus and Can* notifications are raised off the UI thread.
        /// </summary>
        private void StartPolling()
        {
            _pollCts?.Cancel();
            _pollCts = new System.Threading.CancellationTokenSource();

            _ = System.Threading.Tasks.Task.Run(async () =>
            {
                while (!_pollCts.IsCancellationRequested)
                {
                    try
                    {
                        if (BroadcastId != null)
                        {
                            var (_, status) =
                                await _youTubeService.GetLiveStatusAsync(
                                    BroadcastId);

                            LiveStatus = status;
                        }
                    }
                    catch
                    {
                    }

                    // The 5000 ms delay starts after the request finishes, so rounds are at least
                    // 5 seconds apart. The delay is given no token, so a cancel is noticed only at
                    // the next loop check.
                    await System.Threading.Tasks.Task.Delay(5000);
                }
            });
        }

        /// <summary>
        /// Raised synchronously by Set and RaisePropertyChanged, on whichever thread makes the
        /// change.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Stores the value and raises PropertyChanged under the caller's property name, but only
        /// when object.Equals reports a difference. It returns whether anything changed, which
        /// setters use to re-raise dependent properties. Two nulls count as equal, so going from
        /// null to null raises nothing.
        /// </summary>
        protected bool Set<T>(
            ref T field,
            T value,
            [CallerMemberName]
            string? name = null)
        {
            if (Equals(field, value))
                return false;

            field = value;

            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(name));

            return true;
        }

        /// <summary>
        /// Raises PropertyChanged for an explicitly given name. The computed Can* properties, which
        /// have no field of their own, rely on it, as does IsMasterStream.
        /// </summary>
        protected void RaisePropertyChanged(
            [CallerMemberName]
            string? name = null)
        {
            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(name));
        }
    }
}
