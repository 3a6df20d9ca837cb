namespace LordeVo.Shared.Player;

/// <summary>
/// Identifies the media family represented by a recording file.
/// </summary>
public enum RecordingMediaType
{
    /// <summary>
    /// The media type cannot be determined from the file metadata.
    /// </summary>
    Unknown,

    /// <summary>
    /// The recording is video media.
    /// </summary>
    Video,

    /// <summary>
    /// The recording is audio-only media.
    /// </summary>
    Audio,

    /// <summary>
    /// The recording is still-image media.
    /// </summary>
    Image,

    /// <summary>
    /// No media filter: a query with this value matches every media type.
    /// </summary>
    All
}
