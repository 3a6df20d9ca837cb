/*
 * Event log entry for a detected audio event, shown with a speaker icon. Its text fills two
 * placeholders of a localized format from EventData items 0 and 1, and it can carry the related
 * recording event.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class AudioEventDetectedEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "VolumeHigh"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.AudioEventDetectedEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.AudioEventDetectedEventLogEntry_EventName; }
    }

    /// <summary>
    /// Get-only, so JSON restores it only through the recordingEvent constructor parameter, not
    /// through a setter.
    /// </summary>
    public AudioDetectionRecordingEvent? RecordingEvent { get; }

    [JsonConstructor]
    public AudioEventDetectedEventLogEntry(
        DateTime createDate, string[] eventData, Guid[]? identifiers = null,
        AudioDetectionRecordingEvent? recordingEvent = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;
        RecordingEvent = recordingEvent;

        LogEventCreated();
    }
}
