using System.Net.Http.Json;
using System.Text.Json;
using LordeVo.Shared.Player;

namespace LordeVo.Shared.Tests;

public class PlayerDtoJsonTests
{
    // PlayerApiClient posts with PostAsJsonAsync, which writes the web defaults (camelCase).
    private static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

    [Fact]
    public async Task StorageMutateRequest_RoundTripsAsPlayerApiClientSendsIt()
    {
        var request = new StorageMutateRequest { StorageName = "Local", IsEnabled = true, HandlerTypeId = "FileSystem" };
        request.Settings["RootPath"] = "/srv/recordings";

        var json = await JsonContent.Create(request).ReadAsStringAsync();
        Assert.Contains("\"settings\":{\"RootPath\":\"/srv/recordings\"}", json);
        Assert.Contains("\"storageName\":\"Local\"", json);

        var back = JsonSerializer.Deserialize<StorageMutateRequest>(json, Web)!;
        Assert.Equal("Local", back.StorageName);
        Assert.True(back.IsEnabled);
        Assert.Equal("/srv/recordings", back.Settings["RootPath"]);
    }
}
