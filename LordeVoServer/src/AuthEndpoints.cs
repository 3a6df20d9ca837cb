using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using LordeVo.Shared.Auth;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Http.HttpResults;

namespace LordeVo.Server;

/// <summary>
/// Password sign-in (WebPlayerAuthenticationMode.Password) with a session cookie. The shared
/// password is the setting WebPlayer:Password (appsettings, environment WebPlayer__Password or
/// --WebPlayer:Password=...); with none set, every sign-in is refused.
/// With WebPlayer:OAuth:Authority set, the OAuth mode (WebPlayerAuthenticationMode.OAuth) takes its place:
/// oauth/login signs in at that OpenID Connect provider into the same cookie.
/// </summary>
public static class AuthEndpoints
{
    public static bool IsOAuth(IConfiguration configuration) => !string.IsNullOrEmpty(configuration["WebPlayer:OAuth:Authority"]);

    public static void Map(RouteGroupBuilder auth, IConfiguration configuration)
    {
        var mode = IsOAuth(configuration) ? WebPlayerAuthenticationMode.OAuth : WebPlayerAuthenticationMode.Password;
        auth.MapGet("status", (HttpContext context) => new AuthStatusDto(context.User.Identity?.IsAuthenticated == true, mode,
            mode == WebPlayerAuthenticationMode.OAuth ? context.User.Identity?.Name : null));

        if (mode == WebPlayerAuthenticationMode.OAuth)
        {
            // Comes back signed in to returnUrl, a path on this server.
            auth.MapGet("oauth/login", (string? returnUrl) => Results.Challenge(
                new AuthenticationProperties { RedirectUri = RedirectHttpResult.IsLocalUrl(returnUrl) ? returnUrl : "/" },
                [OpenIdConnectDefaults.AuthenticationScheme]));
        }

        auth.MapPost("login", async (LoginRequestDto request, HttpContext context) =>
        {
            var expected = configuration["WebPlayer:Password"];
            if (mode == WebPlayerAuthenticationMode.OAuth || string.IsNullOrEmpty(expected) || request.Password is null
                || !CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(expected), Encoding.UTF8.GetBytes(request.Password)))
            {
                return Results.Unauthorized();
            }

            var identity = new ClaimsIdentity([new Claim(ClaimTypes.Name, "player")], CookieAuthenticationDefaults.AuthenticationScheme);
            await context.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
            return Results.Ok(new AuthStatusDto(true, WebPlayerAuthenticationMode.Password));
        });

        auth.MapPost("logout", async (HttpContext context) =>
        {
            await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return Results.Ok();
        }).RequireAuthorization();
    }
}
