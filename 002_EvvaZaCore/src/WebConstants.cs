/*
 * Holds the endpoint URLs and fixed reply strings used for licensing, updates, reachability checks
 * and changelog retrieval. It also builds the LicenseUsage query URLs for login, logout and usage
 * listing. Each builder starts from a base URL that already carries the Method parameter. That is
 * why AppendQueryParameter always joins further parameters with '&'. It escapes values and leaves
 * out empty ones unless told to keep them.
 */
using System;
using System.Text;

namespace EvvaZa.Core;

public static class WebConstants
{
    public static readonly SecretString LicenseWebAPIKey = new(
        "<LICENSE_WEB_API_KEY>");

    /// <summary>
    /// The {0}-style markers in these URLs are composite format placeholders that must be filled in
    /// before a request is made.
    /// </summary>
    public const string
        LicenseActivationURL = "https://camvendor.example/wp-json/lmfwc/v2/licenses/activate/{0}";

    public const string LicenseInfoURL = "https://camvendor.example/wp-json/lmfwc/v2/licenses/{0}";

    public const string
        LicenseUsageURL = "https://camvendor.example/LicenseUsage.php?LicenseKeyHash={0}&ComputerIDHash={1}&SoftwareVersion={2}";

    public const string
        LicenseValidationURL = "https://camvendor.example/wp-json/lmfwc/v2/licenses/validate/{0}";

    public const string EvvaZaApprovedVersionMD5HashListURL =
        "https://opensource.toolfiles.example/EvvaZaApprovedVersionMD5Hash.txt";

    public static readonly SecretString LicenseWebAPIPassword =
        new("<LICENSE_WEB_API_PASSWORD>");

    public const string LicenseWebAPIUsername = "<LICENSE_WEB_API_USERNAME>";
    /// <summary>
    /// Both deployment URLs end with '/' because UpdateHelper appends "Version.txt" and archive
    /// names to them directly.
    /// </summary>
    public const string SoftwareTestVersionURL = "https://camvendor.example/Deployment/Test/";
    public const string SoftwareReleaseVersionURL = "https://camvendor.example/Deployment/Release/";
    public const string LicenseThisIsFine = "This is fine.";
    public const string LicenseThisIsNOTFine = "This is NOT fine.";
    public const string IsWebServiceReallyReachableURL = "https://camvendor.example/network.txt";
    public const string IsWebServiceReallyReachableText = "Seems to work :)";
    public const string ChangelogURL = "https://camvendor.example/Deployment/Changelog.txt";
    public const string WebsiteURL = "https://camvendor.example/";
    public const string UpdateDownloadPageURL = "https://camvendor.example/download/";
    public const string SoftwareBetaEndsURL = "https://camvendor.example/Deployment/BetaEnds.txt";

    public static string GetLicenseUsageLoginURL(
        string licenseKeyHash,
        string computerIDHash,
        string userHash,
        string softwareVersion,
        int maxConcurrentlyUsers,
        int? daysUntilLicenseExpires = null,
        string deviceIdentifier = null,
        string computerName = null,
        string cameraName = null,
        string recordingConfigurationName = null,
        DateTime? recordingStartedAtUtc = null)
    {
        // The base URL already contains '?', so every parameter below is appended with '&'.
        var urlBuilder = new StringBuilder("https://camvendor.example/LicenseUsage.php?Method=login");
        AppendQueryParameter(urlBuilder, "LicenseKeyHash", licenseKeyHash);
        AppendQueryParameter(urlBuilder, "ComputerIDHash", computerIDHash);
        AppendQueryParameter(urlBuilder, "UserHash", userHash);
        // This key is always written. A null value produces "DaysUntilLicenseExpires=" with
        // nothing after it, and invariant formatting keeps digits free of culture-specific
        // characters.
        AppendQueryParameter(urlBuilder, "DaysUntilLicenseExpires", daysUntilLicenseExpires?.ToString(System.Globalization.CultureInfo.InvariantCulture),
            includeWhenNull: true);
        AppendQueryParameter(urlBuilder, "SoftwareVersion", softwareVersion);
        AppendQueryParameter(urlBuilder, "MaxConcurrentlyUsers", maxConcurrentlyUsers.ToString(System.Globalization.CultureInfo.InvariantCulture));
        AppendQueryParameter(urlBuilder, "DeviceIdentifier", deviceIdentifier);
        AppendQueryParameter(urlBuilder, "ComputerName", computerName);
        AppendQueryParameter(urlBuilder, "CameraName", cameraName);
        AppendQueryParameter(urlBuilder, "RecordingConfigurationName", recordingConfigurationName);
        if (recordingStartedAtUtc.HasValue)
        {
            // Sends whole seconds since the Unix epoch, floored. 1.9 seconds becomes "1" and -0.5
            // becomes "-1". ToUniversalTime treats a value of unspecified kind as local time.
            var utcSeconds = ((long)Math.Floor((recordingStartedAtUtc.Value.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds))
                .ToString(System.Globalization.CultureInfo.InvariantCulture);
            AppendQueryParameter(urlBuilder, "RecordingStartedAtUtc", utcSeconds);
        }
        return urlBuilder.ToString();
    }

    public static string GetLicenseUsageLogoutURL(
        string licenseKeyHash,
        string computerIDHash,
        string userHash,
        string deviceIdentifier = null)
    {
        // Only the device identifier is optional here, and it is omitted when null or empty.
        var urlBuilder = new StringBuilder("https://camvendor.example/LicenseUsage.php?Method=logout");
        AppendQueryParameter(urlBuilder, "LicenseKeyHash", licenseKeyHash);
        AppendQueryParameter(urlBuilder, "ComputerIDHash", computerIDHash);
        AppendQueryParameter(urlBuilder, "UserHash", userHash);
        AppendQueryParameter(urlBuilder, "DeviceIdentifier", deviceIdentifier);
        return urlBuilder.ToString();
    }

    public static string GetLicenseUsageListURL(
        string licenseKeyHash,
        string computerIDHash = null,
        string userHash = null)
    {
        // The computer and user hashes are optional filters. When they are null or empty they are
        // left out of the query.
        var urlBuilder = new StringBuilder("https://camvendor.example/LicenseUsage.php?Method=usage-list");
        AppendQueryParameter(urlBuilder, "LicenseKeyHash", licenseKeyHash);
        AppendQueryParameter(urlBuilder, "ComputerIDHash", computerIDHash);
        AppendQueryParameter(urlBuilder, "UserHash", userHash);
        return urlBuilder.ToString();
    }

    /// <summary>
    /// Null or empty values are skipped unless includeWhenNull is set, in which case the key is
    /// written with an empty value. Values are escaped, so "Cam 1" becomes "Cam%201", while keys
    /// are appended as given.
    /// </summary>
    private static void AppendQueryParameter(StringBuilder builder, string key, string? value, bool includeWhenNull = false)
    {
        if (!includeWhenNull && string.IsNullOrEmpty(value))
        {
            return;
        }

        builder.Append('&');
        builder.Append(key);
        builder.Append('=');
        if (!string.IsNullOrEmpty(value))
        {
            builder.Append(Uri.EscapeDataString(value));
        }
    }
}
