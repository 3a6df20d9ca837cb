using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for stale-segment recording restarts.
    /// </summary>
    public class RecordingRestartedDueToStaleSegmentEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "Restart";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.Recording_restarted_due_to_stale_segment_for_device_xxx_with_config_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty, EventData?[3] ?? string.Empty, EventData?[4] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RecordingRestartedDueToStaleSegmentEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingRestartedDueToStaleSegmentEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public RecordingRestartedDueToStaleSegmentEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads five slots, [0] through [4], by index, so eventData needs at least
            // five elements. Slots [0] and [1] fill the device and configuration placeholders. A
            // null array formats all five as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
