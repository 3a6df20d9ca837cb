using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvvaZa.Core;

/// <summary>
/// The mode of a recording configuration (video, single image, audio only) with its settings.
/// </summary>
public interface ISpecificRecordingConfiguration : INotifyPropertyChanged
{
    string Name { get; }
    Type[] CompatibleRecordingSettingsTypes { get; }
    Type[] CompatibleCameraImageSettingTypes { get; }
    event EventHandler SettingsHaveBeenChanged;
    ObservableCollection<IRecordingSetting> RecordingSettings { get; set; }
    ObservableCollection<ICameraImageSetting> CameraImageSettings { get; set; }
    bool ShouldCurrentlyRecord { get; }
}
