/*
 * Measures transfer speed and total bytes for each stored-file and target-storage pair, keeping
 * one sample window per pair in a concurrent dictionary. BeginTransfer creates or resets the
 * pair's window and makes the pair current for the async flow. That lets RecordProcessedBytes,
 * which takes only a byte count, credit the right window. Disposing the returned scope restores
 * the pair that was current before, and EndTransfer discards the window, after which readers get
 * zero. Speed comes from a ten-second sliding window, while the byte total covers the whole
 * transfer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace EvvaZa.Core;

/// <summary>
/// Tracks the current transfer speed (KiB/s) for a specific (stored file, target storage) pair.
/// </summary>
internal static class TargetTransferSpeedTracker
{
    private const double SpeedWindowSeconds = 10.0;
    /// <summary>
    /// Holds one window per pair; EndTransfer removes it and the next BeginTransfer recreates it.
    /// </summary>
    private static readonly ConcurrentDictionary<(Guid, Guid), TransferSpeedWindow> SpeedWindows = new();
    /// <summary>
    /// The pair being transferred in this async flow. Its value flows into calls and tasks started
    /// afterwards, so transfers on other flows keep their own pair.
    /// </summary>
    private static readonly AsyncLocal<(Guid StoredFileId, Guid TargetStorageId)?> CurrentKey = new();

    private sealed class TransferSpeedWindow
    {
        private readonly object _syncRoot = new();
        private readonly Queue<(long Timestamp, int Bytes)> _samples = new();
        /// <summary>
        /// _recentBytes is the sum of the queued samples. _totalBytes counts every byte since the
        /// last Reset and is never pruned.
        /// </summary>
        private long _recentBytes;
        private long _totalBytes;

        public void Reset()
        {
            using (LockHelper.Enter(_syncRoot, true))
            {
                _samples.Clear();
                _recentBytes = 0;
                _totalBytes = 0;
            }
        }

        public void Record(int processedBytes)
        {
            var now = Stopwatch.GetTimestamp();
            using (LockHelper.Enter(_syncRoot, true))
            {
                _samples.Enqueue((now, processedBytes));
                _recentBytes += processedBytes;
                _totalBytes += processedBytes;
                Prune(now);
            }
        }

        public long GetTotalBytes()
        {
            using (LockHelper.Enter(_syncRoot, true))
            {
                return _totalBytes;
            }
        }

        public double GetSpeedKibPerSecond()
        {
            var now = Stopwatch.GetTimestamp();
            using (LockHelper.Enter(_syncRoot, true))
            {
                Prune(now);
                if (_recentBytes <= 0 || _samples.Count == 0)
                {
                    return 0.0;
                }

                var oldestStamp = _samples.Peek().Timestamp;
                // Divides the bytes still in the window by the age of the oldest kept sample, so
                // 1048576 bytes whose oldest sample is 4 s old give 256 KiB/s.
                var elapsedSeconds = (double)(now - oldestStamp) / Stopwatch.Frequency;
                if (elapsedSeconds <= 0)
                {
                    return 0.0;
                }

                return (_recentBytes / elapsedSeconds) / 1024.0;
            }
        }

        private void Prune(long now)
        {
            if (_samples.Count == 0)
            {
                return;
            }

            // Samples older than ten seconds are dropped. After ten idle seconds the speed reads
            // zero while the total stays.
            var windowStart = now - (long)(SpeedWindowSeconds * Stopwatch.Frequency);
            while (_samples.Count > 0 && _samples.Peek().Timestamp < windowStart)
            {
                var dequeued = _samples.Dequeue();
                _recentBytes -= dequeued.Bytes;
            }

            if (_recentBytes < 0)
            {
                _recentBytes = 0;
            }
        }
    }

    public static IDisposable BeginTransfer(Guid storedFileId, Guid targetStorageId)
    {
        var key = (storedFileId, targetStorageId);
        // Reset restarts both speed and total when a pair whose window still exists is transferred
        // again.
        SpeedWindows.GetOrAdd(key, static _ => new TransferSpeedWindow()).Reset();
        // The previous pair is saved so that disposing a nested scope restores the outer
        // transfer's pair.
        var previous = CurrentKey.Value;
        CurrentKey.Value = key;
        return new TransferScope(previous);
    }

    public static void EndTransfer(Guid storedFileId, Guid targetStorageId)
    {
        // Once the window is removed, records for the pair are ignored and reads return zero, even
        // from flows still holding the key.
        SpeedWindows.TryRemove((storedFileId, targetStorageId), out _);
        var current = CurrentKey.Value;
        // The key is cleared only when it is this pair, so ending another transfer leaves this
        // flow's current pair intact.
        if (current.HasValue && current.Value.StoredFileId == storedFileId &&
            current.Value.TargetStorageId == targetStorageId)
        {
            CurrentKey.Value = null;
        }
    }

    public static void RecordProcessedBytes(int processedBytes)
    {
        if (processedBytes <= 0)
        {
            return;
        }

        // Bytes are dropped when no transfer is current in this flow or its window has already
        // been removed.
        var current = CurrentKey.Value;
        if (current is null)
        {
            return;
        }

        if (SpeedWindows.TryGetValue(current.Value, out var window))
        {
            window.Record(processedBytes);
        }
    }

    public static double GetCurrentSpeedKibPerSecond(Guid storedFileId, Guid targetStorageId)
    {
        if (SpeedWindows.TryGetValue((storedFileId, targetStorageId), out var window))
        {
            return window.GetSpeedKibPerSecond();
        }

        return 0.0;
    }

    public static long GetTransferredBytes(Guid storedFileId, Guid targetStorageId)
    {
        if (SpeedWindows.TryGetValue((storedFileId, targetStorageId), out var window))
        {
            return window.GetTotalBytes();
        }

        return 0L;
    }

    private sealed class TransferScope : IDisposable
    {
        private readonly (Guid StoredFileId, Guid TargetStorageId)? _previous;

        public TransferScope((Guid StoredFileId, Guid TargetStorageId)? previous)
        {
            _previous = previous;
        }

        public void Dispose()
        {
            CurrentKey.Value = _previous;
        }
    }
}
