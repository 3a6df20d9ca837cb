/*
 * Holds the metadata document kept for a target storage, which is serialized with Newtonsoft JSON
 * as a version, a timestamp and a list of per-file entries. Each entry is identified by device,
 * recording configuration and file name. Document mutations refresh UpdatedAtUtc only when
 * something actually changed, and entry merges go through ApplyUpdate. A separate concurrent
 * change set keeps pending upserts and removals, one per normalized key, and the newest timestamp
 * wins. MetadataLoadResult wraps a load outcome so that callers get a usable document even when
 * loading failed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Channels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvaZa.Core;

/// <summary>
/// Failure still carries an empty document, so Document is never null. IsLoadFailure tells a failed
/// load apart from a document that loaded but has no entries.
/// </summary>
public sealed class MetadataLoadResult
{
    public TargetStorageMetadataDocument Document { get; }

    public bool IsLoadFailure { get; }

    private MetadataLoadResult(TargetStorageMetadataDocument document, bool isLoadFailure)
    {
        Document = document;
        IsLoadFailure = isLoadFailure;
    }

    public static MetadataLoadResult Success(TargetStorageMetadataDocument document)
    {
        return new MetadataLoadResult(document ?? throw new ArgumentNullException(nameof(document)), false);
    }

    public static MetadataLoadResult Failure()
    {
        return new MetadataLoadResult(TargetStorageMetadataDocument.CreateEmpty(), true);
    }
}

public sealed class TargetStorageMetadataChangeSet
{
    /// <summary>
    /// Holds at most one pending change per key, so a later Upsert or Remove for the same file
    /// replaces the earlier one rather than adding to it.
    /// </summary>
    private readonly ConcurrentDictionary<MetadataEntryKey, MetadataChange> _changes = new();

    public bool IsDirty => !_changes.IsEmpty;

    public void RecordUpsert(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, string fileName, DateTime changedAtUtc)
    {
        RecordChange(BuildKey(deviceIdentifier, recordingConfigurationIdentifier, fileName), MetadataChangeKind.Upsert, changedAtUtc);
    }

    public void RecordRemoval(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, string fileName, DateTime changedAtUtc)
    {
        RecordChange(BuildKey(deviceIdentifier, recordingConfigurationIdentifier, fileName), MetadataChangeKind.Remove, changedAtUtc);
    }

    /// <summary>
    /// Returns a copied list, so callers can iterate it while other threads keep recording changes.
    /// </summary>
    public IReadOnlyCollection<MetadataChange> Snapshot()
    {
        return _changes.Values.ToList();
    }

    public void Clear()
    {
        _changes.Clear();
    }

    private static MetadataEntryKey BuildKey(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, string fileName)
    {
        // The name is normalized so that spelling variants share one key. For example,
        // "Cam1\Clip.MP4 " becomes "cam1/clip.mp4", and a null name becomes the empty-string key.
        var normalized = (fileName ?? string.Empty).Replace('\\', '/').Trim();
        normalized = normalized.ToLowerInvariant();

        return new MetadataEntryKey(deviceIdentifier, recordingConfigurationIdentifier, normalized);
    }

    private void RecordChange(MetadataEntryKey key, MetadataChangeKind kind, DateTime changedAtUtc)
    {
        // Changes are ordered by timestamp, not by arrival. For example, with Remove at t=5
        // already stored, an Upsert stamped t=3 is dropped and the entry stays Remove. A change
        // with an equal timestamp replaces the stored one.
        _ = _changes.AddOrUpdate(key,
            _ => new MetadataChange(key, kind, changedAtUtc),
            (_, existing) =>
            {
                return changedAtUtc >= existing.ChangedAtUtc
                    ? new MetadataChange(key, kind, changedAtUtc)
                    : existing;
            });
    }

    /// <summary>
    /// As a record struct it has value equality over all three fields, which is what makes it
    /// usable as the dictionary key.
    /// </summary>
    public readonly record struct MetadataEntryKey(Guid DeviceIdentifier, Guid RecordingConfigurationIdentifier, string FileNameNormalized);

    public sealed record MetadataChange(MetadataEntryKey Key, MetadataChangeKind Kind, DateTime ChangedAtUtc);

    public enum MetadataChangeKind
    {
        Upsert,
        Remove
    }
}

public sealed class TargetStorageMetadataDocument
{
    public const int CurrentVersion = 1;

    /// <summary>
    /// Starts at CurrentVersion for new documents; deserialization overwrites it with the stored
    /// value.
    /// </summary>
    [JsonProperty("version")]
    public int Version { get; set; } = CurrentVersion;

    [JsonProperty("updatedAtUtc")]
    public DateTime UpdatedAtUtc { get; set; } = DateTime.UtcNow;

    [JsonProperty("entries")]
    public List<TargetStorageMetadataEntry> Entries { get; set; } = new();

    public static TargetStorageMetadataDocument CreateEmpty()
    {
        return new TargetStorageMetadataDocument();
    }

    /// <summary>
    /// Matching needs both identifiers to be equal, while the file name is compared ordinally and
    /// ignoring case. If there are duplicates, only the first match is returned.
    /// </summary>
    public TargetStorageMetadataEntry? FindEntry(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, string fileName)
    {
        return Entries.FirstOrDefault(entry =>
            entry.DeviceIdentifier == deviceIdentifier &&
            entry.RecordingConfigurationIdentifier == recordingConfigurationIdentifier &&
            string.Equals(entry.FileName, fileName, StringComparison.OrdinalIgnoreCase));
    }

    public bool Upsert(TargetStorageMetadataEntry newEntry)
    {
        if (newEntry == null)
        {
            throw new ArgumentNullException(nameof(newEntry));
        }

        var existing = FindEntry(newEntry.DeviceIdentifier, newEntry.RecordingConfigurationIdentifier, newEntry.FileName);
        // For a new entry the document assigns UpdatedAtUtc itself, and it fills CreatedAtUtc only
        // when the caller left it at default. The method returns true for an add and, further
        // down, for a real change; an identical update returns false.
        if (existing == null)
        {
            newEntry.UpdatedAtUtc = DateTime.UtcNow;
            if (newEntry.CreatedAtUtc == default)
            {
                newEntry.CreatedAtUtc = newEntry.UpdatedAtUtc;
            }
            Entries.Add(newEntry);
            Touch();
            return true;
        }

        // An existing entry is merged rather than replaced, so the stored object instance is kept.
        // The document is touched only when a field changed.
        var changed = existing.ApplyUpdate(newEntry);
        if (changed)
        {
            Touch();
        }

        return changed;
    }

    public bool Remove(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, string fileName)
    {
        // Removes every matching entry, including case-variant duplicates, and touches the
        // document only when at least one was removed.
        var removed = Entries.RemoveAll(entry =>
            entry.DeviceIdentifier == deviceIdentifier &&
            entry.RecordingConfigurationIdentifier == recordingConfigurationIdentifier &&
            string.Equals(entry.FileName, fileName, StringComparison.OrdinalIgnoreCase));

        if (removed > 0)
        {
            Touch();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Prunes this device and configuration's entries whose names are missing from
    /// existingFileNames, then returns the pruned entries. Membership is tested with whatever
    /// comparer the set was built with.
    /// </summary>
    public IReadOnlyCollection<TargetStorageMetadataEntry> RemoveEntriesFor(Guid deviceIdentifier, Guid recordingConfigurationIdentifier, ISet<string> existingFileNames)
    {
        if (existingFileNames == null)
        {
            throw new ArgumentNullException(nameof(existingFileNames));
        }

        // The stale entries are materialized first, so Entries is not modified while the query is
        // still enumerating it.
        var removedEntries = Entries
            .Where(entry => entry.DeviceIdentifier == deviceIdentifier &&
                            entry.RecordingConfigurationIdentifier == recordingConfigurationIdentifier &&
                            !existingFileNames.Contains(entry.FileName))
            .ToList();

        // When nothing is stale, the method returns an empty array and leaves UpdatedAtUtc
        // unchanged.
        if (!removedEntries.Any())
        {
            return Array.Empty<TargetStorageMetadataEntry>();
        }

        foreach (var removedEntry in removedEntries)
        {
            Entries.Remove(removedEntry);
        }

        Touch();

        return removedEntries;
    }

    /// <summary>
    /// The result is lazy, so it must be fully enumerated before the document is mutated.
    /// </summary>
    public IEnumerable<TargetStorageMetadataEntry> GetEntriesFor(Guid deviceIdentifier, Guid recordingConfigurationIdentifier)
    {
        return Entries.Where(entry =>
            entry.DeviceIdentifier == deviceIdentifier &&
            entry.RecordingConfigurationIdentifier == recordingConfigurationIdentifier);
    }

    public void Touch()
    {
        UpdatedAtUtc = DateTime.UtcNow;
    }
}

public sealed class TargetStorageMetadataEntry
{
    [JsonProperty("deviceIdentifier")]
    public Guid DeviceIdentifier { get; set; }

    [JsonProperty("recordingConfigurationIdentifier")]
    public Guid RecordingConfigurationIdentifier { get; set; }

    [JsonProperty("fileName")]
    public string FileName { get; set; } = string.Empty;

    [JsonProperty("sizeBytes")]
    public long SizeBytes { get; set; }

    [JsonProperty("durationSeconds")]
    public long? DurationSeconds { get; set; }

    [JsonProperty("fileHash")]
    public string? FileHash { get; set; }

    [JsonProperty("createdAtUtc")]
    public DateTime CreatedAtUtc { get; set; }

    [JsonProperty("updatedAtUtc")]
    public DateTime UpdatedAtUtc { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Merges the content fields from source but leaves the identity fields (device, configuration,
    /// name) untouched. UpdatedAtUtc moves only if something differs.
    /// </summary>
    public bool ApplyUpdate(TargetStorageMetadataEntry source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        var changed = false;

        if (SizeBytes != source.SizeBytes)
        {
            SizeBytes = source.SizeBytes;
            changed = true;
        }

        // Size and hash are always taken from source when they differ, so a null FileHash in
        // source clears the stored hash.
        if (!string.Equals(FileHash, source.FileHash, StringComparison.Ordinal))
        {
            FileHash = source.FileHash;
            changed = true;
        }

        // Duration and creation time are optional in source. For example, a source with
        // DurationSeconds null keeps the stored duration, and one with a default CreatedAtUtc
        // keeps the stored creation time.
        if (source.DurationSeconds.HasValue && DurationSeconds != source.DurationSeconds)
        {
            DurationSeconds = source.DurationSeconds;
            changed = true;
        }

        if (source.CreatedAtUtc != default && CreatedAtUtc != source.CreatedAtUtc)
        {
            CreatedAtUtc = source.CreatedAtUtc;
            changed = true;
        }

        if (changed)
        {
            UpdatedAtUtc = DateTime.UtcNow;
        }

        return changed;
    }
}
