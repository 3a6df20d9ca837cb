namespace EvvaZa.Core
{
    /// <summary>
    /// Event arguments for security-relevant audio detections
    /// </summary>
    public class SecurityAudioEventArgs : AudioDetectedEventArgs
    {
        /// <summary>
        /// The detected sound category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// The security priority of the detected sound
        /// </summary>
        public SecurityPriority Priority { get; set; }

        /// <summary>
        /// The confidence score of the detection
        /// </summary>
        public float Confidence { get; set; }

        /// <summary>
        /// Human-readable name of the sound
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The top security-relevant sound detected
        /// </summary>
        public DetectedSound TopSecuritySound { get; set; }

        /// <summary>
        /// Copies the sound's fields onto the args and also keeps the sound itself as
        /// TopSecuritySound, so both views start out equal.
        /// </summary>
        public SecurityAudioEventArgs(AudioDetectionResult result, DetectedSound sound) : base(result)
        {
            Category = sound.Category;
            Priority = sound.Priority;
            Confidence = sound.Confidence;
            DisplayName = sound.DisplayName;
            TopSecuritySound = sound;
        }
    }
}
