using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for PTZ sequence executions.
    /// </summary>
    public class PtzSequenceStartedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "PlayCircleOutline";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.PTZ_Sequence_started_for_device_xxx_with_sequence_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.PtzSequenceStartedEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PtzSequenceStartedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public PtzSequenceStartedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads slots [0] device and [1] sequence by index, so eventData needs at
            // least two elements. A null array formats both placeholders as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
