namespace EvvaZa.Core;

/// <summary>
/// Something detected during a recording (motion, an object, a sound).
/// </summary>
public interface IRecordingEvent
{
    DateTime Timestamp { get; set; }
    string EventType { get; set; }
    string Description { get; set; }
}
