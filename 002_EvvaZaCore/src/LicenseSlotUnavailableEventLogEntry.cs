using EvvaZa.Core.Properties;
using Newtonsoft.Json;
using System.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for license slot unavailable events.
    /// </summary>
    public class LicenseSlotUnavailableEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "AlertCircleOutline";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText
        {
            // Slot [0] is the device name and slot [1] is an optional configuration name;
            // ElementAtOrDefault returns null for a short array instead of throwing.
            get
            {
                // A missing, empty or whitespace configuration name selects the device-only
                // message, so no blank placeholder appears.
                if (!string.IsNullOrWhiteSpace(EventData?.ElementAtOrDefault(1)))
                {
                    // The format uses the current culture implicitly, unlike the explicit culture
                    // in the license expiry entry.
                    return string.Format(Resources.License_slot_unavailable_for_device_xxx_with_config_xxx, EventData?.ElementAtOrDefault(0) ?? string.Empty, EventData?.ElementAtOrDefault(1) ?? string.Empty);
                }

                return string.Format(Resources.License_slot_unavailable_for_device_xxx, EventData?.ElementAtOrDefault(0) ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.LicenseSlotUnavailableEventLogEntry_EventName;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseSlotUnavailableEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public LicenseSlotUnavailableEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventData holds [0] device name and, optionally, [1] configuration name.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values.
            LogEventCreated();
        }
    }
}
