using System;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a sound class that can be detected by an audio model
    /// </summary>
    public class DetectableSound
    {
        /// <summary>Model ID for this class (e.g., /m/09x0r)</summary>
        public string MID { get; set; } = string.Empty;

        /// <summary>Index of this class in the model's output</summary>
        public int Index { get; set; }

        /// <summary>Original class name from the model</summary>
        public string ClassName { get; set; } = string.Empty;

        /// <summary>Human-readable display name</summary>
        public string DisplayName { get; set; } = string.Empty;

        /// <summary>Hierarchical category (e.g., "Human sounds > Speech")</summary>
        public string Category { get; set; } = string.Empty;

        /// <summary>Whether this sound should trigger security alerts</summary>
        public bool IsSecurityRelevant { get; set; }

        /// <summary>Default detection threshold for this sound</summary>
        public float DefaultThreshold { get; set; } = 0.5f;

        /// <summary>Whether this sound class is enabled for detection</summary>
        public bool IsEnabled { get; set; }

        /// <summary>Security priority of this sound</summary>
        public SecurityPriority Priority { get; set; }

        /// <summary>Description of this sound type</summary>
        public string? Description { get; set; }
    }


}
