/*
 * One source file to export, plus optional trim offsets measured in seconds from the file's start;
 * both offsets null means the whole file is used.
 */
using System;
namespace EvvaZa.Core;
public sealed record RecordingExportSegment(string SourcePath, double? StartOffsetSeconds, double? EndOffsetSeconds)   {
    public bool HasTrim => this.StartOffsetSeconds.HasValue || this.EndOffsetSeconds.HasValue;

    public static RecordingExportSegment CreateForRange(
      IStoredFile recording,
      string sourcePath,
      DateTime rangeStart,
      DateTime rangeEnd)
    {
        if (recording == null)
            throw new ArgumentNullException(nameof(recording));
        if (string.IsNullOrWhiteSpace(sourcePath))
            throw new ArgumentException("Source path is empty.", nameof(sourcePath));
        // An unknown duration makes the recording open-ended, so the end is always trimmed to the
        // range end. E.g. created 10:00, 600 s long, range 10:02–10:20 gives offsets 120 and 600.
        // A range of 09:50–10:30 gives nulls, with no trim.
        double durationSeconds = GetDurationSeconds(recording);
        bool hasKnownDuration = durationSeconds > 0.0;
        DateTime createdAt = recording.CreatedAt;
        DateTime recordingEnd = hasKnownDuration ? createdAt.AddSeconds(durationSeconds) : DateTime.MaxValue;
        DateTime trimStart = (rangeStart > createdAt ? rangeStart : createdAt);
        DateTime trimEnd = (rangeEnd < recordingEnd ? rangeEnd : recordingEnd);
        double startOffsetSeconds = Math.Max(0.0, (trimStart - createdAt).TotalSeconds);
        double endOffsetSeconds = Math.Max(0.0, (trimEnd - createdAt).TotalSeconds);
        bool trimsStart = trimStart > createdAt;
        bool trimsEnd = rangeEnd < recordingEnd || !hasKnownDuration;
        if (!trimsStart && !trimsEnd)
            return new RecordingExportSegment(sourcePath, null, null);
        return new RecordingExportSegment(sourcePath, startOffsetSeconds, endOffsetSeconds);
    }

    /// <summary>
    /// Null, NaN, zero or negative durations all return 0, which CreateForRange reads as an unknown
    /// duration.
    /// </summary>
    private static double GetDurationSeconds(IStoredFile recording)
    {
        if (recording.Duration == null)
            return 0.0;
        double durationSeconds = recording.Duration.Value;
        if (double.IsNaN(durationSeconds) || durationSeconds <= 0.0)
            return 0.0;
        return durationSeconds;
    }
}
