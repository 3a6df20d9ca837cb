using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

/// <summary>
/// Updates the persisted player settings subset.
/// </summary>
public sealed record UpdateSettingsRequest(
    bool DebugMode,
    bool ExtendedLogging,
    [Range(0.5d, 2.0d)]
    double GlobalUiScale,
    [Range(0.0d, double.MaxValue)]
    double MaximumTempSizeGiB,
    bool RememberEncryptionPasswordInSession,
    [Range(0, int.MaxValue)]
    int StorageAutoRefreshIntervalMinutes);
