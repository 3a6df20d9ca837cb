using Newtonsoft.Json;
using EvvaZa.Core.Properties;
using EvvaZa.Core;


namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry for restream service started events.
    /// </summary>
    public class RestreamStartedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "SwapHorizontal";

        /// <summary>
        /// Gets the human-readable text description of the restream service started event.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.RestreamServiceStarted, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the restream started event.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RestreamStartedEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestreamStartedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when the restream service started event occurred.</param>
        /// <param name="eventData">An array containing details about the restream service start event.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID.</param>
        [JsonConstructor]
        public RestreamStartedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText passes slots [0] and [1] into the restream started resource by index, so
            // eventData needs at least two elements. A null array formats both placeholders as
            // empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
