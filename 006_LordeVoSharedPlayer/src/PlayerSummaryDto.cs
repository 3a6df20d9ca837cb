using System;

namespace LordeVo.Shared.Player;

/// <summary>
/// Represents the web overview counters.
/// </summary>
public sealed record PlayerSummaryDto(
    DateTime? LastRefreshUtc,
    int StorageCount,
    int RecordingCount,
    int DeviceCount,
    RefreshStatusDto RefreshStatus);
