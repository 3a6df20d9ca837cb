/*
 * Immutable records carrying storage data: a summary per storage, path details made up of label
 * and value facts, and a support info record of environment strings.
 */
using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

/// <summary>
/// Groups the facts for one storage, identified by StorageId, with the handler's type id and
/// display name.
/// </summary>
public sealed record StoragePathInfoDto(
    Guid StorageId,
    string HandlerTypeId,
    string HandlerDisplayName,
    IReadOnlyList<StoragePathFactDto> Facts);

/// <summary>
/// IsSecret defaults to false, so a fact counts as secret only when the caller sets it.
/// </summary>
public sealed record StoragePathFactDto(
    string Label,
    string Value,
    bool IsSecret = false);

// ── Storages ──────────────────────────────────────────────────────────────────

public sealed record StorageRefDto(Guid Id, string Name);

/// <summary>
/// Holds the used size both as a raw byte count and as a display string, so the two can disagree if
/// built separately.
/// </summary>
public sealed record StorageSummaryDto(
    Guid Id,
    string Name,
    bool IsEnabled,
    string DeviceName,
    Guid DeviceId,
    string RecordingConfigurationName,
    Guid RecordingConfigurationId,
    string StorageHandlerType,
    string StorageHandlerDisplayName,
    bool SupportsPathInfo,
    int FileCount,
    double UsedStorageBytes,
    string UsedStorageDisplay,
    bool CanMoveUp,
    bool CanMoveDown);

// ── Support Info ──────────────────────────────────────────────────────────────

public sealed record SupportInfoDto(
    string Version,
    string Platform,
    string Machine,
    string User,
    string ConfigPath,
    string TempPath,
    string SystemInfo);
