/*
 * Keeps watermark settings for camera images: an image path plus size, horizontal and vertical
 * position and opacity, all in percent. Each serialized value is backed by a nullable,
 * JSON-ignored property. While unset, that property yields 50, or an empty string for the path.
 * The public setters clamp the input, store it and raise PropertyChanged and
 * SettingsHaveBeenChanged on every assignment, whether or not the value changed.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingWatermark : ICameraImageSetting, INotifyPropertyChanged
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
    public string Name => Resources.Watermark_name;

    public event EventHandler? SettingsHaveBeenChanged;

    /// <summary>
    /// The lowercase backing properties are public and unchecked. Writing them directly raises no
    /// events and, for the numbers, skips clamping.
    /// </summary>
    [JsonIgnore]
    public string? watermarkImagePath { get; set; }

    public string WatermarkImagePath
    {
        get => watermarkImagePath ?? string.Empty;
        set
        {
            watermarkImagePath = value;
            OnPropertyChanged();
            // HasWatermarkImagePath is derived from the path, so it is announced as well. This
            // second call also raises SettingsHaveBeenChanged a second time.
            OnPropertyChanged(nameof(HasWatermarkImagePath));
        }
    }

    /// <summary>
    /// False for a null, empty or whitespace-only path.
    /// </summary>
    [JsonIgnore]
    public bool HasWatermarkImagePath => !string.IsNullOrWhiteSpace(WatermarkImagePath);

    [JsonIgnore]
    public int? sizePercentage { get; set; }

    public int SizePercentage
    {
        get => sizePercentage ?? 50;
        set
        {
            // Bounded to 5–200 percent, so 2 is stored as 5 and 250 as 200.
            if (value < 5)
            {
                value = 5;
            }

            if (value > 200)
            {
                value = 200;
            }

            sizePercentage = value;
            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public int? positionX { get; set; }

    public int PositionX
    {
        get => positionX ?? 50;
        set
        {
            // Both positions and the opacity use the same 0–100 clamp; for example, 120 is stored
            // as 100.
            if (value < 0)
            {
                value = 0;
            }

            if (value > 100)
            {
                value = 100;
            }

            positionX = value;
            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public int? positionY { get; set; }

    public int PositionY
    {
        get => positionY ?? 50;
        set
        {
            if (value < 0)
            {
                value = 0;
            }

            if (value > 100)
            {
                value = 100;
            }

            positionY = value;
            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public int? opacity { get; set; }

    public int Opacity
    {
        get => opacity ?? 50;
        set
        {
            if (value < 0)
            {
                value = 0;
            }

            if (value > 100)
            {
                value = 100;
            }

            opacity = value;
            OnPropertyChanged();
        }
    }
}
