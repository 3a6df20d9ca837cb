/*
 * Public entry point that downloads an update package to a file. DownloadAsync validates its
 * arguments, creates the destination directory and lets PreparePartialDownload decide whether
 * bytes already on disk are resumed. It then calls DownloadNextResponseAsync in a loop, one ranged
 * response per pass, until a response reports the package complete. Retryable failures wait with
 * exponential backoff and resume from the bytes on disk. Caller cancellation deletes the partial
 * file and its metadata, while other failures leave them for a later call; all downloads share one
 * static HttpClient.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// Downloads an update package over HTTP/1.1 with chunked, resumable range requests.
/// </summary>
public static partial class UpdatePackageDownloader
{
    /// <summary>
    /// Limits a single send or read, not the whole download.
    /// </summary>
    public static readonly TimeSpan DefaultStallTimeout = TimeSpan.FromMinutes(5);
    public static readonly TimeSpan DefaultProgressReportInterval = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// Sets the size of both the read buffer and the FileStream buffer.
    /// </summary>
    private const int BufferSize = 81920;
    private const double MaximumRetryDelayMilliseconds = 60000;
    /// <summary>
    /// Created once and shared by every download, so connections are pooled.
    /// </summary>
    private static readonly HttpClient _httpClient = CreateHttpClient();

    /// <summary>
    /// Uses the default stall timeout and progress interval.
    /// </summary>
    public static Task DownloadAsync(string url,
                                    string destinationPath,
                                    Action<long, long?> progressChanged,
                                    CancellationToken cancellationToken)
    {
        return DownloadAsync(url,
                             destinationPath,
                             progressChanged,
                             DefaultStallTimeout,
                             DefaultProgressReportInterval,
                             cancellationToken);
    }

    public static Task DownloadAsync(string url,
                                    string destinationPath,
                                    Action<long, long?> progressChanged,
                                    TimeSpan stallTimeout,
                                    TimeSpan progressReportInterval,
                                    CancellationToken cancellationToken)
    {
        return DownloadAsync(url,
                             destinationPath,
                             progressChanged,
                             stallTimeout,
                             progressReportInterval,
                             cancellationToken,
                             null,
                             null);
    }

    /// <summary>
    /// progressChanged receives the file length so far and the total length when known; a null
    /// options uses UpdateDownloadOptions.Default, and retryStarted may be null.
    /// </summary>
    public static async Task DownloadAsync(string url,
                                           string destinationPath,
                                           Action<long, long?> progressChanged,
                                           TimeSpan stallTimeout,
                                           TimeSpan progressReportInterval,
                                           CancellationToken cancellationToken,
                                           UpdateDownloadOptions options = null,
                                           Action<UpdateDownloadRetryInfo> retryStarted = null)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            throw new ArgumentException("Download URL must not be empty.", nameof(url));
        }

        if (string.IsNullOrWhiteSpace(destinationPath))
        {
            throw new ArgumentException("Destination path must not be empty.", nameof(destinationPath));
        }

        if (progressChanged == null)
        {
            throw new ArgumentNullException(nameof(progressChanged));
        }

        if (stallTimeout <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(stallTimeout), "Stall timeout must be greater than zero.");
        }

        // A zero interval is allowed and reports after every read.
        if (progressReportInterval < TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(progressReportInterval), "Progress report interval must not be negative.");
        }

        var effectiveOptions = options ?? UpdateDownloadOptions.Default;
        if (effectiveOptions.MaxRetries < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(options), "Maximum retries must not be negative.");
        }

        if (effectiveOptions.InitialRetryDelay < TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(options), "Initial retry delay must not be negative.");
        }

        if (effectiveOptions.RangeChunkSizeBytes <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(options), "Range chunk size must be greater than zero.");
        }

        var directory = Path.GetDirectoryName(destinationPath);
        if (!string.IsNullOrWhiteSpace(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // Deletes the partial file when resuming is off or the metadata does not match; otherwise
        // returns the metadata used for If-Range.
        var metadata = PreparePartialDownload(url, destinationPath, effectiveOptions.ResumePartialFile);
        var retryCount = 0;

        try
        {
            while (true)
            {
                // Recorded so a failed attempt that still added bytes can be told apart from one
                // that made no progress.
                var bytesAtAttemptStart = GetExistingBytes(destinationPath);
                try
                {
                    var result = await DownloadNextResponseAsync(url,
                                                                 destinationPath,
                                                                 metadata,
                                                                 progressChanged,
                                                                 stallTimeout,
                                                                 progressReportInterval,
                                                                 effectiveOptions.RangeChunkSizeBytes,
                                                                 cancellationToken).ConfigureAwait(false);
                    metadata = result.Metadata;

                    // Any successful response resets the retry counter.
                    retryCount = 0;
                    if (result.IsComplete)
                    {
                        TryDeleteMetadata(destinationPath);
                        return;
                    }
                }
                catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
                {
                    Logging.Debug(ex);
                    // Cancelling discards the partial file and metadata, so a cancelled download
                    // starts from zero next time.
                    DeletePartialDownload(destinationPath);
                    throw;
                }
                catch (Exception ex) when (IsRetryableException(ex))
                {
                    Logging.Debug(ex);
                    var bytesAtFailure = GetExistingBytes(destinationPath);
                    // Progress during the failed attempt resets the counter, so MaxRetries limits
                    // consecutive failures without progress rather than all failures; with
                    // MaxRetries 0 every retryable failure is rethrown.
                    if (bytesAtFailure > bytesAtAttemptStart)
                    {
                        retryCount = 0;
                    }

                    if (retryCount >= effectiveOptions.MaxRetries)
                    {
                        throw;
                    }

                    retryCount++;
                    var delay = GetRetryDelay(effectiveOptions.InitialRetryDelay, retryCount);
                    Logging.Warning($"Update download response failed. Retrying {retryCount}/{effectiveOptions.MaxRetries} after {delay.TotalSeconds:0.###} seconds at byte offset {bytesAtFailure}: {ex}");
                    NotifyRetryStarted(retryStarted, new UpdateDownloadRetryInfo(retryCount,
                                                                                 effectiveOptions.MaxRetries,
                                                                                 bytesAtFailure));
                    // A cancellation during this delay is thrown from inside a catch block, so the
                    // outer handler below deletes the partial download rather than the sibling
                    // catch.
                    await Task.Delay(delay, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Non-retryable failures keep the partial file and metadata.
                    Logging.Debug(ex);
                    throw;
                }
            }
        }
        catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
        {
            Logging.Debug(ex);
            DeletePartialDownload(destinationPath);
            throw;
        }
    }

    /// <summary>
    /// Both deletions are best-effort and only log failures.
    /// </summary>
    public static void DeletePartialDownload(string destinationPath)
    {
        TryDeleteFile(destinationPath, "partial update download");
        TryDeleteMetadata(destinationPath);
    }
}
