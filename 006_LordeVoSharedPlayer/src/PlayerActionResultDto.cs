/*
 * Reports whether a player action succeeded, plus an optional message that defaults to null.
 */
using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

public sealed record PlayerActionResultDto(
    bool Success,
    string? Message = null);
