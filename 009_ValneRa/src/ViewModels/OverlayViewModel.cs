using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ValneRa.Common;
using ValneRa.Converters;
using ValneRa.Models;
using ValneRa.Services;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// The overlay and picture-in-picture tab: a logo image, a weather box and the slave cameras
    /// shown over the master stream. Positions are kept as fractions of the video viewport
    /// (XPercent...) and sent to the backend in stream pixels; the Tmp values hold what the backend
    /// returned.
    /// </summary>
    public class OverlayViewModel : ObservableObject
    {
        private readonly MainViewModel _main;
        private readonly RestreamService _restreamService = new RestreamService();
        private readonly TemplateToImageMultiConverter _templateConverter = new TemplateToImageMultiConverter();

        private bool _isBusy;
        private bool _overlayTabEnabled;
        private bool _overlayEnabled;
        private string _overlayImagePath = string.Empty;
        private string? _overlayDisplayPath;
        private double _overlayOpacity = 1;
        private string _overlayPositionText = string.Empty;
        private bool _weatherEnabled;
        private double _weatherOpacity = 1;
        private string _weatherPositionText = string.Empty;
        private CityDto? _selectedCity;
        private WeatherTemplate _selectedTemplate = WeatherTemplate.Black;
        private ImageSource? _weatherImage;
        private bool _pipEnabled;

        public OverlayViewModel(MainViewModel main)
        {
            _main = main;

            // The weather box shows a bundled template picture; the window hides the box while
            // the picture is prepared and lays it out once it is loaded.
            _templateConverter.OnImagePrepared = () => WeatherImagePrepared?.Invoke();
            _templateConverter.OnImageLoaded = (type, bmp) =>
            {
                SetDefaultWeatherSize(bmp);
                WeatherImageUpdated?.Invoke(bmp);
            };

            SelectOverlayImageCommand = new RelayCommand(SelectOverlayImage);
            ApplyOverlaysCommand = new AsyncRelayCommand(ApplyOverlaysAsync);
            ApplyPipsCommand = new AsyncRelayCommand(ApplyPipsAsync);
        }

        /// <summary>
        /// Set by MainViewModel to its LoadOverlaySettingsAsync; called after a save so the tab
        /// shows what the backend stored.
        /// </summary>
        public Func<Task>? ReloadOverlayAction { get; set; }

        public event Action<ImageSource>? WeatherImageUpdated;
        public event Action? WeatherImagePrepared;

        public ICommand SelectOverlayImageCommand { get; }
        public ICommand ApplyOverlaysCommand { get; }
        public ICommand ApplyPipsCommand { get; }

        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool OverlayTabEnabled { get => _overlayTabEnabled; set => SetProperty(ref _overlayTabEnabled, value); }
        public bool IsLoadingSlaveCameras { get; set; }

        // Logo image
        public bool OverlayEnabled { get => _overlayEnabled; set => SetProperty(ref _overlayEnabled, value); }

        /// <summary>
        /// A local file chosen by the user, uploaded on save; empty when the image is the one the
        /// backend already has.
        /// </summary>
        public string OverlayImagePath { get => _overlayImagePath; set => SetProperty(ref _overlayImagePath, value ?? string.Empty); }

        /// <summary>
        /// What the logo box shows: the chosen file or the backend's image URL.
        /// </summary>
        public string? OverlayDisplayPath { get => _overlayDisplayPath; set => SetProperty(ref _overlayDisplayPath, value); }
        public double OverlayOpacity { get => _overlayOpacity; set => SetProperty(ref _overlayOpacity, value); }
        public double OverlayXPercent { get; set; }
        public double OverlayYPercent { get; set; }
        public double OverlayWidthPercent { get; set; }
        public double OverlayHeightPercent { get; set; }
        public double OverlayXPercentTmp { get; set; }
        public double OverlayYPercentTmp { get; set; }
        public double OverlayWidthPercentTmp { get; set; }
        public double OverlayHeightPercentTmp { get; set; }
        public string OverlayPositionText { get => _overlayPositionText; set => SetProperty(ref _overlayPositionText, value); }

        // Weather box
        public bool WeatherEnabled
        {
            get => _weatherEnabled;
            set
            {
                if (!SetProperty(ref _weatherEnabled, value) || !value)
                    return;
                SelectedCity ??= new CityDto();
                UpdateWeatherImage();
            }
        }

        public double WeatherOpacity { get => _weatherOpacity; set => SetProperty(ref _weatherOpacity, value); }
        public double WeatherXPercent { get; set; }
        public double WeatherYPercent { get; set; }
        public double WeatherWidthPercent { get; set; }
        public double WeatherHeightPercent { get; set; }
        public double WeatherXPercentTmp { get; set; }
        public double WeatherYPercentTmp { get; set; }
        public double WeatherWidthPercentTmp { get; set; }
        public double WeatherHeightPercentTmp { get; set; }
        public string WeatherPositionText { get => _weatherPositionText; set => SetProperty(ref _weatherPositionText, value); }
        public CityDto? SelectedCity { get => _selectedCity; set => SetProperty(ref _selectedCity, value); }
        public IEnumerable<WeatherTemplate> Templates => Enum.GetValues<WeatherTemplate>();

        public WeatherTemplate SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                if (SetProperty(ref _selectedTemplate, value) && WeatherEnabled)
                    UpdateWeatherImage();
            }
        }

        public ImageSource? WeatherImage { get => _weatherImage; private set => SetProperty(ref _weatherImage, value); }

        // Picture-in-picture
        public bool PipEnabled { get => _pipEnabled; set => SetProperty(ref _pipEnabled, value); }
        public ObservableCollection<SlaveCameraPipItem> SlaveCameras { get; } = new();

        /// <summary>
        /// The address the preview plays for a slave camera: its RTSP URL, or for a camera that
        /// pushes RTMP, its path on the relay server.
        /// </summary>
        public string GetCameraInputUrl(SlaveCameraDto cam)
        {
            if (!string.IsNullOrWhiteSpace(cam.RtspUrl))
                return cam.RtspUrl;
            if (!string.IsNullOrWhiteSpace(cam.RtmpPath))
                return $"rtmp://{AppConstants.ServerBaseIpAddr}:1935/{cam.RtmpPath.TrimStart('/')}";
            return string.Empty;
        }

        private void UpdateWeatherImage()
        {
            WeatherImage = _templateConverter.Convert(
                new object?[] { SelectedTemplate.ToString(), null }, typeof(ImageSource), null, CultureInfo.InvariantCulture) as ImageSource;
        }

        /// <summary>
        /// A weather box that has no size yet gets a quarter of the video width, keeping the
        /// template's aspect ratio.
        /// </summary>
        private void SetDefaultWeatherSize(BitmapSource bmp)
        {
            if (WeatherWidthPercent > 0 && WeatherHeightPercent > 0)
                return;
            if (_main.VideoWidth <= 0 || _main.VideoHeight <= 0 || bmp.PixelWidth == 0)
                return;

            WeatherWidthPercent = 0.25;
            WeatherHeightPercent = 0.25 * _main.VideoWidth / _main.VideoHeight * bmp.PixelHeight / bmp.PixelWidth;
        }

        private void SelectOverlayImage()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Images (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp"
            };

            if (dialog.ShowDialog() != true)
                return;

            OverlayImagePath = dialog.FileName;
            OverlayDisplayPath = dialog.FileName;
            OverlayEnabled = true;
        }

        /// <summary>
        /// Overlays belong to the running restream and are stored in stream pixels, so both the
        /// restream id and the played video size are needed.
        /// </summary>
        private bool TryGetTarget(out int restreamId, out double videoWidth, out double videoHeight)
        {
            restreamId = _main.YouTubeStreaming?.RestreamId ?? 0;
            videoWidth = _main.VideoWidth;
            videoHeight = _main.VideoHeight;

            if (_main.YouTubeStreaming?.RestreamId == null)
            {
                MessageBox.Show("Please activate a YouTube livestream first!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            if (videoWidth <= 0 || videoHeight <= 0)
            {
                MessageBox.Show("Please play the camera stream first!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            return true;
        }

        private async Task ApplyOverlaysAsync()
        {
            if (!TryGetTarget(out var restreamId, out var w, out var h))
                return;

            var overlays = new List<OverlayDto>();
            if (!string.IsNullOrEmpty(OverlayImagePath) || !string.IsNullOrEmpty(OverlayDisplayPath))
            {
                overlays.Add(new OverlayDto
                {
                    type = "image",
                    name = OverlayImagePath,
                    image_url = OverlayDisplayPath,
                    enabled = OverlayEnabled,
                    opacity = OverlayOpacity,
                    x_percent = OverlayXPercent * w,
                    y_percent = OverlayYPercent * h,
                    width_percent = OverlayWidthPercent * w,
                    height_percent = OverlayHeightPercent * h,
                    z_index = 1
                });
            }

            overlays.Add(new OverlayDto
            {
                type = "weather",
                name = "weather",
                enabled = WeatherEnabled,
                opacity = WeatherOpacity,
                x_percent = WeatherXPercent * w,
                y_percent = WeatherYPercent * h,
                width_percent = WeatherWidthPercent * w,
                height_percent = WeatherHeightPercent * h,
                z_index = 2,
                city_name = SelectedCity?.Name,
                city_lat = SelectedCity?.Lat,
                city_lon = SelectedCity?.Lon,
                weather_template = SelectedTemplate.ToString()
            });

            bool ok;
            try
            {
                IsBusy = true;
                ok = await _restreamService.SendOverlayInfoAsync(overlays, restreamId);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                MessageBox.Show(ex.Message, "Save failed", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
                IsBusy = false;
            }

            if (!ok)
            {
                MessageBox.Show("The overlays could not be saved.", "Save failed", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            MessageBox.Show("Overlays saved.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            if (ReloadOverlayAction != null)
                await ReloadOverlayAction();
        }

        private async Task ApplyPipsAsync()
        {
            if (!TryGetTarget(out var restreamId, out _, out _))
                return;

            var pips = SlaveCameras.Select(c => new PipStreamSaveDto
            {
                CameraId = c.CameraId,
                PipEnabled = c.Enabled,
                DelaySeconds = double.TryParse(c.DelayTime, NumberStyles.Float, CultureInfo.InvariantCulture, out var delay) ? delay : 0,
                AudioEnabled = c.Audio,
                PipX = c.Left,
                PipY = c.Top,
                PipWidth = c.Width,
                PipHeight = c.Height
            }).ToList();

            IsBusy = true;
            var (ok, _, error) = await _restreamService.SavePipStreamsAsync(restreamId, pips);
            IsBusy = false;

            if (ok)
                MessageBox.Show("Picture-in-picture saved.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            else
                MessageBox.Show("Picture-in-picture could not be saved.\n" + error, "Save failed", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
