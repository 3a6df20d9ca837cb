/*
 * Video configuration that accepts eleven recording setting types and six camera image setting
 * types. Each derived property reads the first setting of its type in RecordingSettings and
 * ignores any later duplicates. When a setting is missing, segments default to 300 seconds, audio
 * recording to on, and both codecs to the string "copy".
 */
using System;
using System.Linq;
namespace EvvaZa.Core;
using Newtonsoft.Json;

public class VideoRecordingConfiguration : ASpecificRecordingConfiguration, IVideoRecordingConfiguration, ISpecificRecordingConfiguration, System.ComponentModel.INotifyPropertyChanged
{
    [JsonIgnore]
    public const int DefaultSegmentLengthSeconds = 300;

    [JsonIgnore]
    public const bool DefaultRecordAudio = true;

    [JsonIgnore]
    public override string Name => Properties.Resources.Video_recording_configuration;

    public override Type[] CompatibleRecordingSettingsTypes =>
        new Type[11]
        {
          typeof (RecordingSettingKeepOnlyForXAmountOfTime),
          typeof (RecordingSettingWeekdayAndTime),
          typeof (RecordingSettingRecordAudio),
          typeof (RecordingSettingFramesPerSecond),
          typeof (RecordingSettingLengthPerSegment),
          typeof (RecordingSettingMaxTotalGB),
          typeof (RecordingSettingVideoCodec),
          typeof (RecordingSettingVideoQuality),
          typeof (RecordingSettingAudioCodec),
          typeof (RecordingSettingFileNameCustomization),                    
          typeof (RecordingSettingEncryption)
        };

    public override Type[] CompatibleCameraImageSettingTypes =>
        new Type[6]
        {
          typeof (CameraImageSettingBrightness),
          typeof (CameraImageSettingContrast),
          typeof (CameraImageSettingFlipImage),
          typeof (CameraImageSettingRotation),
          typeof (CameraImageSettingScaleResolution),
          typeof (RecordingCameraImageSettingPixelFormat)
        };

    [JsonIgnore]
    public Seconds LengthPerSegment =>
        this.RecordingSettings.OfType<RecordingSettingLengthPerSegment>().FirstOrDefault<RecordingSettingLengthPerSegment>()?.LengthPerSegment ?? (Seconds)VideoRecordingConfiguration.DefaultSegmentLengthSeconds;

    /// <summary>
    /// Unlike the other derived values this has no default: it is null when no frame-rate setting
    /// is present, and the caller must handle that.
    /// </summary>
    [JsonIgnore]
    public int? FramesPerSecond =>
        this.RecordingSettings.OfType<RecordingSettingFramesPerSecond>().FirstOrDefault<RecordingSettingFramesPerSecond>()?.FramesPerSecond;

    [JsonIgnore]
    public bool RecordAudio =>
        this.RecordingSettings.OfType<RecordingSettingRecordAudio>().FirstOrDefault<RecordingSettingRecordAudio>()?.EnableAudioRecording ?? VideoRecordingConfiguration.DefaultRecordAudio;

    /// <summary>
    /// The literal "copy" is returned when no video codec setting is present.
    /// </summary>
    [JsonIgnore]
    public string VideoCodec =>
        this.RecordingSettings.OfType<RecordingSettingVideoCodec>().FirstOrDefault<RecordingSettingVideoCodec>()?.VideoCodec ?? "copy";

    /// <summary>
    /// The literal "copy" is returned when no audio codec setting is present.
    /// </summary>
    [JsonIgnore]
    public string AudioCodec =>
        this.RecordingSettings.OfType<RecordingSettingAudioCodec>().FirstOrDefault<RecordingSettingAudioCodec>()?.AudioCodec ?? "copy";
}
