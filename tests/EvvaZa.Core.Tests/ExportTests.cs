using System.Diagnostics;
using EvvaZa.Core;
using SkiaSharp;

namespace EvvaZa.Core.Tests;

/// <summary>
/// A floor exported to PNG by ImageExportService and a building exported to PDF by
/// PdfExportService (drawn through the QuestPDF stand-in with PDFsharp), read back with pdftotext.
/// </summary>
public class ExportTests : IDisposable
{
    private readonly IFloorPlanService _floorPlans;
    private readonly List<Guid> _buildings = new();
    private readonly List<IDevice> _devices = new();

    public ExportTests()
    {
        CoreFixture.InitializeCore();
        _floorPlans = GlobalShelf.GetFromShelf<IFloorPlanService>();
    }

    public void Dispose()
    {
        foreach (var building in _buildings)
            _floorPlans.DeleteBuildingAsync(building).GetAwaiter().GetResult();
        foreach (var device in _devices)
            GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy.Remove(device);
    }

    private async Task<(Building Building, Floor Floor, CameraPosition Camera)> BuildingWithFloor(string buildingName, string floorName)
    {
        var building = await _floorPlans.CreateBuildingAsync(buildingName);
        _buildings.Add(building.Identifier);
        var floor = await _floorPlans.CreateFloorAsync(building.Identifier, floorName);
        await _floorPlans.SaveFloorPlanImageForFloorAsync(floor, new MemoryStream(FloorPlanTests.Png(800, 600, SKColors.White)), "plan.png");
        var camera = await _floorPlans.CreateCameraPositionAsync(floor.Identifier, 0.25, 0.5);
        return (building, floor, camera);
    }

    [Fact]
    public async Task FloorIsExportedToPngWithItsCameraMarker()
    {
        var (_, floor, _) = await BuildingWithFloor("Warehouse", "Hall");
        var file = Path.Combine(CoreFixture.DataDirectory, "export", "hall.png");

        await GlobalShelf.GetFromShelf<IImageExportService>().ExportFloorToImage(floor, file);

        using var image = SKBitmap.Decode(file);
        Assert.Equal((800, 600), (image.Width, image.Height));
        // The marker (128 px, default colour #FF6961) sits at 25 % / 50 %: (200, 300); its icon covers the middle.
        Assert.Equal(new SKColor(0xFF, 0x69, 0x61), image.GetPixel(150, 300));
        Assert.Equal(SKColors.White, image.GetPixel(700, 100));
    }

    [Fact]
    public async Task BuildingIsExportedToPdfWithItsFloorNames()
    {
        var (building, _, camera) = await BuildingWithFloor("Head office", "Ground floor");
        var second = await _floorPlans.CreateFloorAsync(building.Identifier, "First floor");
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = "Entrance camera";
        GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy.Add(device);
        _devices.Add(device);
        await _floorPlans.LinkCameraToDeviceAsync(camera.Identifier, device.Identifier);
        var file = Path.Combine(CoreFixture.DataDirectory, "export", "head office.pdf");
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);

        await GlobalShelf.GetFromShelf<IPdfExportService>().ExportBuildingToPdf(building, file, includeCameraDetails: true);

        using var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"-layout \"{file}\" -") { RedirectStandardOutput = true })!;
        var text = pdftotext.StandardOutput.ReadToEnd();
        pdftotext.WaitForExit();
        Assert.Equal(0, pdftotext.ExitCode);
        var pages = text.Split('\f', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, pages.Length);
        Assert.Contains("Ground floor", pages[0]);
        Assert.Contains("Entrance camera", pages[0]);
        Assert.Matches(@"1\s*/\s*2", pages[0]);
        Assert.Contains("First floor", pages[1]);
        Assert.Contains("Head office", pages[1]);
    }
}
