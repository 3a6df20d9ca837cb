/*
 * Holds a device's license confirmation and stores it as JSON encrypted with PlaintextDisguiseKey;
 * LoadFromFile reverses SaveToFile using the same key.
 */
using Newtonsoft.Json;
using static EvvaZa.Core.LicenseConfirmationConstants;

namespace EvvaZa.Core;

public class LicenseConfirmation
{
    public string DeviceID { get; }

    public DateTime ExpireDate { get; }

    public string LicenseKey { get; }

    /// <summary>
    /// The parameter names match the property names, which lets Json.NET fill the get-only
    /// properties through this constructor when loading.
    /// </summary>
    public LicenseConfirmation(string deviceID, DateTime expireDate, string licenseKey)
    {
        DeviceID = deviceID;
        ExpireDate = expireDate;
        LicenseKey = licenseKey;
    }

    /// <summary>
    /// Read and decrypt errors propagate to the caller. It returns null when the decrypted text
    /// deserializes to nothing.
    /// </summary>
    public static LicenseConfirmation? LoadFromFile(string filePath)
    {
        var encryptedText = File.ReadAllText(filePath);
        var plainText = EncryptionHelper.DecryptStringAESGCM(PlaintextDisguiseKey, encryptedText);
        var confirmation = JsonConvert.DeserializeObject<LicenseConfirmation>(plainText);

        return confirmation;
    }

    public void SaveToFile(string filePath)
    {
        var json = JsonConvert.SerializeObject(this);
        var encrypted = EncryptionHelper.EncryptStringAESGCM(PlaintextDisguiseKey, json);

        File.WriteAllText(filePath, encrypted);
    }
}
