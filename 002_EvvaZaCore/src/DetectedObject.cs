/*
 * Plain result record for one detection: the class label, a confidence score, and a pixel bounding
 * box.
 */
using System.Drawing;

namespace EvvaZa.Core
{
    public class DetectedObject
    {
        public string ObjectType { get; set; } = string.Empty;
        public float Confidence { get; set; }
        public Rectangle BoundingBox { get; set; }
    }
}
