using System.Net;
using System.Net.Http.Json;
using LordeVo.Shared.Auth;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using OpenIdProvider;

namespace LordeVoServer.Tests;

[Collection(nameof(ServerCollection))]
public sealed class AuthTests(ServerFixture server)
{
    [Fact]
    public async Task SignIn_RefusesAWrongPassword_AndOpensTheApiForTheRightOne_UntilLogout()
    {
        var client = server.Factory.CreateClient();
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/player/summary")).StatusCode);

        var wrong = await client.PostAsJsonAsync("api/auth/login", new LoginRequestDto { Password = "nope" });
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        Assert.False((await client.GetFromJsonAsync<AuthStatusDto>("api/auth/status"))!.IsAuthenticated);

        var right = await client.PostAsJsonAsync("api/auth/login", new LoginRequestDto { Password = ServerFixture.Password });
        Assert.True((await right.Content.ReadFromJsonAsync<AuthStatusDto>())!.IsAuthenticated);
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("api/player/summary")).StatusCode);

        (await client.PostAsync("api/auth/logout", null)).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/player/summary")).StatusCode);
    }

    // A returnUrl that isn't a plain path on this server (here /<TAB>/example.org) comes back to "/".
    [Theory]
    [InlineData("%2Fplayer%3Fx%3D1", "/player?x=1")]
    [InlineData("%2F%09%2Fexample.org", "/")]
    public async Task OAuthMode_SignsInAtTheProvider_ThroughTheChallengeAndCallback_IntoTheCookie(string returnUrl, string cameBackTo)
    {
        await using var provider = OpenIdProviderStandIn.Start(0, "ada", "Ada Lovelace", "lordevo", "client-secret");
        using var factory = server.Factory.WithWebHostBuilder(builder => builder
            .UseSetting("WebPlayer:OAuth:Authority", provider.Urls.First())
            .UseSetting("WebPlayer:OAuth:ClientId", "lordevo")
            .UseSetting("WebPlayer:OAuth:ClientSecret", "client-secret")
            .UseSetting("WebPlayer:OAuth:RequireHttpsMetadata", "false"));
        var player = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        Assert.Equal(new AuthStatusDto(false, WebPlayerAuthenticationMode.OAuth), await player.GetFromJsonAsync<AuthStatusDto>("api/auth/status"));

        // The player's sign-in button, the provider's authorize endpoint (another host: a client of its own), the callback.
        var challenge = await player.GetAsync("api/auth/oauth/login?returnUrl=" + returnUrl);
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var authorize = await browser.GetAsync(challenge.Headers.Location);
        var callback = await player.GetAsync(authorize.Headers.Location);

        Assert.Equal(cameBackTo, callback.Headers.Location?.OriginalString);
        Assert.Equal(new AuthStatusDto(true, WebPlayerAuthenticationMode.OAuth, "Ada Lovelace"), await player.GetFromJsonAsync<AuthStatusDto>("api/auth/status"));
        Assert.Equal(HttpStatusCode.OK, (await player.GetAsync("api/player/summary")).StatusCode);
    }
}
