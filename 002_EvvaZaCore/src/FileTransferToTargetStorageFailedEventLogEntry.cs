/*
 * Event log entry for a file that could not be moved to its target storage. EventData is read by
 * position: file name, target storage, device, recording configuration and failure reason at
 * indices 0 to 4. Each getter returns an empty string when the array is null, too short or holds
 * null there, and EventText fills a five-placeholder localized format from them.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class FileTransferToTargetStorageFailedEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "AlertCircleOutline"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get
        {
            return string.Format(
                Properties.Resources.FileTransferToTargetStorageFailedEventLogEntry_Message,
                GetFileName(),
                GetTargetStorageName(),
                GetDeviceName(),
                GetRecordingConfigurationName(),
                GetFailureReason());
        }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.FileTransferToTargetStorageFailedEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public FileTransferToTargetStorageFailedEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }

    private string GetFileName()
    {
        // Each getter needs Length greater than its index; with three items, file, storage and
        // device appear while configuration and reason are empty.
        if (EventData is null || EventData.Length < 1)
        {
            return string.Empty;
        }

        return EventData[0] ?? string.Empty;
    }

    private string GetTargetStorageName()
    {
        if (EventData is null || EventData.Length < 2)
        {
            return string.Empty;
        }

        return EventData[1] ?? string.Empty;
    }

    private string GetDeviceName()
    {
        if (EventData is null || EventData.Length < 3)
        {
            return string.Empty;
        }

        return EventData[2] ?? string.Empty;
    }

    private string GetRecordingConfigurationName()
    {
        if (EventData is null || EventData.Length < 4)
        {
            return string.Empty;
        }

        return EventData[3] ?? string.Empty;
    }

    /// <summary>
    /// Last position, so a four-item array yields an empty reason.
    /// </summary>
    private string GetFailureReason()
    {
        if (EventData is null || EventData.Length < 5)
        {
            return string.Empty;
        }

        return EventData[4] ?? string.Empty;
    }
}
