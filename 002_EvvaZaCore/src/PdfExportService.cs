/*
 * Builds PDF reports of floor plans with QuestPDF. ExportBuildingToPdf places every floor of a
 * building in one document with page breaks between floors, and ExportFloorToPdf renders a single
 * floor. Both check their arguments, can preload device thumbnails from the temp directory as PNG
 * bytes, and hand each floor's body to ComposeFloorPage. ComposeFloorPage draws the floor plan
 * with camera labels through FloorPlanImageRenderer, falls back to the plain image, and adds a
 * table of linked devices. The image helpers return null instead of throwing, so an unreadable
 * file only leaves a gap, and the finished document is written on a thread-pool task.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System.Globalization;

namespace EvvaZa.Core
{
    /// <summary>
    /// Service for PDF export functions
    /// </summary>
    public class PdfExportService : IPdfExportService
    {
        /// <summary>
        /// Both services are fetched from GlobalShelf on every access rather than stored, so they
        /// must be registered before any export runs, and nothing is cached between calls.
        /// </summary>
        private IFloorPlanService _floorPlanService => GlobalShelf.GetFromShelf<IFloorPlanService>();
        private IAppRuntime _appRuntime => GlobalShelf.GetFromShelf<IAppRuntime>();

        /// <summary>
        /// Initializes the PdfExportService with dependencies
        /// </summary>
        public PdfExportService()
        {
            // The QuestPDF license is a process-wide setting that must be assigned before any
            // document is generated, so constructing this service is what makes the export methods
            // usable.
            Logging.Debug($"{this.GetType().Name}.Constructor started");
            
            // Initialize QuestPDF with Community license
            QuestPDF.Settings.License = LicenseType.Community;
            Logging.Debug($"{this.GetType().Name}.Constructor completed - QuestPDF license set to Community");
        }

        /// <summary>
        /// Export all floors of a building to PDF
        /// </summary>
        public async Task ExportBuildingToPdf(Building building, string filePath, bool includeCameraDetails)
        {
            // The name is read with ?. because this log line runs before the null check below.
            Logging.Debug($"{this.GetType().Name}.ExportBuildingToPdf started - Building: {building?.Name}, FilePath: {filePath}, IncludeCameraDetails: {includeCameraDetails}");
            
            if (building == null)
                throw new ArgumentNullException(nameof(building));
            
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("File path cannot be null or empty", nameof(filePath));

            // The thumbnails stay null when details are off. ComposeFloorPage only reads them
            // inside the device table, which is also skipped in that case.
            IReadOnlyDictionary<Guid, byte[]> deviceThumbnails = null;
            if (includeCameraDetails == true)
            {
                // Thumbnails are loaded once for the whole building. LoadDeviceThumbnails removes
                // duplicate ids, so a device placed on two floors is read from disk only once. A
                // null Floors collection gives an empty map.
                deviceThumbnails = LoadDeviceThumbnails(building.Floors?.SelectMany(f => f.CameraPositions) ?? Enumerable.Empty<CameraPosition>());
            }

            Logging.Debug($"{this.GetType().Name}.ExportBuildingToPdf - Building has {building.Floors?.Count ?? 0} floors");

            // The timestamp is taken once, in local time, and formatted with the invariant
            // culture. Every header therefore shows the same minute-precision value regardless of
            // the user's regional settings.
            var generatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

            // A single page definition is used. Its content column flows over as many physical
            // pages as the floors need, and the header and footer repeat on each page.
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4);
                    page.Margin(20, Unit.Point);
                    page.DefaultTextStyle(x => x.FontSize(12));

                    // The header has a fixed height of 50 points, so its two text lines must fit
                    // into that band on every page.
                    page.Header()
                        .Height(50)
                        .AlignCenter()
                        .Text(text =>
                        {
                            text.Span(building.Name).FontSize(24).Bold();
                            // The empty Line ends the name's line, which places the generated-at
                            // subtitle on a new line under the building name.
                            text.Line("");
                            text.Span(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PdfExport_FloorPlansHeaderFormat, generatedAt)).FontSize(12);
                        });

                    page.Content()
                        .Column(column =>
                        {
                            // The counter only suppresses a break before the first floor. With
                            // three floors, breaks are inserted before the second and third,
                            // giving two breaks in total.
                            var floorIndex = 0;
                            foreach (var floor in building.Floors ?? Enumerable.Empty<Floor>())
                            {
                                // Add page break between floors (but not before the first floor)
                                if (floorIndex > 0)
                                {
                                    column.Item().PageBreak();
                                }
                                
                                // Every floor receives the same building-wide thumbnail map. It is
                                // keyed by device id, so floors look up only their own devices.
                                column.Item().Element(container => ComposeFloorPage(container, floor, includeCameraDetails, deviceThumbnails));
                                floorIndex++;
                            }
                        });

                    page.Footer()
                        .Height(20)
                        .AlignCenter()
                        .Text(text =>
                        {
                            // The footer reads "current / total", for example "2 / 5" on the
                            // second of five pages.
                            text.CurrentPageNumber();
                            text.Span(" / ");
                            text.TotalPages();
                        });
                });
            });

            Logging.Debug($"{this.GetType().Name}.ExportBuildingToPdf - Generating PDF document to: {filePath}");
            // GeneratePdf is synchronous and writes the file itself. Task.Run moves that work off
            // the caller's thread, and any I/O or layout exception surfaces when the returned task
            // is awaited.
            await Task.Run(() => document.GeneratePdf(filePath));
            Logging.Debug($"{this.GetType().Name}.ExportBuildingToPdf completed - PDF exported successfully");
        }

        /// <summary>
        /// Export a single floor to PDF
        /// </summary>
        public async Task ExportFloorToPdf(Floor floor, string filePath, bool includeCameraDetails)
        {
            // Follows the same steps as the building export, but for one floor. There are no page
            // breaks, the header shows the floor name, and the footer shows the generation text
            // instead of page numbers.
            Logging.Debug($"{this.GetType().Name}.ExportFloorToPdf started - Floor: {floor?.Name}, FilePath: {filePath}, IncludeCameraDetails: {includeCameraDetails}");

            if (floor == null)
                throw new ArgumentNullException(nameof(floor));

            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("File path cannot be null or empty", nameof(filePath));

            IReadOnlyDictionary<Guid, byte[]> deviceThumbnails = null;
            if (includeCameraDetails == true)
            {
                deviceThumbnails = LoadDeviceThumbnails(floor.CameraPositions);
            }

            // CameraPositions is read with ?. here, but ComposeFloorPage enumerates it without a
            // null check, so in practice a floor needs a non-null collection.
            Logging.Debug($"{this.GetType().Name}.ExportFloorToPdf - Floor has {floor.CameraPositions?.Count ?? 0} camera positions");

            var generatedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4);
                    page.Margin(20, Unit.Point);
                    page.DefaultTextStyle(x => x.FontSize(12));

                    // The floor name appears in this header and again as the first line of
                    // ComposeFloorPage. This header is the bare name, with no fallback for a null
                    // value.
                    page.Header()
                        .Height(50)
                        .AlignCenter()
                        .Text(floor.Name).FontSize(20).Bold();

                    page.Content()
                        .Element(container => ComposeFloorPage(container, floor, includeCameraDetails, deviceThumbnails));

                    page.Footer()
                        .Height(20)
                        .AlignCenter()
                        .Text(string.Format(CultureInfo.InvariantCulture, Properties.Resources.PdfExport_GeneratedOnFormat, generatedAt));
                });
            });

            Logging.Debug($"{this.GetType().Name}.ExportFloorToPdf - Generating PDF document to: {filePath}");
            await Task.Run(() => document.GeneratePdf(filePath));
            Logging.Debug($"{this.GetType().Name}.ExportFloorToPdf completed - PDF exported successfully");
        }

        /// <summary>
        /// Compose a floor page with plan, table, and optional camera list
        /// </summary>
        private void ComposeFloorPage(IContainer container, Floor floor, bool includeCameraDetails, IReadOnlyDictionary<Guid, byte[]> deviceThumbnails)
        {
            // Accepts a null floor, which can reach it through a building whose Floors list
            // contains a null entry. The single-floor export rejects null before calling it.
            Logging.Debug($"{this.GetType().Name}.ComposeFloorPage started - Floor: {floor?.Name}, IncludeCameraDetails: {includeCameraDetails}, CameraPositions: {floor?.CameraPositions?.Count ?? 0}");

            // For a null floor the page gets only a "floor not found" heading, so the building
            // export still produces a page in that slot.
            if (floor == null)
            {
                Logging.Warning($"{this.GetType().Name}.ComposeFloorPage - Floor is null, adding empty page");
                container.Column(column =>
                {
                    column.Item().Text(Properties.Resources.PdfExport_FloorNotFound).FontSize(18).Bold();
                });
                return;
            }
            
            container.Column(column =>
            {
                // Floor Name
                Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Adding floor name header: {floor.Name}");
                // A floor without a name still gets a heading, using the resource text for unnamed
                // floors.
                column.Item()
                    .Text(floor.Name ?? Properties.Resources.PdfExport_UnnamedFloor)
                    .FontSize(18)
                    .Bold();

                // An item with only vertical padding and no content acts as a 10-point spacer
                // between the heading and the plan.
                column.Item().PaddingVertical(10);

                // Floor Plan Image with cameras drawn
                var hasFloorPlanImage = !string.IsNullOrEmpty(floor.FloorPlanImagePath);
                Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - HasFloorPlanImage: {hasFloorPlanImage}, ImagePath: {floor.FloorPlanImagePath}");

                // The plan is drawn only when the floor has an image path and the resolved file
                // exists. Otherwise the section is silently left out and the table follows
                // directly.
                if (hasFloorPlanImage)
                {
                    var fullImagePath = _floorPlanService.GetFloorPlanImagePath(floor);
                    var imageExists = File.Exists(fullImagePath);
                    Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Full image path: {fullImagePath}, ImageExists: {imageExists}");

                    if (imageExists)
                    {
                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Generating floor image with cameras");
                        // Generate image with cameras drawn using SkiaSharp
                        var imageBytes = GenerateFloorImageWithCameras(floor);
                        // If rendering the cameras onto the plan fails or returns nothing, the
                        // plain floor image is re-encoded as PNG, which shows the plan without
                        // camera markers.
                        if (imageBytes == null)
                        {
                            imageBytes = TryGetFloorImageBytesAsPng(fullImagePath);
                        }
                        
                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Image generated: {imageBytes != null}, Size: {imageBytes?.Length ?? 0} bytes");
                        if (imageBytes != null)
                        {
                            // MaxHeight caps the plan at 500 points, and FitArea scales it to fit
                            // that box and the page width while keeping its aspect ratio.
                            column.Item()
                                .AlignCenter()
                                .MaxHeight(500)
                                .Image(imageBytes)
                                .FitArea();
                            Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Floor image added to PDF with max height 500");
                        }
                    }
                }

                // Camera Table (if requested)
                var shouldIncludeTable = includeCameraDetails && floor.CameraPositions.Any(c => c.DeviceId != null);
                // The table is added only when details were requested and at least one position
                // has a DeviceId. Positions without a linked device never produce a row.
                Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - ShouldIncludeTable: {shouldIncludeTable} (IncludeCameraDetails: {includeCameraDetails}, LinkedCameraCount: {floor.CameraPositions.Count(c => c.DeviceId != null)})");

                if (shouldIncludeTable)
                {
                    column.Item().PaddingVertical(20);

                    column.Item()
                        .Text(Properties.Resources.PdfExport_Devices)
                        .FontSize(16)
                        .Bold();

                    column.Item().PaddingVertical(10);
                    Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Added devices table header");

                    column.Item().Table(table =>
                    {
                        // Define columns
                        table.ColumnsDefinition(columns =>
                        {
                            // The preview column is fixed at 240 points and the single relative
                            // column takes the rest. On A4 (about 595 points wide) with 20-point
                            // margins that leaves roughly 555 − 240 = 315 points for the device
                            // name.
                            columns.ConstantColumn(240); // Preview column
                            columns.RelativeColumn(3);   // Device column
                        });

                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Table columns defined (2 columns)");

                        // Header row
                        table.Header(header =>
                        {
                            // Cells defined in table.Header repeat at the top of each page the
                            // table spans. Both header cells use the same CellStyle as the data
                            // cells so borders line up.
                            header.Cell().Element(CellStyle).Background(Colors.Grey.Medium).Text(Properties.Resources.PdfExport_Preview).Bold();
                            header.Cell().Element(CellStyle).Background(Colors.Grey.Medium).Text(Properties.Resources.PdfExport_Device).Bold();
                        });
                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Table header added");

                        // Data rows - Display linked devices
                        var deviceIds = floor.CameraPositions
                            .Where(c => c.DeviceId.HasValue)
                            .Select(c => c.DeviceId!.Value)
                            .Distinct()
                            .ToList();

                        // The device lookup is built once per floor, and the ids above are
                        // distinct, so a device placed at several positions gets only one row.
                        // ToDictionary requires every device Identifier in the configuration to be
                        // unique.
                        var devicesById = _appRuntime.Configuration.GetAllDevicesRecursively().ToDictionary(d => d.Identifier, d => d);

                        // Rows are sorted by display name: CustomName first, then Name. An id
                        // missing from the configuration sorts under the empty string, so it comes
                        // first and is labelled as not linked. For ids A (found, "Lobby") and B
                        // (unknown), B's row comes before Lobby.
                        var orderedDevices = deviceIds
                            .Select(id => (Id: id, Device: devicesById.GetValueOrDefault(id)))
                            .OrderBy(x => x.Device?.CustomName ?? x.Device?.Name ?? string.Empty)
                            .ToList();

                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Processing {orderedDevices.Count} device rows");
                        foreach (var (deviceId, device) in orderedDevices)
                        {
                            var cameraName = device?.CustomName ?? device?.Name ?? Properties.Resources.PdfExport_NotLinked;

                            Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - Adding device row: {cameraName} ({deviceId})");

                            // Each row must add exactly two cells. If one is missing, QuestPDF
                            // fills cells left to right and every later name would shift into the
                            // wrong column. That is why a missing thumbnail still adds an empty
                            // cell.
                            if (deviceThumbnails != null &&
                                deviceThumbnails.TryGetValue(deviceId, out var thumbBytes) && thumbBytes != null)
                            {
                                table.Cell().Element(CellStyle)
                                    .Height(150)
                                    .AlignCenter()
                                    .AlignMiddle()
                                    .Image(thumbBytes)
                                    .FitArea();
                            }
                            else
                            {
                                // The empty cell keeps the 150-point height so rows with and
                                // without thumbnails line up.
                                table.Cell().Element(CellStyle).Height(150).Text(string.Empty);
                            }

                            table.Cell().Element(CellStyle).Height(150).AlignMiddle().Text(cameraName);
                        }
                        Logging.Debug($"{this.GetType().Name}.ComposeFloorPage - All device rows added to table");
                    });
                }
            });

            Logging.Debug($"{this.GetType().Name}.ComposeFloorPage completed - Floor page composition finished");
        }

        /// <summary>
        /// Apply cell styling to table cells
        /// </summary>
        private static IContainer CellStyle(IContainer container)
        {
            // Cells get a 1-point medium grey border and 5 points of inner padding. The padding is
            // applied inside the border, so content never touches the lines.
            return container
                .Border(1)
                .BorderColor(Colors.Grey.Medium)
                .Padding(5);
        }

        /// <summary>
        /// Returns one entry for each distinct linked device id. The value is null when no
        /// thumbnail exists or it cannot be decoded, so callers must check the value as well as the
        /// key.
        /// </summary>
        private static IReadOnlyDictionary<Guid, byte[]> LoadDeviceThumbnails(IEnumerable<CameraPosition> cameras)
        {
            var result = new Dictionary<Guid, byte[]>();
            // Positions without a DeviceId are skipped, and Distinct ensures each device file is
            // read only once even if it appears at several positions.
            foreach (var deviceId in cameras.Select(c => c.DeviceId).Where(x => x.HasValue).Select(x => x!.Value).Distinct())
            {
                try
                {
                    result[deviceId] = TryGetThumbnailBytes(deviceId);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Debug($"{nameof(PdfExportService)}.{nameof(LoadDeviceThumbnails)} failed: {ex.GetType().Name} - {ex}");
                    result[deviceId] = null;
                }
            }

            return result;
        }

        private static byte[] TryGetThumbnailBytes(Guid deviceId)
        {
            try
            {
                // The thumbnail is expected as "Thumbnail-{id}.bmp" in the core temp directory. A
                // missing file yields null rather than an exception.
                var thumbnailPath = Path.Combine(CoreHelper.TempDirectoryPath, $"Thumbnail-{deviceId}.bmp");
                if (!File.Exists(thumbnailPath))
                    return null;

                var bytes = File.ReadAllBytes(thumbnailPath);
                // The bytes are decoded by their content, so the .bmp extension does not restrict
                // the format that is accepted. The result is always re-encoded as PNG.
                return TryConvertEncodedImageToPngBytes(bytes);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(PdfExportService)}.{nameof(TryGetThumbnailBytes)} failed: {ex.GetType().Name} - {ex}");
                return null;
            }
        }

        private static byte[] TryConvertEncodedImageToPngBytes(byte[] encodedImageBytes)
        {
            try
            {
                // FromEncodedData returns null for data Skia cannot recognise, which becomes a
                // null result. Re-encoding means QuestPDF always receives PNG bytes, whatever the
                // source format was.
                using var image = SKImage.FromEncodedData(encodedImageBytes);
                if (image == null)
                    return null;

                // PNG is lossless, so the quality argument has no visible effect here. data may be
                // null if encoding fails, which the ?. turns into a null result.
                using var data = image.Encode(SKEncodedImageFormat.Png, 90);
                return data?.ToArray();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(PdfExportService)}.{nameof(TryConvertEncodedImageToPngBytes)} failed: {ex.GetType().Name} - {ex}");
                return null;
            }
        }

        private static byte[] TryGetFloorImageBytesAsPng(string imagePath)
        {
            try
            {
                // A blank or missing path returns null before any read, so the caller simply
                // leaves the plan out.
                if (string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath))
                    return null;

                var bytes = File.ReadAllBytes(imagePath);
                return TryConvertEncodedImageToPngBytes(bytes);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(PdfExportService)}.{nameof(TryGetFloorImageBytesAsPng)} failed: {ex.GetType().Name} - {ex}");
                return null;
            }
        }

        /// <summary>
        /// Generate floor plan image with cameras drawn on it using SkiaSharp
        /// </summary>
        private byte[] GenerateFloorImageWithCameras(Floor floor)
        {
            // Returns null on any failure, including exceptions from the renderer.
            // ComposeFloorPage treats null as the signal to fall back to the plain image.
            Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras started - Floor: {floor?.Name}, CameraPositions: {floor?.CameraPositions?.Count ?? 0}");
            try
            {
                if (floor == null)
                {
                    Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras - Floor is null, returning null");
                    return null;
                }

                // The path is resolved and checked again here because this method can be called
                // independently of the check in ComposeFloorPage.
                var floorPlanPath = _floorPlanService.GetFloorPlanImagePath(floor);
                var pathExists = File.Exists(floorPlanPath);
                Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras - FloorPlanPath: {floorPlanPath}, PathExists: {pathExists}");
                if (!pathExists)
                {
                    Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras - Floor plan image not found, returning null");
                    return null;
                }

                // ToList takes a snapshot of the positions so the renderer works on a fixed list.
                var cameraPositions = floor.CameraPositions.ToList();
                // Each camera's label comes from GetCameraLabelText. A camera without a linked or
                // known device gets a null label.
                var imageBytes = FloorPlanImageRenderer.RenderFloorPlan(
                    floorPlanPath,
                    cameraPositions,
                    GetCameraLabelText,
                    true,
                    SKEncodedImageFormat.Png,
                    90);
                
                Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras completed - Generated image size: {imageBytes?.Length ?? 0} bytes");
                return imageBytes;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{this.GetType().Name}.GenerateFloorImageWithCameras - Exception occurred: {ex}");
                Logging.Warning($"Failed to generate floor image with cameras: {ex}");
                return null;
            }
        }

        /// <summary>
        /// The label is the device's custom name when set, otherwise its name, otherwise null.
        /// </summary>
        private string GetCameraLabelText(CameraPosition camera)
        {
            var device = GetLinkedDevice(camera);
            return device?.CustomName ?? device?.Name;
        }

        /// <summary>
        /// Get linked device for a camera position
        /// </summary>
        private IDevice GetLinkedDevice(CameraPosition camera)
        {
            Logging.Debug($"{this.GetType().Name}.GetLinkedDevice started - DeviceId: {camera?.DeviceId}");
            
            if (camera?.DeviceId == null)
            {
                Logging.Debug($"{this.GetType().Name}.GetLinkedDevice - No device ID, returning null");
                return null;
            }

            // Every call walks the full device tree from the configuration. For a floor with N
            // labelled cameras this walk runs N times, once per label.
            var device = _appRuntime.Configuration.GetAllDevicesRecursively()
                .FirstOrDefault(d => d.Identifier == camera.DeviceId.Value);

            Logging.Debug($"{this.GetType().Name}.GetLinkedDevice completed - Device found: {device != null}, Name: {device?.Name}");
            return device;
        }

    }
}
