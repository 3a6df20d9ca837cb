/*
 * Object detection event with a timestamp, required type and description, and a list of detected
 * objects that starts empty rather than null.
 */
using System;
using System.Collections.Generic;
namespace EvvaZa.Core;

public class ObjectDetectionRecordingEvent : IRecordingEvent
{
  public DateTime Timestamp { get; set; }

  public required string EventType { get; set; }

  public required string Description { get; set; }

  public List<DetectedObject> DetectedObjects { get; set; } = new List<DetectedObject>();
}
