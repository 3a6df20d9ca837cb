using System;

namespace EvvaZa.Core
{
    /// <summary>
    /// MotionDetectedEventArgs
    /// </summary>
    public class MotionDetectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the timestamp when motion was detected
        /// </summary>
        public DateTime Timestamp { get; set; }
        
        /// <summary>
        /// Gets or sets the motion level (0.0 to 1.0)
        /// </summary>
        public double MotionLevel { get; set; }
        
        /// <summary>
        /// Gets or sets the frame data as byte array
        /// </summary>
        public byte[] FrameData { get; set; } = Array.Empty<byte>();
        
        /// <summary>
        /// Gets or sets the frame width in pixels
        /// </summary>
        public int Width { get; set; }
        
        /// <summary>
        /// Gets or sets the frame height in pixels
        /// </summary>
        public int Height { get; set; }
        
        /// <summary>
        /// Gets or sets additional description about the motion event
        /// </summary>
        public string Description { get; set; } = string.Empty;
        
        /// <summary>
        /// Gets or sets the pixel format (e.g., "RGBA32", "BGRA32")
        /// </summary>
        public string PixelFormat { get; set; } = "RGBA32";
    }
}
