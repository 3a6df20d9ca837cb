using System;
using Newtonsoft.Json;

namespace EvvaZa.Core;

/// <summary>
///     Event log entry when data was deleted from a target storage due to retention
/// </summary>
public class TargetStorageCleanupDueToRetentionEventLogEntry : AEventLogEntry
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="createDate">Date the data was created</param>
    /// <param name="targetStorageName"><see cref="BaseTargetStorage.Name" /></param>
    /// <param name="identifiers">Event log references</param>
    public TargetStorageCleanupDueToRetentionEventLogEntry(DateTime createDate, string targetStorageName,
        Guid[] identifiers = null) : this(createDate, [targetStorageName, "0"], identifiers)
    {
    }

    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="createDate">Date the data was created</param>
    /// <param name="eventData">
    ///     [0]: <see cref="BaseTargetStorage.Name" />;
    ///     [1]: Data in seconds that was deleted
    /// </param>
    /// <param name="identifiers">Event log references</param>
    [JsonConstructor]
    public TargetStorageCleanupDueToRetentionEventLogEntry(DateTime createDate, string[] eventData,
        Guid[] identifiers = null)
    {
        // Deserialization enters through this constructor, so the stored fields are restored
        // exactly as serialized; an older or shorter eventData array is kept as is and handled
        // when the text is formatted.
        CreateDate = createDate;
        // Slot order is fixed: [0] storage name, [1] deleted amount. The other constructor always
        // fills [1] with "0", and formatting falls back to "0" when [1] is absent or the array is
        // null.
        EventData = eventData;
        Identifiers = identifiers;

        // Runs after the fields are set so the logged entry already carries its data.
        LogEventCreated();
    }

    /// <inheritdoc />
    public override string ToString() =>
        string.Format(Properties.Resources.TargetStorageCleanupDueToRetentionEventLogEntry_Message,
            EventData?[0] ?? string.Empty, EventData?.Length > 1 ? EventData[1] : "0");

    /// <inheritdoc />
    [JsonIgnore]
    public override string MaterialIcon => "DeleteClock";

    /// <inheritdoc />
    [JsonIgnore]
    public override string EventText =>
        string.Format(Properties.Resources.TargetStorageCleanupDueToRetentionEventLogEntry_Message,
            EventData?[0] ?? string.Empty, EventData?.Length > 1 ? EventData[1] : "0");

    /// <inheritdoc />
    [JsonIgnore]
    public override string EventName =>
        Properties.Resources.TargetStorageCleanupDueToRetentionEventLogEntry_EventName;
}
