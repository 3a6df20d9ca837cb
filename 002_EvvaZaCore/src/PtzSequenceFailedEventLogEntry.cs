using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for PTZ sequence failures.
    /// </summary>
    public class PtzSequenceFailedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "StopAlertOutline";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.PTZ_Sequence_failed_for_device_xxx_with_sequence_xxx_reason_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.PtzSequenceFailedEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PtzSequenceFailedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public PtzSequenceFailedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads slots [0] device, [1] sequence and [2] reason by index, so eventData
            // needs at least three elements. A null array formats all of them as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
