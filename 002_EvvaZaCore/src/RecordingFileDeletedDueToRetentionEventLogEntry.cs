using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Writes an event log entry in case a recording file is deleted due to cleanup according to the retention time settings.
    /// </summary>
    public class RecordingFileDeletedDueToRetentionEventLogEntry : AEventLogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingFileDeletedDueToRetentionEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">Datetime indicating the moment of creation.</param>
        /// <param name="fileName">Deleted file name.</param>
        /// <param name="deviceName">Device name of the device having cleaned up a stale recording file.</param>
        /// <param name="configurationName">Configuration name of the recording configuration having cleaned up a stale recording file.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID and Recording Configuration Guid.</param> 
        public RecordingFileDeletedDueToRetentionEventLogEntry(DateTime createDate, string fileName, string deviceName, string configurationName, Guid[]? identifiers = null)
            : this(createDate, [fileName, deviceName, configurationName], identifiers)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordingFileDeletedDueToRetentionEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">Datetime indicating the moment of creation.</param>
        /// <param name="eventData">Array containing the deleted filename, the device name and the recording configuration name.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the device GUID and Recording Configuration Guid.</param> 
        [JsonConstructor]
        public RecordingFileDeletedDueToRetentionEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // Slot order is [0] file name, [1] device name and [2] configuration name; the
            // convenience constructor builds exactly this order. ToString and EventText both index
            // all three slots, so a shorter array cannot be formatted.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values, including when reached
            // through the convenience constructor.
            LogEventCreated();
        }
        /// <summary>
        /// Returns a string that represents the eventlog entry.
        /// </summary>
        /// <returns>A string that represents the eventlog entry</returns>
        public override string ToString()
        {
            // Format: [0] Filename, [1] Device Name, [2] Recordingconfiguration Name
            return string.Format(Resources.RecordingFileDeletedDueToRetentionEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty);
        }

        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "DeleteClock";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.RecordingFileDeletedDueToRetentionEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?[1] ?? string.Empty, EventData?[2] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.RecordingFileDeletedDueToRetentionEventLogEntry_EventName;
    }
}
