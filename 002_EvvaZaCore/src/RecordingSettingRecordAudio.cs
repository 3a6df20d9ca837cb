/*
 * Holds only an audio on/off flag in a setting allowed once per configuration. It never blocks
 * recording, and every assignment to the flag raises SettingsHaveBeenChanged, even when the value
 * is the same.
 */
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingSettingRecordAudio : IRecordingSetting
{
    private bool enableAudioRecording;
    
    [JsonIgnore]
    public string Name => Resources.Record_audio;

    public event EventHandler? SettingsHaveBeenChanged;

    public bool EnableAudioRecording
    {
        get => enableAudioRecording;
        set
        {
            enableAudioRecording = value;
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [JsonIgnore]
    public bool ShouldCurrentlyRecord => true;
    
    public bool CanBeMoreThanOneTimeInAConfiguration => false;
}
