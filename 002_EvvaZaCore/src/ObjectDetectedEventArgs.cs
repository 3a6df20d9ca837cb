using System;
using System.Drawing;

namespace EvvaZa.Core;

/// <summary>
/// Event args for individual object detections - one per detected object
/// </summary>
public class ObjectDetectedEventArgs : EventArgs
{
    public DateTime Timestamp { get; set; }
    public required string ObjectType { get; set; }
    /// <summary>
    /// Double here while DetectedObject uses float, so values are widened when copied.
    /// </summary>
    public double Confidence { get; set; }
    public Rectangle BoundingBox { get; set; }
    /// <summary>
    /// Carries the frame bytes so handlers can save or show the image.
    /// </summary>
    public required byte[] FrameData { get; set; }
}
