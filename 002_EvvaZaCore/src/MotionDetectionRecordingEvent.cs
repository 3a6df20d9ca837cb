/*
 * Motion detection event carrying a timestamp, a measured motion level, and required type and
 * description text.
 */
using System;
namespace EvvaZa.Core;

public class MotionDetectionRecordingEvent : IRecordingEvent
{
  public DateTime Timestamp { get; set; }

  public double MotionLevel { get; set; }

  public required string EventType { get; set; }

  public required string Description { get; set; }
}
