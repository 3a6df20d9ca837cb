/*
 * Keeps the contrast level for camera images. The serialized Contrast property reads 50 until a
 * value is assigned, and every assignment notifies through both events.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingContrast : ICameraImageSetting, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Raises PropertyChanged for the calling property, then SettingsHaveBeenChanged.
    /// </summary>
    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
    }

    [JsonIgnore]
    public string Name => Resources.Contrast;

    public event EventHandler? SettingsHaveBeenChanged;

    [JsonIgnore] public int? contrast { get; set; }

    public required int Contrast
    {
        // Null stands for never set; it reads as 50. Repeating the same value still raises both
        // events.
        get => contrast ?? 50;
        set
        {
            contrast = value;
            OnPropertyChanged();
        }
    }
}
