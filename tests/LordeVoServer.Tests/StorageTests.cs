using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using LordeVo.Shared.Player;

namespace LordeVoServer.Tests;

[Collection(nameof(ServerCollection))]
public sealed class StorageTests(ServerFixture server)
{
    /// <summary>
    /// A folder with two short MPEG-4 recordings (every frame a key frame), named with their
    /// start times as the recorder names them: 2024-03-05 08:00:00 and 2024-03-06 09:30:00.
    /// </summary>
    internal static string RecordingsFolder(ServerFixture server)
    {
        var folder = Directory.CreateDirectory(Path.Combine(server.Root, "recordings-" + Guid.NewGuid().ToString("N"))).FullName;
        foreach (var name in new[] { "front_2024-03-05_08-00-00.mp4", "front_2024-03-06_09-30-00.mp4" })
        {
            using var ffmpeg = Process.Start("ffmpeg", ["-hide_banner", "-loglevel", "error", "-y", "-f", "lavfi", "-i", "testsrc=duration=4:size=160x120:rate=10",
                "-c:v", "mpeg4", "-g", "1", Path.Combine(folder, name)])!;
            ffmpeg.WaitForExit();
        }

        return folder;
    }

    internal static async Task<StorageDetailDto> AddFolderStorageAsync(HttpClient client, string name, string folder, string device = "Front door")
    {
        var request = new StorageMutateRequest { StorageName = name, DeviceName = device, IsEnabled = true, HandlerTypeId = "filesystempath" };
        request.Settings["BasePath"] = folder;
        var response = await client.PostAsJsonAsync("api/storages", request);
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<StorageDetailDto>())!;
    }

    [Fact]
    public async Task Storage_IsAdded_Edited_Moved_AndRemoved()
    {
        var client = await server.SignedInClientAsync();
        var handlers = (await client.GetFromJsonAsync<List<StorageHandlerDescriptorDto>>("api/storages/handlers"))!;
        Assert.Contains(handlers.Single(handler => handler.Id == "filesystempath").Fields, field => field.Key == "BasePath");

        var first = await AddFolderStorageAsync(client, "First", Path.Combine(server.Root, "a"));
        var second = await AddFolderStorageAsync(client, "Second", Path.Combine(server.Root, "b"));

        List<Guid> Order(List<StorageSummaryDto> list) => list.Where(s => s.Id == first.Id || s.Id == second.Id).Select(s => s.Id).ToList();
        Assert.Equal([first.Id, second.Id], Order((await client.GetFromJsonAsync<List<StorageSummaryDto>>("api/storages"))!));
        var moved = await client.PostAsync($"api/storages/{second.Id}/move-up", null);
        Assert.True((await moved.Content.ReadFromJsonAsync<PlayerActionResultDto>())!.Success);
        Assert.Equal([second.Id, first.Id], Order((await client.GetFromJsonAsync<List<StorageSummaryDto>>("api/storages"))!));

        var edit = new StorageMutateRequest { StorageName = "Renamed", DeviceName = "Back door", IsEnabled = false, HandlerTypeId = "filesystempath" };
        edit.Settings["BasePath"] = Path.Combine(server.Root, "c");
        (await client.PutAsJsonAsync($"api/storages/{first.Id}", edit)).EnsureSuccessStatusCode();

        var edited = (await client.GetFromJsonAsync<StorageDetailDto>($"api/storages/{first.Id}"))!;
        Assert.Equal(("Renamed", "Back door", false, Path.Combine(server.Root, "c")), (edited.Name, edited.DeviceName, edited.IsEnabled, edited.Settings["BasePath"]));

        (await client.DeleteAsync($"api/storages/{first.Id}")).EnsureSuccessStatusCode();
        (await client.DeleteAsync($"api/storages/{second.Id}")).EnsureSuccessStatusCode();
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"api/storages/{first.Id}")).StatusCode);
    }

    [Fact]
    public async Task UnknownHandler_IsRefusedWithAMessage()
    {
        var client = await server.SignedInClientAsync();
        var response = await client.PostAsJsonAsync("api/storages", new StorageMutateRequest { StorageName = "X", HandlerTypeId = "nosuch" });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("nosuch", await response.Content.ReadAsStringAsync());
    }
}
