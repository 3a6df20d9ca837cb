/*
 * Holds retry progress for an update download, and defines an exception for a download that
 * stopped receiving data, keeping the stall timeout and the causing exception.
 */
using System;

namespace EvvaZa.Core;

public sealed record UpdateDownloadRetryInfo(int RetryNumber, int MaxRetries, long BytesReceived);

public sealed class UpdateDownloadStalledException : Exception
{
    public UpdateDownloadStalledException(TimeSpan stallTimeout, Exception innerException)
        : base(CreateMessage(stallTimeout), innerException)
    {
        StallTimeout = stallTimeout;
    }

    public TimeSpan StallTimeout { get; }

    private static string CreateMessage(TimeSpan stallTimeout)
    {
        // Invariant culture fixes the decimal separator, and "0.###" drops trailing zeros, so 90
        // seconds prints "90" and 1.5 prints "1.5".
        string seconds = stallTimeout.TotalSeconds.ToString(
            "0.###",
            System.Globalization.CultureInfo.InvariantCulture);

        return "Software update download stopped receiving data for " + seconds + " seconds.";
    }
}
