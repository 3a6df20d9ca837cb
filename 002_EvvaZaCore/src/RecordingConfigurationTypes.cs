using System.ComponentModel.DataAnnotations;

namespace EvvaZa.Core;

/// <summary>
/// Which clocks the recording timestamp overlay shows; the RecordingTimestampShow* flags are read
/// from these.
/// </summary>
public enum RecordingTimestampTime
{
    LocalTime,
    UTCTime,
    UnixTime,
}

/// <summary>
/// Corner of the picture the recording timestamp is drawn in.
/// </summary>
public enum RecordingTimestampPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
}

/// <summary>
/// Whether a recording is cut into segment files of RecordingLengthValue seconds.
/// </summary>
public enum ChunkedMatroskaLengthMode
{
    Unlimited,
    Seconds,
}

/// <summary>
/// Whether the stream is copied as it comes or re-encoded.
/// </summary>
public enum RecordingQualityMode
{
    Original,
    Reencoded,
}

/// <summary>
/// Whether the audio track is recorded.
/// </summary>
public enum AudioMode
{
    WithoutAudio,
    WithAudio,
}

public static class RecordingTimestampConfigurationValidation
{
    /// <summary>
    /// Each clock may be listed once.
    /// </summary>
    public static ValidationResult ValidateRecordingTimestampTime(IEnumerable<RecordingTimestampTime> recordingTimestampTimes, ValidationContext context)
    {
        var times = recordingTimestampTimes?.ToList() ?? new List<RecordingTimestampTime>();
        return times.Distinct().Count() == times.Count
            ? ValidationResult.Success
            : new ValidationResult("Each timestamp time may be chosen once.");
    }
}
