using EvvaZa.Core;
using SkiaSharp;

namespace EvvaZa.Core.Tests;

/// <summary>
/// Buildings, floors and floor plan images through the core's FloorPlanService, as the core
/// registers it on the shelf.
/// </summary>
public class FloorPlanTests
{
    public FloorPlanTests() => CoreFixture.InitializeCore();

    /// <summary>A PNG of the given size, filled with one colour.</summary>
    internal static byte[] Png(int width, int height, SKColor color)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(color);
        using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        return data.ToArray();
    }

    [Fact]
    public async Task FloorIsCreatedUpdatedAndDeletedWithItsImage()
    {
        var service = GlobalShelf.GetFromShelf<IFloorPlanService>();
        var building = await service.CreateBuildingAsync("Head office");
        var floor = await service.CreateFloorAsync(building.Identifier, "Ground floor");

        var firstImage = await service.SaveFloorPlanImageForFloorAsync(floor, new MemoryStream(Png(40, 30, SKColors.White)), "plan.png");
        Assert.Equal("plan.png", floor.FloorPlanImagePath);
        Assert.Equal(Path.Combine(FloorPlanService.FloorPlanStorageDirectory, floor.Identifier.ToString(), "plan.png"), (string)firstImage);
        Assert.True(File.Exists(firstImage));

        // A new image under another name replaces the old file.
        var secondImage = await service.SaveFloorPlanImageForFloorAsync(floor, new MemoryStream(Png(40, 30, SKColors.Gray)), "plan v2.png");
        Assert.False(File.Exists(firstImage));
        Assert.True(File.Exists(secondImage));

        floor.Name = "Lobby";
        Assert.True(await service.UpdateFloorAsync(floor));
        Assert.Equal("Lobby", (await service.GetFloorAsync(floor.Identifier))!.Name);
        Assert.Contains(GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.Buildings, b => b.Floors.Contains(floor));

        Assert.True(await service.DeleteFloorAsync(floor.Identifier));
        Assert.Null(await service.GetFloorAsync(floor.Identifier));
        Assert.False(File.Exists(secondImage));
        Assert.False(await service.UpdateFloorAsync(floor));
        Assert.True(await service.DeleteBuildingAsync(building.Identifier));
    }

    [Fact]
    public async Task ImageFromAStreamThatCannotSeekIsSaved()
    {
        var service = GlobalShelf.GetFromShelf<IFloorPlanService>();
        var building = await service.CreateBuildingAsync("Warehouse");
        var floor = await service.CreateFloorAsync(building.Identifier, "Ground floor");
        var compressed = new MemoryStream();
        await using (var gzip = new System.IO.Compression.GZipStream(compressed, System.IO.Compression.CompressionMode.Compress, leaveOpen: true))
        {
            gzip.Write(Png(40, 30, SKColors.White));
        }
        compressed.Position = 0;
        // A decompressing stream can be read once but cannot seek or report its length.
        await using var upload = new System.IO.Compression.GZipStream(compressed, System.IO.Compression.CompressionMode.Decompress);

        var image = await service.SaveFloorPlanImageForFloorAsync(floor, upload, "plan.png");
        Assert.Equal(Png(40, 30, SKColors.White), File.ReadAllBytes(image));
        Assert.True(await service.DeleteBuildingAsync(building.Identifier));
    }

    [Fact]
    public async Task FailedUploadUnderTheSameNameKeepsTheCurrentImage()
    {
        var service = GlobalShelf.GetFromShelf<IFloorPlanService>();
        var building = await service.CreateBuildingAsync("Annex");
        var floor = await service.CreateFloorAsync(building.Identifier, "Ground floor");
        var image = await service.SaveFloorPlanImageForFloorAsync(floor, new MemoryStream(Png(40, 30, SKColors.White)), "plan.png");

        await Assert.ThrowsAsync<FloorPlanException>(() => service.SaveFloorPlanImageForFloorAsync(floor, new MemoryStream(), "plan.png"));
        Assert.Equal("plan.png", floor.FloorPlanImagePath);
        Assert.Equal(Png(40, 30, SKColors.White), File.ReadAllBytes(image));
        Assert.True(await service.DeleteBuildingAsync(building.Identifier));
    }
}
