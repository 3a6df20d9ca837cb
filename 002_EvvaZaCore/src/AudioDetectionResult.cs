/*
 * Carries the output of one detection pass, meaning the detected sounds plus frame and timing
 * data, with helpers that rank those sounds by confidence or by priority.
 */
namespace EvvaZa.Core;

public class AudioDetectionResult
{
    public List<DetectedSound> DetectedSounds { get; set; } = new();
    public float[]? RawScores { get; set; }
    public int FrameNumber { get; set; }
    public float TimeOffset { get; set; }
    public bool HasSecurityRelevantSound { get; set; }
    public string? PrimaryCategory { get; set; }
    public SecurityPriority HighestPriority 
    { 
        get 
        {
            // An empty result reports Low instead of letting Max throw on an empty sequence.
            if (!DetectedSounds.Any()) return SecurityPriority.Low;
            return DetectedSounds.Max(s => s.Priority);
        }
    }
    public double ProcessingTimeMs { get; set; }
    public DateTime Timestamp { get; set; } = DateTime.Now;

    public List<DetectedSound> GetTopSounds(int count = 5)
    {
        return DetectedSounds
            .OrderByDescending(s => s.Confidence)
            .Take(count)
            .ToList();
    }

    public List<DetectedSound> GetSecuritySounds()
    {
        // Keeps Medium and above, highest priority first, with confidence breaking ties within a
        // priority.
        return DetectedSounds
            .Where(s => s.Priority >= SecurityPriority.Medium)
            .OrderByDescending(s => s.Priority)
            .ThenByDescending(s => s.Confidence)
            .ToList();
    }
}
