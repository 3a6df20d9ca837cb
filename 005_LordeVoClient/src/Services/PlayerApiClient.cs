/*
 * Wraps the server's JSON API for sign-in, player settings and refresh, configuration encryption,
 * backups, storages and their OAuth linking, configuration import, and recording browsing and
 * streaming. Each method sends one request through the shared HttpClient and turns the JSON reply
 * into a shared DTO. Failure handling varies by method. Plain GETs and most POSTs throw
 * HttpRequestException. Login, storage create and update, manual OAuth completion and import throw
 * InvalidOperationException carrying the response body. Login, logout and stream access turn one
 * specific status into a normal result. The HttpClient is the only state, so this class needs no
 * call order.
 */
using System.Globalization;
using System.Net;
using System.Net.Http.Json;
using LordeVo.Shared.Auth;
using LordeVo.Shared.Player;

namespace LordeVo.Client.Services;

public sealed class PlayerApiClient
{
    /// <summary>
    /// Every method uses this one instance, so its BaseAddress decides where the relative "api/..."
    /// paths point.
    /// </summary>
    private readonly HttpClient _httpClient;

    /// <summary>
    /// The client is only stored and never disposed here, so its lifetime belongs to whoever passes
    /// it in.
    /// </summary>
    public PlayerApiClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// GetFromJsonAsync throws on any non-success status, so here a 401 surfaces as an exception
    /// rather than as an unauthenticated status. Null comes back only if the body is JSON null.
    /// </summary>
    public async Task<AuthStatusDto?> GetAuthStatusAsync(CancellationToken cancellationToken = default)
    {
        return await _httpClient.GetFromJsonAsync<AuthStatusDto>("api/auth/status", cancellationToken);
    }

    public async Task<AuthStatusDto?> LoginAsync(LoginRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/auth/login", request, cancellationToken);
        // A 401 is read as rejected credentials rather than an error: the caller gets a status
        // built with false, Password mode and null, so a failed login needs no try/catch.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new AuthStatusDto(false, WebPlayerAuthenticationMode.Password, null);
        }

        if (!response.IsSuccessStatusCode)
        {
            // The body is read as plain text so the server's own error wording reaches the caller.
            // An empty or whitespace body falls back to the fixed message.
            var message = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new InvalidOperationException(string.IsNullOrWhiteSpace(message) ? "Login failed." : message);
        }

        return await response.Content.ReadFromJsonAsync<AuthStatusDto>(cancellationToken);
    }

    public async Task LogoutAsync(CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsync("api/auth/logout", null, cancellationToken);
        // A 401 on logout returns quietly, so logging out when the session is already gone is not
        // an error. Any other failure status throws through EnsureSuccessStatusCode.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return;
        }

        response.EnsureSuccessStatusCode();
    }

    public async Task<PlayerSummaryDto?> GetSummaryAsync(CancellationToken cancellationToken = default)
    {
        return await _httpClient.GetFromJsonAsync<PlayerSummaryDto>("api/player/summary", cancellationToken);
    }

    public async Task<PlayerSettingsDto?> GetPlayerSettingsAsync(CancellationToken cancellationToken = default)
    {
        return await _httpClient.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings", cancellationToken);
    }

    /// <summary>
    /// Unlike the storage mutations, a rejected update throws HttpRequestException without the
    /// server's body text. The updated settings are read from the same response.
    /// </summary>
    public async Task<PlayerSettingsDto?> UpdatePlayerSettingsAsync(UpdatePlayerSettingsRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PutAsJsonAsync("api/player/settings", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerSettingsDto>(cancellationToken);
    }

    public async Task<RefreshStatusDto?> GetRefreshStatusAsync(CancellationToken cancellationToken = default)
    {
        return await _httpClient.GetFromJsonAsync<RefreshStatusDto>("api/player/refresh-status", cancellationToken);
    }

    public async Task<RefreshStatusDto?> TriggerRefreshAsync(bool force = true, CancellationToken cancellationToken = default)
    {
        // bool.ToString() yields "True" or "False", so it is lowered to keep the query value
        // lowercase. With the default force=true the request goes to
        // "api/player/refresh?force=true".
        var response = await _httpClient.PostAsync($"api/player/refresh?force={force.ToString().ToLowerInvariant()}", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<RefreshStatusDto>(cancellationToken);
    }

    public async Task<PlayerActionResultDto?> ClearTempDirectoryAsync(CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsync("api/player/settings/temp/clear", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<IReadOnlyList<PlayerBackupInfoDto>> GetBackupsAsync(CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.GetFromJsonAsync<IReadOnlyList<PlayerBackupInfoDto>>("api/player/settings/backups", cancellationToken);
        // A JSON null body becomes an empty list, so callers never have to null-check the
        // collection. Non-success statuses still throw inside GetFromJsonAsync.
        return response ?? [];
    }

    public async Task<PlayerActionResultDto?> LoadBackupAsync(LoadBackupRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/player/settings/backups/load", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    /// <summary>
    /// This method and the three after it share one shape: the request DTO is posted as JSON, any
    /// non-success status throws without the body text, and the result is read from the reply.
    /// </summary>
    public async Task<PlayerActionResultDto?> EncryptConfigurationAsync(ConfigurationPasswordRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/player/settings/configuration/encrypt", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<PlayerActionResultDto?> ChangeConfigurationPasswordAsync(ChangeConfigurationPasswordRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/player/settings/configuration/change-password", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<PlayerActionResultDto?> RemoveConfigurationEncryptionAsync(ConfigurationPasswordRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/player/settings/configuration/remove-encryption", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<PlayerActionResultDto?> UnlockConfigurationAsync(UnlockConfigurationRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/player/settings/configuration/unlock", request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<SupportInfoDto?> GetSupportInfoAsync(CancellationToken cancellationToken = default)
    {
        return await _httpClient.GetFromJsonAsync<SupportInfoDto>("api/player/support-info", cancellationToken);
    }

    public async Task<IReadOnlyList<StorageSummaryDto>> GetStoragesAsync(CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.GetFromJsonAsync<IReadOnlyList<StorageSummaryDto>>("api/storages", cancellationToken);
        // An absent list is replaced with an empty one, the same as for backups and handlers.
        return response ?? [];
    }

    public async Task<IReadOnlyList<StorageHandlerDescriptorDto>> GetStorageHandlersAsync(CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.GetFromJsonAsync<IReadOnlyList<StorageHandlerDescriptorDto>>("api/storages/handlers", cancellationToken);
        return response ?? [];
    }

    public async Task<StorageDetailDto?> GetStorageAsync(Guid storageId, CancellationToken cancellationToken = default)
    {
        // A Guid interpolates in its default hyphenated "D" form, so the path ends in the
        // 8-4-4-4-12 hex layout.
        return await _httpClient.GetFromJsonAsync<StorageDetailDto>($"api/storages/{storageId}", cancellationToken);
    }

    public async Task<StorageDetailDto?> CreateStorageAsync(StorageMutateRequest request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/storages", request, cancellationToken);
        // Create and update report the server's rejection text instead of a bare status code. The
        // caller can then show the specific reason, and a blank body gets a generic fallback.
        if (!response.IsSuccessStatusCode)
        {
            var message = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new InvalidOperationException(string.IsNullOrWhiteSpace(message) ? "The server rejected the create request." : message);
        }

        return await response.Content.ReadFromJsonAsync<StorageDetailDto>(cancellationToken);
    }

    public async Task<StorageDetailDto?> UpdateStorageAsync(Guid storageId, StorageMutateRequest request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PutAsJsonAsync($"api/storages/{storageId}", request, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            var message = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new InvalidOperationException(string.IsNullOrWhiteSpace(message) ? "The server rejected the update request." : message);
        }

        return await response.Content.ReadFromJsonAsync<StorageDetailDto>(cancellationToken);
    }

    public async Task DeleteStorageAsync(Guid storageId, CancellationToken cancellationToken = default)
    {
        // Nothing is read back; any non-success status, including 404, throws.
        var response = await _httpClient.DeleteAsync($"api/storages/{storageId}", cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    public async Task<PlayerActionResultDto?> MoveStorageUpAsync(Guid storageId, CancellationToken cancellationToken = default)
    {
        // Any reordering happens on the server. This call and MoveStorageDownAsync differ only in
        // the path suffix and both return the server's action result.
        var response = await _httpClient.PostAsync($"api/storages/{storageId}/move-up", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<PlayerActionResultDto?> MoveStorageDownAsync(Guid storageId, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsync($"api/storages/{storageId}/move-down", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PlayerActionResultDto>(cancellationToken);
    }

    public async Task<RefreshStatusDto?> TriggerStorageRefreshAsync(Guid storageId, bool force = true, CancellationToken cancellationToken = default)
    {
        // This is the per-storage form of TriggerRefreshAsync, with the same lowercase force query
        // value.
        var response = await _httpClient.PostAsync($"api/storages/{storageId}/refresh?force={force.ToString().ToLowerInvariant()}", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<RefreshStatusDto>(cancellationToken);
    }

    public async Task<StorageOAuthStartResponseDto?> StartStorageOAuthAsync(string provider, CancellationToken cancellationToken = default)
    {
        // provider is placed into the path as given. The start reply is returned as-is and this
        // class keeps none of it.
        var response = await _httpClient.PostAsync($"api/storages/oauth/{provider}/start", null, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<StorageOAuthStartResponseDto>(cancellationToken);
    }

    public async Task<StorageOAuthStatusDto?> GetStorageOAuthStatusAsync(string state, CancellationToken cancellationToken = default)
    {
        // The status is looked up by the state string alone, so a caller can poll it repeatedly
        // while an authorization is pending.
        return await _httpClient.GetFromJsonAsync<StorageOAuthStatusDto>($"api/storages/oauth/status/{state}", cancellationToken);
    }

    public async Task<StorageOAuthStatusDto?> CompleteStorageOAuthManualAsync(
        string provider,
        StorageOAuthManualCompleteRequestDto request,
        CancellationToken cancellationToken = default)
    {
        // A failed manual completion throws with the server's text, so a rejected code can be
        // shown to the user verbatim.
        var response = await _httpClient.PostAsJsonAsync($"api/storages/oauth/{provider}/complete", request, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            var message = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new InvalidOperationException(string.IsNullOrWhiteSpace(message)
                ? "Manual authorization failed."
                : message);
        }

        return await response.Content.ReadFromJsonAsync<StorageOAuthStatusDto>(cancellationToken);
    }

    public async Task<ConfigImportResultDto?> ImportConfigurationAsync(ConfigImportRequestDto request, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync("api/import/config", request, cancellationToken);
        if (!response.IsSuccessStatusCode)
        {
            var message = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new InvalidOperationException(string.IsNullOrWhiteSpace(message) ? "Import failed." : message);
        }

        return await response.Content.ReadFromJsonAsync<ConfigImportResultDto>(cancellationToken);
    }

    public async Task<PagedResult<RecordingFileDto>?> GetRecordingsAsync(
        Guid? storageId,
        Guid? deviceId,
        DateOnly? date,
        RecordingMediaType? mediaType,
        string? search,
        int page,
        int pageSize,
        CancellationToken cancellationToken = default)
    {
        // page and pageSize are always sent first, and each filter is appended only when set. With
        // page=2, pageSize=50, search "front door" and no other filters the query becomes
        // "api/recordings?page=2&pageSize=50&search=front%20door".
        var queryParts = new List<string>
        {
            $"page={page}",
            $"pageSize={pageSize}",
        };

        if (storageId.HasValue)
        {
            queryParts.Add($"storageId={storageId.Value}");
        }

        if (deviceId.HasValue)
        {
            queryParts.Add($"deviceId={deviceId.Value}");
        }

        if (date.HasValue)
        {
            // The fixed pattern with the invariant culture keeps the date's digits and separators
            // independent of the user's current culture.
            queryParts.Add("date=" + date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        // All means no filter, so it is left out rather than sent. Other values are interpolated
        // as the enum member name.
        if (mediaType.HasValue && mediaType != RecordingMediaType.All)
        {
            queryParts.Add($"mediaType={mediaType}");
        }

        if (!string.IsNullOrWhiteSpace(search))
        {
            // EscapeDataString encodes characters such as '&', '=' and spaces so the search text
            // cannot split or corrupt the query string.
            queryParts.Add($"search={Uri.EscapeDataString(search)}");
        }

        var query = "api/recordings?" + string.Join('&', queryParts);
        return await _httpClient.GetFromJsonAsync<PagedResult<RecordingFileDto>>(query, cancellationToken);
    }

    public async Task<RecordingDateAvailabilityDto?> GetRecordingDatesAsync(
        Guid? storageId,
        Guid? deviceId,
        RecordingMediaType? mediaType,
        string? search,
        CancellationToken cancellationToken = default)
    {
        // This builds the same filters as GetRecordingsAsync, without paging or a date. Because no
        // part is mandatory, the list may stay empty.
        var queryParts = new List<string>();
        if (storageId.HasValue)
        {
            queryParts.Add($"storageId={storageId.Value}");
        }

        if (deviceId.HasValue)
        {
            queryParts.Add($"deviceId={deviceId.Value}");
        }

        if (mediaType.HasValue && mediaType != RecordingMediaType.All)
        {
            queryParts.Add($"mediaType={mediaType}");
        }

        if (!string.IsNullOrWhiteSpace(search))
        {
            queryParts.Add($"search={Uri.EscapeDataString(search)}");
        }

        // With no filters the bare path is used, so no trailing "?" is sent.
        var query = queryParts.Count == 0
            ? "api/recordings/dates"
            : "api/recordings/dates?" + string.Join('&', queryParts);

        return await _httpClient.GetFromJsonAsync<RecordingDateAvailabilityDto>(query, cancellationToken);
    }

    public async Task<RecordingStreamAccessDto?> CreateStreamAccessAsync(string recordingId, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsync($"api/recordings/{recordingId}/stream-access", null, cancellationToken);
        // A 404 returns null, so a missing recording is treated as absent rather than as an error.
        // Other failures still throw.
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }

        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<RecordingStreamAccessDto>(cancellationToken);
    }
}
