/*
 * Flattens a detected sound into a plain record, and then into a string-keyed dictionary for
 * storage alongside recorded events.
 */
namespace EvvaZa.Core;

public class AudioEventMetadata
{
    public DateTime Timestamp { get; set; }
    public string Category { get; set; } = string.Empty;
    public string ClassName { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    public float Confidence { get; set; }
    public float StartTime { get; set; }
    public float Duration { get; set; }
    public SecurityPriority Priority { get; set; }
    public string MID { get; set; } = string.Empty;

    public Dictionary<string, object> ToMetadata()
    {
        // The timestamp uses the round-trip "o" format and the priority is written as its enum
        // name rather than its number, while confidence, start time and duration stay floats.
        return new Dictionary<string, object>
        {
            ["timestamp"] = Timestamp.ToString("o"),
            ["category"] = Category,
            ["class"] = ClassName,
            ["display_name"] = DisplayName,
            ["confidence"] = Confidence,
            ["start_time"] = StartTime,
            ["duration"] = Duration,
            ["priority"] = Priority.ToString(),
            ["mid"] = MID
        };
    }

    public static AudioEventMetadata FromDetectedSound(DetectedSound sound)
    {
        // Copies the sound's nine matching properties one for one, with no conversion or
        // validation.
        return new AudioEventMetadata
        {
            Timestamp = sound.Timestamp,
            Category = sound.Category,
            ClassName = sound.ClassName,
            DisplayName = sound.DisplayName,
            Confidence = sound.Confidence,
            StartTime = sound.StartTime,
            Duration = sound.Duration,
            Priority = sound.Priority,
            MID = sound.MID
        };
    }
}
