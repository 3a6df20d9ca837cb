using System.IO.Compression;
using System.Net.Http.Json;
using LordeVo.Shared.Player;

namespace LordeVoServer.Tests;

[Collection(nameof(ServerCollection))]
public sealed class SettingsTests(ServerFixture server)
{
    [Fact]
    public async Task SavedSetting_IsReadBack()
    {
        var client = await server.SignedInClientAsync();
        var before = (await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!;

        var response = await client.PutAsJsonAsync("api/player/settings", new UpdatePlayerSettingsRequestDto(
            !before.DebugMode, before.ExtendedLogging, 1.25, before.MaximumTempSizeGiB, before.RememberEncryptionPasswordInSession, 17));
        response.EnsureSuccessStatusCode();

        var after = (await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!;
        Assert.Equal(!before.DebugMode, after.DebugMode);
        Assert.Equal(1.25, after.GlobalUiScale);
        Assert.Equal(17, after.StorageAutoRefreshIntervalMinutes);
        Assert.Contains("DebugMode", File.ReadAllText(Path.Combine(server.Root, "EvvaZa", "Configuration.ini")));
    }

    [Fact]
    public async Task SettingOutsideItsRange_IsRefused()
    {
        var client = await server.SignedInClientAsync();

        var response = await client.PutAsJsonAsync("api/player/settings", new UpdatePlayerSettingsRequestDto(false, true, 5.0, 4, true, 60));

        Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
        Assert.NotEqual(5.0, (await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!.GlobalUiScale);
    }

    [Fact]
    public async Task ClearTemp_EmptiesTheTempFolder()
    {
        var client = await server.SignedInClientAsync();
        var file = Path.Combine(EvvaZa.Core.CoreHelper.TempDirectoryPath, "dev_cfg", "segment.mp4");
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        File.WriteAllBytes(file, new byte[4096]);

        var response = await client.PostAsync("api/player/settings/temp/clear", null);

        Assert.True((await response.Content.ReadFromJsonAsync<PlayerActionResultDto>())!.Success);
        Assert.False(File.Exists(file));
    }

    [Fact]
    public async Task SupportZip_HoldsTheSystemInformation()
    {
        var client = await server.SignedInClientAsync();

        var response = await client.GetAsync("api/player/support-log-zip");

        response.EnsureSuccessStatusCode();
        Assert.Equal("application/zip", response.Content.Headers.ContentType!.MediaType);
        using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
        Assert.Contains(zip.Entries, entry => entry.FullName == "SystemInfo.txt");
    }
}
