using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry specifically for motion detection events.
    /// This class contains information about devices and motion detection areas that triggered the motion event.
    /// </summary>
    public class MotionDetectedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "MotionSensor";

        /// <summary>
        /// Gets the human-readable text description of the motion detected event.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.MotionDetectedEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the motion detected event.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.MotionDetectedEventLogEntry_EventName;

        /// <summary>
        /// Gets the associated motion detection recording event, if any.
        /// </summary>
        public MotionDetectionRecordingEvent? RecordingEvent { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionDetectedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when the motion detected event occurred.</param>
        /// <param name="eventData">An array containing motion detection details: [0] = Device Name, [1] = Motion Detection Configuration Name.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID and motion detection configuration GUID.</param>
        /// <param name="recordingEvent">Optional associated motion detection recording event.</param>
        [JsonConstructor]
        public MotionDetectedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null, MotionDetectionRecordingEvent? recordingEvent = null)
        {
            // createDate, eventData, identifiers and recordingEvent are kept; EventText reads slots [0] and
            // [1] by index, so eventData needs at least two elements. A null array formats both
            // placeholders as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;
            RecordingEvent = recordingEvent;

            // Called last, once all four fields hold this entry's values.
            LogEventCreated();
        }
    }
}
