/*
 * Audio-only configuration that accepts seven recording setting types and no camera image
 * settings, so HasCompatibleCameraImageSettingTypes is false for it.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
namespace EvvaZa.Core;
public class OnlyAudioRecordingConfiguration : ASpecificRecordingConfiguration, IOnlyAudioRecordingConfiguration, ISpecificRecordingConfiguration, System.ComponentModel.INotifyPropertyChanged
{
    [JsonIgnore]
    public const int DefaultSegmentLengthSeconds = 300;

    [JsonIgnore]
    public override string Name => Properties.Resources.Audio_recording_configuration;

    public override Type[] CompatibleRecordingSettingsTypes =>
        new Type[7]
        {
            typeof (RecordingSettingKeepOnlyForXAmountOfTime),
            typeof (RecordingSettingWeekdayAndTime),
            typeof (RecordingSettingLengthPerSegment),
            typeof (RecordingSettingMaxTotalGB),
            typeof (RecordingSettingAudioCodec),
            typeof (RecordingSettingFileNameCustomization),            
            typeof (RecordingSettingEncryption)
        };

    public override Type[] CompatibleCameraImageSettingTypes => Array.Empty<Type>();

    /// <summary>
    /// Only the first segment-length setting in the list counts, and later ones are ignored; with
    /// none present the length is 300 seconds.
    /// </summary>
    [JsonIgnore]
    public Seconds LengthPerSegment =>
        this.RecordingSettings.OfType<RecordingSettingLengthPerSegment>()
            .FirstOrDefault<RecordingSettingLengthPerSegment>()?.LengthPerSegment
        ?? (Seconds)OnlyAudioRecordingConfiguration.DefaultSegmentLengthSeconds;
}
