using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using EvvaZa.Core.Tests;
using LordeVo.Shared.Player;

namespace LordeVoServer.Tests;

[Collection(nameof(ServerCollection))]
public sealed class RecordingTests(ServerFixture server)
{
    private static async Task RefreshAsync(HttpClient client, Guid storageId) =>
        (await client.PostAsync($"api/storages/{storageId}/refresh?force=true", null)).EnsureSuccessStatusCode();

    private async Task<(HttpClient Client, StorageDetailDto Storage, string Folder)> StorageWithRecordingsAsync()
    {
        var client = await server.SignedInClientAsync();
        var folder = StorageTests.RecordingsFolder(server);
        var storage = await StorageTests.AddFolderStorageAsync(client, "Recordings", folder, "Camera " + Guid.NewGuid().ToString("N"));
        await RefreshAsync(client, storage.Id);
        return (client, storage, folder);
    }

    [Fact]
    public async Task Recordings_AreListedByDate()
    {
        var (client, storage, _) = await StorageWithRecordingsAsync();

        var dates = (await client.GetFromJsonAsync<RecordingDateAvailabilityDto>($"api/recordings/dates?storageId={storage.Id}"))!;
        Assert.Equal([new DateOnly(2024, 3, 5), new DateOnly(2024, 3, 6)], dates.Dates);

        var page = (await client.GetFromJsonAsync<PagedResult<RecordingFileDto>>($"api/recordings?page=1&pageSize=25&storageId={storage.Id}&date=2024-03-06&mediaType=Video"))!;
        var recording = Assert.Single(page.Items);
        Assert.Equal(("front_2024-03-06_09-30-00.mp4", new DateTime(2024, 3, 6, 9, 30, 0), RecordingMediaType.Video, storage.DeviceId),
            (recording.FileName, recording.CreatedAtLocal, recording.MediaType, recording.DeviceId));
        Assert.Empty((await client.GetFromJsonAsync<PagedResult<RecordingFileDto>>($"api/recordings?page=1&pageSize=25&storageId={storage.Id}&mediaType=Audio"))!.Items);
    }

    [Fact]
    public async Task Refresh_AnswersOnceAWebDavStoragesRecordingsAreListed()
    {
        using var webDav = StorageServer.StartWebDav();
        foreach (var file in Directory.GetFiles(StorageTests.RecordingsFolder(server)))
        {
            File.Copy(file, Path.Combine(webDav.DataFolder, Path.GetFileName(file)));
        }

        var client = await server.SignedInClientAsync();
        var request = new StorageMutateRequest { StorageName = "WebDAV", DeviceName = "Camera " + Guid.NewGuid().ToString("N"), IsEnabled = true, HandlerTypeId = "webdav" };
        request.Settings["Url"] = $"http://127.0.0.1:{webDav.Port}/dav/";
        request.Settings["Username"] = StorageServer.User;
        request.Settings["Password"] = StorageServer.Password;
        var storage = (await (await client.PostAsJsonAsync("api/storages", request)).Content.ReadFromJsonAsync<StorageDetailDto>())!;

        (await client.PostAsync("api/player/refresh?force=true", null)).EnsureSuccessStatusCode();

        Assert.Equal(2, (await client.GetFromJsonAsync<PagedResult<RecordingFileDto>>($"api/recordings?page=1&pageSize=25&storageId={storage.Id}"))!.TotalCount);
    }

    [Fact]
    public async Task Recording_IsStreamedThroughItsAccessUrl_InRanges()
    {
        var (client, storage, folder) = await StorageWithRecordingsAsync();
        var recording = (await client.GetFromJsonAsync<PagedResult<RecordingFileDto>>($"api/recordings?page=1&pageSize=25&storageId={storage.Id}&date=2024-03-05"))!.Items.Single();

        var access = (await (await client.PostAsync($"api/recordings/{recording.Id}/stream-access", null)).Content.ReadFromJsonAsync<RecordingStreamAccessDto>())!;
        var bytes = await client.GetByteArrayAsync(access.StreamUrl);
        Assert.Equal(File.ReadAllBytes(Path.Combine(folder, recording.FileName)), bytes);

        var ranged = new HttpRequestMessage(HttpMethod.Get, access.StreamUrl) { Headers = { Range = new RangeHeaderValue(0, 99) } };
        var partial = await client.SendAsync(ranged);
        Assert.Equal(HttpStatusCode.PartialContent, partial.StatusCode);
        Assert.Equal(100, (await partial.Content.ReadAsByteArrayAsync()).Length);

        Assert.Equal(HttpStatusCode.Forbidden, (await client.GetAsync($"api/recordings/{recording.Id}/stream?token=forged")).StatusCode);
    }

    [Fact]
    public async Task Range_IsExportedAsAPlayableFile()
    {
        var (client, storage, _) = await StorageWithRecordingsAsync();
        var start = new DateTime(2024, 3, 5, 8, 0, 1).ToString("O", CultureInfo.InvariantCulture);
        var end = new DateTime(2024, 3, 5, 8, 0, 3).ToString("O", CultureInfo.InvariantCulture);

        var response = await client.GetAsync($"api/recordings/export-range?deviceId={storage.DeviceId}&configurationId={storage.RecordingConfigurationId}&start={Uri.EscapeDataString(start)}&end={Uri.EscapeDataString(end)}");

        response.EnsureSuccessStatusCode();
        var exported = Path.Combine(server.Root, "export.mp4");
        await File.WriteAllBytesAsync(exported, await response.Content.ReadAsByteArrayAsync());
        using var ffprobe = Process.Start(new ProcessStartInfo("ffprobe", ["-v", "error", "-show_entries", "format=duration", "-of", "csv=p=0", exported]) { RedirectStandardOutput = true })!;
        var duration = double.Parse(ffprobe.StandardOutput.ReadToEnd(), CultureInfo.InvariantCulture);
        ffprobe.WaitForExit();
        Assert.InRange(duration, 1.5, 2.5);
    }
}
