using CommunityToolkit.Mvvm.ComponentModel;

namespace ValneRa.ViewModels
{
    /// <summary>
    /// Imaging settings of the first video source with the ranges the camera reports.
    /// </summary>
    public class ImageSettingsViewModel : ObservableObject
    {
        private bool _imageSettingsTabEnabled;
        private float _brightness;
        private float _contrast;
        private float _saturation;
        private float _sharpness;
        private float[]? _original;

        public bool ImageSettingsTabEnabled { get => _imageSettingsTabEnabled; set => SetProperty(ref _imageSettingsTabEnabled, value); }

        public float Brightness { get => _brightness; set => SetProperty(ref _brightness, value); }
        public float Contrast { get => _contrast; set => SetProperty(ref _contrast, value); }
        public float Saturation { get => _saturation; set => SetProperty(ref _saturation, value); }
        public float Sharpness { get => _sharpness; set => SetProperty(ref _sharpness, value); }

        public float BrightnessMin { get; set; }
        public float BrightnessMax { get; set; } = 100;
        public float ContrastMin { get; set; }
        public float ContrastMax { get; set; } = 100;
        public float SaturationMin { get; set; }
        public float SaturationMax { get; set; } = 100;
        public float SharpnessMin { get; set; }
        public float SharpnessMax { get; set; } = 100;

        /// <summary>
        /// Forces each value back into its loaded range.
        /// </summary>
        public void ValidateImageFields()
        {
            Brightness = Math.Clamp(Brightness, BrightnessMin, BrightnessMax);
            Contrast = Math.Clamp(Contrast, ContrastMin, ContrastMax);
            Saturation = Math.Clamp(Saturation, SaturationMin, SaturationMax);
            Sharpness = Math.Clamp(Sharpness, SharpnessMin, SharpnessMax);
        }

        public void TakeSnapshot()
        {
            _original = [Brightness, Contrast, Saturation, Sharpness];
        }

        public void RestoreSnapshot()
        {
            if (_original == null)
                return;

            Brightness = _original[0];
            Contrast = _original[1];
            Saturation = _original[2];
            Sharpness = _original[3];
        }
    }
}
