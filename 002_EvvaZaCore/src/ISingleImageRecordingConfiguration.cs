namespace EvvaZa.Core;

/// <summary>
/// Still-snapshot mode: one image every SnapshotEveryXSecond seconds.
/// </summary>
public interface ISingleImageRecordingConfiguration : ISpecificRecordingConfiguration
{
    Seconds SnapshotEveryXSecond { get; }
    RecordingSettingImageFormat.ImageFormatType ImageFormat { get; }
    string FileExtension { get; }
    int ImageQuality { get; }
}
