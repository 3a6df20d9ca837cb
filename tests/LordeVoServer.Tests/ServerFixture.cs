using System.Net.Http.Json;
using LordeVo.Shared.Auth;
using Microsoft.AspNetCore.Mvc.Testing;

namespace LordeVoServer.Tests;

/// <summary>
/// One server, as Program builds it, for the whole run (the core is process-wide), working in a
/// fresh temp folder: CoreHelper puts its folder under the application data folder, which on
/// Linux is $XDG_CONFIG_HOME.
/// </summary>
public sealed class ServerFixture : IDisposable
{
    public const string Password = "secret";

    public string Root { get; } = Directory.CreateTempSubdirectory("lordevo-server-tests-").FullName;

    public WebApplicationFactory<Program> Factory { get; }

    public ServerFixture()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
        Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder.UseSetting("WebPlayer:Password", Password));
    }

    /// <summary>
    /// A client with its own cookie jar, signed in.
    /// </summary>
    public async Task<HttpClient> SignedInClientAsync()
    {
        var client = Factory.CreateClient();
        var response = await client.PostAsJsonAsync("api/auth/login", new LoginRequestDto { Password = Password });
        response.EnsureSuccessStatusCode();
        return client;
    }

    public void Dispose()
    {
        Factory.Dispose();
        try
        {
            Directory.Delete(Root, recursive: true);
        }
        catch (IOException)
        {
        }
    }
}

[CollectionDefinition(nameof(ServerCollection))]
public sealed class ServerCollection : ICollectionFixture<ServerFixture>;
