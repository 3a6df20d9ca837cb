using System;

namespace EvvaZa.Core;

/// <summary>
/// Event arguments for audio detection events.
/// </summary>
public class AudioDetectedEventArgs : EventArgs
{
    /// <summary>
    /// The detection result containing all detected sounds.
    /// </summary>
    public AudioDetectionResult Result { get; set; } = null!;
    
    /// <summary>
    /// Timestamp when the event occurred.
    /// </summary>
    public DateTime Timestamp { get; set; }
    
    /// <summary>
    /// Optional device ID that triggered the detection.
    /// </summary>
    public string? DeviceId { get; set; }
    
    /// <summary>
    /// Create event args from a detection result.
    /// </summary>
    public AudioDetectedEventArgs(AudioDetectionResult result)
    {
        Result = result;
        // Local time at construction, not when the audio was captured.
        Timestamp = DateTime.Now;
    }
}
