using CommunityToolkit.Mvvm.ComponentModel;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// The camera's RTMP push switch and target URL as DahuaRtmpService reads and writes them.
    /// </summary>
    public class RtmpPushSettingsViewModel : ObservableObject
    {
        private bool _isEnabled;
        private string? _rtmpUrl;
        private (bool IsEnabled, string? RtmpUrl)? _original;

        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }
        public string? RtmpUrl { get => _rtmpUrl; set => SetProperty(ref _rtmpUrl, value); }

        public void TakeSnapshot()
        {
            _original = (IsEnabled, RtmpUrl);
        }

        public void RestoreSnapshot()
        {
            if (_original is not { } original)
                return;

            IsEnabled = original.IsEnabled;
            RtmpUrl = original.RtmpUrl;
        }
    }
}
