/*
 * Holds one brightness value for camera images. Only Brightness is written to JSON, because its
 * nullable backing property is ignored. Each assignment raises PropertyChanged and then
 * SettingsHaveBeenChanged.
 */
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CameraImageSettingBrightness : ICameraImageSetting, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Setters call this with their own name, so listeners of either event hear of every write.
    /// </summary>
    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
    }

    [JsonIgnore]
    public string Name => Resources.Brightness;

    public event EventHandler? SettingsHaveBeenChanged;


    [JsonIgnore] public int? brightness { get; set; }

    public required int Brightness
    {
        // Null means never set, so readers see 50. The setter has no equality check, so both
        // events fire even when the value is unchanged.
        get => brightness ?? 50;
        set
        {
            brightness = value;
            OnPropertyChanged();
        }
    }
}
