using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for RTSP stream discovery events.
    /// </summary>
    public class RtspStreamDiscoveredEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "Magnify";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.The_video_stream_xxx_was_detected_during_the_network_scan_, EventData?[0] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RtspStreamDiscoveredEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RtspStreamDiscoveredEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public RtspStreamDiscoveredEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads only slot [0], the discovered stream text, so eventData needs at
            // least one element. A null array formats the placeholder as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
