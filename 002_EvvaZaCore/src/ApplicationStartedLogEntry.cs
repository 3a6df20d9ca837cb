/*
 * Event log entry for the application starting, shown with a rocket icon. Its text places the
 * creation time in a localized format, and the constructor, also used when loading from JSON,
 * assigns all fields and only then logs the entry.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class ApplicationStartedLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "RocketLaunchOutline"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.Application_started_at_xxx, CreateDate.ToString("yyyy-MM-dd HH:mm:ss")); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.ApplicationStartedLogEntry_EventName; }
    }

    [JsonConstructor]
    public ApplicationStartedLogEntry(DateTime createDate, string[]? eventData = null, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
