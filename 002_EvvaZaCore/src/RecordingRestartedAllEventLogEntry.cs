using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for bulk recording restart operations.
    /// </summary>
    public class RecordingRestartedAllEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "RestartAlert";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText
        {
            // Slot [0] is one count and slot [1] a second count; the message is chosen from
            // whether slot [1] is present.
            get
            {
                // No data, a single slot, or an empty second slot selects the plain success
                // message. For example ["5"] reads as all recordings restarted, while ["5","2"]
                // selects the with-errors message.
                if (EventData == null || EventData.Length < 2 || string.IsNullOrEmpty(EventData[1]))
                {
                    // With null EventData the count shows as "0".
                    return string.Format(Resources.All_Recordings_Restarted_Successfully, EventData?[0] ?? "0");
                }
                // Reached only when EventData has a non-empty second slot, so both indexes exist
                // here.
                return string.Format(Resources.Recording_Restart_With_Errors, EventData[0] ?? "0", EventData[1] ?? "0");
            }
        }

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.Scheduled_Recording_Restart;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingRestartedAllEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public RecordingRestartedAllEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // Called last, once all three fields hold this entry's values.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            LogEventCreated();
        }
    }
}
