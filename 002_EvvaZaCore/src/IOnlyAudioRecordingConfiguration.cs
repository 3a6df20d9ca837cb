namespace EvvaZa.Core;

/// <summary>
/// Audio-only mode, cut into segments of LengthPerSegment.
/// </summary>
public interface IOnlyAudioRecordingConfiguration : ISpecificRecordingConfiguration
{
    Seconds LengthPerSegment { get; }
}
