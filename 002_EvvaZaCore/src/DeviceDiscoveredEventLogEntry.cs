/*
 * Event log entry for a device found during a network scan. Its localized text inserts EventData
 * item 0, and the constructor sets all fields before logging so the logged text is complete.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class DeviceDiscoveredEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "Magnify"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.The_device_xxx_was_detected_during_the_network_scan_, EventData?[0] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.DeviceDiscoveredEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public DeviceDiscoveredEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
