/*
 * Event log entry for a CLI daemon that stopped before its start. The text fills three
 * placeholders of a localized format from EventData items 0 to 2, using empty strings when
 * EventData is null.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class CLIDaemonStoppedBeforeStartEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "PowerStandby"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.CLIDaemonStoppedBeforeStartEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.CLIDaemonStoppedBeforeStartEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public CLIDaemonStoppedBeforeStartEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        // Runs last, because the logged line reads EventText, which needs EventData already
        // assigned.
        LogEventCreated();
    }
}
