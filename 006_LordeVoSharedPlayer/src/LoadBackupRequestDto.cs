namespace LordeVo.Shared.Player;

/// <summary>
/// Vor Wiederherstellung eines bestehenden Gesamtsystem-Backups übermittelter Player-Request.
/// </summary>
public sealed record LoadBackupRequestDto(
    string FileName,
    string? Password);
