using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for PTZ sequence blocked by missing ONVIF license.
    /// </summary>
    public class PtzSequenceBlockedNoLicenseEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "AlertCircleOutline";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(Resources.PTZ_Sequence_blocked_no_license_for_device_xxx, EventData?[0] ?? string.Empty);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.PtzSequenceBlockedNoLicenseEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PtzSequenceBlockedNoLicenseEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public PtzSequenceBlockedNoLicenseEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventText reads only slot [0], the device name, so eventData needs at least one
            // element. A null array formats the placeholder as empty.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
