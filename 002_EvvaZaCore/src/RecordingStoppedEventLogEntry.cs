using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry for recording stop events.
    /// Contains information about when and why recording was stopped.
    /// </summary>
    public class RecordingStoppedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "PauseCircleOutline";

        /// <summary>
        /// Gets the human-readable text description of the recording stopped event.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.Recording_stopped_for_device_xxx_with_config_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the recording stopped event.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RecordingStoppedEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingStoppedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when the recording stopped event occurred.</param>
        /// <param name="eventData">An array containing recording stop details: [0] = Device Name, [1] = Recording Configuration Name.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID and recording configuration GUID.</param>
        [JsonConstructor]
        public RecordingStoppedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads slots [0] device and [1] configuration by index, so eventData needs
            // at least two elements. A null array formats both placeholders as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
