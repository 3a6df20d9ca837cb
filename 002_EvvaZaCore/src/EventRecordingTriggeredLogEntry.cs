/*
 * Event log entry for a recording started by an event. Its localized text fills three placeholders
 * from EventData items 0 to 2, each empty when EventData is null, and construction logs the entry
 * outside deserialization.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class EventRecordingTriggeredLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "Leak"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.EventRecordingTriggeredLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.EventRecordingTriggeredLogEntry_EventName; }
    }

    [JsonConstructor]
    public EventRecordingTriggeredLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
