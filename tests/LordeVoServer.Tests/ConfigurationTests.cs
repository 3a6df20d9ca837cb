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

[Collection(nameof(ServerCollection))]
public sealed class ImportTests(ServerFixture server)
{
    [Fact]
    public async Task ImportedConfigFile_AddsItsStoragesOnce_AndNeedsItsPassword()
    {
        var client = await server.SignedInClientAsync();
        var device = new DeviceFactory().Create();
        device.CustomName = "Imported camera";
        var recordingConfiguration = new RecordingConfigurationFactory().Create(new VideoRecordingConfiguration());
        recordingConfiguration.TargetStorages.Add(new TargetStorage(new StorageHandlerFilesystemPath { BasePath = server.Root }) { CustomName = "Imported" });
        device.RecordingConfigurations.Add(recordingConfiguration);
        var configuration = new Configuration();
        configuration.NodeHierarchy.Add(device);
        var payload = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ConfigurationFileSerializer.Serialize(configuration, "import-pw")));

        var refused = await client.PostAsJsonAsync("api/import/config", new ConfigImportRequestDto("export.json", payload, "wrong"));
        Assert.Equal(System.Net.HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Equal("Wrong password.", await refused.Content.ReadAsStringAsync());

        var first = await client.PostAsJsonAsync("api/import/config", new ConfigImportRequestDto("export.json", payload, "import-pw"));
        Assert.Equal(1, (await first.Content.ReadFromJsonAsync<ConfigImportResultDto>())!.AddedStorages);
        var again = await client.PostAsJsonAsync("api/import/config", new ConfigImportRequestDto("export.json", payload, "import-pw"));
        var result = (await again.Content.ReadFromJsonAsync<ConfigImportResultDto>())!;
        Assert.Equal((0, 1), (result.AddedStorages, result.SkippedStorages));

        var storages = (await client.GetFromJsonAsync<List<StorageSummaryDto>>("api/storages"))!;
        var imported = Assert.Single(storages, storage => storage.Name == "Imported");
        Assert.Equal("Imported camera", imported.DeviceName);
        (await client.DeleteAsync($"api/storages/{imported.Id}")).EnsureSuccessStatusCode();
    }
}
