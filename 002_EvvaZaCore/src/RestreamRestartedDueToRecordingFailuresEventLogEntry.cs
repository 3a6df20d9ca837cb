using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for restream restarts caused by repeated recording failures.
    /// </summary>
    public class RestreamRestartedDueToRecordingFailuresEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "RestartAlert";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.Restream_restarted_due_to_recording_failures_for_device_xxx, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RestreamRestartedDueToRecordingFailuresEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestreamRestartedDueToRecordingFailuresEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public RestreamRestartedDueToRecordingFailuresEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads slots [0] and [1] by index, so eventData needs at least two
            // elements, with the device in [0]. A null array formats both placeholders as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
