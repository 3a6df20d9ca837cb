using System.IO;

namespace EvvaZa.Core
{
    /// <summary>
    /// MotionDetectionConfig
    /// </summary>
    public class MotionDetectionConfig
    {
        /// <summary>
        /// Gets or sets the minimum motion threshold (0.0 to 1.0) <br/>  
        /// Recommended motion threshold: 0.05 ... 0.15 (normal + rain and snow ... higher values reduce sensitivity)
        /// </summary>
        public double MotionThreshold { get; set; } = 0.05;

        /// <summary>
        /// Gets or sets the frame skip setting (analyze every nth frame) <br/>  
        /// Recommended frame skip: 3 ... 5 (normal + rain and snow ... larger values reduce CPU load)
        /// </summary>
        public int FrameSkip { get; set; } = 3;

        /// <summary>
        /// Gets or sets whether to save motion frames to disk <br/>  
        /// Recommended save motion frames: false (set to true for debugging)
        /// </summary>
        public bool SaveMotionFrames { get; set; } = false;

        /// <summary>
        /// path to save motion detection frames <br/>  
        /// Default: {TempDirectoryPath}/MotionDetectionFrames
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string MotionFramesPath { get; set; } = Path.Combine(CoreHelper.TempDirectoryPath, "MotionDetectionFrames");

        /// <summary>
        /// Gets or sets whether to enable object detection <br/>  
        /// Default: false (set to true to enable object detection)
        /// </summary>
        public bool EnableObjectDetection { get; set; } = false;

        /// <summary>
        /// Gets or sets the confidence threshold for object detection (0.0 to 1.0) <br/>  
        /// Recommended object detection confidence: 0.5 ... 0.7 (higher values reduce false positives)
        /// </summary>
        public double ObjectDetectionConfidence { get; set; } = 0.5;
    }
}
