using System;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a detected sound event
    /// </summary>
    public class DetectedSound
    {
        /// <summary>Model ID for this class (e.g., /m/09x0r)</summary>
        public string MID { get; set; } = string.Empty;
        /// <summary>The class name of the detected sound</summary>
        public string ClassName { get; set; } = string.Empty;
        /// <summary>The human-readable display name</summary>
        public string DisplayName { get; set; } = string.Empty;
        /// <summary>The hierarchical category path</summary>
        public string Category { get; set; } = string.Empty;
        /// <summary>The detection confidence score (0.0 to 1.0)</summary>
        public float Confidence { get; set; }
        /// <summary>Timestamp of when the sound was detected</summary>
        public DateTime Timestamp { get; set; }
        /// <summary>Start time within the audio clip (in seconds)</summary>
        public float StartTime { get; set; }
        /// <summary>Duration of the detected sound (in seconds)</summary>
        public float Duration { get; set; }
        /// <summary>Class index in the model's output</summary>
        public int ClassIndex { get; set; }
        /// <summary>Security priority of this detection</summary>
        public SecurityPriority Priority { get; set; }
        /// <summary>Additional metadata or context</summary>
        public string? Metadata { get; set; }
    }
}
