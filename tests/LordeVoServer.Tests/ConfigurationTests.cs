using System.Net.Http.Json;
using EvvaZa.Core;
using LordeVo.Server;
using LordeVo.Shared.Player;

namespace LordeVoServer.Tests;

[Collection(nameof(ServerCollection))]
public sealed class ConfigurationTests(ServerFixture server)
{
    private static async Task<PlayerActionResultDto> PostAsync(HttpClient client, string route, object body)
    {
        var response = await client.PostAsJsonAsync("api/player/settings/" + route, body);
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<PlayerActionResultDto>())!;
    }

    [Fact]
    public async Task EncryptedConfiguration_IsLockedAfterARestart_AndOpensOnlyWithItsPassword()
    {
        var client = await server.SignedInClientAsync();
        Assert.True((await PostAsync(client, "configuration/encrypt", new ConfigurationPasswordRequestDto("pw-1"))).Success);
        Assert.True(ConfigurationFileSerializer.IsEncryptedConfigurationEnvelope(File.ReadAllText(CoreHelper.DefaultConfigurationFilePath)));

        // What a restart does: the password is gone and the file is read again.
        PlayerCore.Runtime.SetTransientConfigurationEncryptionPassword(null);
        PlayerCore.LoadConfiguration();
        Assert.True((await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!.IsConfigurationLocked);

        Assert.False((await PostAsync(client, "configuration/unlock", new UnlockConfigurationRequestDto("wrong", false))).Success);
        Assert.True((await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!.IsConfigurationLocked);
        Assert.True((await PostAsync(client, "configuration/unlock", new UnlockConfigurationRequestDto("pw-1", false))).Success);
        var settings = (await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!;
        Assert.True(settings.IsConfigurationEncrypted);
        Assert.False(settings.IsConfigurationLocked);

        Assert.True((await PostAsync(client, "configuration/remove-encryption", new ConfigurationPasswordRequestDto("pw-1"))).Success);
        Assert.False((await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!.IsConfigurationEncrypted);
    }

    [Fact]
    public async Task Backup_IsListed_AndRestoredWithItsPassword()
    {
        var client = await server.SignedInClientAsync();
        Assert.True((await PostAsync(client, "configuration/encrypt", new ConfigurationPasswordRequestDto("pw-2"))).Success);
        await Task.Delay(1100); // backups are named to the second
        Assert.True((await PostAsync(client, "configuration/remove-encryption", new ConfigurationPasswordRequestDto("pw-2"))).Success);

        var backups = (await client.GetFromJsonAsync<List<PlayerBackupInfoDto>>("api/player/settings/backups"))!;
        Assert.False(backups[0].IsEncrypted);
        var encrypted = backups.First(backup => backup.IsEncrypted);

        Assert.False((await PostAsync(client, "backups/load", new LoadBackupRequestDto(encrypted.FileName, "wrong"))).Success);
        Assert.True((await PostAsync(client, "backups/load", new LoadBackupRequestDto(encrypted.FileName, "pw-2"))).Success);
        Assert.True((await client.GetFromJsonAsync<PlayerSettingsDto>("api/player/settings"))!.IsConfigurationEncrypted);

        Assert.True((await PostAsync(client, "configuration/remove-encryption", new ConfigurationPasswordRequestDto("pw-2"))).Success);
    }
}
