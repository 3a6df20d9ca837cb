using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;

namespace EvvaZa.Core;

/// <summary>
/// Metadata discovered while preparing a resilient update download.
/// </summary>
internal sealed record UpdateDownloadMetadata
{
    public string Url { get; init; } = string.Empty;
    /// <summary>
    /// Null when the server did not report a length.
    /// </summary>
    public long? TotalLength { get; init; }
    /// <summary>
    /// Together with LastModified, this can be used to check that a resumed download still refers
    /// to the same file.
    /// </summary>
    public string? EntityTag { get; init; }
    public DateTimeOffset? LastModified { get; init; }
}

/// <summary>
/// Options controlling resilient update download behavior.
/// </summary>
public sealed record UpdateDownloadOptions
{
    /// <summary>
    /// Default update download behavior.
    /// </summary>
    public static UpdateDownloadOptions Default { get; } = new();

    /// <summary>
    /// Gets the maximum retry attempts for recoverable failures.
    /// </summary>
    public int MaxRetries { get; init; } = 8;

    /// <summary>
    /// Gets the initial retry delay.
    /// </summary>
    public TimeSpan InitialRetryDelay { get; init; } = TimeSpan.FromSeconds(1);

    /// <summary>
    /// Gets the preferred range size used when the server supports byte ranges.
    /// </summary>
    public long RangeChunkSizeBytes { get; init; } = 32 * 1024 * 1024;

    /// <summary>
    /// Gets a value indicating whether an existing partial file can be resumed.
    /// </summary>
    public bool ResumePartialFile { get; init; } = true;
}
