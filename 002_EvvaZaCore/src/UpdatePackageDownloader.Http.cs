/*
 * Builds ranged GET requests and sends them and reads their bodies, each under its own stall
 * timeout. It also decides which failures are worth retrying, computes backoff delays and deletes
 * files on a best-effort basis. The shared client has no overall timeout, so each send and each
 * single read gets a fresh linked cancellation source. When that source fires but the caller's
 * token has not, the cancellation becomes UpdateDownloadStalledException, which
 * IsRetryableException accepts. Range offsets come from the file length on disk, read through
 * GetExistingBytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public static partial class UpdatePackageDownloader
{
    private static async Task<int> ReadWithStallTimeoutAsync(Stream stream,
                                                             byte[] buffer,
                                                             TimeSpan stallTimeout,
                                                             CancellationToken cancellationToken)
    {
        // A new linked source per read makes the timeout measure one read, not the whole body: a
        // slow but steady transfer never stalls, but a single read waiting longer than
        // stallTimeout does.
        using var stallCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        stallCancellationTokenSource.CancelAfter(stallTimeout);
        try
        {
            return await stream.ReadAsync(buffer.AsMemory(0, buffer.Length), stallCancellationTokenSource.Token)
                               .ConfigureAwait(false);
        }
        catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
        {
            // The caller did not request cancellation, so the linked read timeout represents an update-download stall.
            Logging.Debug(ex);
            throw new UpdateDownloadStalledException(stallTimeout, ex);
        }
    }

    private static async Task<HttpResponseMessage> SendWithStallTimeoutAsync(HttpRequestMessage request,
                                                                             TimeSpan stallTimeout,
                                                                             CancellationToken cancellationToken)
    {
        using var stallCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        stallCancellationTokenSource.CancelAfter(stallTimeout);
        try
        {
            // ResponseHeadersRead makes this call finish once headers arrive, so this stall
            // timeout covers connecting and waiting for headers only; the body is read later under
            // ReadWithStallTimeoutAsync.
            return await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, stallCancellationTokenSource.Token)
                                    .ConfigureAwait(false);
        }
        catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
        {
            // The caller did not request cancellation, so the linked timeout represents an update-download stall.
            Logging.Debug(ex);
            throw new UpdateDownloadStalledException(stallTimeout, ex);
        }
    }

    private static HttpClient CreateHttpClient()
    {
        // Automatic decompression is off, and identity encoding is requested below, so the bytes
        // written to the file line up with the offsets the server counts in Range and
        // Content-Range.
        return new HttpClient(new SocketsHttpHandler
        {
            AutomaticDecompression = DecompressionMethods.None,
            ConnectTimeout = TimeSpan.FromSeconds(30),
            PooledConnectionLifetime = TimeSpan.FromMinutes(10)
        })
        {
            // The infinite overall timeout leaves all time limits to the stall timeouts, so a
            // large package on a slow link is not cut off by a total-duration limit.
            Timeout = Timeout.InfiniteTimeSpan
        };
    }

    private static HttpRequestMessage CreateRequest(string url,
                                                    long existingBytes,
                                                    long requestedRangeEnd,
                                                    UpdateDownloadMetadata metadata)
    {
        var requestMessage = new HttpRequestMessage(HttpMethod.Get, url)
        {
            Version = HttpVersion.Version11,
            VersionPolicy = HttpVersionPolicy.RequestVersionExact
        };

        // The range end is inclusive: 1000 bytes on disk and a chunk size of 500 give
        // bytes=1000-1499.
        requestMessage.Headers.Range = new RangeHeaderValue(existingBytes, requestedRangeEnd);
        requestMessage.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("identity"));

        // If-Range is only sent when resuming with stored validators; a server that finds the
        // package changed answers with a full 200 response, which DownloadNextResponseAsync treats
        // as a restart.
        if (existingBytes > 0 && metadata != null)
        {
            // The stored entity tag is preferred, and Last-Modified is used only when no parsable
            // tag is stored.
            if (!string.IsNullOrWhiteSpace(metadata.EntityTag) &&
                EntityTagHeaderValue.TryParse(metadata.EntityTag, out var entityTag))
            {
                requestMessage.Headers.IfRange = new RangeConditionHeaderValue(entityTag);
            }
            else if (metadata.LastModified.HasValue)
            {
                requestMessage.Headers.IfRange = new RangeConditionHeaderValue(metadata.LastModified.Value);
            }
        }

        return requestMessage;
    }

    private static long GetRequestedRangeEnd(long existingBytes, long rangeChunkSizeBytes)
    {
        // Prevents overflow when adding the chunk size; near the top of the long range the request
        // end becomes long.MaxValue.
        if (existingBytes > long.MaxValue - rangeChunkSizeBytes)
        {
            return long.MaxValue;
        }

        return existingBytes + rangeChunkSizeBytes - 1;
    }

    private static void LogResponse(HttpResponseMessage response,
                                    long rangeStart,
                                    long rangeEnd)
    {
        var contentRange = response.Content.Headers.ContentRange?.ToString() ?? "none";
        var entityTag = response.Headers.ETag?.ToString() ?? "none";
        var lastModified = response.Content.Headers.LastModified?.ToString("R") ?? "none";
        Logging.Info($"Update download response for bytes {rangeStart}-{rangeEnd}: HTTP/{response.Version} {(int)response.StatusCode} {response.StatusCode}, Content-Range={contentRange}, ETag={entityTag}, Last-Modified={lastModified}.");
    }

    private static bool ShouldReportProgress(TimeSpan elapsed,
                                             ref TimeSpan lastProgressReport,
                                             TimeSpan progressReportInterval)
    {
        // TimeSpan.MinValue marks that nothing has been reported yet, so the first call always
        // reports; with a zero interval every call reports.
        if (lastProgressReport == TimeSpan.MinValue ||
            elapsed - lastProgressReport >= progressReportInterval)
        {
            lastProgressReport = elapsed;
            return true;
        }

        return false;
    }

    private static bool IsRetryableException(Exception exception)
    {
        // Stalls, I/O errors, HTTP failures without a status (such as connection errors), 408, 429
        // and every 5xx status count as transient; other statuses such as 404 are not retried.
        if (exception is UpdateDownloadStalledException ||
            exception is IOException)
        {
            return true;
        }

        if (exception is HttpRequestException httpException)
        {
            if (!httpException.StatusCode.HasValue)
            {
                return true;
            }

            return httpException.StatusCode.Value switch
            {
                HttpStatusCode.RequestTimeout => true,
                HttpStatusCode.TooManyRequests => true,
                var statusCode => (int)statusCode >= 500
            };
        }

        // A wrapping exception is retried when any exception in its inner chain qualifies.
        return exception.InnerException != null && IsRetryableException(exception.InnerException);
    }

    private static TimeSpan GetRetryDelay(TimeSpan initialRetryDelay, int retryNumber)
    {
        // The delay doubles per retry and is capped at MaximumRetryDelayMilliseconds: with a 2
        // second initial delay, retries 1 to 6 wait 2, 4, 8, 16, 32 and 60 seconds.
        var multiplier = Math.Pow(2, retryNumber - 1);
        return TimeSpan.FromMilliseconds(Math.Min(initialRetryDelay.TotalMilliseconds * multiplier,
                                                  MaximumRetryDelayMilliseconds));
    }

    private static long GetExistingBytes(string destinationPath)
    {
        try
        {
            // A file that cannot be inspected counts as empty, so the download restarts from
            // offset 0 instead of failing.
            return File.Exists(destinationPath) ? new FileInfo(destinationPath).Length : 0;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return 0;
        }
    }

    private static void NotifyRetryStarted(Action<UpdateDownloadRetryInfo> retryStarted,
                                           UpdateDownloadRetryInfo retryInfo)
    {
        if (retryStarted == null)
        {
            return;
        }

        // A throwing retry callback is logged and ignored so it cannot end the download.
        try
        {
            retryStarted(retryInfo);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"Update download retry notification failed: {ex}");
        }
    }

    private static void TryDeleteFile(string filePath, string description)
    {
        // Failures are only logged, so cleanup never replaces the exception or result that led to
        // it.
        try
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"Failed to delete {description} '{filePath}': {ex}");
        }
    }
}
