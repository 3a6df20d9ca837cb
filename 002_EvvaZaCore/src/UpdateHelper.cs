/*
 * Turns an update channel into its server base URL and reads the published version text from it.
 * Compares that text with the running version, picks the platform archive name, and checks a
 * downloaded setup file against a remote list of approved MD5 hashes. Public methods bind the real
 * network and platform sources and forward to internal overloads that take those sources as
 * delegates. Most failure paths log and return null or false. The exceptions are an unknown
 * channel, a null platform, and caller cancellation in the asynchronous fetch.
 */
using EvvaZa.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Cache;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public static class UpdateHelper
{
    /// <summary>
    /// Shared by the synchronous and asynchronous version requests, so a silent server costs at
    /// most about five seconds per check.
    /// </summary>
    internal const int VersionRequestTimeoutMilliseconds = 5000;

    public static string GetChannelVersionUrl(UpdateChannel updateChannel)
    {
        Logging.Debug($"UpdateHelper.GetChannelVersionUrl started - UpdateChannel: {updateChannel}");
        
        string channelURL;
        switch (updateChannel)
        {
            case UpdateChannel.Release:
                channelURL = WebConstants.SoftwareReleaseVersionURL;
                break;
            case UpdateChannel.Test:
                channelURL = WebConstants.SoftwareTestVersionURL;
                break;
            default:
                // Only IsNewUpdateAvailable catches this. The other callers in this class let it
                // propagate.
                throw new UnkownUpdateChannelException();
        }
        
        Logging.Debug("UpdateHelper.GetChannelVersionUrl completed - URL: " + channelURL);
        return channelURL;
    }

    public static string GetUpdateFileName()
    {
        Logging.Debug("UpdateHelper.GetUpdateFileName started");
        
        return GetUpdateFileName(CoreHelper.GetPlatformString());
    }

    internal static string GetUpdateFileName(string platform)
    {
        Logging.Debug("UpdateHelper.GetUpdateFileName - Detected platform: " + platform);
        
        // The archive name always uses one of these four entries, whatever the detected platform
        // string is.
        List<string> availablePlatforms = ["linux-arm64", "linux-x64", "osx-x64", "win-x64"];
        
        Logging.Debug("UpdateHelper.GetUpdateFileName - Available platforms: " + string.Join(", ", availablePlatforms));
        
        if (platform == null)
        {
            Logging.Debug("UpdateHelper.GetUpdateFileName - Platform is null, throwing exception");
            throw new PlatformNotSupportedException();
        }
        
        // Any non-null string maps to the nearest entry. OrderBy is stable, so ties keep list
        // order. Under plain edit distance, "linux-musl-x64" is 5 from "linux-x64" and picks it.
        // An empty string scores 11, 9, 7, 7 and picks "osx-x64" over "win-x64".
        var chosenPlatform = availablePlatforms.OrderBy(p => CoreHelper.CalculateLevenshteinDistance(platform, p)).First();
        Logging.Debug($"UpdateHelper.GetUpdateFileName - Best platform match: {chosenPlatform} (original: {platform})");
        platform = chosenPlatform;
        
        Logging.Info("Platform: " + platform);
        
        // For example, "win-x64" yields "EvvaZa-win-x64.zip".
        var fileName = "EvvaZa-" + platform + ".zip";
        Logging.Debug("UpdateHelper.GetUpdateFileName completed - FileName: " + fileName);
        return fileName;
    }

    public static bool IsNewerVersion(string latestVersion, string currentVersion)
    {
        // TrimStart removes every leading 'v', so "v1.2.3" becomes "1.2.3". A null argument throws
        // here, outside the try.
        latestVersion = latestVersion.TrimStart('v'); // Remove the "v" from the version tag
        currentVersion = currentVersion.TrimStart('v');
        
        try
        {
            // Create version objects
            Version latest = new Version(latestVersion);
            // Version needs two to four numeric parts. Input such as "1" or "1.2-beta" throws and
            // falls to the string comparison below.
            Version current = new Version(currentVersion);

            // Compare versions
            return latest > current;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            
            // Fallback if version parsing fails
            return String.Compare(latestVersion, currentVersion, StringComparison.OrdinalIgnoreCase) > 0;
        }
    }

    public static string TryGetAvailableVersion(UpdateChannel updateChannel)
    {
        return TryGetAvailableVersion(updateChannel, TryGetAvailableVersionFromUrl);
    }

    internal static string TryGetAvailableVersion(UpdateChannel updateChannel, Func<string, string> versionProvider)
    {
        var updateURL = GetChannelVersionUrl(updateChannel);
        // The file name is appended directly, so the channel URL must end with '/', as both
        // channel constants do.
        return versionProvider(updateURL + "Version.txt");
    }

    public static Task<string> TryGetAvailableVersionAsync(UpdateChannel updateChannel, CancellationToken cancellationToken = default)
    {
        return TryGetAvailableVersionAsync(updateChannel, TryGetAvailableVersionFromUrlAsync, cancellationToken);
    }

    internal static Task<string> TryGetAvailableVersionAsync(UpdateChannel updateChannel, Func<string, CancellationToken, Task<string>> versionProvider, CancellationToken cancellationToken = default)
    {
        var updateURL = GetChannelVersionUrl(updateChannel);
        return versionProvider(updateURL + "Version.txt", cancellationToken);
    }

    internal static string TryGetAvailableVersionFromUrl(string url)
    {
        try
        {
            var response = WebHelper.GetResponse(WebHelper.CreateWebRequest(url, VersionRequestTimeoutMilliseconds));
            // Empty or whitespace-only replies become null, and trimming removes a trailing
            // newline from the version file.
            return string.IsNullOrWhiteSpace(response) ? null : response.Trim();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }

        return null;
    }

    internal static async Task<string> TryGetAvailableVersionFromUrlAsync(string url, CancellationToken cancellationToken = default)
    {
        try
        {
            var request = WebHelper.CreateWebRequest(url, VersionRequestTimeoutMilliseconds);
            var response = await WebHelper.GetResponseAsync(request, cancellationToken).ConfigureAwait(false);
            return string.IsNullOrWhiteSpace(response) ? null : response.Trim();
        }
        catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
        {
            Logging.Debug(ex);
            throw;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }

        return null;
    }
    public static bool IsNewUpdateAvailable(UpdateChannel updateChannel, string currentVersion)
    {
        return IsNewUpdateAvailable(updateChannel, currentVersion, TryGetAvailableVersion);
    }

    internal static bool IsNewUpdateAvailable(UpdateChannel updateChannel, string currentVersion, Func<UpdateChannel, string> versionProvider)
    {
        try
        {
            var availableVersion = versionProvider(updateChannel);
            // A null or empty version means the server could not be read, which is reported as no
            // update rather than as an error.
            if (!string.IsNullOrEmpty(availableVersion))
            {
                return IsNewerVersion(availableVersion, currentVersion);
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }
        
        return false;
    }

    /// <summary>
    /// Verifies if the calculated MD5 hash of the setup file is included in our approved versions list.
    /// </summary>
    /// <param name="setupFilePath">Path to the setup file that was downloaded.</param>
    /// <returns>True if the calculated hash is in our approved hash list, false otherwise.</returns>
    public static bool CheckVersionMD5HashOfSetupFile(string setupFilePath)
    {
        // The default provider creates a client for this call only and blocks until the
        // approved-hash list has been downloaded.
        return CheckVersionMD5HashOfSetupFile(setupFilePath, () =>
        {
            using var httpClient = new HttpClient();
            return httpClient.GetStringAsync(WebConstants.EvvaZaApprovedVersionMD5HashListURL).GetAwaiter().GetResult();
        });
    }

    internal static bool CheckVersionMD5HashOfSetupFile(string setupFilePath, Func<string> approvedHashesProvider)
    {
        try
        {
            // A download failure is caught below, so an unreachable list makes every file count as
            // unapproved.
            var approvedHashes = approvedHashesProvider();
            return CheckVersionMD5HashOfSetupFile(setupFilePath, approvedHashes);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }
        
        return false;
    }

    internal static bool CheckVersionMD5HashOfSetupFile(string setupFilePath, string approvedHashes)
    {
        try
        {
            // Removing '\r' first lets lists with either line ending split cleanly. Entries are
            // not trimmed, and only the computed hash is upper-cased, so entries must be
            // upper-case hex with no surrounding spaces to match.
            var approvedVersionsMD5HashList = approvedHashes.Replace("\r","").Split("\n");
            
            var calculatedMD5HashOfSetupFile = ChecksumHelper.GetCalculatedMD5HashFromFile(setupFilePath).ToUpperInvariant();
            
            // Check if the calculated hash is in our approved hashes list
            return approvedVersionsMD5HashList.ToList().Contains(calculatedMD5HashOfSetupFile);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }
        
        return false;
    }

    public static string GetUpdateDownloadUrl(UpdateChannel updateChannel)
    {
        string baseURL = GetChannelVersionUrl(updateChannel);
        // For example, the Release channel on win-x64 yields SoftwareReleaseVersionURL followed by
        // "EvvaZa-win-x64.zip".
        return baseURL + GetUpdateFileName();
    }
}
