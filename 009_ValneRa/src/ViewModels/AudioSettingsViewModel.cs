using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolriRex.Onvif.Media;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// Audio encoder settings of the first media profile. OnvifService fills the lists and values
    /// and keeps the camera's option set in RawOptions; choosing an encoding lists its sample rates
    /// and bitrates.
    /// </summary>
    public class AudioSettingsViewModel : ObservableObject
    {
        private static readonly AudioProfileDefinition CustomProfile = new() { Kind = AudioProfileKind.Custom, Name = "Custom" };
        private readonly IAudioProfileProvider _profileProvider;
        private string? _cameraManufacturer;
        private string? _cameraModel;
        private bool _audioSettingsTabEnabled;
        private string _encoding;
        private int _sampleRate;
        private int _bitrate;
        private AudioProfileDefinition? _selectedProfile = CustomProfile;
        private AudioSnapshot? _original;

        public AudioSettingsViewModel() : this(new DefaultAudioProfileProvider()) { }

        public AudioSettingsViewModel(IAudioProfileProvider profileProvider)
        {
            _profileProvider = profileProvider;
            AvailableProfiles.Add(CustomProfile);
        }

        public bool AudioSettingsTabEnabled { get => _audioSettingsTabEnabled; set => SetProperty(ref _audioSettingsTabEnabled, value); }
        public ObservableCollection<string> Encodings { get; } = new();
        public ObservableCollection<int> SampleRates { get; } = new();
        public ObservableCollection<int> Bitrates { get; } = new();
        public ObservableCollection<AudioProfileDefinition> AvailableProfiles { get; } = new();
        public AudioEncoderConfigurationOption[]? RawOptions { get; set; }

        public string Encoding
        {
            get => _encoding;
            set
            {
                if (SetProperty(ref _encoding, value))
                    PopulateForEncoding(value);
            }
        }

        public int SampleRate { get => _sampleRate; set => SetProperty(ref _sampleRate, value); }
        public int Bitrate { get => _bitrate; set => SetProperty(ref _bitrate, value); }

        /// <summary>
        /// Choosing a preset writes its encoding, sample rate and bitrate; Custom keeps the values.
        /// </summary>
        public AudioProfileDefinition? SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                if (!SetProperty(ref _selectedProfile, value) || value == null || value.Kind == AudioProfileKind.Custom)
                    return;
                Encoding = value.Encoding;
                SampleRate = value.SampleRate;
                Bitrate = value.Bitrate;
                ValidateAudioFields();
            }
        }

        public void SetCameraIdentity(string? manufacturer, string? model)
        {
            _cameraManufacturer = manufacturer;
            _cameraModel = model;
        }

        /// <summary>
        /// Offers the presets the camera's options can carry, then selects the one matching the
        /// current values, or Custom.
        /// </summary>
        public void RefreshProfiles()
        {
            AvailableProfiles.Clear();
            foreach (var profile in _profileProvider.GetProfiles(_cameraManufacturer, _cameraModel))
            {
                var option = FindOption(profile.Encoding);
                if (option != null && (option.SampleRateList == null || option.SampleRateList.Contains(profile.SampleRate)))
                    AvailableProfiles.Add(profile);
            }
            AvailableProfiles.Add(CustomProfile);

            _selectedProfile = AvailableProfiles.FirstOrDefault(p => p.Kind != AudioProfileKind.Custom
                && p.Encoding == Encoding && p.SampleRate == SampleRate && p.Bitrate == Bitrate) ?? CustomProfile;
            OnPropertyChanged(nameof(SelectedProfile));
        }

        private AudioEncoderConfigurationOption? FindOption(string? encoding) =>
            RawOptions?.FirstOrDefault(o => o.Encoding.ToString() == encoding);

        private void PopulateForEncoding(string? encoding)
        {
            var option = FindOption(encoding);
            if (option == null)
                return;

            SampleRates.Clear();
            foreach (var rate in option.SampleRateList ?? Array.Empty<int>())
                SampleRates.Add(rate);

            Bitrates.Clear();
            foreach (var rate in option.BitrateList ?? Array.Empty<int>())
                Bitrates.Add(rate);
        }

        /// <summary>
        /// Keeps the bitrate inside the listed bitrates' span and the sample rate among the listed
        /// ones; with no list the value stays.
        /// </summary>
        public void ValidateAudioFields()
        {
            if (Bitrates.Count > 0)
                Bitrate = Math.Clamp(Bitrate, Bitrates.Min(), Bitrates.Max());
            if (SampleRates.Count > 0 && !SampleRates.Contains(SampleRate))
                SampleRate = SampleRates.OrderBy(r => Math.Abs(r - SampleRate)).First();
        }

        public void TakeSnapshot()
        {
            _original = new AudioSnapshot(Encoding, SampleRate, Bitrate, SelectedProfile?.Kind ?? AudioProfileKind.Custom);
        }

        public void RestoreSnapshot()
        {
            if (_original == null)
                return;

            _selectedProfile = AvailableProfiles.FirstOrDefault(p => p.Kind == _original.Kind) ?? CustomProfile;
            OnPropertyChanged(nameof(SelectedProfile));
            Encoding = _original.Encoding;
            SampleRate = _original.SampleRate;
            Bitrate = _original.Bitrate;
        }

        private sealed record AudioSnapshot(string Encoding, int SampleRate, int Bitrate, AudioProfileKind Kind);
    }
}
