using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry for recording start events.
    /// </summary>
    public class RecordingStartedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "Record";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.Recording_started_for_device_xxx_with_config_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RecordingStartedEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingStartedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The timestamp of the event.</param>
        /// <param name="eventData">The event data containing device and configuration information.</param>
        /// <param name="identifiers">Optional GUIDs of related entities for reference.</param>
        [JsonConstructor]
        public RecordingStartedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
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
