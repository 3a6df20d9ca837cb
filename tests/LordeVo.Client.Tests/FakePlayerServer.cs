using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using LordeVo.Shared.Auth;
using LordeVo.Shared.Player;

namespace LordeVo.Client.Tests;

/// <summary>
/// Answers PlayerApiClient's routes in process with JSON, the way the player's server would for a
/// configuration with one filesystem storage holding two recordings of today; records every request.
/// </summary>
internal sealed class FakePlayerServer : HttpMessageHandler
{
    public static readonly Guid StorageId = Guid.Parse("11111111-1111-1111-1111-111111111111");
    public static readonly Guid DeviceId = Guid.Parse("22222222-2222-2222-2222-222222222222");
    public static readonly Guid ConfigurationId = Guid.Parse("33333333-3333-3333-3333-333333333333");

    private readonly Dictionary<string, Func<HttpRequestMessage, string?, object?>> _routes = new(StringComparer.OrdinalIgnoreCase);

    public List<(string Method, string Path, string Query, string? Body)> Requests { get; } = [];

    public bool IsAuthenticated { get; set; } = true;

    public bool IsLocked { get; set; }

    public FakePlayerServer()
    {
        var today = DateTime.Today;
        var storageRef = new StorageRefDto(StorageId, "Archive");
        RecordingFileDto Recording(string id, string name, int hour) => new(id, name, RecordingMediaType.Video,
            today.AddHours(hour).ToUniversalTime(), today.AddHours(hour), 2048, 90, DeviceId, "Front door",
            ConfigurationId, "Main stream", [storageRef], true, "video/mp4");
        var recordings = new[] { Recording("rec-1", "front_0800.mp4", 8), Recording("rec-2", "front_0900.mp4", 9) };

        On("GET", "api/auth/status", (_, _) => new AuthStatusDto(IsAuthenticated, WebPlayerAuthenticationMode.Password));
        On("POST", "api/auth/login", (_, body) =>
        {
            if (JsonDocument.Parse(body!).RootElement.GetProperty("password").GetString() != "secret")
            {
                return HttpStatusCode.Unauthorized;
            }

            IsAuthenticated = true;
            return new AuthStatusDto(true, WebPlayerAuthenticationMode.Password);
        });
        On("POST", "api/auth/logout", (_, _) =>
        {
            IsAuthenticated = false;
            return HttpStatusCode.OK;
        });
        On("GET", "api/player/summary", (_, _) => new PlayerSummaryDto(null, 1, recordings.Length, 1, new RefreshStatusDto(false, null, null, null)));
        On("GET", "api/storages", (_, _) => new[]
        {
            new StorageSummaryDto(StorageId, "Archive", true, "Front door", DeviceId, "Main stream", ConfigurationId,
                "filesystem", "Filesystem Path", true, recordings.Length, 4096, "4 KiB", true, false)
        });
        On("GET", "api/storages/handlers", (_, _) => new[]
        {
            new StorageHandlerDescriptorDto("filesystem", "Filesystem Path", "A folder on this machine", true, false,
                [new StorageHandlerFieldDto("path", "Folder", StorageFieldInputType.Text, true, false),
                 new StorageHandlerFieldDto("passive", "Passive mode", StorageFieldInputType.Checkbox, false, false, Placeholder: "True")])
        });
        On("GET", "api/player/settings", (_, _) => Settings(IsLocked));
        On("PUT", "api/player/settings", (_, body) =>
        {
            var update = JsonSerializer.Deserialize<UpdatePlayerSettingsRequestDto>(body!, JsonSerializerOptions.Web)!;
            return Settings(false) with { DebugMode = update.DebugMode, ExtendedLogging = update.ExtendedLogging };
        });
        On("GET", "api/player/settings/backups", (_, _) => Array.Empty<PlayerBackupInfoDto>());
        On("GET", "api/player/support-info", (_, _) => new SupportInfoDto("1.0", "linux", "host", "user", "/cfg", "/tmp", "info"));
        On("GET", "api/recordings", (request, _) =>
        {
            var query = System.Web.HttpUtility.ParseQueryString(request.RequestUri!.Query);
            var items = recordings
                .Where(r => query["date"] is not { } date || r.CreatedAtLocal.ToString("yyyy-MM-dd") == date)
                .Where(r => query["search"] is not { } search || r.FileName.Contains(search, StringComparison.OrdinalIgnoreCase))
                .ToList();
            return new PagedResult<RecordingFileDto>(items, 1, 25, items.Count);
        });
        On("GET", "api/recordings/dates", (_, _) => new RecordingDateAvailabilityDto([DateOnly.FromDateTime(today)]));
        On("POST", "api/recordings/rec-1/stream-access", (_, _) => new RecordingStreamAccessDto("api/recordings/rec-1/stream?t=abc", DateTimeOffset.UtcNow.AddHours(1)));
        On("POST", "api/storages", (_, _) => new StorageDetailDto(Guid.NewGuid(), "Second", true, "Back door", DeviceId,
            "Main stream", ConfigurationId, "filesystem", "Filesystem Path", true, new Dictionary<string, string>()));
        On("POST", $"api/storages/{StorageId}/move-up", (_, _) => new PlayerActionResultDto(true));
        On("DELETE", $"api/storages/{StorageId}", (_, _) => HttpStatusCode.NoContent);
        On("POST", "api/import/config", (_, _) => new ConfigImportResultDto(1, 0, []));
        On("POST", "api/player/settings/configuration/encrypt", (_, _) => new PlayerActionResultDto(true));
        On("POST", "api/player/settings/configuration/unlock", (_, body) =>
        {
            var ok = JsonDocument.Parse(body!).RootElement.GetProperty("password").GetString() == "secret";
            IsLocked &= !ok;
            return new PlayerActionResultDto(ok, ok ? null : "Wrong password");
        });
    }

    public void On(string method, string path, Func<HttpRequestMessage, string?, object?> answer) => _routes[$"{method} {path}"] = answer;

    public IEnumerable<(string Method, string Path, string Query, string? Body)> RequestsTo(string method, string path) =>
        Requests.Where(r => r.Method == method && r.Path == path);

    private static PlayerSettingsDto Settings(bool locked) =>
        new(false, false, 1.0, 4, false, 60, locked, locked, false, "/tmp/player", 0.5, 12.5);

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        var path = request.RequestUri!.AbsolutePath.TrimStart('/');
        lock (Requests)
        {
            Requests.Add((request.Method.Method, path, request.RequestUri.Query, body));
        }

        if (!_routes.TryGetValue($"{request.Method.Method} {path}", out var answer))
        {
            return new HttpResponseMessage(HttpStatusCode.NotFound);
        }

        return answer(request, body) switch
        {
            HttpStatusCode code => new HttpResponseMessage(code),
            var value => new HttpResponseMessage(HttpStatusCode.OK) { Content = JsonContent.Create(value, value!.GetType(), options: JsonSerializerOptions.Web) }
        };
    }
}
