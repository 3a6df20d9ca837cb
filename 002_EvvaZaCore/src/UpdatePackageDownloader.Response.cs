/*
 * Runs one HTTP exchange of the chunked download and decides what it means for the file on disk.
 * DownloadNextResponseAsync takes the current file length as the resume offset, requests the next
 * chunk and branches on the status. A 416 means the file is already complete or the offset was
 * rejected. A 206 is checked with IsValidContentRange and IsMetadataCompatible before its body is
 * appended, and a 200 carries the whole package and replaces the file. The result says whether the
 * package is complete and which metadata the next request uses; (false, null) after deleting the
 * partial file tells the caller to start over from byte 0.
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
    private static async Task<(bool IsComplete, UpdateDownloadMetadata Metadata)> DownloadNextResponseAsync(
        string url,
        string destinationPath,
        UpdateDownloadMetadata metadata,
        Action<long, long?> progressChanged,
        TimeSpan stallTimeout,
        TimeSpan progressReportInterval,
        long rangeChunkSizeBytes,
        CancellationToken cancellationToken)
    {
        // The file length on disk, not a counter in memory, is the resume offset, so bytes written
        // by an attempt that later failed are kept and the next request continues after them.
        var existingBytes = GetExistingBytes(destinationPath);
        var requestedRangeEnd = GetRequestedRangeEnd(existingBytes, rangeChunkSizeBytes);
        using (var requestMessage = CreateRequest(url, existingBytes, requestedRangeEnd, metadata))
        {
            Logging.Info($"Requesting update download bytes {existingBytes}-{requestedRangeEnd} using HTTP/1.1.");
            using (var responseMessage = await SendWithStallTimeoutAsync(requestMessage, stallTimeout, cancellationToken)
                                                .ConfigureAwait(false))
            {
                LogResponse(responseMessage, existingBytes, requestedRangeEnd);
                if (responseMessage.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                {
                    // A 416 whose Content-Range total equals the local length means every byte is
                    // already on disk, so the download is reported complete without a body.
                    var completeResponseLength = responseMessage.Content.Headers.ContentRange?.Length;
                    if (completeResponseLength.HasValue && existingBytes == completeResponseLength.Value)
                    {
                        progressChanged(existingBytes, completeResponseLength.Value);
                        return (true, metadata);
                    }

                    if (existingBytes > 0)
                    {
                        Logging.Warning($"Update server rejected byte offset {existingBytes}. Restarting the update download from the beginning.");
                        DeletePartialDownload(destinationPath);
                        return (false, null);
                    }

                    // With nothing on disk there is no offset to drop, so the rejection becomes an
                    // IOException, which IsRetryableException accepts.
                    throw new IOException("Update server rejected the initial update download byte range.");
                }

                // Other error statuses throw an HttpRequestException carrying the status code, and
                // that code decides whether DownloadAsync retries.
                responseMessage.EnsureSuccessStatusCode();
                if (responseMessage.StatusCode == HttpStatusCode.PartialContent)
                {
                    var contentRange = responseMessage.Content.Headers.ContentRange;
                    if (!IsValidContentRange(contentRange,
                                            existingBytes,
                                            requestedRangeEnd,
                                            responseMessage.Content.Headers.ContentLength))
                    {
                        // An invalid range at a non-zero offset is handled by restarting, while at
                        // offset 0 there is no earlier data to discard, so it fails instead.
                        if (existingBytes > 0)
                        {
                            Logging.Warning("Update server returned an invalid partial content range. Restarting the update download from the beginning.");
                            DeletePartialDownload(destinationPath);
                            return (false, null);
                        }

                        throw new IOException("Update server returned an invalid partial content range.");
                    }

                    var totalBytes = contentRange.Length.Value;
                    if (!IsMetadataCompatible(metadata, responseMessage, totalBytes))
                    {
                        Logging.Warning("Update package validator or length changed. Restarting the update download from the beginning.");
                        DeletePartialDownload(destinationPath);
                        return (false, null);
                    }

                    // The record is saved before the body is written, so if writing fails partway
                    // the appended bytes can still be resumed against the same validators.
                    var updatedMetadata = CreateMetadata(url, totalBytes, responseMessage, metadata);
                    SaveMetadata(destinationPath, updatedMetadata);
                    var intendedRangeEnd = contentRange.To.Value;
                    // Content-Range is inclusive: resuming at 1048576 with To 2097151 expects
                    // 1048576 bytes.
                    var expectedResponseBytes = intendedRangeEnd - existingBytes + 1;
                    var newBytesReceived = await WriteResponseBodyAsync(responseMessage,
                                                                       destinationPath,
                                                                       existingBytes > 0,
                                                                       existingBytes,
                                                                       totalBytes,
                                                                       expectedResponseBytes,
                                                                       progressChanged,
                                                                       stallTimeout,
                                                                       progressReportInterval,
                                                                       cancellationToken).ConfigureAwait(false);
                    // newBytesReceived is the whole file length after appending, not the size of
                    // this response, so it is compared directly with the package total.
                    if (newBytesReceived > totalBytes)
                    {
                        throw new IOException($"Update download exceeded the server length ({newBytesReceived} > {totalBytes}).");
                    }

                    // A chunk that ends before the total returns false, and the caller requests
                    // the next range from the new file length.
                    var isComplete = newBytesReceived == totalBytes;
                    Logging.Info($"Completed update download block at byte offset {newBytesReceived} of {totalBytes}.");
                    return (isComplete, updatedMetadata);
                }

                if (responseMessage.StatusCode != HttpStatusCode.OK)
                {
                    throw new IOException($"Update server returned unsupported success status {(int)responseMessage.StatusCode} ({responseMessage.StatusCode}).");
                }

                // A 200 to a ranged request, including one whose If-Range validator no longer
                // matched, carries the package from byte 0, so the old bytes and validators are
                // discarded and the file is rewritten.
                if (existingBytes > 0)
                {
                    Logging.Warning("Update server did not honor the byte range. Restarting from the beginning with the current full response.");
                    DeletePartialDownload(destinationPath);
                    existingBytes = 0;
                    metadata = null;
                }

                var contentLength = responseMessage.Content.Headers.ContentLength;
                // With metadata cleared, only this response's validators are recorded.
                var fullResponseMetadata = CreateMetadata(url, contentLength, responseMessage, metadata);
                SaveMetadata(destinationPath, fullResponseMetadata);
                // Content-Length serves as both the total and the expected size; when it is
                // absent, the body is read until the stream ends and the response counts as
                // complete.
                var totalResponseBytes = await WriteResponseBodyAsync(responseMessage,
                                                                      destinationPath,
                                                                      false,
                                                                      existingBytes,
                                                                      contentLength,
                                                                      contentLength,
                                                                      progressChanged,
                                                                      stallTimeout,
                                                                      progressReportInterval,
                                                                      cancellationToken).ConfigureAwait(false);
                Logging.Info($"Completed full update download response at byte offset {totalResponseBytes}.");
                return (true, fullResponseMetadata);
            }
        }
    }

    private static async Task<long> WriteResponseBodyAsync(HttpResponseMessage responseMessage,
                                                           string destinationPath,
                                                           bool appendToExistingFile,
                                                           long existingBytes,
                                                           long? totalBytes,
                                                           long? expectedResponseBytes,
                                                           Action<long, long?> progressChanged,
                                                           TimeSpan stallTimeout,
                                                           TimeSpan progressReportInterval,
                                                           CancellationToken cancellationToken)
    {
        // FileShare.None blocks other opens of the file while a body is written; Create truncates
        // the file for a full response, and Append continues a partial one.
        await using (var sourceStream = await responseMessage.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false))
        await using (var destinationStream = new FileStream(destinationPath,
                                                            appendToExistingFile ? FileMode.Append : FileMode.Create,
                                                            FileAccess.Write,
                                                            FileShare.None,
                                                            BufferSize,
                                                            FileOptions.SequentialScan | FileOptions.Asynchronous))
        {
            var buffer = new byte[BufferSize];
            var progressStopwatch = Stopwatch.StartNew();
            var lastProgressReport = TimeSpan.MinValue;
            var bytesReceived = existingBytes;
            long responseBytesReceived = 0;
            // Reports once before reading, so listeners see the starting offset even if the first
            // read stalls.
            progressChanged(bytesReceived, totalBytes);
            while (true)
            {
                var bytesRead = await ReadWithStallTimeoutAsync(sourceStream, buffer, stallTimeout, cancellationToken).ConfigureAwait(false);
                if (bytesRead == 0)
                {
                    break;
                }

                // The check runs before writing, so bytes beyond the announced length never reach
                // the file.
                if (expectedResponseBytes.HasValue &&
                    responseBytesReceived + bytesRead > expectedResponseBytes.Value)
                {
                    throw new IOException("Update server returned more bytes than announced for the current response.");
                }

                await destinationStream.WriteAsync(buffer.AsMemory(0, bytesRead), cancellationToken).ConfigureAwait(false);

                responseBytesReceived += bytesRead;
                bytesReceived += bytesRead;
                if (ShouldReportProgress(progressStopwatch.Elapsed, ref lastProgressReport, progressReportInterval))
                {
                    progressChanged(bytesReceived, totalBytes);
                }
            }

            await destinationStream.FlushAsync(cancellationToken).ConfigureAwait(false);
            // Flush(true) also flushes operating system buffers to disk, so the length later used
            // as the resume offset matches what was stored.
            destinationStream.Flush(true);
            // A short body throws only after its bytes are flushed, so those bytes stay in the
            // file and the retry resumes after them.
            if (expectedResponseBytes.HasValue &&
                responseBytesReceived != expectedResponseBytes.Value)
            {
                throw new IOException($"Software update response ended after {responseBytesReceived} of {expectedResponseBytes.Value} bytes.");
            }

            if (totalBytes.HasValue && bytesReceived > totalBytes.Value)
            {
                throw new IOException($"Software update download exceeded {totalBytes.Value} bytes.");
            }

            // The final report uses the received count as the total when the server gave none.
            progressChanged(bytesReceived, totalBytes ?? bytesReceived);
            return bytesReceived;
        }
    }

    private static bool IsValidContentRange(ContentRangeHeaderValue contentRange,
                                            long existingBytes,
                                            long requestedRangeEnd,
                                            long? responseContentLength)
    {
        // A usable range needs all three parts and must start exactly at the requested offset.
        if (contentRange == null ||
            !contentRange.From.HasValue ||
            !contentRange.To.HasValue ||
            !contentRange.Length.HasValue ||
            contentRange.From.Value != existingBytes)
        {
            return false;
        }

        // A total no larger than the local length leaves nothing to send from this offset.
        if (contentRange.Length.Value <= existingBytes)
        {
            return false;
        }

        // The server must send exactly the requested chunk or, near the end, up to the last byte:
        // from offset 0 with requested end 1048575 and total 500000, To must be 499999 and the
        // body 500000 bytes.
        var expectedToMaximum = Math.Min(requestedRangeEnd, contentRange.Length.Value - 1);
        if (contentRange.To.Value != expectedToMaximum)
        {
            return false;
        }

        var expectedResponseBytes = expectedToMaximum - existingBytes + 1;
        return !responseContentLength.HasValue || responseContentLength.Value == expectedResponseBytes;
    }
}
