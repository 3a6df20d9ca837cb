/*
 * Event log entry for a failed device connection. The localized text takes the device from
 * EventData item 0 and the configuration from item 1, and the constructor logs the entry unless
 * deserialization is running.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class ConnectionFailedEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "WifiOff"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.Connection_failed_for_device_xxx_with_config_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.ConnectionFailedEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public ConnectionFailedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
