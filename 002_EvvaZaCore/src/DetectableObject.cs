namespace EvvaZa.Core
{
    /// <summary>
    /// An object class that an object detection model can detect
    /// </summary>
    public class DetectableObject
    {
        /// <summary>Index of this class in the model's output</summary>
        public int Index { get; set; }

        /// <summary>Class name from the model's names file (e.g., "car")</summary>
        public string ClassName { get; set; } = string.Empty;

        /// <summary>Category of the class (e.g., "Vehicle / Transport")</summary>
        public string Category { get; set; } = string.Empty;

        /// <summary>Whether this class is part of the model's default whitelist</summary>
        public bool IsInDefaultWhitelist { get; set; }

        /// <summary>Whether this class is enabled for detection</summary>
        public bool IsEnabled { get; set; }
    }
}
