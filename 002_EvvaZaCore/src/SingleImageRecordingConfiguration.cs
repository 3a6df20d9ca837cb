/*
 * Still-image configuration that accepts seven recording setting types and six camera image
 * setting types. Its snapshot interval and image format come from the first matching setting in
 * RecordingSettings, each with a default when that setting is absent; the file extension follows
 * from the format.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
namespace EvvaZa.Core;

public class SingleImageRecordingConfiguration : ASpecificRecordingConfiguration, ISingleImageRecordingConfiguration, ISpecificRecordingConfiguration, System.ComponentModel.INotifyPropertyChanged
{
    [JsonIgnore]
    public const int DefaultSnapshotIntervalSeconds = 60;

    [JsonIgnore]
    public const int DefaultImageQuality = 2;

    [JsonIgnore]
    public const string PngFileExtension = ".png";

    [JsonIgnore]
    public const string JpegFileExtension = ".jpeg";

    [JsonIgnore]
    public override string Name => Properties.Resources.Single_image_configuration;

    public override Type[] CompatibleRecordingSettingsTypes =>
        new Type[7]
        {
          typeof (RecordingSettingKeepOnlyForXAmountOfTime),
          typeof (RecordingSettingOnlyEveryXSecond),
          typeof (RecordingSettingWeekdayAndTime),
          typeof (RecordingSettingMaxTotalGB),
          typeof (RecordingSettingImageFormat),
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

    /// <summary>
    /// Without an interval setting, a snapshot is taken every 60 seconds; only the first such
    /// setting is read.
    /// </summary>
    [JsonIgnore]
    public Seconds SnapshotEveryXSecond =>
        (Seconds)(this.RecordingSettings.OfType<RecordingSettingOnlyEveryXSecond>().FirstOrDefault<RecordingSettingOnlyEveryXSecond>()?.IntervalInSeconds
            ?? SingleImageRecordingConfiguration.DefaultSnapshotIntervalSeconds);

    /// <summary>
    /// Without a format setting, JPEG is used.
    /// </summary>
    [JsonIgnore]
    public RecordingSettingImageFormat.ImageFormatType ImageFormat =>
        this.RecordingSettings.OfType<RecordingSettingImageFormat>().FirstOrDefault<RecordingSettingImageFormat>()?.ImageFormat ?? RecordingSettingImageFormat.ImageFormatType.JPEG;

    /// <summary>
    /// Any format other than PNG, the JPEG default included, gives ".jpeg".
    /// </summary>
    [JsonIgnore]
    public string FileExtension => this.ImageFormat == RecordingSettingImageFormat.ImageFormatType.PNG ? SingleImageRecordingConfiguration.PngFileExtension : SingleImageRecordingConfiguration.JpegFileExtension;

    /// <summary>
    /// The quality is always the constant 2; no setting in the list changes it.
    /// </summary>
    [JsonIgnore]
    public int ImageQuality => SingleImageRecordingConfiguration.DefaultImageQuality;
}
