using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents an event log entry that is written when files were cleaned up due to the maximum storage limit being reached.
    /// This class is used to track and log storage cleanup events in the target storage system.
    /// </summary>
    public class TargetStorageCleanupDueToMaxStorageLimitEventLogEntry : AEventLogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetStorageCleanupDueToMaxStorageLimitEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when this event log entry was created.</param>
        /// <param name="targetStorageName">The name of the target storage system where the cleanup occurred.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the target storage GUID.</param>
        public TargetStorageCleanupDueToMaxStorageLimitEventLogEntry(DateTime createDate, string targetStorageName, Guid[]? identifiers = null)
            : this(createDate, [targetStorageName, "0"], identifiers)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetStorageCleanupDueToMaxStorageLimitEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The date and time when this event log entry was created.</param>
        /// <param name="eventData">An array containing event-specific data: [0] = Target Storage Name, [1] = Files Cleaned Amount.</param>
        /// <param name="identifiers">Optional list of GUIDs for related entities, typically containing the target storage GUID.</param>
        [JsonConstructor]
        public TargetStorageCleanupDueToMaxStorageLimitEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // Slot order is [0] target storage name and [1] cleaned file count. The name-only
            // constructor stores "0" as the count, so its entries always report zero files.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once all three fields hold this entry's values, including when reached
            // through the name-only constructor.
            LogEventCreated();
        }

        /// <summary>
        /// Returns a string representation of the event log entry.
        /// </summary>
        /// <returns>A formatted string containing the target storage name and number of files cleaned up.</returns>
        public override string ToString()
        {
            // The count falls back to "0" when slot [1] is missing. For example ["Disk A"] formats
            // as Disk A with 0 files, while ["Disk A","12"] reports 12. Slot [0] is still indexed
            // directly, so an empty array cannot be formatted. EventText repeats this same
            // formatting, so a change here must be made there too.
            return string.Format(Resources.TargetStorageCleanupDueToMaxStorageLimitEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?.Length > 1 ? EventData[1] : "0");
        }

        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "DeleteSweep";

        /// <summary>
        /// Gets the formatted event text for display in the event log.
        /// </summary>
        [JsonIgnore]
        public override string EventText =>
            string.Format(Resources.TargetStorageCleanupDueToMaxStorageLimitEventLogEntry_Message, EventData?[0] ?? string.Empty, EventData?.Length > 1 ? EventData[1] : "0");

        /// <summary>
        /// Gets the event name identifier for this event type.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.TargetStorageCleanupDueToMaxStorageLimitEventLogEntry_EventName;
    }
}
