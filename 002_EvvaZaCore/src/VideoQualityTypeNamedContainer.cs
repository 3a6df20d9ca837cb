/*
 * Wraps a VideoQualityType with its localized display name. GetNameFromResources throws
 * ArgumentOutOfRangeException for any value outside the six listed.
 */
using EvvaZa.Core.Properties;

namespace EvvaZa.Core;

public class VideoQualityTypeNamedContainer(VideoQualityType e) : NamedContainerBase<VideoQualityType>(e)
{
    protected override string GetNameFromResources() =>
        EmbeddedEnum switch
        {
            VideoQualityType.UltraHigh => Resources.Ultra_high_quality,
            VideoQualityType.High => Resources.High_quality,
            VideoQualityType.Medium => Resources.Medium_quality,
            VideoQualityType.Low => Resources.Low_quality,
            VideoQualityType.VeryLow => Resources.Very_low_quality,
            VideoQualityType.Custom => Resources.Custom,
            _ => throw new ArgumentOutOfRangeException()
        };
}
