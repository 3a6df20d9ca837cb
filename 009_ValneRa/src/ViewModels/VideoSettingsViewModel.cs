/*
 * Holds one camera's video encoder settings for a settings view, driven by the per-encoding
 * options in EncodingOptions and by preset profiles from an IVideoProfileProvider. Choosing an
 * encoding runs PopulateForEncoding. It rebuilds the resolution list, capped at 1920x1080, takes
 * new min/max ranges from the options, clamps the current values into them and then rebuilds the
 * presets. Only presets the current options can satisfy are kept. Choosing a profile either lists
 * every resolution (Custom) or forces the preset's encoding, one best-fit resolution and its
 * numbers. The _isApplyingProfile flag stops the loop in which applying a profile changes the
 * encoding, which rebuilds profiles and reselects one.
 */
using ValneRa.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SolriRex.Onvif.Media;
using SolriRex.Onvif.Media2;

namespace ValneRa.ViewModels
{
    public class VideoSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// One static instance, appended last to AvailableProfiles on every rebuild and used as the
        /// fallback whenever no preset of the wanted kind survives.
        /// </summary>
        private static readonly VideoProfileDefinition CustomProfile = new()
        {
            Kind = VideoProfileKind.Custom,
            Name = "Custom"
        };
        /// <summary>
        /// Distinct resolutions for the current encoding, sorted largest area first. It feeds both
        /// the Custom list and preset fitting.
        /// </summary>
        private readonly List<VideoResolutionItem> _allSupportedResolutions = [];
        private bool _videoSettingsTabEnabled;
        private readonly IVideoProfileProvider _profileProvider;
        private string? _cameraManufacturer;
        private string? _cameraModel;
        /// <summary>
        /// Set while ApplySelectedProfile runs, so nested calls reached through SelectedEncoding or
        /// SelectedProfile setters return at once.
        /// </summary>
        private bool _isApplyingProfile;
        public bool VideoSettingsTabEnabled { get => _videoSettingsTabEnabled; set { _videoSettingsTabEnabled = value; OnPropertyChanged(nameof(VideoSettingsTabEnabled)); } }
        public ObservableCollection<VideoProfileDefinition> AvailableProfiles { get; } = [];
        private VideoProfileDefinition? _selectedProfile;
        /// <summary>
        /// Assigning the value already held does nothing, so a profile is only reapplied when the
        /// selection actually changes.
        /// </summary>
        public VideoProfileDefinition? SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                if (_selectedProfile == value)
                {
                    return;
                }

                _selectedProfile = value;
                OnPropertyChanged(nameof(SelectedProfile));
                // IsCustomProfile and IsPresetProfile are computed from SelectedProfile, so they
                // need their own notifications.
                OnPropertyChanged(nameof(IsCustomProfile));
                OnPropertyChanged(nameof(IsPresetProfile));
                ApplySelectedProfile();
            }
        }
        public bool IsCustomProfile => SelectedProfile?.Kind == VideoProfileKind.Custom;
        public bool IsPresetProfile => !IsCustomProfile;
        /// <summary>
        /// Keyed by encoding name with the dictionary's exact key match. PopulateForEncoding
        /// silently ignores encodings not found here, so it must be filled before SelectedEncoding
        /// is set.
        /// </summary>
        public Dictionary<string, VideoEncoder2ConfigurationOptions> EncodingOptions { get; } = new();
        public ObservableCollection<string> Encodings { get; } = new();
        public ObservableCollection<string> Resolutions { get; } = new();
        public ObservableCollection<int> FrameRates { get; } = new();
        public ObservableCollection<int> Bitrates { get; } = new();
        public ObservableCollection<int> Qualities { get; } = new();
        public ObservableCollection<int> GovLengths { get; } = new();
        public ObservableCollection<int> EncodingIntervals { get; } = new();
        private string _encoding;
        public string SelectedEncoding
        {
            get => _encoding;
            set
            {
                // PopulateForEncoding runs only on a real change. Assigning the same encoding
                // again does not repopulate ranges or profiles.
                if (_encoding == value) return;

                _encoding = value;
                OnPropertyChanged(nameof(SelectedEncoding));
                PopulateForEncoding(_encoding);
            }
        }

        private string _resolution;
        public string Resolution { get => _resolution; set { _resolution = value; OnPropertyChanged(nameof(Resolution)); } }

        /// <summary>
        /// None of the Min/Max/Step properties raise change notifications. When an encoding's
        /// options lack a range, the previous bounds (or these defaults) stay in force.
        /// </summary>
        public int FrameRateMin { get; set; } = 1;
        public int FrameRateMax { get; set; } = 60;
        public int FrameRateStep { get; set; } = 1;
        private int _frameRate;
        public int FrameRate { get => _frameRate; set { _frameRate = value; OnPropertyChanged(nameof(FrameRate)); } }

        public int BitrateMin { get; set; } = 64;
        public int BitrateMax { get; set; } = 6500;
        public int BitrateStep { get; set; } = 128;
        private int _bitrate;
        public int Bitrate { get => _bitrate; set { if (_bitrate == value) return; _bitrate = value; OnPropertyChanged(nameof(Bitrate)); } }
        public bool HasBitrateRange { get; set; }

        public int QualityMin { get; set; }  
        public int QualityMax { get; set; } = 100;
        public int QualityStep { get; set; } = 1;
        private int _quality;
        public int Quality { get => _quality; set { _quality = value; OnPropertyChanged(nameof(Quality)); } }

        public int GovLengthMin { get; set; } = 1;
        public int GovLengthMax { get; set; } = 300;
        public int GovLengthStep { get; set; } = 1;

        private int _govLength;
        public int GovLength { get => _govLength; set { _govLength = value; OnPropertyChanged(nameof(GovLength)); } }

        private int _encodingInterval;
        public int EncodingInterval { get => _encodingInterval; set { _encodingInterval = value; OnPropertyChanged(nameof(EncodingInterval)); } }

        public VideoEncoderOptionsExtension Extension { get; set; }

        public string CurrentProfile { get; set; }
        public bool GuaranteedFrameRateSupported { get; set; }
        public H264Options H264Options { get; set; }
        public Mpeg4Options MPEG4Options { get; set; }
        public JpegOptions JPEGOptions { get; set; }
        public IntRange QualityRange { get; set; }
        /// <summary>
        /// Null until TakeSnapshot runs. While it is null, RestoreSnapshot does nothing.
        /// </summary>
        public VideoSettingsSnapshot Original { get; private set; }

        public VideoSettingsViewModel()
            : this(new DefaultVideoProfileProvider())
        {
        }

        /// <summary>
        /// The field is set directly rather than through SelectedProfile. This avoids running
        /// ApplySelectedProfile before any encoding options exist.
        /// </summary>
        public VideoSettingsViewModel(IVideoProfileProvider profileProvider)
        {
            _profileProvider = profileProvider ?? throw new ArgumentNullException(nameof(profileProvider));
            AvailableProfiles.Add(CustomProfile);
            _selectedProfile = CustomProfile;
        }

        /// <summary>
        /// Only stored. The provider sees the new identity on the next RebuildAvailableProfiles,
        /// via RefreshProfiles or an encoding change.
        /// </summary>
        public void SetCameraIdentity(string? manufacturer, string? model)
        {
            _cameraManufacturer = manufacturer;
            _cameraModel = model;
        }

        public void RefreshProfiles()
        {
            RebuildAvailableProfiles();
        }

        /// <summary>
        /// An encoding with no entry in EncodingOptions leaves every list and value untouched.
        /// </summary>
        public void PopulateForEncoding(string encoding)
        {
            if (!EncodingOptions.TryGetValue(encoding, out var options))
                return;

            // The current values are kept so they can be clamped into the new encoding's ranges
            // instead of being reset. The old resolution is reselected in Custom mode if it still
            // exists.
            var previousResolution = Resolution;
            var previousFrameRate = FrameRate;
            var previousBitrate = Bitrate;
            var previousQuality = Quality;
            var previousGovLength = GovLength;

            Resolutions.Clear();
            FrameRates.Clear();
            Bitrates.Clear();
            GovLengths.Clear();
            _allSupportedResolutions.Clear();

            if (options.ResolutionsAvailable != null)
            {
                foreach (var r in options.ResolutionsAvailable)
                {
                    var width = r.Width;
                    var height = r.Height;
                    // Anything beyond 1920x1080 on either axis is dropped. For example, 2560x1440
                    // and 1920x1200 are both skipped, while 1920x1080 is kept.
                    if (width > 1920 || height > 1080)
                    {
                        continue;
                    }

                    // Cameras may list the same size more than once, and only the first copy is
                    // kept.
                    var existing = _allSupportedResolutions.Any(item =>
                        item.Width == width && item.Height == height);

                    if (!existing)
                    {
                        _allSupportedResolutions.Add(new VideoResolutionItem
                        {
                            Width = width,
                            Height = height
                        });
                    }
                }

                // Largest area first, computed in long so the product cannot overflow int. For
                // example, 1920x1080 (2,073,600) comes before 1280x720 (921,600). List.Sort is
                // unstable, so equal areas keep no set order.
                _allSupportedResolutions.Sort((left, right) =>
                {
                    var leftArea = (long)left.Width * left.Height;
                    var rightArea = (long)right.Width * right.Height;
                    return rightArea.CompareTo(leftArea);
                });
            }

            if (options.FrameRatesSupported != null && options.FrameRatesSupported.Length > 0)
            {
                // Any fractional part is truncated by the cast. A previous rate of 60 against
                // supported rates 5..30 clamps to 30, and a never-set 0 clamps to 5.
                FrameRateMin = (int)options.FrameRatesSupported.Min();
                FrameRateMax = (int)options.FrameRatesSupported.Max();
                FrameRateStep = 1;
                FrameRate = Clamp(previousFrameRate, FrameRateMin, FrameRateMax);
            }

            if (options.BitrateRange != null)
            {
                BitrateMin = options.BitrateRange.Min;
                BitrateMax = options.BitrateRange.Max;
                // The step is fixed at 128 whatever range the camera reports.
                BitrateStep = 128;
                Bitrate = Clamp(previousBitrate, BitrateMin, BitrateMax);
            }

            if (options.QualityRange != null)
            {
                QualityMin = (int)options.QualityRange.Min;
                QualityMax = (int)options.QualityRange.Max;
                QualityStep = 1;
                Quality = Clamp(previousQuality, QualityMin, QualityMax);
            }

            if (options.GovLengthRange != null && options.GovLengthRange.Length > 0)
            {
                GovLengthMin = options.GovLengthRange.Min();
                GovLengthMax = options.GovLengthRange.Max();
                GovLengthStep = 1;
                GovLength = Clamp(previousGovLength, GovLengthMin, GovLengthMax);
            }

            // Profiles are rebuilt only after all ranges are updated, because IsProfileSupported
            // tests presets against these current bounds.
            RebuildAvailableProfiles();
            if (IsCustomProfile)
            {
                PopulateCustomResolutions(previousResolution);
            }
            else
            {
                // When this method was reached from ApplySelectedProfile through SelectedEncoding,
                // the guard makes this call a no-op and the outer call carries on.
                ApplySelectedProfile();
            }
        }

        /// <summary>
        /// Matches by Kind rather than by instance, because the provider may return new objects on
        /// each call. Assigning SelectedProfile here reapplies the profile whenever the chosen
        /// instance differs.
        /// </summary>
        private void RebuildAvailableProfiles()
        {
            var previousKind = SelectedProfile?.Kind ?? VideoProfileKind.Custom;

            AvailableProfiles.Clear();
            foreach (var profile in _profileProvider.GetProfiles(_cameraManufacturer, _cameraModel))
            {
                if (IsProfileSupported(profile))
                {
                    AvailableProfiles.Add(profile);
                }
            }

            AvailableProfiles.Add(CustomProfile);
            SelectedProfile = AvailableProfiles.FirstOrDefault(profile => profile.Kind == previousKind) ?? CustomProfile;
        }

        /// <summary>
        /// Custom always passes. A preset needs its required encoding to be present in Encodings
        /// (case-insensitive), a resolution that fits, and every number inside the current
        /// encoding's ranges. These ranges belong to whichever encoding was last populated.
        /// </summary>
        private bool IsProfileSupported(VideoProfileDefinition profile)
        {
            if (profile.Kind == VideoProfileKind.Custom)
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(profile.RequiredEncoding) &&
                !Encodings.Any(encoding => string.Equals(encoding, profile.RequiredEncoding, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            if (FindBestResolution(profile) == null)
            {
                return false;
            }

            if (!IsWithinRange(profile.FrameRate, FrameRateMin, FrameRateMax))
            {
                return false;
            }

            if (!IsWithinRange(profile.Bitrate, BitrateMin, BitrateMax))
            {
                return false;
            }

            if (!IsWithinRange(profile.Quality, QualityMin, QualityMax))
            {
                return false;
            }

            if (!IsWithinRange(profile.GovLength, GovLengthMin, GovLengthMax))
            {
                return false;
            }

            return true;
        }

        private static bool IsWithinRange(int value, int minimum, int maximum)
        {
            return value >= minimum && value <= maximum;
        }

        /// <summary>
        /// Keeps sizes within MaxWidth x MaxHeight and strictly taller than MinExclusiveHeight,
        /// then picks the largest area, with the wider one breaking ties. With max 1280x720 and
        /// exclusive minimum 480, from 1920x1080, 1280x720 and 640x480 it returns 1280x720.
        /// </summary>
        private VideoResolutionItem? FindBestResolution(VideoProfileDefinition profile)
        {
            IEnumerable<VideoResolutionItem> candidates = _allSupportedResolutions
                .Where(resolution => resolution.Width <= profile.MaxWidth && resolution.Height <= profile.MaxHeight);

            if (profile.MinExclusiveHeight.HasValue)
            {
                var minimumHeight = profile.MinExclusiveHeight.Value;
                candidates = candidates.Where(resolution => resolution.Height > minimumHeight);
            }

            return candidates
                .OrderByDescending(resolution => (long)resolution.Width * resolution.Height)
                .ThenByDescending(resolution => resolution.Width)
                .FirstOrDefault();
        }

        private void ApplySelectedProfile()
        {
            // Runs only when no apply is already in progress and a profile is selected.
            if (_isApplyingProfile || SelectedProfile == null)
            {
                return;
            }

            try
            {
                _isApplyingProfile = true;

                if (SelectedProfile.Kind == VideoProfileKind.Custom)
                {
                    // The current resolution is passed as preferred so that switching back to
                    // Custom keeps it if it is still supported.
                    PopulateCustomResolutions(Resolution);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(SelectedProfile.RequiredEncoding))
                {
                    // This can run PopulateForEncoding, which rebuilds AvailableProfiles and may
                    // replace SelectedProfile with a same-kind instance. Everything below reads
                    // that replacement.
                    SelectedEncoding = SelectedProfile.RequiredEncoding;
                }

                var bestResolution = FindBestResolution(SelectedProfile);
                if (bestResolution == null)
                {
                    // The flag is still set, so the setter's own ApplySelectedProfile returns
                    // immediately, and Resolutions is not rebuilt for Custom here.
                    SelectedProfile = CustomProfile;
                    return;
                }

                // The list is narrowed to the single chosen size, so a preset exposes only one
                // resolution.
                Resolutions.Clear();
                Resolutions.Add(bestResolution.Display);
                Resolution = bestResolution.Display;

                // Profile values are assigned as given and then clamped. Values outside the ranges
                // cannot occur here, since IsProfileSupported already rejected them.
                FrameRate = SelectedProfile.FrameRate;
                Bitrate = SelectedProfile.Bitrate;
                Quality = SelectedProfile.Quality;
                GovLength = SelectedProfile.GovLength;

                ValidateVideoFields();
            }
            finally
            {
                _isApplyingProfile = false;
            }
        }

        /// <summary>
        /// Keeps the preferred size if it is listed. Otherwise it takes the first, which is the
        /// largest, or null when the encoding offers no resolutions.
        /// </summary>
        private void PopulateCustomResolutions(string? preferredResolution)
        {
            Resolutions.Clear();
            foreach (var resolution in _allSupportedResolutions)
            {
                Resolutions.Add(resolution.Display);
            }

            if (!string.IsNullOrWhiteSpace(preferredResolution) && Resolutions.Contains(preferredResolution))
            {
                Resolution = preferredResolution;
                return;
            }

            Resolution = Resolutions.FirstOrDefault();
        }

        private sealed class VideoResolutionItem
        {
            public int Width { get; init; }
            public int Height { get; init; }
            /// <summary>
            /// This string is the value stored in Resolutions and compared against Resolution and
            /// snapshot strings.
            /// </summary>
            public string Display => $"{Width}x{Height}";
        }

        /// <summary>
        /// Clamps the four ranged values in place. EncodingInterval has no range and is not
        /// touched.
        /// </summary>
        public void ValidateVideoFields()
        {
            FrameRate = Clamp(FrameRate, FrameRateMin, FrameRateMax);
            Bitrate = Clamp(Bitrate, BitrateMin, BitrateMax);
            Quality = Clamp(Quality, QualityMin, QualityMax);
            GovLength = Clamp(GovLength, GovLengthMin, GovLengthMax);
        }

        /// <summary>
        /// Assumes min &lt;= max. For example, Clamp(7000, 64, 6500) returns 6500 and Clamp(10, 64,
        /// 6500) returns 64.
        /// </summary>
        private int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// Step must be positive or the loop never ends. AddRange(list, 64, 400, 128) adds 64, 192
        /// and 320.
        /// </summary>
        private void AddRange(ObservableCollection<int> target, int min, int max, int step = 1)
        {
            for (int i = min; i <= max; i += step)
                target.Add(i);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string prop = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));

        /// <summary>
        /// The profile is recorded by Kind rather than instance, so it can be matched after
        /// profiles are rebuilt.
        /// </summary>
        public void TakeSnapshot()
        {
            Original = new VideoSettingsSnapshot
            {
                SelectedProfileKind = SelectedProfile?.Kind ?? VideoProfileKind.Custom,
                SelectedEncoding = SelectedEncoding,
                Resolution = Resolution,
                FrameRate = FrameRate,
                Bitrate = Bitrate,
                Quality = Quality,
                GovLength = GovLength
            };
        }

        public void RestoreSnapshot()
        {
            if (Original == null) return;

            // Switching to Custom first means the encoding change below repopulates with the full
            // resolution list instead of reapplying a preset.
            SelectedProfile = CustomProfile;
            SelectedEncoding = Original.SelectedEncoding;
            // A preset found here reapplies its own values, overwriting what the encoding change
            // produced. Only Custom takes the saved numbers.
            SelectedProfile = AvailableProfiles.FirstOrDefault(profile => profile.Kind == Original.SelectedProfileKind) ?? CustomProfile;
            if (SelectedProfile.Kind == VideoProfileKind.Custom)
            {
                PopulateCustomResolutions(Original.Resolution);
                // Set even if PopulateCustomResolutions did not find it in the list. The saved
                // numbers are restored without clamping.
                Resolution = Original.Resolution;
                FrameRate = Original.FrameRate;
                Bitrate = Original.Bitrate;
                Quality = Original.Quality;
                GovLength = Original.GovLength;
            }
        }

        /// <summary>
        /// Plain values captured by TakeSnapshot. The string members default to empty rather than
        /// null.
        /// </summary>
        public class VideoSettingsSnapshot
        {
            public VideoProfileKind SelectedProfileKind { get; set; }
            public string SelectedEncoding { get; set; } = string.Empty;
            public string Resolution { get; set; } = string.Empty;
            public int FrameRate { get; set; }
            public int Bitrate { get; set; }
            public int Quality { get; set; }
            public int GovLength { get; set; }
        }
    }
}
