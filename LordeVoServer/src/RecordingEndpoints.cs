using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using EvvaZa.Core;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.StaticFiles;

namespace LordeVo.Server;

/// <summary>
/// The recordings that the target storages hold (as the last refresh listed them): list, dates,
/// stream access, the stream itself and range export.
/// </summary>
public static class PlayerRecordings
{
    private static readonly FileExtensionContentTypeProvider ContentTypes = new();
    private static readonly ConcurrentDictionary<string, (Guid RecordingId, DateTimeOffset ExpiresAtUtc)> StreamTokens = new();
    private static readonly TimeSpan StreamAccessLifetime = TimeSpan.FromHours(1);

    public static IReadOnlyList<IStoredFile> Files() =>
        GlobalShelf.GetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>().GetTargetStorageRecordingFiles().ToList();

    public static void Map(RouteGroupBuilder api)
    {
        var recordings = api.MapGroup("recordings");
        recordings.MapGet("", (int page, int pageSize, Guid? storageId, Guid? deviceId, DateOnly? date, RecordingMediaType? mediaType, string? search) =>
        {
            var matches = Filter(storageId, deviceId, mediaType, search)
                .Where(file => date is null || DateOnly.FromDateTime(file.CreatedAt) == date)
                .ToList();
            page = Math.Max(1, page);
            pageSize = pageSize <= 0 ? 50 : pageSize;
            return new PagedResult<RecordingFileDto>(matches.Skip((page - 1) * pageSize).Take(pageSize).Select(ToDto).ToList(), page, pageSize, matches.Count);
        });

        recordings.MapGet("dates", (Guid? storageId, Guid? deviceId, RecordingMediaType? mediaType, string? search) =>
            new RecordingDateAvailabilityDto(Filter(storageId, deviceId, mediaType, search).Select(file => DateOnly.FromDateTime(file.CreatedAt)).Distinct().Order().ToList()));

        recordings.MapPost("{id}/stream-access", (string id) =>
        {
            if (Find(id) is not { } file)
            {
                return Results.NotFound();
            }

            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            var expiresAtUtc = DateTimeOffset.UtcNow.Add(StreamAccessLifetime);
            StreamTokens[token] = (file.Identifier, expiresAtUtc);
            return Results.Ok(new RecordingStreamAccessDto($"api/recordings/{file.Identifier}/stream?token={token}", expiresAtUtc));
        });

        recordings.MapGet("{id}/stream", async (string id, string? token, bool? download) =>
        {
            if (Find(id) is not { } file)
            {
                return Results.NotFound();
            }

            if (token is null || !StreamTokens.TryGetValue(token, out var access) || access.RecordingId != file.Identifier || access.ExpiresAtUtc < DateTimeOffset.UtcNow)
            {
                return Results.Forbid();
            }

            return await LocalPathAsync(file) is { } path
                ? Results.File(path, MimeType(path), download == true ? Path.GetFileName(file.FileName) : null, enableRangeProcessing: true)
                : Results.NotFound();
        });

        recordings.MapGet("export-range", async (Guid deviceId, Guid configurationId, string start, string end, CancellationToken cancellationToken) =>
        {
            var rangeStart = DateTime.Parse(start, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            var rangeEnd = DateTime.Parse(end, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (rangeEnd <= rangeStart)
            {
                return Results.BadRequest("The range ends before it starts.");
            }

            // A recording lasts its duration, or, when that is unknown, until the next one starts.
            var files = Files().Where(file => file.DeviceIdentifier == deviceId && file.RecordingConfigurationIdentifier == configurationId)
                .OrderBy(file => file.CreatedAt).ToList();
            var segments = new List<RecordingExportSegment>();
            for (var index = 0; index < files.Count; index++)
            {
                var file = files[index];
                var fileEnd = file.Duration is { } duration && duration.Value > 0 ? file.CreatedAt.AddSeconds(duration.Value)
                    : index + 1 < files.Count ? files[index + 1].CreatedAt : DateTime.MaxValue;
                if (file.CreatedAt < rangeEnd && fileEnd > rangeStart && await LocalPathAsync(file) is { } path)
                {
                    segments.Add(RecordingExportSegment.CreateForRange(file, path, rangeStart, rangeEnd));
                }
            }

            if (segments.Count == 0)
            {
                return Results.NotFound("No recording lies in this range.");
            }

            var extension = Path.GetExtension(segments[0].SourcePath);
            var result = GlobalShelf.GetFromShelf<IRecordingExportService>().ExportRange(segments, CoreHelper.GetNewTempFilePath(extension), cancellationToken);
            if (!result.Success)
            {
                return Results.Problem(result.FFmpegError);
            }

            var stream = new FileStream(result.OutputPath, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, FileOptions.DeleteOnClose);
            return Results.File(stream, MimeType(result.OutputPath), $"export_{rangeStart.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture)}{extension}");
        });
    }

    private static IEnumerable<IStoredFile> Filter(Guid? storageId, Guid? deviceId, RecordingMediaType? mediaType, string? search) => Files()
        .Where(file => storageId is null || file.SourceTargetStorages.Any(storage => storage.Identifier == storageId))
        .Where(file => deviceId is null || file.DeviceIdentifier == deviceId)
        .Where(file => mediaType is null or RecordingMediaType.All || MediaType(file) == mediaType)
        .Where(file => string.IsNullOrWhiteSpace(search) || file.FileName.Contains(search, StringComparison.OrdinalIgnoreCase))
        .OrderBy(file => file.CreatedAt);

    private static IStoredFile? Find(string id) => Guid.TryParse(id, out var identifier) ? Files().FirstOrDefault(file => file.Identifier == identifier) : null;

    /// <summary>
    /// The file on this machine: the first source storage that can provide it for playback.
    /// </summary>
    private static async Task<string?> LocalPathAsync(IStoredFile file)
    {
        foreach (var storage in file.SourceTargetStorages)
        {
            if (storage is TargetStorage targetStorage && await targetStorage.GetLocalPlaybackPathAsync(file.FilePath) is { } path)
            {
                return path;
            }
        }

        return null;
    }

    private static RecordingMediaType MediaType(IStoredFile file) => file switch
    {
        VideoStoredFile => RecordingMediaType.Video,
        AudioStoredFile => RecordingMediaType.Audio,
        ImageStoredFile => RecordingMediaType.Image,
        _ => RecordingMediaType.Unknown,
    };

    private static string MimeType(string path) => ContentTypes.TryGetContentType(path, out var contentType) ? contentType : "application/octet-stream";

    private static RecordingFileDto ToDto(IStoredFile file)
    {
        var configuration = PlayerCore.Runtime.Configuration;
        var device = configuration.GetAllDevicesRecursively().FirstOrDefault(candidate => candidate.Identifier == file.DeviceIdentifier);
        var recordingConfiguration = device?.RecordingConfigurations.FirstOrDefault(candidate => candidate.Identifier == file.RecordingConfigurationIdentifier);
        return new RecordingFileDto(file.Identifier.ToString(), Path.GetFileName(file.FileName), MediaType(file),
            DateTime.SpecifyKind(file.CreatedAt, DateTimeKind.Local).ToUniversalTime(), file.CreatedAt, file.Size.Value,
            file.Duration?.Value, file.DeviceIdentifier, device?.Name ?? string.Empty, file.RecordingConfigurationIdentifier,
            recordingConfiguration?.Name ?? string.Empty,
            file.SourceTargetStorages.Select(storage => new StorageRefDto(storage.Identifier, storage.Name)).ToList(),
            file.SourceTargetStorages.Any(storage => storage.StorageHandler is StorageHandlerFilesystemPath),
            MimeType(file.FileName));
    }
}
