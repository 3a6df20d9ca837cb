namespace LordeVo.Shared.Player;

/// <summary>
/// Rückmeldung nach einem Config-Import – teilt mit, wieviele Storage-Configs übernommen und wieviele übersprungen wurden.
/// </summary>
public sealed record ConfigImportResultDto(
    int AddedStorages,
    int SkippedStorages,
    IReadOnlyList<string> Errors);
