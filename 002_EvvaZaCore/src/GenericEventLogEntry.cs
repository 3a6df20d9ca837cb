/*
 * Event log entry for free text: EventText is EventData item 0 as given, with no localized format,
 * or empty when EventData is null; the constructor logs it unless deserialization is running.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class GenericEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "InformationSlabBox"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return EventData?[0] ?? string.Empty; }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.GenericEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public GenericEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
