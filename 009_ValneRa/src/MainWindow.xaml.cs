/*
 * Plays one camera's RTSP stream through LibVLC into a WPF bitmap and lets the user place a logo
 * overlay, a weather image and picture-in-picture previews of other cameras on top of it. LibVLC's
 * format callback sizes a pinned byte buffer and a WriteableBitmap, the lock callback hands that
 * buffer to the decoder, and the display callback copies it into the bitmap on the UI thread. Each
 * on-screen box is kept inside the letterboxed video area computed by GetVideoViewport, and its
 * canvas rectangle is converted to stream-pixel coordinates for display and stored in the view
 * model. Button handlers wrap view-model async calls with the busy flag and message boxes, and a
 * five-second timer re-reads the user limit once the window has loaded. Each enabled secondary
 * camera gets its own PipPreviewSession, which SyncPipPreviewSessions keeps in step with the
 * camera list and its URLs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ValneRa.Converters;
using ValneRa.Helpers;
using ValneRa.Models;
using ValneRa.Services;
using ValneRa.ViewModels;
using LibVLCSharp.Shared;
using SolriRex.Onvif;
using Velopack;
using Color = System.Windows.Media.Color;
using MediaColor = System.Windows.Media.Color;
using MediaColorConverter = System.Windows.Media.ColorConverter;
using MessageBox = System.Windows.MessageBox;
using Image = System.Windows.Controls.Image;
using MediaPlayer = LibVLCSharp.Shared.MediaPlayer;

namespace ValneRa
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared by the main player and every PipPreviewSession, so it must outlive them all;
        /// OnClosed disposes it last.
        /// </summary>
        private LibVLC _libVLC;
        private MediaPlayer _mediaPlayer;
        public MainViewModel VM { get; } = new MainViewModel();
        /// <summary>
        /// State of the current PiP drag or resize: the item being moved, which mode is active, and
        /// the pointer position and box rectangle captured at mouse-down. Every move is computed
        /// from these start values, not from the previous move, so rounding does not accumulate.
        /// </summary>
        private SlaveCameraPipItem _activePipItem;
        private bool _draggingPip;
        private bool _resizingPip;
        private Point _pipPointerStart;
        private double _pipStartLeft;
        private double _pipStartTop;
        private double _pipStartWidth;
        private double _pipStartHeight;
        /// <summary>
        /// Main-stream frame target: LibVLC writes into _frameBuffer through the pinned
        /// _bufferHandle address, and DisplayVideo copies that buffer into _bitmap, which is
        /// CameraImage's source.
        /// </summary>
        private WriteableBitmap _bitmap;
        private byte[] _frameBuffer;
        private GCHandle _bufferHandle;
        /// <summary>
        /// Drag and resize state for the logo overlay box; _resizeMode holds a corner code ("BR",
        /// "BL", "TR" or "TL") whose letters choose which edges move.
        /// </summary>
        private bool _dragging;
        private Point _dragStart;
        private double _startLeft;
        private double _startTop;
        private bool _resizing;
        private Point _resizeStart;
        private double _startWidth;
        private double _startHeight;
        private string _resizeMode;
        /// <summary>
        /// The same drag and resize state as above, kept separately for the weather image box so
        /// the two can be handled independently.
        /// </summary>
        private bool _draggingWeather;
        private Point _dragStartWeather;
        private double _startLeftWeather;
        private double _startTopWeather;
        private bool _resizingWeather;
        private Point _resizeStartWeather;
        private double _startWidthWeather;
        private double _startHeightWeather;
        private string _resizeModeWeather;
        /// <summary>
        /// Live PiP preview players keyed by CameraId; at most one session exists per camera.
        /// </summary>
        private readonly Dictionary<int, PipPreviewSession> _pipPreviewSessions = new();
        private string _pipResizeMode = string.Empty;
        /// <summary>
        /// Width divided by height of the loaded overlay image; resizing derives height as width /
        /// _aspectRatio, so it must stay non-zero, which the zero-size checks on load ensure.
        /// </summary>
        private double _aspectRatio = 1;
        private double _aspectRatioWeather = 1;
        /// <summary>
        /// Polls the user limit every five seconds; started only in MainWindow_Loaded, after the
        /// first load finishes.
        /// </summary>
        private readonly DispatcherTimer _userLimitTimer = new DispatcherTimer();

        /// <summary>
        /// Wires the view models, creates the LibVLC player with frame callbacks, and hooks the
        /// overlay converter, weather events, camera-list events and canvas size changes to the
        /// matching layout methods.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // The streaming and overlay view models take VM as parent, so they are created before
            // DataContext is set and bindings first resolve.
            VM.YouTubeStreaming = new YouTubeStreamingViewModel(VM, new YouTubeStreamingService(), new DahuaRtmpService());
            VM.Overlay = new OverlayViewModel(VM);
            DataContext = VM;

            // LibVLC's native libraries must be loaded by Core.Initialize before any LibVLC object
            // is created.
            Core.Initialize();

            // Global options: RTSP over TCP, 150 ms network caching, Direct3D 11 output with
            // hardware decoding, and clock jitter and synchro disabled for lower latency.
            _libVLC = new LibVLC("--no-video-title-show", "--rtsp-tcp", "--network-caching=150", "--vout=d3d11", "--avcodec-hw=d3d11va", "--clock-jitter=0", "--clock-synchro=0", "--no-embedded-video");
            _mediaPlayer = new MediaPlayer(_libVLC);

            _mediaPlayer.Playing += MediaPlayer_Playing;
            _mediaPlayer.Stopped += MediaPlayer_Stopped;
            // End of stream is handled the same as an explicit stop, resetting the buttons and
            // blanking the picture.
            _mediaPlayer.EndReached += MediaPlayer_Stopped;
            _mediaPlayer.EncounteredError += MediaPlayer_EncounteredError;

            // Decoded frames go to LockVideo, UnlockVideo and DisplayVideo instead of a native
            // video window; the format callbacks size the buffer before the first frame.
            _mediaPlayer.SetVideoCallbacks(LockVideo, UnlockVideo, DisplayVideo);
            _mediaPlayer.SetVideoFormatCallbacks(VideoFormat, CleanupVideo);

            OverlayCanvas.SizeChanged += (s, e) => UpdateOverlayLayout();

            // The XAML converter that loads the overlay image reports back through these two
            // callbacks: the canvas is hidden while a new image is prepared and shown again once
            // it has been sized.
            var converter = (ImagePathConverter)Resources["ImagePathConverter"];
            converter.OnImagePrepared = () =>
            {
                OverlayCanvas.Visibility = Visibility.Collapsed;
            };

            // For a "local" image the box is resized to fit the new picture; other types reuse the
            // stored percentages via UpdateOverlayLayout. Example: viewport 1280x720 and a 400x100
            // image (aspect 4) give w = 320, h = 80, stored as 0.25 and 0.111. A 100x400 image
            // (aspect 0.25) gives h = 1280 > 360, so h becomes 360 and w = 90.
            converter.OnImageLoaded = (type, bmp) =>
            {
                double imgW = bmp.PixelWidth;
                double imgH = bmp.PixelHeight;

                // A zero dimension would make the aspect ratio zero or infinite, so such an image
                // leaves the layout and canvas visibility unchanged.
                if (imgW == 0 || imgH == 0)
                    return;

                _aspectRatio = imgW / imgH;

                if (type == "local")
                {
                    Rect vp = GetVideoViewport();
                    double mainW = vp.Width;
                    double mainH = vp.Height;

                    double w = mainW * 0.25;
                    double h = w / _aspectRatio;

                    if (h > mainH * 0.5)
                    {
                        h = mainH * 0.5;
                        w = h * _aspectRatio;
                    }

                    OverlayContainer.Width = w;
                    OverlayContainer.Height = h;
                    OverlayImage.Width = w;
                    OverlayImage.Height = h;

                    VM.Overlay.OverlayWidthPercent = w / mainW;
                    VM.Overlay.OverlayHeightPercent = h / mainH;

                    double currentLeft = Canvas.GetLeft(OverlayContainer);
                    double currentTop = Canvas.GetTop(OverlayContainer);

                    // Keeps the current position but pulls it back so the resized box still fits
                    // inside the viewport.
                    currentLeft = Math.Max(vp.Left, Math.Min(currentLeft, vp.Right - w));
                    currentTop = Math.Max(vp.Top, Math.Min(currentTop, vp.Bottom - h));

                    Canvas.SetLeft(OverlayContainer, currentLeft);
                    Canvas.SetTop(OverlayContainer, currentTop);
                }
                else
                {
                    UpdateOverlayLayout();
                }

                UpdateOverlayCoordinateText();

                OverlayCanvas.Visibility = Visibility.Visible;
            };

            WeatherCanvas.SizeChanged += (s, e) => UpdateWeatherLayout();
            VM.Overlay.WeatherImageUpdated += OnWeatherImageUpdated;
            VM.Overlay.WeatherImagePrepared += OnWeatherImagePrepared;
            // CollectionChanged only reports later changes, so cameras already in the list are
            // subscribed here by hand.
            VM.Overlay.SlaveCameras.CollectionChanged += SlaveCameras_CollectionChanged;
            foreach (var camera in VM.Overlay.SlaveCameras)
                camera.PropertyChanged += SlaveCamera_PropertyChanged;
            PipCanvas.SizeChanged += (s, e) => UpdatePipLayout();
            // Runs once at startup; before the canvas has a size the viewport is empty and the
            // method returns without changes.
            UpdatePipLayout();

            _userLimitTimer.Interval = TimeSpan.FromSeconds(5);
            _userLimitTimer.Tick += UserLimitTimer_Tick;
        }
        /// <summary>
        /// Rejects a keystroke when the text it would produce is not a valid partial decimal
        /// number; setting Handled stops the character from being inserted.
        /// </summary>
        private void DelayTimeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender is not TextBox textBox)
                return;

            string newText = GetTextAfterInput(textBox, e.Text);
            e.Handled = !IsValidDecimalInput(newText);
        }

        /// <summary>
        /// Applies the same check to pasted text; non-text clipboard content and a sender that is
        /// not a TextBox cancel the paste.
        /// </summary>
        private void DelayTimeTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (sender is not TextBox textBox)
            {
                e.CancelCommand();
                return;
            }

            if (!e.DataObject.GetDataPresent(DataFormats.Text))
            {
                e.CancelCommand();
                return;
            }

            string pastedText = e.DataObject.GetData(DataFormats.Text)?.ToString() ?? "";
            string newText = GetTextAfterInput(textBox, pastedText);

            if (!IsValidDecimalInput(newText))
                e.CancelCommand();
        }

        /// <summary>
        /// Accepts an optional sign, digits, and at most one current-culture decimal separator
        /// followed by digits. With "." as separator: "", "-", "12.", "-12.5" pass; "1.2.3" and
        /// "1e3" fail. Partial inputs must pass so the user can type them step by step. The
        /// separator is escaped because "." is a regex metacharacter.
        /// </summary>
        private static bool IsValidDecimalInput(string text)
        {
            string decimalSeparator = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            string pattern = @"^[+-]?\d*(" + decimalSeparator + @"\d*)?$";

            return Regex.IsMatch(text, pattern);
        }

        /// <summary>
        /// Returns the text as it would be after the input replaces the current selection. Example:
        /// "12.5" with the "2" selected (start 1, length 1) and input "7" gives "17.5".
        /// </summary>
        private static string GetTextAfterInput(System.Windows.Controls.TextBox textBox, string input)
        {
            string currentText = textBox.Text ?? "";
            int selectionStart = textBox.SelectionStart;
            int selectionLength = textBox.SelectionLength;

            return currentText.Remove(selectionStart, selectionLength)
                              .Insert(selectionStart, input);
        }
        /// <summary>
        /// The first call passes true; the timer starts only after that load completes, so ticks
        /// never overlap the initial load.
        /// </summary>
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            await VM.LoadUserLimitAsync(true);
            _userLimitTimer.Start();
        }

        /// <summary>
        /// Periodic refresh passes false to distinguish it from the startup load.
        /// </summary>
        private async void UserLimitTimer_Tick(object sender, EventArgs e)
        {
            await VM.LoadUserLimitAsync(false);
        }

        /// <summary>
        /// Opens the account page in the default browser; UseShellExecute is required for a URL to
        /// be handed to the shell.
        /// </summary>
        private void GetMoreStreams_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://account.vendor.example/login",
                UseShellExecute = true
            });
        }


        /// <summary>
        /// Records the new weather image's aspect ratio, re-lays the box and shows it.
        /// Dispatcher.Invoke runs the work on the UI thread, and a non-bitmap or zero-size image
        /// leaves the canvas as it is.
        /// </summary>
        private void OnWeatherImageUpdated(ImageSource img)
        {
            Dispatcher.Invoke(() =>
            {
                if (img is not BitmapSource bmp)
                    return;

                double imgW = bmp.PixelWidth;
                double imgH = bmp.PixelHeight;

                if (imgW == 0 || imgH == 0)
                    return;

                _aspectRatioWeather = imgW / imgH;

                UpdateWeatherLayout();

                WeatherCanvas.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Hides the weather box while a new image is being prepared, so the old image is not shown
        /// at a stale size.
        /// </summary>
        private void OnWeatherImagePrepared()
        {
            Dispatcher.Invoke(() =>
            {
                WeatherCanvas.Visibility = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Busy pattern used by the button handlers below: set IsBusyLocal, await the view-model
        /// call, clear it in finally. The catch clears it first as well, so the busy indicator is
        /// gone while the modal error box is open.
        /// </summary>
        private async void Discover_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                await VM.DiscoverAsync();
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }

        private async void GetSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            { 
                VM.IsBusyLocal = true;
                await VM.GetCameraSettingsAsync();
                // The live preview is stopped only after settings were read successfully; a failed
                // read leaves the stream playing.
                StopLivePreview();
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Retrieve failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }

        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox.Password is not a dependency property and cannot be bound, so it is
            // copied to the view model on every change.
            VM.Password = PasswordBox.Password;
        }

        private void CancelVideoSettings_Click(object sender, RoutedEventArgs e)
        {
            VM.CancelVideoSettings();
        }

        private async void ApplyVideoSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                await VM.ApplyVideoSettingsAsync();
                MessageBox.Show("Video settings applied successfully.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }

        private async void ApplyAudioSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                await VM.ApplyAudioSettingsAsync();
                MessageBox.Show("Audio settings applied successfully.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }

        private void CancelAudioSettings_Click(object sender, RoutedEventArgs e)
        {
            VM.CancelAudioSettings();
        }

        private async void ApplyImageSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                await VM.ApplyImageSettingsAsync();
                MessageBox.Show("Image settings applied successfully.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }

        private void CancelImageSettings_Click(object sender, RoutedEventArgs e)
        {
            VM.CancelImageSettings();
        }

        /// <summary>
        /// Each video field's LostFocus revalidates the whole video settings group; the null check
        /// covers settings not loaded yet.
        /// </summary>
        private void FrameRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.VideoSettings?.ValidateVideoFields();
            }
        }
        private void Bitrate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.VideoSettings?.ValidateVideoFields();
            }
        }
        private void Quality_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.VideoSettings?.ValidateVideoFields();
            }
        }
        private void GovLength_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.VideoSettings?.ValidateVideoFields();
            }
        }
        private void AudioBitrate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.AudioSettings?.ValidateAudioFields();
            }
        }

        private void Brightness_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.ImageSettings?.ValidateImageFields();
            }
        }

        private void Contrast_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.ImageSettings?.ValidateImageFields();
            }
        }

        private void Saturation_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.ImageSettings?.ValidateImageFields();
            }
        }

        private void Sharpness_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel vm)
            {
                vm.ImageSettings?.ValidateImageFields();
            }
        }

        /// <summary>
        /// Maps the apply result to a message; any result not listed here shows no message.
        /// </summary>
        private async void ApplyRtmpPushSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                var result = await VM.ApplyRtmpPushSettingsAsync();

                if (result == RtmpApplyResult.Success)
                    MessageBox.Show("Settings applied successfully.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                else if (result == RtmpApplyResult.VideoNotH264)
                    MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!", "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
                else if (result == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!", "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Apply failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }
        private void CancelRtmpPushSettings_Click(object sender, RoutedEventArgs e)
        {
            VM.CancelRtmpPushSettings();
        }
        /// <summary>
        /// Same result mapping as the apply handler, shown as information, with Failed reported as
        /// an error.
        /// </summary>
        private async void CheckCompatibleCamera_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.IsBusyLocal = true;
                var result = await VM.CheckCompatibleCameraAsync();

                if (result == RtmpApplyResult.Success)
                    MessageBox.Show("The camera is compatible.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                else if (result == RtmpApplyResult.VideoNotH264)
                    MessageBox.Show("YouTube supports only the H264 video codec. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                else if (result == RtmpApplyResult.ImageSettingsNotSupportedByValneRa)
                    MessageBox.Show("ValneRa supports only 1080p (or less) in the camera's resolution. Please change it, and try again!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                else if (result == RtmpApplyResult.Failed)
                    MessageBox.Show("The camera is not compatible!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                VM.IsBusyLocal = false;
                MessageBox.Show(ex.Message, "Checking Camera Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                VM.IsBusyLocal = false;
            }
        }

        /// <summary>
        /// Moves the property-change subscription from removed cameras to added ones, then re-lays
        /// the PiP boxes and restarts, stops or keeps preview sessions to match.
        /// </summary>
        private void SlaveCameras_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (SlaveCameraPipItem item in e.OldItems)
                    item.PropertyChanged -= SlaveCamera_PropertyChanged;
            }

            if (e.NewItems != null)
            {
                foreach (SlaveCameraPipItem item in e.NewItems)
                    item.PropertyChanged += SlaveCamera_PropertyChanged;
            }

            // A Reset carries no old items, so every current camera is resubscribed; removing the
            // handler first prevents a double subscription for cameras that were already hooked.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var item in VM.Overlay.SlaveCameras)
                {
                    item.PropertyChanged -= SlaveCamera_PropertyChanged;
                    item.PropertyChanged += SlaveCamera_PropertyChanged;
                }
            }

            UpdatePipLayout();
            SyncPipPreviewSessions();
        }

        /// <summary>
        /// Reacts to four properties only. BeginInvoke queues the work on the UI thread. Enabled or
        /// RtspUrl re-lay all boxes and resync sessions; StreamVideoHeight refits that camera's box
        /// to its new aspect ratio; Audio only toggles the running session's mute.
        /// </summary>
        private void SlaveCamera_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName is "Enabled" or "RtspUrl" or "Audio" or "StreamVideoHeight")
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (e.PropertyName is "Enabled" or "RtspUrl")
                    {
                        UpdatePipLayout();
                        SyncPipPreviewSessions();
                        return;
                    }

                    if (e.PropertyName == "StreamVideoHeight" && sender is SlaveCameraPipItem updated)
                    {
                        var viewport = GetVideoViewport();
                        FitPipToAspectRatio(updated, viewport);
                        UpdatePipStreamCoordinates(updated, viewport);
                        return;
                    }

                    if (sender is SlaveCameraPipItem camera &&
                        _pipPreviewSessions.TryGetValue(camera.CameraId, out var session))
                    {
                        session.SetAudioEnabled(camera.Audio);
                    }
                }));
            }
        }

        /// <summary>
        /// Places every enabled PiP box inside the video viewport. A box that was never placed, or
        /// has a broken size, is restored from its saved stream-pixel rectangle or, failing that,
        /// tiled from the bottom-right corner. Boxes already placed are refitted to their aspect
        /// ratio and clamped, and every box then has its stream coordinates refreshed.
        /// </summary>
        private void UpdatePipLayout()
        {
            if (VM.Overlay == null || PipCanvas == null)
                return;

            var viewport = GetVideoViewport();
            if (viewport.Width <= 0 || viewport.Height <= 0)
                return;

            // Stream size comes from the decoder when known, otherwise from the current bitmap;
            // both may be zero before any video, which disables the saved-rectangle path below.
            double streamW = VM.VideoWidth;
            double streamH = VM.VideoHeight;

            if (streamW <= 0 || streamH <= 0)
            {
                if (CameraImage.Source is BitmapSource streamImage)
                {
                    streamW = streamImage.PixelWidth;
                    streamH = streamImage.PixelHeight;
                }
            }

            // Default box width is a quarter of the viewport, kept within 120 to 320: a 1280-wide
            // viewport gives 320, 800 gives 200, and 400 gives 120.
            double targetWidth = Math.Max(120, Math.Min(320, viewport.Width * 0.25));
            int fallbackIndex = 0;
            foreach (var item in VM.Overlay.SlaveCameras.Where(c => c.Enabled))
            {
                // Forces a fresh placement for items never placed, or with a preview size that is
                // NaN, infinite or below 40x24.
                bool itemNeedsLayout = !item.PipLayoutInitialized
                    || !double.IsFinite(item.PreviewWidth)
                    || !double.IsFinite(item.PreviewHeight)
                    || item.PreviewWidth < 40
                    || item.PreviewHeight < 24;

                if (itemNeedsLayout)
                    item.PipLayoutInitialized = false;

                if (!item.PipLayoutInitialized)
                {
                    bool placedOnLoad = false;

                    // A saved rectangle in stream pixels is used only if it is at least 80x45 and
                    // no larger than the stream itself.
                    bool hasSavedRect = streamW > 0
                        && streamH > 0
                        && double.IsFinite(item.Width)
                        && double.IsFinite(item.Height)
                        && item.Width >= 80
                        && item.Height >= 45
                        && item.Width <= streamW
                        && item.Height <= streamH;

                    if (hasSavedRect)
                    {
                        // Scales stream pixels to viewport pixels. Example: stream 1920x1080,
                        // viewport 960x540, saved 480x270 at (960, 540) gives a 240x135 box at
                        // vp.Left + 480, vp.Top + 270, then clamped inside the viewport.
                        double savedWidth = item.Width * viewport.Width / streamW;
                        double savedHeight = item.Height * viewport.Height / streamH;

                        if (double.IsFinite(savedWidth) && double.IsFinite(savedHeight) && savedWidth >= 40 && savedHeight >= 24)
                        {
                            item.PreviewWidth = Math.Min(savedWidth, viewport.Width);
                            item.PreviewHeight = Math.Min(savedHeight, viewport.Height);
                            item.CanvasLeft = viewport.Left + item.Left * viewport.Width / streamW;
                            item.CanvasTop = viewport.Top + item.Top * viewport.Height / streamH;
                            item.CanvasLeft = Math.Max(viewport.Left, Math.Min(item.CanvasLeft, viewport.Right - item.PreviewWidth));
                            item.CanvasTop = Math.Max(viewport.Top, Math.Min(item.CanvasTop, viewport.Bottom - item.PreviewHeight));
                            placedOnLoad = true;
                        }
                    }

                    // Fallback tiling from the bottom-right, filling leftwards and then upwards
                    // with 8-pixel gaps. Example: viewport 960x540, aspect 16:9 gives a 240x135
                    // box; columns = (960 + 8) / (240 + 8) = 3; index 4 is column 1, row 1, so
                    // left = Right - 240 - 248 and top = Bottom - 135 - 143.
                    if (!placedOnLoad)
                    {
                        double aspect = item.StreamAspectRatio;
                        double width = Math.Min(targetWidth, Math.Min(viewport.Width, viewport.Height * aspect));
                        double height = width / aspect;
                        int columns = Math.Max(1, (int)((viewport.Width + 8) / (width + 8)));
                        int column = fallbackIndex % columns;
                        int row = fallbackIndex / columns;
                        item.PreviewWidth = width;
                        item.PreviewHeight = height;
                        item.CanvasLeft = Math.Max(viewport.Left, viewport.Right - width - column * (width + 8));
                        item.CanvasTop = Math.Max(viewport.Top, viewport.Bottom - height - row * (height + 8));
                    }

                    item.PipLayoutInitialized = true;
                }
                else
                {
                    // A placed box keeps its size and position, except that it is shrunk to keep
                    // its aspect ratio inside the viewport and moved back inside if needed.
                    FitPipToAspectRatio(item, viewport);
                    item.CanvasLeft = Math.Max(viewport.Left, Math.Min(item.CanvasLeft, viewport.Right - item.PreviewWidth));
                    item.CanvasTop = Math.Max(viewport.Top, Math.Min(item.CanvasTop, viewport.Bottom - item.PreviewHeight));
                }

                // Refresh stream coordinates so the read-only fields match the rendered PiP box size.
                UpdatePipStreamCoordinates(item, viewport);
                // Counts every enabled item, including ones restored from saved rectangles, so
                // fallback boxes skip the tile slots of earlier cameras.
                fallbackIndex++;
            }
        }

        /// <summary>
        /// Keeps the box width unless it is wider than the viewport or taller than the viewport at
        /// this aspect ratio, then derives height from width. Example: aspect 16:9, width 300,
        /// viewport 400x150: the height limit allows 150 x 1.778 = 266.7, so the box becomes
        /// 266.7x150. The position is then clamped to the viewport.
        /// </summary>
        private static void FitPipToAspectRatio(SlaveCameraPipItem item, Rect viewport)
        {
            if (viewport.Width <= 0 || viewport.Height <= 0)
                return;

            double aspect = item.StreamAspectRatio;
            double width = Math.Min(item.PreviewWidth, Math.Min(viewport.Width, viewport.Height * aspect));

            // A zero or negative width would give a zero-size box, so the item is left unchanged.
            if (width <= 0)
                return;

            item.PreviewWidth = width;
            item.PreviewHeight = width / aspect;
            item.CanvasLeft = Math.Max(viewport.Left, Math.Min(item.CanvasLeft, viewport.Right - item.PreviewWidth));
            item.CanvasTop = Math.Max(viewport.Top, Math.Min(item.CanvasTop, viewport.Bottom - item.PreviewHeight));
        }

        /// <summary>
        /// Converts the box's canvas rectangle to main-stream pixels and stores it on the item
        /// together with its display text. Example: viewport 960 wide at Left 100, stream 1920
        /// wide, CanvasLeft 580 gives Left = 480 x 2 = 960. Offsets are clamped at 0; without a
        /// known stream size nothing changes.
        /// </summary>
        private void UpdatePipStreamCoordinates(SlaveCameraPipItem item, Rect viewport)
        {
            if (viewport.Width <= 0 || viewport.Height <= 0)
                return;

            double streamW = VM.VideoWidth;
            double streamH = VM.VideoHeight;

            if (streamW <= 0 || streamH <= 0)
            {
                if (CameraImage.Source is BitmapSource streamImage)
                {
                    streamW = streamImage.PixelWidth;
                    streamH = streamImage.PixelHeight;
                }
            }

            if (streamW <= 0 || streamH <= 0)
                return;

            item.Left = Math.Max(0, (item.CanvasLeft - viewport.Left) * streamW / viewport.Width);
            item.Top = Math.Max(0, (item.CanvasTop - viewport.Top) * streamH / viewport.Height);
            item.Width = item.PreviewWidth * streamW / viewport.Width;
            item.Height = item.PreviewHeight * streamH / viewport.Height;

            item.PositionText = FormatStreamRect(item.Left, item.Top, item.Width, item.Height);
            
        }
        /// <summary>
        /// Starts a PiP drag, recording the pointer and the box at mouse-down. Mouse capture goes
        /// to PipCanvas so moves keep arriving when the pointer leaves the box, and Handled stops
        /// the click from bubbling further.
        /// </summary>
        private void PipOverlay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is not FrameworkElement element || element.DataContext is not SlaveCameraPipItem item)
                return;

            _activePipItem = item;
            _draggingPip = true;
            _resizingPip = false;
            _pipPointerStart = e.GetPosition(PipCanvas);
            _pipStartLeft = item.CanvasLeft;
            _pipStartTop = item.CanvasTop;
            _pipStartWidth = item.PreviewWidth;
            _pipStartHeight = item.PreviewHeight;

            PipCanvas.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Each corner handle starts a resize with a two-letter code: T or B for the moving
        /// vertical edge, L or R for the moving horizontal one.
        /// </summary>
        private void PipResizeBR_MouseDown(object sender, MouseButtonEventArgs e) => BeginPipResize(sender, e, "BR");
        private void PipResizeBL_MouseDown(object sender, MouseButtonEventArgs e) => BeginPipResize(sender, e, "BL");
        private void PipResizeTR_MouseDown(object sender, MouseButtonEventArgs e) => BeginPipResize(sender, e, "TR");
        private void PipResizeTL_MouseDown(object sender, MouseButtonEventArgs e) => BeginPipResize(sender, e, "TL");

        private void BeginPipResize(object sender, MouseButtonEventArgs e, string mode)
        {
            if (sender is not FrameworkElement element || element.DataContext is not SlaveCameraPipItem item)
                return;

            _activePipItem = item;
            _draggingPip = false;
            _resizingPip = true;
            _pipResizeMode = mode;
            _pipPointerStart = e.GetPosition(PipCanvas);
            _pipStartLeft = item.CanvasLeft;
            _pipStartTop = item.CanvasTop;
            _pipStartWidth = item.PreviewWidth;
            _pipStartHeight = item.PreviewHeight;
            PipCanvas.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Applies a PiP drag or a corner resize relative to the values captured at mouse-down. A
        /// drag clamps the new position inside the viewport; a resize keeps the opposite corner
        /// fixed and the aspect ratio exact.
        /// </summary>
        private void PipCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_activePipItem == null || (!_draggingPip && !_resizingPip))
                return;

            var item = _activePipItem;
            Rect viewport = GetVideoViewport();
            Point pos = e.GetPosition(PipCanvas);
            double dx = pos.X - _pipPointerStart.X;
            double dy = pos.Y - _pipPointerStart.Y;

            if (_draggingPip)
            {
                item.CanvasLeft = Math.Max(viewport.Left, Math.Min(_pipStartLeft + dx, viewport.Right - item.PreviewWidth));
                item.CanvasTop = Math.Max(viewport.Top, Math.Min(_pipStartTop + dy, viewport.Bottom - item.PreviewHeight));
                UpdatePipStreamCoordinates(item, viewport);
                return;
            }

            double aspect = item.StreamAspectRatio;
            double oldRight = _pipStartLeft + _pipStartWidth;
            double oldBottom = _pipStartTop + _pipStartHeight;
            // The anchor is the corner opposite the handle: dragging a left handle fixes the old
            // right edge, dragging a top handle fixes the old bottom edge.
            double anchorX = _pipResizeMode.Contains("L") ? oldRight : _pipStartLeft;
            double anchorY = _pipResizeMode.Contains("T") ? oldBottom : _pipStartTop;
            // Width change that best matches the pointer motion along the box's diagonal:
            // minimising (dx - w)² + (dy - w / a)² gives w = (dx + dy / a) / (1 + 1 / a²), with
            // signs flipped for L and T handles. Example, aspect 1.778, BR handle: dx = 40, dy = 0
            // gives 30.4; dx = 0, dy = 40 gives 17.1.
            double delta = (_pipResizeMode.Contains("L") ? -dx : dx) + (_pipResizeMode.Contains("T") ? -dy : dy) / aspect;
            delta /= 1 + 1 / (aspect * aspect);
            // Largest width that still fits between the anchor and the viewport edges in both
            // directions; zero or less means no room, and the move is ignored.
            double availableWidth = _pipResizeMode.Contains("L") ? anchorX - viewport.Left : viewport.Right - anchorX;
            double availableHeight = _pipResizeMode.Contains("T") ? anchorY - viewport.Top : viewport.Bottom - anchorY;
            double limit = Math.Min(availableWidth, availableHeight * aspect);

            if (limit <= 0)
                return;

            // Minimum width of 100, or 56 pixels of height at this aspect if wider, but never more
            // than the available room. For 16:9 this is max(100, 99.6) = 100.
            double minManualWidth = Math.Min(Math.Max(100, 56 * aspect), limit);
            double width = Math.Max(Math.Min(limit, minManualWidth), Math.Min(limit, _pipStartWidth + delta));
            double height = width / aspect;
            item.PreviewWidth = width;
            item.PreviewHeight = height;
            item.CanvasLeft = _pipResizeMode.Contains("L") ? anchorX - width : anchorX;
            item.CanvasTop = _pipResizeMode.Contains("T") ? anchorY - height : anchorY;
            UpdatePipStreamCoordinates(item, viewport);
        }

        /// <summary>
        /// Ends any PiP drag or resize and releases the capture taken at mouse-down.
        /// </summary>
        private void PipCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _draggingPip = false;
            _resizingPip = false;
            _pipResizeMode = string.Empty;
            _activePipItem = null;
            if (PipCanvas.IsMouseCaptured)
                PipCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// Brings the preview sessions in line with the enabled cameras: sessions for disabled or
        /// removed cameras, or cameras with a blank URL, are disposed; a changed URL restarts the
        /// session; an unchanged one only has its mute updated. Enabled cameras without a session
        /// are then started.
        /// </summary>
        private void SyncPipPreviewSessions()
        {
            if (_libVLC == null || VM.Overlay == null)
                return;

            // Enabled cameras must have distinct CameraId values; ToDictionary throws on a
            // duplicate key.
            var activeCameras = VM.Overlay.SlaveCameras
                .Where(c => c.Enabled)
                .ToDictionary(c => c.CameraId, c => c);

            // Iterates a copy of the keys because sessions are removed from the dictionary inside
            // the loop.
            foreach (int cameraId in _pipPreviewSessions.Keys.ToList())
            {
                if (!activeCameras.TryGetValue(cameraId, out var item))
                {
                    _pipPreviewSessions[cameraId].Dispose();
                    _pipPreviewSessions.Remove(cameraId);
                    continue;
                }

                string url = GetPipRtspUrl(item);
                if (string.IsNullOrWhiteSpace(url))
                {
                    _pipPreviewSessions[cameraId].Dispose();
                    _pipPreviewSessions.Remove(cameraId);
                    item.FrameImage = null;
                    continue;
                }

                // URLs are compared exactly, after trimming in GetPipRtspUrl, so any other change
                // to the URL restarts the stream.
                if (!string.Equals(_pipPreviewSessions[cameraId].Url, url, StringComparison.Ordinal))
                {
                    _pipPreviewSessions[cameraId].Dispose();
                    _pipPreviewSessions.Remove(cameraId);
                    StartPipPreview(item, url);
                }
                else
                {
                    _pipPreviewSessions[cameraId].SetAudioEnabled(item.Audio);
                }
            }

            foreach (SlaveCameraPipItem item in activeCameras.Values)
            {
                string url = GetPipRtspUrl(item);
                if (!string.IsNullOrWhiteSpace(url) && !_pipPreviewSessions.ContainsKey(item.CameraId))
                    StartPipPreview(item, url);
                else if (string.IsNullOrWhiteSpace(url))
                    item.FrameImage = null;
            }
        }

        /// <summary>
        /// Blank URLs become null so callers can test one case; others are trimmed.
        /// </summary>
        private static string GetPipRtspUrl(SlaveCameraPipItem item)
        {
            return string.IsNullOrWhiteSpace(item.RtspUrl) ? null : item.RtspUrl.Trim();
        }

        /// <summary>
        /// The session is registered before Start, so if Start throws, the entry is removed and the
        /// camera shows no frame.
        /// </summary>
        private void StartPipPreview(SlaveCameraPipItem item, string rtspUrl)
        {
            try
            {
                var session = new PipPreviewSession(_libVLC, Dispatcher, item, rtspUrl);
                _pipPreviewSessions[item.CameraId] = session;
                session.Start();
            }
            catch (Exception)
            {
                _pipPreviewSessions.Remove(item.CameraId);
                item.FrameImage = null;
            }
        }

        /// <summary>
        /// Places the logo overlay from its stored fractions of the viewport. Example: viewport
        /// 1280x720 at (100, 0) with X 0.5 and width 0.25 gives left 740 and width 320.
        /// </summary>
        private void UpdateOverlayLayout()
        {
            Rect vp = GetVideoViewport();
            double left = vp.Left + vp.Width * VM.Overlay.OverlayXPercent;
            double top = vp.Top + vp.Height * VM.Overlay.OverlayYPercent;
            double width = vp.Width * VM.Overlay.OverlayWidthPercent;
            double height = vp.Height * VM.Overlay.OverlayHeightPercent;

            Canvas.SetLeft(OverlayContainer, left);
            Canvas.SetTop(OverlayContainer, top);
            OverlayContainer.Width = width;
            OverlayContainer.Height = height;
            OverlayImage.Width = width;
            OverlayImage.Height = height;

            UpdateOverlayCoordinateText();
        }

        /// <summary>
        /// Reports the overlay box in main-stream pixels. An unset Canvas position reads as NaN and
        /// is treated as the viewport origin; nothing is written while the viewport or stream size
        /// is unknown.
        /// </summary>
        private void UpdateOverlayCoordinateText()
        {
            if (VM?.Overlay == null)
                return;

            var mainVp = GetVideoViewport();
            var mainStream = GetMainStreamDimensions();
            double mainW = mainStream.streamW;
            double mainH = mainStream.streamH;

            if (mainVp.Width <= 0 || mainVp.Height <= 0 || mainW <= 0 || mainH <= 0) return;

            double left = Canvas.GetLeft(OverlayContainer);
            double top = Canvas.GetTop(OverlayContainer);

            if (double.IsNaN(left)) left = mainVp.Left;
            if (double.IsNaN(top)) top = mainVp.Top;

            double width = OverlayContainer.Width;
            double height = OverlayContainer.Height;

            double streamLeft = (left - mainVp.Left) * mainW / mainVp.Width;
            double streamTop = (top - mainVp.Top) * mainH / mainVp.Height;
            double streamW = width * mainW / mainVp.Width;
            double streamH = height * mainH / mainVp.Height;
            
            VM.Overlay.OverlayPositionText = FormatStreamRect(streamLeft, streamTop, streamW, streamH);
        }

        /// <summary>
        /// Same conversion for the weather box, measured against the viewport relative to
        /// WeatherCanvas.
        /// </summary>
        private void UpdateWeatherCoordinateText()
        {
            if (VM?.Overlay == null)
                return;

            var mainVp = GetVideoViewportWeather();
            var mainStream = GetMainStreamDimensions();
            double mainW = mainStream.streamW;
            double mainH = mainStream.streamH;

            if (mainVp.Width <= 0 || mainVp.Height <= 0 || mainW <= 0 || mainH <= 0) return;

            double left = Canvas.GetLeft(WeatherContainer);
            double top = Canvas.GetTop(WeatherContainer);

            if (double.IsNaN(left)) left = mainVp.Left;
            if (double.IsNaN(top)) top = mainVp.Top;

            double width = WeatherContainer.Width;
            double height = WeatherContainer.Height;

            double streamLeft = (left - mainVp.Left) * mainW / mainVp.Width;
            double streamTop = (top - mainVp.Top) * mainH / mainVp.Height;
            double streamW = width * mainW / mainVp.Width;
            double streamH = height * mainH / mainVp.Height;

            VM.Overlay.WeatherPositionText = FormatStreamRect(streamLeft, streamTop, streamW, streamH);
        }

        /// <summary>
        /// Decoder-reported size, or the current bitmap's pixel size when the decoder has not
        /// reported one; may be (0, 0).
        /// </summary>
        private (double streamW, double streamH) GetMainStreamDimensions()
        {
            double streamW = VM.VideoWidth;
            double streamH = VM.VideoHeight;
            if (streamW <= 0 || streamH <= 0)
            {
                if (CameraImage.Source is BitmapSource bmp)
                {
                    streamW = bmp.PixelWidth;
                    streamH = bmp.PixelHeight;
                }
            }
            return (streamW, streamH);
        }

        /// <summary>
        /// Rounded integers in invariant culture. Math.Round rounds halves to even, so 12.5 shows
        /// as 12 and 13.5 as 14.
        /// </summary>
        private static string FormatStreamRect(double left, double top, double width, double height)
        {
            return string.Format(CultureInfo.InvariantCulture, "L: {0}, T: {1}, W: {2}, H: {3}", (int)Math.Round(left), (int)Math.Round(top), (int)Math.Round(width), (int)Math.Round(height));
        }

        /// <summary>
        /// Weather counterpart of UpdateOverlayLayout, using the weather fractions and the
        /// WeatherCanvas viewport.
        /// </summary>
        private void UpdateWeatherLayout()
        {
            Rect vp = GetVideoViewportWeather();
            double left = vp.Left + vp.Width * VM.Overlay.WeatherXPercent;
            double top = vp.Top + vp.Height * VM.Overlay.WeatherYPercent;
            double width = vp.Width * VM.Overlay.WeatherWidthPercent;
            double height = vp.Height * VM.Overlay.WeatherHeightPercent;

            Canvas.SetLeft(WeatherContainer, left);
            Canvas.SetTop(WeatherContainer, top);
            WeatherContainer.Width = width;
            WeatherContainer.Height = height;
            WeatherImage.Width = width;
            WeatherImage.Height = height;

            UpdateWeatherCoordinateText();
        }

        /// <summary>
        /// Starts dragging the overlay from its current Canvas position, with an unset (NaN)
        /// position taken as 0. The image captures the mouse so the drag follows the pointer
        /// outside it.
        /// </summary>
        private void OverlayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragging = true;
            _dragStart = e.GetPosition(OverlayCanvas);

            _startLeft = Canvas.GetLeft(OverlayContainer);
            if (double.IsNaN(_startLeft)) _startLeft = 0;
            _startTop = Canvas.GetTop(OverlayContainer);
            if (double.IsNaN(_startTop)) _startTop = 0;

            OverlayImage.CaptureMouse();
            OverlayImage.Focus();
        }

        private void WeatherImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _draggingWeather = true;
            _dragStartWeather = e.GetPosition(WeatherCanvas);

            _startLeftWeather = Canvas.GetLeft(WeatherContainer);
            if (double.IsNaN(_startLeftWeather)) _startLeftWeather = 0;
            _startTopWeather = Canvas.GetTop(WeatherContainer);
            if (double.IsNaN(_startTopWeather)) _startTopWeather = 0;

            WeatherImage.CaptureMouse();
            WeatherImage.Focus();
        }

        /// <summary>
        /// Moves the overlay by the pointer offset since mouse-down, clamped so the whole box stays
        /// inside the viewport, and stores the new position as fractions of the viewport so later
        /// layout passes keep it.
        /// </summary>
        private void OverlayImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging) return;
            Point pos = e.GetPosition(OverlayCanvas);
            Rect vp = GetVideoViewport();

            double newLeft = _startLeft + (pos.X - _dragStart.X);
            double newTop = _startTop + (pos.Y - _dragStart.Y);
            newLeft = Math.Max(vp.Left, Math.Min(newLeft, vp.Right - OverlayContainer.ActualWidth));
            newTop = Math.Max(vp.Top, Math.Min(newTop, vp.Bottom - OverlayContainer.ActualHeight));

            Canvas.SetLeft(OverlayContainer, newLeft);
            Canvas.SetTop(OverlayContainer, newTop);

            VM.Overlay.OverlayXPercent = (newLeft - vp.Left) / vp.Width;
            VM.Overlay.OverlayYPercent = (newTop - vp.Top) / vp.Height;

            UpdateOverlayCoordinateText();
        }

        /// <summary>
        /// Weather counterpart of the overlay drag, with its own start values and fractions.
        /// </summary>
        private void WeatherImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_draggingWeather) return;
            Point pos = e.GetPosition(WeatherCanvas);
            Rect vp = GetVideoViewportWeather();

            double newLeft = _startLeftWeather + (pos.X - _dragStartWeather.X);
            double newTop = _startTopWeather + (pos.Y - _dragStartWeather.Y);
            newLeft = Math.Max(vp.Left, Math.Min(newLeft, vp.Right - WeatherContainer.ActualWidth));
            newTop = Math.Max(vp.Top, Math.Min(newTop, vp.Bottom - WeatherContainer.ActualHeight));

            Canvas.SetLeft(WeatherContainer, newLeft);
            Canvas.SetTop(WeatherContainer, newTop);

            VM.Overlay.WeatherXPercent = (newLeft - vp.Left) / vp.Width;
            VM.Overlay.WeatherYPercent = (newTop - vp.Top) / vp.Height;

            UpdateWeatherCoordinateText();
        }

        /// <summary>
        /// Ends the overlay drag; resize state is separate and ended by OverlayCanvas_MouseUp.
        /// </summary>
        private void OverlayImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dragging = false;
            OverlayImage.ReleaseMouseCapture();
        }

        private void WeatherImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _draggingWeather = false;
            WeatherImage.ReleaseMouseCapture();
        }

        /// <summary>
        /// Resize handles record the pointer and the box's size and position, then capture the
        /// mouse on the canvas, whose MouseMove handler performs the resize.
        /// </summary>
        private void ResizeBR_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizing = true;
            _resizeMode = "BR";
            _resizeStart = e.GetPosition(OverlayCanvas);
            _startWidth = OverlayContainer.ActualWidth;
            _startHeight = OverlayContainer.ActualHeight;
            _startLeft = Canvas.GetLeft(OverlayContainer);
            _startTop = Canvas.GetTop(OverlayContainer);
            OverlayCanvas.CaptureMouse();
        }

        private void WeatherResizeBR_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizingWeather = true;
            _resizeModeWeather = "BR";
            _resizeStartWeather = e.GetPosition(WeatherCanvas);
            _startWidthWeather = WeatherContainer.ActualWidth;
            _startHeightWeather = WeatherContainer.ActualHeight;
            _startLeftWeather = Canvas.GetLeft(WeatherContainer);
            _startTopWeather = Canvas.GetTop(WeatherContainer);
            WeatherCanvas.CaptureMouse();
        }

        private void ResizeBL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizing = true;
            _resizeMode = "BL";
            _resizeStart = e.GetPosition(OverlayCanvas);
            _startWidth = OverlayContainer.ActualWidth;
            _startHeight = OverlayContainer.ActualHeight;
            _startLeft = Canvas.GetLeft(OverlayContainer);
            _startTop = Canvas.GetTop(OverlayContainer);
            OverlayCanvas.CaptureMouse();
        }

        private void WeatherResizeBL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizingWeather = true;
            _resizeModeWeather = "BL";
            _resizeStartWeather = e.GetPosition(WeatherCanvas);
            _startWidthWeather = WeatherContainer.ActualWidth;
            _startHeightWeather = WeatherContainer.ActualHeight;
            _startLeftWeather = Canvas.GetLeft(WeatherContainer);
            _startTopWeather = Canvas.GetTop(WeatherContainer);
            WeatherCanvas.CaptureMouse();
        }

        private void ResizeTR_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizing = true;
            _resizeMode  = "TR";
            _resizeStart = e.GetPosition(OverlayCanvas);
            _startWidth  = OverlayContainer.ActualWidth;
            _startHeight = OverlayContainer.ActualHeight;
            _startLeft   = Canvas.GetLeft(OverlayContainer);
            _startTop    = Canvas.GetTop(OverlayContainer);
            OverlayCanvas.CaptureMouse();
        }

        private void WeatherResizeTR_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizingWeather = true;
            _resizeModeWeather  = "TR";
            _resizeStartWeather = e.GetPosition(WeatherCanvas);
            _startWidthWeather  = WeatherContainer.ActualWidth;
            _startHeightWeather = WeatherContainer.ActualHeight;
            _startLeftWeather   = Canvas.GetLeft(WeatherContainer);
            _startTopWeather    = Canvas.GetTop(WeatherContainer);
            WeatherCanvas.CaptureMouse();
        }

        private void ResizeTL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizing = true;
            _resizeMode  = "TL";
            _resizeStart = e.GetPosition(OverlayCanvas);
            _startWidth  = OverlayContainer.ActualWidth;
            _startHeight = OverlayContainer.ActualHeight;
            _startLeft   = Canvas.GetLeft(OverlayContainer);
            _startTop    = Canvas.GetTop(OverlayContainer);
            OverlayCanvas.CaptureMouse();
        }

        private void WeatherResizeTL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _resizingWeather = true;
            _resizeModeWeather  = "TL";
            _resizeStartWeather = e.GetPosition(WeatherCanvas);
            _startWidthWeather  = WeatherContainer.ActualWidth;
            _startHeightWeather = WeatherContainer.ActualHeight;
            _startLeftWeather   = Canvas.GetLeft(WeatherContainer);
            _startTopWeather    = Canvas.GetTop(WeatherContainer);
            WeatherCanvas.CaptureMouse();
        }

        /// <summary>
        /// Resizes the overlay from the horizontal pointer motion only; height always follows from
        /// the image aspect ratio, with a minimum width of 40. Example, BR with start width 200 at
        /// pointer X 500: moving to X 560 gives width 260, and aspect 2 gives height 130. Left or
        /// top handles move that edge so the opposite corner stays put.
        /// </summary>
        private void OverlayCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_resizing) return;
            Point pos = e.GetPosition(OverlayCanvas);
            Rect vp = GetVideoViewport();

            double targetX = 0;
            if (_resizeMode.Contains("R")) targetX = Math.Min(pos.X, vp.Right);
            if (_resizeMode.Contains("L")) targetX = Math.Max(pos.X, vp.Left);

            double dw = targetX - _resizeStart.X;
            double newWidth;
            if (_resizeMode == "BR" || _resizeMode == "TR")
                newWidth = _startWidth + dw;
            else
                newWidth = _startWidth - dw;
            newWidth = Math.Max(40, newWidth);

            double newHeight = newWidth / _aspectRatio;

            double newLeft = _startLeft;
            double newTop = _startTop;

            if (_resizeMode.Contains("L"))
                newLeft = _startLeft + (_startWidth - newWidth);

            if (_resizeMode.Contains("T"))
                newTop = _startTop + (_startHeight - newHeight);

            double right = newLeft + newWidth;
            double bottom = newTop + newHeight;

            // Edge clamps are applied in order left, top, right, bottom; each one cuts the box at
            // the viewport edge and rederives the other dimension from the aspect ratio to keep
            // the picture undistorted.
            if (newLeft < vp.Left) { newLeft = vp.Left; newWidth = right - newLeft; newHeight = newWidth / _aspectRatio; }
            if (newTop < vp.Top) { newTop = vp.Top; newHeight = bottom - newTop; newWidth = newHeight * _aspectRatio; }
            if (right > vp.Right) { right = vp.Right; newWidth = right - newLeft; newHeight = newWidth / _aspectRatio; }
            if (bottom > vp.Bottom) { bottom = vp.Bottom; newHeight = bottom - newTop; newWidth = newHeight * _aspectRatio; }

            OverlayContainer.Width = newWidth;
            OverlayContainer.Height = newHeight;
            OverlayImage.Width = newWidth;
            OverlayImage.Height = newHeight;
            Canvas.SetLeft(OverlayContainer, newLeft);
            Canvas.SetTop(OverlayContainer, newTop);

            // Stored as fractions so UpdateOverlayLayout can rebuild the same size when the window
            // or video size changes.
            VM.Overlay.OverlayWidthPercent = newWidth / vp.Width;
            VM.Overlay.OverlayHeightPercent = newHeight / vp.Height;

            UpdateOverlayCoordinateText();
        }

        /// <summary>
        /// Weather counterpart of the overlay resize, using the weather image's aspect ratio.
        /// </summary>
        private void WeatherCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_resizingWeather) return;
            Point pos = e.GetPosition(WeatherCanvas);
            Rect vp = GetVideoViewportWeather();

            double targetX = 0;
            if (_resizeModeWeather.Contains("R")) targetX = Math.Min(pos.X, vp.Right);
            if (_resizeModeWeather.Contains("L")) targetX = Math.Max(pos.X, vp.Left);

            double dw = targetX - _resizeStartWeather.X;
            double newWidth;
            if (_resizeModeWeather == "BR" || _resizeModeWeather == "TR")
                newWidth = _startWidthWeather + dw;
            else
                newWidth = _startWidthWeather - dw;
            newWidth = Math.Max(40, newWidth);

            double newHeight = newWidth / _aspectRatioWeather;

            double newLeft = _startLeftWeather;
            double newTop = _startTopWeather;

            if (_resizeModeWeather.Contains("L"))
                newLeft = _startLeftWeather + (_startWidthWeather - newWidth);

            if (_resizeModeWeather.Contains("T"))
                newTop = _startTopWeather + (_startHeightWeather - newHeight);

            double right = newLeft + newWidth;
            double bottom = newTop + newHeight;

            if (newLeft < vp.Left) { newLeft = vp.Left; newWidth = right - newLeft; newHeight = newWidth / _aspectRatioWeather; }
            if (newTop < vp.Top) { newTop = vp.Top; newHeight = bottom - newTop; newWidth = newHeight * _aspectRatioWeather; }
            if (right > vp.Right) { right = vp.Right; newWidth = right - newLeft; newHeight = newWidth / _aspectRatioWeather; }
            if (bottom > vp.Bottom) { bottom = vp.Bottom; newHeight = bottom - newTop; newWidth = newHeight * _aspectRatioWeather; }

            WeatherContainer.Width = newWidth;
            WeatherContainer.Height = newHeight;
            WeatherImage.Width = newWidth;
            WeatherImage.Height = newHeight;
            Canvas.SetLeft(WeatherContainer, newLeft);
            Canvas.SetTop(WeatherContainer, newTop);

            VM.Overlay.WeatherWidthPercent = newWidth / vp.Width;
            VM.Overlay.WeatherHeightPercent = newHeight / vp.Height;

            UpdateWeatherCoordinateText();
        }

        private void OverlayCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _resizing = false;
            OverlayCanvas.ReleaseMouseCapture();
        }

        private void WeatherCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _resizingWeather = false;
            WeatherCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// Returns the rectangle, in OverlayCanvas coordinates, where the video picture actually
        /// appears inside CameraImage after aspect-preserving fit. Example: control 1000x500 and a
        /// 1920x1080 picture (aspect 1.778): the control is wider (2 &gt; 1.778), so the picture is
        /// 888.9x500 with 55.6 pixels of bars on each side. Without a source the whole canvas is
        /// used.
        /// </summary>
        private Rect GetVideoViewport()
        {
            if (CameraImage.Source == null)
                return new Rect(0, 0, OverlayCanvas.ActualWidth, OverlayCanvas.ActualHeight);

            // CameraImage.Source is expected to be a BitmapSource here; the cast throws for any
            // other kind of image source.
            double imgW = ((BitmapSource)CameraImage.Source).PixelWidth;
            double imgH = ((BitmapSource)CameraImage.Source).PixelHeight;
            double ctrlW = CameraImage.ActualWidth;
            double ctrlH = CameraImage.ActualHeight;
            double picAspect = imgW / imgH;
            double viewW, viewH, offsetX, offsetY;

            if (ctrlW / ctrlH > picAspect)
            {
                viewH = ctrlH;
                viewW = viewH * picAspect;
                offsetX = (ctrlW - viewW) / 2;
                offsetY = 0;
            }
            else
            {
                viewW = ctrlW;
                viewH = viewW / picAspect;
                offsetX = 0;
                offsetY = (ctrlH - viewH) / 2;
            }

            Point topLeft = CameraImage.TranslatePoint(new Point(offsetX, offsetY), OverlayCanvas);
            return new Rect(topLeft.X, topLeft.Y, viewW, viewH);
        }

        /// <summary>
        /// Same calculation as GetVideoViewport, but translated into WeatherCanvas coordinates.
        /// </summary>
        private Rect GetVideoViewportWeather()
        {
            if (CameraImage.Source == null)
                return new Rect(0, 0, WeatherCanvas.ActualWidth, WeatherCanvas.ActualHeight);

            double imgW = ((BitmapSource)CameraImage.Source).PixelWidth;
            double imgH = ((BitmapSource)CameraImage.Source).PixelHeight;
            double ctrlW = CameraImage.ActualWidth;
            double ctrlH = CameraImage.ActualHeight;
            double picAspect = imgW / imgH;
            double viewW, viewH, offsetX, offsetY;

            if (ctrlW / ctrlH > picAspect)
            {
                viewH = ctrlH;
                viewW = viewH * picAspect;
                offsetX = (ctrlW - viewW) / 2;
                offsetY = 0;
            }
            else
            {
                viewW = ctrlW;
                viewH = viewW / picAspect;
                offsetX = 0;
                offsetY = (ctrlH - viewH) / 2;
            }

            Point topLeft = CameraImage.TranslatePoint(new Point(offsetX, offsetY), WeatherCanvas);
            return new Rect(topLeft.X, topLeft.Y, viewW, viewH);
        }

        /// <summary>
        /// Keeps the camera's scheme, host, port and path and inserts the credentials as user info.
        /// The credentials are escaped for the user info, and a URL without a port gets RTSP's
        /// default port 554.
        /// </summary>
        private string BuildRtspUrl(CameraInfo cam, string user, string pass)
        {
            var uri = new Uri(cam.RtspUrl);
            return $"{uri.Scheme}://{Uri.EscapeDataString(user)}:{Uri.EscapeDataString(pass)}@{uri.Host}:{(uri.Port == -1 ? 554 : uri.Port)}{uri.PathAndQuery}";
        }

        /// <summary>
        /// Starts the main preview for a camera whose settings were read (loggedIn and a known RTSP
        /// URL), stopping any current playback first and adding the credentials to the URL.
        /// </summary>
        private void StartLivePreview(CameraInfo camera)
        {
            if (!camera.loggedIn || string.IsNullOrEmpty(camera.RtspUrl))
            {
                MessageBox.Show("Please get settings for the camera first.", "No camera", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (_mediaPlayer.IsPlaying)
                _mediaPlayer.Stop();

            string url = BuildRtspUrl(camera, VM.Username, VM.Password);
            using (var media = new Media(_libVLC, url, FromType.FromLocation))
            {
                // Per-media options repeat the low-latency caching and clock settings for this
                // stream.
                media.AddOption(":network-caching=150");
                media.AddOption(":clock-jitter=0");
                media.AddOption(":clock-synchro=0");
                _mediaPlayer.Play(media);
            }
        }

        private void StopLivePreview()
        {
            if (_mediaPlayer?.IsPlaying ?? false)
                _mediaPlayer.Stop();
        }

        private void PlayLive_Click(object sender, RoutedEventArgs e)
        {
            if (VM.SelectedCamera == null)
            {
                MessageBox.Show("Please select a camera first.", "No camera", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            StartLivePreview(VM.SelectedCamera);
        }

        private void StopLive_Click(object sender, RoutedEventArgs e)
        {
            StopLivePreview();
        }

        /// <summary>
        /// LibVLC raises its events on its own threads, so button state is changed through the
        /// Dispatcher.
        /// </summary>
        private void MediaPlayer_Playing(object sender, EventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                PlayButton.IsEnabled = false;
                StopButton.IsEnabled = true;
            });
        }

        /// <summary>
        /// Clears the decoder size so later layout falls back to the bitmap size, switches off the
        /// overlay features, and replaces the picture with a zero-filled bitmap of the same size
        /// (1920x1080 if none), which keeps the viewport and overlay placement stable.
        /// </summary>
        private void MediaPlayer_Stopped(object sender, EventArgs e)
        {
            VM.VideoWidth = 0;
            VM.VideoHeight = 0;

            Dispatcher.Invoke(() =>
            {
                PlayButton.IsEnabled = true;
                StopButton.IsEnabled = false;
                VM.Overlay.OverlayEnabled = false;
                VM.Overlay.WeatherEnabled = false;
                VM.Overlay.PipEnabled = false;
                VM.Overlay.OverlayTabEnabled = false;

                int width = 1920;
                int height = 1080;
                if (CameraImage.Source is BitmapSource current && current.PixelWidth > 0 && current.PixelHeight > 0)
                {
                    width = current.PixelWidth;
                    height = current.PixelHeight;
                }

                var blank = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
                int stride = width * 4;
                byte[] pixels = new byte[height * stride];
                blank.WritePixels(new Int32Rect(0, 0, width, height), pixels, stride, 0);
                CameraImage.Source = blank;
            });
        }

        /// <summary>
        /// Same reset as a stop, except the last frame stays on screen and an error box is shown.
        /// </summary>
        private void MediaPlayer_EncounteredError(object sender, EventArgs e)
        {
            VM.VideoWidth = 0;
            VM.VideoHeight = 0;

            Dispatcher.Invoke(() =>
            {
                PlayButton.IsEnabled = true;
                StopButton.IsEnabled = false;
                VM.Overlay.OverlayEnabled = false;
                VM.Overlay.WeatherEnabled = false;
                VM.Overlay.PipEnabled = false;
                VM.Overlay.OverlayTabEnabled = false;
                MessageBox.Show("Failed to play live stream.", "VLC Error", MessageBoxButton.OK, MessageBoxImage.Error);
            });
        }

        /// <summary>
        /// Hands the decoder the pinned frame buffer as its single plane; the returned picture
        /// identifier is not used.
        /// </summary>
        private IntPtr LockVideo(IntPtr opaque, IntPtr planes)
        {
            Marshal.WriteIntPtr(planes, _bufferHandle.AddrOfPinnedObject());
            return IntPtr.Zero;
        }

        private void UnlockVideo(IntPtr opaque, IntPtr picture, IntPtr planes)
        {
        }

        /// <summary>
        /// Copies the whole last frame into the bitmap on the UI thread and marks it dirty so WPF
        /// redraws it.
        /// </summary>
        private void DisplayVideo(IntPtr opaque, IntPtr picture)
        {
            if (_bitmap == null || _frameBuffer == null)
                return;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                _bitmap.Lock();
                Marshal.Copy(_frameBuffer, 0, _bitmap.BackBuffer, _frameBuffer.Length);
                _bitmap.AddDirtyRect(new Int32Rect(0, 0, (int)VM.VideoWidth, (int)VM.VideoHeight));
                _bitmap.Unlock();
            }));
        }

        /// <summary>
        /// Called by LibVLC before decoding starts. Forces 32-bit RGB output, records the size, and
        /// prepares the buffer synchronously on the UI thread so LockVideo has memory before the
        /// first frame. Example: 1920x1080 gives a 7680-byte pitch, 1080 lines and an
        /// 8,294,400-byte buffer. Returning 1 asks for one picture buffer.
        /// </summary>
        private uint VideoFormat(ref IntPtr opaque, IntPtr chroma, ref uint width, ref uint height, ref uint pitches, ref uint lines)
        {
            Marshal.Copy(Encoding.ASCII.GetBytes("RV32"), 0, chroma, 4);
            VM.VideoWidth = (int)width;
            VM.VideoHeight = (int)height;

            Dispatcher.Invoke(() =>
            {
                SetupVideoBuffer((int)VM.VideoWidth, (int)VM.VideoHeight);
                UpdateOverlayLayout();
                UpdateWeatherLayout();
                UpdatePipLayout();

                // With the overlay settings tab open, the overlay settings are reloaded once the
                // stream size is known; the returned task is not awaited.
                if (VM.SelectedTabIndex == (int)AppTab.OverlayPipSettings && VM.SelectedCamera != null)
                    VM.LoadOverlaySettingsAsync();
            });

            pitches = width * 4;
            lines = height;
            return 1;
        }

        /// <summary>
        /// Unpins the frame buffer when LibVLC is finished with the current format.
        /// </summary>
        private void CleanupVideo(ref IntPtr opaque)
        {
            if (_bufferHandle.IsAllocated)
                _bufferHandle.Free();
        }

        /// <summary>
        /// Releases any earlier pin before allocating, then creates a Bgr32 bitmap, whose 4-byte
        /// pixel layout matches the RV32 buffer so frames can be copied byte for byte.
        /// </summary>
        private void SetupVideoBuffer(int width, int height)
        {
            VM.VideoWidth = width;
            VM.VideoHeight = height;

            if (_bufferHandle.IsAllocated)
                _bufferHandle.Free();

            _frameBuffer = new byte[width * height * 4];
            _bufferHandle = GCHandle.Alloc(_frameBuffer, GCHandleType.Pinned);

            _bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgr32, null);
            CameraImage.Source = _bitmap;

            _mediaPlayer.SetVideoFormat("RV32", (uint)width, (uint)height, (uint)(width * 4));
        }

        /// <summary>
        /// Stops the main stream and disposes every preview session and the main player before
        /// LibVLC, because they were all created from that instance.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            StopLivePreview();

            foreach (var session in _pipPreviewSessions.Values)
                session.Dispose();
            _pipPreviewSessions.Clear();

            _mediaPlayer?.Dispose();
            _libVLC?.Dispose();
            base.OnClosed(e);
        }

        /// <summary>
        /// The update check runs on the thread pool and is not awaited, so window rendering is not
        /// held up.
        /// </summary>
        protected override async void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            _ = Task.Run(CheckForUpdatesAsync);
        }

        /// <summary>
        /// Checks the release feed, downloads any update, asks on the UI thread whether to restart,
        /// and applies it on Yes. Any exception ends the check silently.
        /// </summary>
        private async Task CheckForUpdatesAsync()
        {
            try
            {
                var mgr = new UpdateManager("https://account.vendor.example/releases");

                var update = await mgr.CheckForUpdatesAsync();
                if (update == null)
                    return;

                await mgr.DownloadUpdatesAsync(update);

                bool doRestart = false;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var result = MessageBox.Show("A new ValneRa version is available. Restart now?", "Update Available", MessageBoxButton.YesNo);
                    doRestart = result == MessageBoxResult.Yes;
                });

                if (doRestart)
                {
                    MessageBox.Show("Running from:\n" + AppContext.BaseDirectory);
                    mgr.ApplyUpdatesAndRestart(update);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Plays one secondary camera with its own player on the shared LibVLC instance, decoding
        /// into its own pinned buffer and bitmap, which is handed to the camera item as FrameImage.
        /// The _disposed flag stops frame callbacks already queued from touching released memory.
        /// </summary>
        private sealed class PipPreviewSession : IDisposable
        {
            private readonly LibVLC _libVLC;
            private readonly Dispatcher _dispatcher;
            private readonly SlaveCameraPipItem _item;
            private MediaPlayer _player;
            private WriteableBitmap _bitmap;
            private byte[] _frameBuffer;
            private GCHandle _bufferHandle;
            private bool _disposed;

            public string Url { get; }

            public PipPreviewSession(LibVLC libVLC, Dispatcher dispatcher, SlaveCameraPipItem item, string url)
            {
                _libVLC = libVLC;
                _dispatcher = dispatcher;
                _item = item;
                Url = url;
            }

            /// <summary>
            /// Mute follows the camera's Audio setting; the same frame callback scheme as the main
            /// player is used, with TCP and caching set per media.
            /// </summary>
            public void Start()
            {
                _player = new MediaPlayer(_libVLC);
                _player.Mute = !_item.Audio;
                _player.SetVideoCallbacks(LockVideo, UnlockVideo, DisplayVideo);
                _player.SetVideoFormatCallbacks(VideoFormat, CleanupVideo);

                using (var media = new Media(_libVLC, Url, FromType.FromLocation))
                {
                    media.AddOption(":rtsp-tcp");
                    media.AddOption(":network-caching=150");
                    media.AddOption(":no-video-title-show");
                    _player.Play(media);
                }
            }

            /// <summary>
            /// Mute changes for a missing or failing player are ignored.
            /// </summary>
            public void SetAudioEnabled(bool enabled)
            {
                try
                {
                    if (_player != null)
                        _player.Mute = !enabled;
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// No buffer address is written until VideoFormat has allocated the pinned buffer.
            /// </summary>
            private IntPtr LockVideo(IntPtr opaque, IntPtr planes)
            {
                if (_bufferHandle.IsAllocated)
                    Marshal.WriteIntPtr(planes, _bufferHandle.AddrOfPinnedObject());
                return IntPtr.Zero;
            }

            private void UnlockVideo(IntPtr opaque, IntPtr picture, IntPtr planes)
            {
            }

            /// <summary>
            /// Checked again on the UI thread because Dispose may run between queuing the copy and
            /// executing it; the try/finally keeps the bitmap unlocked even if the copy fails.
            /// </summary>
            private void DisplayVideo(IntPtr opaque, IntPtr picture)
            {
                if (_bitmap == null || _frameBuffer == null || !_bufferHandle.IsAllocated || _disposed)
                    return;

                _dispatcher.BeginInvoke(new Action(() =>
                {
                    if (_disposed || _bitmap == null || _frameBuffer == null)
                        return;

                    _bitmap.Lock();
                    try
                    {
                        Marshal.Copy(_frameBuffer, 0, _bitmap.BackBuffer, _frameBuffer.Length);
                        _bitmap.AddDirtyRect(new Int32Rect(0, 0, _bitmap.PixelWidth, _bitmap.PixelHeight));
                    }
                    finally
                    {
                        _bitmap.Unlock();
                    }
                }));
            }

            /// <summary>
            /// Allocates a pinned buffer for the reported size and, on the UI thread, tells the
            /// item its stream size and gives it a new bitmap. Returning 0 for a zero size or a
            /// failed dispatch tells LibVLC the format is not accepted.
            /// </summary>
            private uint VideoFormat(ref IntPtr opaque, IntPtr chroma, ref uint width, ref uint height, ref uint pitches, ref uint lines)
            {
                Marshal.Copy(Encoding.ASCII.GetBytes("RV32"), 0, chroma, 4);
                int w = (int)width;
                int h = (int)height;

                if (w <= 0 || h <= 0)
                    return 0;

                if (_bufferHandle.IsAllocated)
                    _bufferHandle.Free();

                _frameBuffer = new byte[w * h * 4];
                _bufferHandle = GCHandle.Alloc(_frameBuffer, GCHandleType.Pinned);

                try
                {
                    _dispatcher.Invoke(() =>
                    {
                        _item.SetStreamVideoFormat(w, h);
                        _bitmap = new WriteableBitmap(w, h, 96, 96, PixelFormats.Bgr32, null);
                        _item.FrameImage = _bitmap;
                    });
                }
                catch (Exception)
                {
                    return 0;
                }

                pitches = (uint)(w * 4);
                lines = (uint)h;
                return 1;
            }

            /// <summary>
            /// Unpins the buffer when LibVLC releases this format.
            /// </summary>
            private void CleanupVideo(ref IntPtr opaque)
            {
                if (_bufferHandle.IsAllocated)
                    _bufferHandle.Free();
            }

            /// <summary>
            /// Safe to call more than once. It stops and disposes the player, unpins the buffer and
            /// drops the bitmap; errors from Stop are ignored so the rest of the cleanup still
            /// runs.
            /// </summary>
            public void Dispose()
            {
                if (_disposed)
                    return;

                _disposed = true;

                try
                {
                    if (_player?.IsPlaying ?? false)
                        _player.Stop();
                }
                catch
                {
                }

                _player?.Dispose();
                _player = null;

                if (_bufferHandle.IsAllocated)
                    _bufferHandle.Free();

                _frameBuffer = null;
                _bitmap = null;
            }
        }
    }
}
