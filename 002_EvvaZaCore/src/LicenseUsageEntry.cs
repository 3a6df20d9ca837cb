/*
 * Immutable record of one license usage: the key hash, machine, camera and recording configuration
 * holding it, when recording started and was last seen, and flags for local, offline and
 * active-slot state.
 */
namespace EvvaZa.Core;

public class LicenseUsageEntry
{
    /// <summary>
    /// sortOrder defaults to int.MaxValue, the largest int, when the caller leaves it out. None of
    /// the values are checked.
    /// </summary>
    public LicenseUsageEntry(string licenseKeyHash, string deviceIdentifier, string computerName, string computerIdHash,
        string cameraName, string recordingConfigurationName, DateTime recordingStartedAtUtc, DateTime lastSeenAtUtc,
        bool isLocal, bool isOffline, bool hasActiveSlot, int sortOrder = int.MaxValue)
    {
        LicenseKeyHash = licenseKeyHash;
        DeviceIdentifier = deviceIdentifier;
        ComputerName = computerName;
        ComputerIdHash = computerIdHash;
        CameraName = cameraName;
        RecordingConfigurationName = recordingConfigurationName;
        RecordingStartedAtUtc = recordingStartedAtUtc;
        LastSeenAtUtc = lastSeenAtUtc;
        IsLocal = isLocal;
        IsOffline = isOffline;
        HasActiveSlot = hasActiveSlot;
        SortOrder = sortOrder;
    }

    /// <summary>
    /// All properties are set only in the constructor.
    /// </summary>
    public string LicenseKeyHash { get; }
    public string DeviceIdentifier { get; }
    public string ComputerName { get; }
    public string ComputerIdHash { get; }
    public string CameraName { get; }
    public string RecordingConfigurationName { get; }
    public DateTime RecordingStartedAtUtc { get; }
    public DateTime LastSeenAtUtc { get; }
    public bool IsLocal { get; }
    public bool IsOffline { get; }
    public bool HasActiveSlot { get; }
    public int SortOrder { get; }
}
