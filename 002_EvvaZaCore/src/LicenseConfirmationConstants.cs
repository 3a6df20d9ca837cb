/*
 * Builds the paths for confirmation files: one file per license key under the working directory,
 * named License_ followed by the lowercased MD5 checksum of the key.
 */
namespace EvvaZa.Core;

public static class LicenseConfirmationConstants
{
    public static string LicenseConfirmationDirectoryPath
        => Path.Combine(CoreHelper.WorkingDirectoryPath, LicenseConfirmationDirectoryName);

    public static string GetLicenseConfirmationFilePath(string licenseKey)
    {
        // Lowercasing keeps the file name the same for a given key whatever case the checksum
        // helper returns. Keys that differ only in case still produce different checksums and so
        // different files.
        var checksum = ChecksumHelper.GetCalculatedMD5(licenseKey)
            .ToLowerInvariant();
        var fileName = $"{LicenseFilePrefix}{checksum}";

        return Path.Combine(LicenseConfirmationDirectoryPath, fileName);
    }

    /// <summary>
    /// This is a lazy iterator, so the directory check runs at first enumeration. A missing
    /// directory yields an empty sequence instead of throwing.
    /// </summary>
    public static IEnumerable<string> EnumerateConfirmationFiles()
    {
        if (!Directory.Exists(LicenseConfirmationDirectoryPath))
        {
            yield break;
        }

        foreach (var filePath in Directory.EnumerateFiles(LicenseConfirmationDirectoryPath,
                     $"{LicenseFilePrefix}*", SearchOption.TopDirectoryOnly))
        {
            yield return filePath;
        }
    }

    private const string LicenseFilePrefix = "License_";

    public const string LicenseConfirmationFileName = "LicenseConfirmation";

    /// <summary>
    /// The same key is used for encrypting and decrypting, so changing it leaves existing
    /// confirmation files unreadable.
    /// </summary>
    public const string
        PlaintextDisguiseKey = "<LICENSE_CONFIRMATION_KEY>";

    public const string LicenseConfirmationDirectoryName = "LicenseConfirmations";
    public const string OfflinePrelicenseFileName = "EvvaZa.prelicensed";
    public const string OfflineFullLicenseFileName = "EvvaZa.fulllicensed";
}
