/*
 * Base for event log entries: holds the time, string payload and identifiers, while subclasses
 * supply icon, text and name and call LogEventCreated once those fields are set.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public abstract class AEventLogEntry : IEventLogEntry
{
    public DateTime CreateDate { get; set; }
    public string[]? EventData { get; set; }
    public Guid[]? Identifiers { get; set; }

    [JsonIgnore] public abstract string MaterialIcon { get; }

    [JsonIgnore] public abstract string EventText { get; }

    public abstract string EventName { get; }

    protected void LogEventCreated()
    {
        // Entries rebuilt while the serializer is loading write no log line; only newly created
        // ones do.
        if (GeneralSerializer.Instance.DeserializationIsRunning)
        {
            return;
        }
        Logging.Info("EventLog: " + EventName + " - " + EventText);
    }
}
