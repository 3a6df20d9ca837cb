/*
 * Keeps a record next to the partial file holding the URL, total length, entity tag and
 * Last-Modified of the package being downloaded. That record decides whether bytes already on disk
 * may be resumed. PreparePartialDownload runs once before downloading, CreateMetadata and
 * SaveMetadata refresh the record for each response, and IsMetadataCompatible checks each partial
 * response against it. A mismatch leads to deleting both the file and its record and starting
 * over.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace EvvaZa.Core;

public static partial class UpdatePackageDownloader
{
    private static bool IsMetadataCompatible(UpdateDownloadMetadata metadata,
                                            HttpResponseMessage response,
                                            long totalBytes)
    {
        // No stored record means there is nothing to contradict, as on a fresh download.
        if (metadata == null)
        {
            return true;
        }

        if (metadata.TotalLength.HasValue &&
            metadata.TotalLength.Value != totalBytes)
        {
            return false;
        }

        // Validators are compared only when both sides have one, so a response that omits ETag or
        // Last-Modified does not force a restart; tag strings must match exactly.
        var responseEntityTag = response.Headers.ETag?.ToString();
        if (!string.IsNullOrWhiteSpace(metadata.EntityTag) &&
            !string.IsNullOrWhiteSpace(responseEntityTag) &&
            !string.Equals(metadata.EntityTag, responseEntityTag, StringComparison.Ordinal))
        {
            return false;
        }

        var responseLastModified = response.Content.Headers.LastModified;
        return !metadata.LastModified.HasValue ||
               !responseLastModified.HasValue ||
               metadata.LastModified.Value == responseLastModified.Value;
    }

    private static UpdateDownloadMetadata CreateMetadata(string url,
                                                         long? totalLength,
                                                         HttpResponseMessage response,
                                                         UpdateDownloadMetadata previousMetadata)
    {
        // Values from the current response win, and missing ones carry over from the previous
        // record, so a validator seen once is kept.
        return new UpdateDownloadMetadata
        {
            Url = url,
            TotalLength = totalLength ?? previousMetadata?.TotalLength,
            EntityTag = response.Headers.ETag?.ToString() ?? previousMetadata?.EntityTag,
            LastModified = response.Content.Headers.LastModified ?? previousMetadata?.LastModified
        };
    }

    private static UpdateDownloadMetadata PreparePartialDownload(string url,
                                                                 string destinationPath,
                                                                 bool resumePartialFile)
    {
        if (!resumePartialFile)
        {
            DeletePartialDownload(destinationPath);
            return null;
        }

        // An empty or missing file has nothing to resume, so any leftover record is removed.
        var existingBytes = GetExistingBytes(destinationPath);
        if (existingBytes == 0)
        {
            TryDeleteMetadata(destinationPath);
            return null;
        }

        var metadata = TryLoadMetadata(destinationPath);
        // Resuming requires a record for the exact same URL and a file no longer than the recorded
        // total length.
        if (metadata != null &&
            string.Equals(metadata.Url, url, StringComparison.Ordinal) &&
            (!metadata.TotalLength.HasValue || existingBytes <= metadata.TotalLength.Value))
        {
            return metadata;
        }

        Logging.Warning("Partial update download has no compatible metadata. Restarting from the beginning.");
        DeletePartialDownload(destinationPath);
        return null;
    }

    private static UpdateDownloadMetadata TryLoadMetadata(string destinationPath)
    {
        var metadataPath = GetMetadataPath(destinationPath);
        if (!File.Exists(metadataPath))
        {
            return null;
        }

        try
        {
            return GeneralSerializer.Instance.LoadFromFile<UpdateDownloadMetadata>(metadataPath);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"Failed to load update download metadata '{metadataPath}': {ex}");
            return null;
        }
    }

    private static void SaveMetadata(string destinationPath, UpdateDownloadMetadata metadata)
    {
        GeneralSerializer.Instance.SaveToFile(metadata, GetMetadataPath(destinationPath));
    }

    private static string GetMetadataPath(string destinationPath)
    {
        // For "update.zip" the record path is "update.zip.metadata.json".
        return destinationPath + ".metadata.json";
    }

    private static void TryDeleteMetadata(string destinationPath)
    {
        TryDeleteFile(GetMetadataPath(destinationPath), "update download metadata");
    }
}
