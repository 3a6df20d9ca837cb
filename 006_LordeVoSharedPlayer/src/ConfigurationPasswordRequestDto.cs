using System.ComponentModel.DataAnnotations;

namespace LordeVo.Shared.Player;

/// <summary>
/// Von Schutzdialogen des Players verwendeter Wrapper für die Passwortfreigabe.
/// </summary>
public sealed record ConfigurationPasswordRequestDto(
    string Password);
