using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using LordeVo.Shared.Auth;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace LordeVo.Server;

/// <summary>
/// Password sign-in (WebPlayerAuthenticationMode.Password) with a session cookie. The shared
/// password is the setting WebPlayer:Password (appsettings, environment WebPlayer__Password or
/// --WebPlayer:Password=...); with none set, every sign-in is refused.
/// </summary>
public static class AuthEndpoints
{
    public static void Map(RouteGroupBuilder auth, IConfiguration configuration)
    {
        auth.MapGet("status", (HttpContext context) =>
            new AuthStatusDto(context.User.Identity?.IsAuthenticated == true, WebPlayerAuthenticationMode.Password));

        auth.MapPost("login", async (LoginRequestDto request, HttpContext context) =>
        {
            var expected = configuration["WebPlayer:Password"];
            if (string.IsNullOrEmpty(expected) || request.Password is null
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
