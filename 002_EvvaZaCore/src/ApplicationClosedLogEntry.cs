/*
 * Event log entry for the application closing, shown with a standby icon. Its text inserts the
 * creation time into a localized format, and its constructor, which JSON deserialization also
 * uses, sets every field before logging the entry.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class ApplicationClosedLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "PowerStandby"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.Application_closed_at_xxx, CreateDate.ToString("yyyy-MM-dd HH:mm:ss")); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.ApplicationClosedLogEntry_EventName; }
    }

    [JsonConstructor]
    public ApplicationClosedLogEntry(DateTime createDate, string[]? eventData = null, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
