using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry specifically for objects detection events.
    /// This class contains information about devices, objects detection areas and type of object that triggered the objects detection event.
    /// </summary>
    public class ObjectDetectedEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "SmokeDetectorVariantAlert";

        /// <summary>
        /// Gets the human-readable text description of the object detected event.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.ObjectDetectedEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty);


        /// <summary>
        /// Gets the event name for the object detected event.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.ObjectDetectedEventLogEntry_EventName;

        /// <summary>
        /// Gets the associated object detection recording event, if any.
        /// </summary>
        public ObjectDetectionRecordingEvent? RecordingEvent { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDetectedEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when the object detected event occurred.</param>
        /// <param name="eventData">An array containing object detection details: [0] = Device Name, [1] = Object Detection Configuration Name, [2] = String list of detected objects.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID, detection configuration GUID and model GUID.</param>
        /// <param name="recordingEvent">Optional associated object detection recording event.</param>
        [JsonConstructor]
        public ObjectDetectedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null, ObjectDetectionRecordingEvent? recordingEvent = null)
        {
            // EventText reads slots [0], [1] and [2] by index, so eventData needs at least three
            // elements: device, configuration and detected objects text. A null array formats all
            // three placeholders as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;
            RecordingEvent = recordingEvent;

            // Called last, once all fields hold this entry's values.
            LogEventCreated();
        }
    }
}
