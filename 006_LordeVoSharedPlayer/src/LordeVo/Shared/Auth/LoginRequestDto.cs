namespace LordeVo.Shared.Auth;

/// <summary>
/// Identifies the password sign-in request the Web Player posts to api/auth/login.
/// </summary>
public sealed class LoginRequestDto
{
    /// <summary>
    /// The shared Web Player password.
    /// </summary>
    public string? Password { get; set; }
}
