/*
 * Describes one backup file by name, UTC creation time, optional display name and encryption flag.
 */
using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

public sealed record PlayerBackupInfoDto(
    string FileName,
    DateTime CreatedAtUtc,
    string? DisplayName,
    bool IsEncrypted);
