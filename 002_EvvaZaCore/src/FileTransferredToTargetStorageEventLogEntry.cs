/*
 * Event log entry for a file copied to its target storage. EventData comes in two layouts: four
 * items as file, storage, device and configuration, or five or more with a byte size at index 1
 * that shifts the other three up by one. The getters pick indices by array length, and EventText
 * appends a localized size suffix only when that size is usable.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class FileTransferredToTargetStorageEventLogEntry : AEventLogEntry
{
    [JsonIgnore]
    public override string MaterialIcon
    {
        get { return "FileUpload"; }
    }

    [JsonIgnore]
    public override string EventText
    {
        get
        {
            var baseMessage = string.Format(
                Properties.Resources.FileSuccessfullyTransferredToTargetStorage,
                GetFileName(),
                GetTargetStorageName(),
                GetDeviceName(),
                GetRecordingConfigurationName());

            var sizeText = GetFileSizeText();
            // Empty means no size was stored or it could not be used, so the message ends without
            // a suffix.
            if (string.IsNullOrWhiteSpace(sizeText))
            {
                return baseMessage;
            }

            var suffix = string.Format(Properties.Resources.FileTransferredToTargetStorageEventLogEntry_SizeSuffix, sizeText);
            return $"{baseMessage} {suffix}";
        }
    }

    [JsonIgnore]
    public override string EventName
    {
        get { return Properties.Resources.FileTransferredToTargetStorageEventLogEntry_EventName; }
    }

    [JsonConstructor]
    public FileTransferredToTargetStorageEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
    {
        CreateDate = createDate;
        EventData = eventData;
        Identifiers = identifiers;

        LogEventCreated();
    }

    private string GetFileName()
    {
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

        // For [file, size, storage, device, config] this returns index 2; for [file, storage] it
        // returns index 1.
        if (EventData.Length >= 5)
        {
            return EventData[2] ?? string.Empty;
        }

        return EventData[1] ?? string.Empty;
    }

    private string GetDeviceName()
    {
        if (EventData is null || EventData.Length < 3)
        {
            return string.Empty;
        }

        // With three or four items the device sits at index 2, with five or more at index 3.
        if (EventData.Length >= 5)
        {
            return EventData[3] ?? string.Empty;
        }

        return EventData[2] ?? string.Empty;
    }

    private string GetRecordingConfigurationName()
    {
        if (EventData is null || EventData.Length < 4)
        {
            return string.Empty;
        }

        if (EventData.Length >= 5)
        {
            return EventData[4] ?? string.Empty;
        }

        return EventData[3] ?? string.Empty;
    }

    private string GetFileSizeText()
    {
        // Index 1 is a size only in the five-item layout; with four items it holds the storage
        // name and is ignored here.
        var sizeValue = EventData is not null && EventData.Length >= 5 ? EventData[1] : null;
        if (string.IsNullOrWhiteSpace(sizeValue))
        {
            return string.Empty;
        }

        // Invariant culture, so "1536.5" parses the same under any system locale; text such as
        // "n/a" gives no suffix.
        if (!double.TryParse(sizeValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var fileSizeBytes))
        {
            return string.Empty;
        }

        // The negated comparison rejects NaN, which fails every comparison, along with negative
        // sizes.
        if (!(fileSizeBytes >= 0))
        {
            return string.Empty;
        }

        return FormatBytes(fileSizeBytes);
    }

    private static string FormatBytes(double bytes)
    {
        return BinarySizeFormatter.FormatBytes(bytes, "0.##");
    }
}
