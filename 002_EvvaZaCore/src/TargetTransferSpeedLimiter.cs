/*
 * Throttles target-storage transfers with a process-wide token bucket and measures recent
 * throughput over a five-second sliding window. Callers report each chunk through DelayAsync or
 * Delay. Both load the limit from the shelf configuration on demand, append the chunk to the speed
 * samples, then wait in DelayInternalAsync until the bucket holds enough bytes. All state is
 * static and shared by every caller, and the bucket and samples are changed only while SyncRoot is
 * held. A limit of zero or less turns throttling off by filling the bucket with double.MaxValue,
 * while samples are still recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

/// <summary>
/// A simple token-bucket rate limiter for target-storage transfers.
/// </summary>
internal static class TargetTransferSpeedLimiter
{
    /// <summary>
    /// Unlimited transfer speed sentinel.
    /// </summary>
    public const int DefaultLimitKibPerSecond = 0;
    private static readonly object SyncRoot = new object();
    /// <summary>
    /// Limit in bytes per second, where zero or less means unlimited. It is also the bucket
    /// capacity, so at most one second of traffic can be saved up.
    /// </summary>
    private static long limitBytesPerSecond;
    /// <summary>
    /// Tokens in bytes, starting at double.MaxValue so nothing waits before a limit is applied. It
    /// goes negative when a chunk larger than the limit is admitted, and later refills pay that
    /// debt off.
    /// </summary>
    private static double availableBytes = double.MaxValue;
    /// <summary>
    /// Stopwatch ticks of the last refill, so each refill adds tokens only for the time since this
    /// mark.
    /// </summary>
    private static long lastTimestamp = Stopwatch.GetTimestamp();
    /// <summary>
    /// Set once a limit is applied through UpdateLimitFromValue. While it is false,
    /// EnsureInitialized looks for the configuration again on every call.
    /// </summary>
    private static bool isInitialized;

    // ── Sliding-window speed measurement (last SpeedWindowSeconds seconds) ─────────────
    private const double SpeedWindowSeconds = 5.0;
    /// <summary>
    /// Chunks reported within the window, oldest first. recentBytes is kept equal to the sum of
    /// their sizes.
    /// </summary>
    private static readonly Queue<(long Timestamp, int Bytes)> SpeedSamples = new Queue<(long, int)>();
    private static long recentBytes;

    /// <summary>
    /// Re-reads configuration and reapplies the limiter.
    /// </summary>
    public static void RefreshLimitFromConfiguration()
    {
        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out var configuration) &&
            configuration is not null)
        {
            UpdateLimitFromValue(configuration.GlobalTargetTransferSpeedLimitKibPerSecond);
            return;
        }

        // Without configuration the limiter becomes unlimited and stays uninitialized, so the next
        // transfer call tries the shelf again.
        using (LockHelper.Enter(SyncRoot, true))
        {
            limitBytesPerSecond = 0;
            availableBytes = double.MaxValue;
            lastTimestamp = Stopwatch.GetTimestamp();
            isInitialized = false;
        }
    }

    /// <summary>
    /// Applies the configured transfer limit without refreshing it from shared configuration.
    /// </summary>
    public static void UpdateLimitFromValue(int limitKibPerSecond)
    {
        // Converts KiB to bytes in long arithmetic, so 100 gives 102400. Zero or negative means no
        // limit.
        var bytesPerSecond = limitKibPerSecond <= 0
            ? 0L
            : limitKibPerSecond * 1024L;

        using (LockHelper.Enter(SyncRoot, true))
        {
            limitBytesPerSecond = bytesPerSecond;
            // The bucket starts full after a change, so up to one second of bytes passes without
            // waiting.
            availableBytes = bytesPerSecond <= 0
                ? double.MaxValue
                : bytesPerSecond;
            lastTimestamp = Stopwatch.GetTimestamp();
            isInitialized = true;
        }
    }

    /// <summary>
    /// Delays the current operation as if the target storage were slower than the disk.
    /// </summary>
    public static ValueTask DelayAsync(int processedBytes, CancellationToken cancellationToken)
    {
        if (processedBytes <= 0)
        {
            return ValueTask.CompletedTask;
        }

        // Samples are recorded before the wait, so the speed reading includes a chunk even while
        // it is still being throttled.
        EnsureInitialized();
        RecordProcessedBytes(processedBytes);
        return DelayInternalAsync(processedBytes, cancellationToken);
    }

    /// <summary>
    /// Synchronous version for sync streams.
    /// </summary>
    public static void Delay(int processedBytes)
    {
        if (processedBytes <= 0)
        {
            return;
        }

        EnsureInitialized();
        RecordProcessedBytes(processedBytes);
        // Blocks the calling thread until the bucket admits the chunk, and it cannot be cancelled.
        DelayInternalAsync(processedBytes, CancellationToken.None)
            .GetAwaiter()
            .GetResult();
    }

    /// <summary>
    /// Returns the current upload speed in KiB/s, measured over the last <see cref="SpeedWindowSeconds"/> seconds.
    /// Returns 0 when no transfer is active or no samples have been recorded yet.
    /// </summary>
    public static double GetCurrentSpeedKibPerSecond()
    {
        EnsureInitialized();

        var now = Stopwatch.GetTimestamp();
        using (LockHelper.Enter(SyncRoot, true))
        {
            // Pruning first drops samples older than five seconds, so an idle limiter reports
            // zero.
            PruneSpeedSamples(now);
            if (recentBytes <= 0 || SpeedSamples.Count == 0)
            {
                return 0.0;
            }

            var oldestStamp = SpeedSamples.Peek().Timestamp;
            // Divides the bytes in the window by the age of the oldest kept sample rather than the
            // full window; 196608 bytes whose oldest sample is 2 s old give 96 KiB/s. A lone
            // sample stamped in the same tick gives zero elapsed time and reports 0.
            var elapsedSeconds = (double)(now - oldestStamp) / Stopwatch.Frequency;
            if (elapsedSeconds <= 0)
            {
                return 0.0;
            }

            return (recentBytes / elapsedSeconds) / 1024.0;
        }
    }

    private static async ValueTask DelayInternalAsync(int processedBytes, CancellationToken cancellationToken)
    {
        // Each pass re-reads the limit under the lock, so a limit removed during a wait ends the
        // loop on the next pass.
        while (true)
        {
            TimeSpan? waitTime = null;

            using (LockHelper.Enter(SyncRoot, true))
            {
                if (limitBytesPerSecond <= 0)
                {
                    return;
                }

                RefillTokens();
                // Capping the requirement at one second of budget lets a chunk bigger than the
                // bucket through once the bucket is full. At 102400 bytes per second, a
                // 204800-byte chunk passes at 102400 tokens and leaves -102400, so following
                // chunks wait until refills cover that debt.
                var requiredBytes = Math.Min(processedBytes, (double)limitBytesPerSecond);
                if (availableBytes >= requiredBytes)
                {
                    availableBytes -= processedBytes;
                    return;
                }

                // The tokens already there are kept: refill counts only the time since this pass,
                // so after the wait they and the refill together cover the chunk.
                var missingBytes = requiredBytes - availableBytes;
                // The wait covers only the shortfall: with a 102400 limit, an 81920-byte chunk and
                // 40960 tokens, the 40960 missing bytes mean a 0.4 s wait. The one-millisecond
                // floor keeps the loop from spinning.
                var waitSeconds = missingBytes / limitBytesPerSecond;
                if (waitSeconds < 0.001)
                {
                    waitSeconds = 0.001;
                }

                waitTime = TimeSpan.FromSeconds(waitSeconds);
            }

            // The delay runs outside the lock so other callers can take tokens meanwhile.
            // Cancellation throws here and leaves the tokens untouched.
            await Task.Delay(waitTime!.Value, cancellationToken).ConfigureAwait(false);
        }
    }

    private static void EnsureInitialized()
    {
        if (isInitialized)
        {
            return;
        }

        if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out var configuration) &&
            configuration is not null)
        {
            UpdateLimitFromValue(configuration.GlobalTargetTransferSpeedLimitKibPerSecond);
            return;
        }

        // This fallback leaves isInitialized false, so every later call repeats the configuration
        // lookup until one succeeds.
        using (LockHelper.Enter(SyncRoot, true))
        {
            limitBytesPerSecond = 0;
            availableBytes = double.MaxValue;
            lastTimestamp = Stopwatch.GetTimestamp();
        }
    }

    private static void RecordProcessedBytes(int processedBytes)
    {
        var now = Stopwatch.GetTimestamp();
        using (LockHelper.Enter(SyncRoot, true))
        {
            SpeedSamples.Enqueue((now, processedBytes));
            recentBytes += processedBytes;
            // Pruning on every record keeps the queue limited to the window even if the speed is
            // never read.
            PruneSpeedSamples(now);
        }
    }

    private static void PruneSpeedSamples(long now)
    {
        if (SpeedSamples.Count == 0)
        {
            return;
        }

        // The window start, in Stopwatch ticks, is five seconds before now. Samples stamped
        // earlier are dropped and their bytes subtracted.
        var windowStart = now - (long)(SpeedWindowSeconds * Stopwatch.Frequency);
        while (SpeedSamples.Count > 0 && SpeedSamples.Peek().Timestamp < windowStart)
        {
            var dequeued = SpeedSamples.Dequeue();
            recentBytes -= dequeued.Bytes;
        }

        if (recentBytes < 0)
        {
            recentBytes = 0;
        }
    }

    private static void RefillTokens()
    {
        var now = Stopwatch.GetTimestamp();
        var elapsedSeconds = (double)(now - lastTimestamp) / Stopwatch.Frequency;
        // Zero elapsed time, as for two calls in the same tick, adds nothing and leaves the mark
        // in place.
        if (elapsedSeconds <= 0)
        {
            return;
        }

        lastTimestamp = now;
        if (limitBytesPerSecond <= 0)
        {
            availableBytes = double.MaxValue;
            return;
        }

        var refill = elapsedSeconds * limitBytesPerSecond;
        var newAvailableBytes = availableBytes + refill;
        // Tokens are capped at the per-second limit, so idle time never buys more than one second
        // of burst. A negative balance rises toward the cap by the elapsed refill.
        availableBytes = newAvailableBytes > limitBytesPerSecond
            ? limitBytesPerSecond
            : newAvailableBytes;
    }
}
