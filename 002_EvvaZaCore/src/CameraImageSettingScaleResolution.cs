/*
 * Keeps the percentage used to scale camera image resolution, bounded to 10–100. It reads 100 when
 * never set, and each assignment raises PropertyChanged and then SettingsHaveBeenChanged.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using EvvaZa.Core.Properties;

namespace EvvaZa.Core;

public class CameraImageSettingScaleResolution : ICameraImageSetting, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
    }

    [JsonIgnore]
    public string Name => Resources.Scale_image_resolution;

    public event EventHandler? SettingsHaveBeenChanged;

    /// <summary>
    /// This nullable backing property is public and unclamped: writing it directly skips the range
    /// and raises no events.
    /// </summary>
    [JsonIgnore] public int? scalePercentage { get; set; }

    public int ScalePercentage
    {
        get => scalePercentage ?? 100;
        set
        {
            // Out-of-range input is clamped rather than rejected, so 5 is stored as 10 and 150 as
            // 100.
            if (value < 10)
            {
                value = 10;
            }

            if (value > 100)
            {
                value = 100;
            }

            scalePercentage = value;
            OnPropertyChanged();
        }
    }
}
