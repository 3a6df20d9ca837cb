using System.Net;
using System.Net.Http.Json;
using LordeVo.Shared.Auth;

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
}
