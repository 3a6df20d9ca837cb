/*
 * Event log entry for a device whose IP address changed. The localized text takes the device from
 * EventData item 0, the old address from item 1 and the new one from item 2, each empty when
 * EventData is null.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class IPAddressHasBeenChangedLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "Network"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get { return string.Format(Properties.Resources.The_IP_address_of_the_device_xxx_has_been_changed_from_xxx_to_xxx_, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty); }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.IPAddressHasBeenChangedLogEntry_EventName; }
    }

    [JsonConstructor]
    public IPAddressHasBeenChangedLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }
}
