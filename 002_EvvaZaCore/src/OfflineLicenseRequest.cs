using Newtonsoft.Json;
using static EvvaZa.Core.LicenseConfirmationConstants;

namespace EvvaZa.Core;

/// <summary>
/// What a computer without internet access hands over so that a licence confirmation can be made
/// for it elsewhere; stored like a LicenseConfirmation.
/// </summary>
public class OfflineLicenseRequest
{
    public string DeviceId { get; }

    public string ComputerName { get; }

    public string SoftwareVersion { get; }

    public DateTime CreatedAtUtc { get; }

    [JsonConstructor]
    public OfflineLicenseRequest(string deviceId, string computerName, string softwareVersion, DateTime createdAtUtc)
    {
        DeviceId = deviceId;
        ComputerName = computerName;
        SoftwareVersion = softwareVersion;
        CreatedAtUtc = createdAtUtc;
    }

    public static OfflineLicenseRequest Create(string deviceId, string computerName, string softwareVersion)
    {
        return new OfflineLicenseRequest(deviceId, computerName, softwareVersion, DateTime.UtcNow);
    }

    public static OfflineLicenseRequest LoadFromFile(string filePath)
    {
        var encryptedText = File.ReadAllText(filePath);
        var plainText = EncryptionHelper.DecryptStringAESGCM(PlaintextDisguiseKey, encryptedText);

        return JsonConvert.DeserializeObject<OfflineLicenseRequest>(plainText)
               ?? throw new InvalidOperationException("Offline licence request file is invalid.");
    }

    public void SaveToFile(string filePath)
    {
        var json = JsonConvert.SerializeObject(this);
        var encrypted = EncryptionHelper.EncryptStringAESGCM(PlaintextDisguiseKey, json);

        File.WriteAllText(filePath, encrypted);
    }
}
