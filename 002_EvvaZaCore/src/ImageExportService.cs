/*
 * Writes floor plan images to disk, with camera markers drawn on them when asked, either for one
 * floor or for every floor of a building. The building export calls the floor export once per
 * floor. The floor export asks GenerateFloorImageWithCameras for encoded bytes and then writes
 * them to the file. Generation falls back to re-encoding the plain floor plan when there are no
 * cameras or the renderer returns null. A generation failure comes back as null, and the floor
 * export turns that null into an exception.
 */
using SkiaSharp;

namespace EvvaZa.Core
{
    public class ImageExportService : IImageExportService
    {
        /// <summary>
        /// These expression-bodied properties query GlobalShelf every time they are read, so both
        /// services only need to be registered before an export runs, not before this object is
        /// built.
        /// </summary>
        private IFloorPlanService _floorPlanService => GlobalShelf.GetFromShelf<IFloorPlanService>();
        private IAppRuntime _appRuntime => GlobalShelf.GetFromShelf<IAppRuntime>();

        public ImageExportService()
        {
            Logging.Debug($"{GetType().Name}.Constructor started");
            Logging.Debug($"{GetType().Name}.Constructor completed");
        }

        /// <summary>
        /// The argument checks sit outside the try, so they throw unwrapped. Any later failure,
        /// including the null-image throw inside the try, is caught and wrapped in another
        /// InvalidOperationException.
        /// </summary>
        public async Task ExportFloorToImage(Floor floor, FilePath filePath, bool includeCameras = true)
        {
            Logging.Debug($"{GetType().Name}.ExportFloorToImage started - Floor: {floor?.Name}, FilePath: {filePath}, IncludeCameras: {includeCameras}");

            if (floor == null)
                throw new ArgumentNullException(nameof(floor));

            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("File path cannot be null or empty", nameof(filePath));

            int cameraPositionsCount = floor.CameraPositions?.Count ?? 0;
            Logging.Debug($"{GetType().Name}.ExportFloorToImage - Floor has {cameraPositionsCount} camera positions");

            try
            {
                // The target path is passed down so that the output encoding follows its
                // extension.
                var imageBytes = await GenerateFloorImageWithCameras(floor, includeCameras, filePath);
                if (imageBytes == null)
                {
                    Logging.Warning($"{GetType().Name}.ExportFloorToImage - No image could be generated for floor: {floor.Name}");
                    throw new InvalidOperationException($"Could not generate image for floor '{floor.Name}'. Floor plan image might be missing.");
                }

                // GetDirectoryName gives an empty string for a bare file name, and then the file
                // is written relative to the current directory without creating any folder.
                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    Logging.Debug($"{GetType().Name}.ExportFloorToImage - Created directory: {directory}");
                }

                await File.WriteAllBytesAsync(filePath, imageBytes);
                Logging.Debug($"{GetType().Name}.ExportFloorToImage completed - Image exported successfully to: {filePath}");
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.ExportFloorToImage - Exception occurred: {ex}");
                throw new InvalidOperationException($"Failed to export floor '{floor.Name}' to image: {ex}", ex);
            }
        }

        /// <summary>
        /// A failure on one floor is logged and skipped, and the loop carries on. For example, with
        /// three floors where one has no plan image, two files are written and nothing is thrown.
        /// </summary>
        public async Task ExportBuildingToImageFolder(Building building, FilePath folderPath, bool includeCameras = true)
        {
            Logging.Debug($"{GetType().Name}.ExportBuildingToImageFolder started - Building: {building?.Name}, FolderPath: {folderPath}, IncludeCameras: {includeCameras}");

            if (building == null)
                throw new ArgumentNullException(nameof(building));

            if (string.IsNullOrEmpty(folderPath))
                throw new ArgumentException("Folder path cannot be null or empty", nameof(folderPath));

            int floorCount = building.Floors?.Count ?? 0;
            Logging.Debug($"{GetType().Name}.ExportBuildingToImageFolder - Building has {floorCount} floors");

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
                Logging.Debug($"{GetType().Name}.ExportBuildingToImageFolder - Created folder: {folderPath}");
            }

            int exportedCount = 0;
            foreach (var floor in building.Floors ?? Enumerable.Empty<Floor>())
            {
                try
                {
                    // Splitting on invalid file-name characters and joining with "_" puts an
                    // underscore in place of each such character, so "Level 1/2" becomes "Level
                    // 1_2". A null name becomes "Floor". Floors whose cleaned names match write to
                    // the same path, and the later one replaces the earlier.
                    var safeFloorName = string.Join("_", floor.Name?.Split(Path.GetInvalidFileNameChars()) ?? new[] { "Floor" });
                    var fileName = $"{safeFloorName}.png";
                    var filePath = Path.Combine(folderPath, fileName);

                    await ExportFloorToImage(floor, filePath, includeCameras);
                    exportedCount++;
                    Logging.Debug($"{GetType().Name}.ExportBuildingToImageFolder - Exported floor '{floor.Name}' to: {fileName}");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"{GetType().Name}.ExportBuildingToImageFolder - Failed to export floor '{floor.Name}': {ex}");
                }
            }

            Logging.Debug($"{GetType().Name}.ExportBuildingToImageFolder completed - Successfully exported {exportedCount} of {floorCount} floors");

            // This also throws for a building with no floors or a null Floors list, since then
            // nothing is exported.
            if (exportedCount == 0)
            {
                throw new InvalidOperationException($"No floors could be exported from building '{building.Name}'. Check that floors have floor plan images.");
            }
        }

        /// <summary>
        /// This overload passes no path, so the output is always encoded as PNG.
        /// </summary>
        private async Task<byte[]?> GenerateFloorImageWithCameras(Floor floor, bool includeCameras)
        {
            return await GenerateFloorImageWithCameras(floor, includeCameras, null);
        }

        /// <summary>
        /// This method never throws. It returns null for a null floor, a missing plan file, or any
        /// exception, and callers must treat null as failure.
        /// </summary>
        private async Task<byte[]?> GenerateFloorImageWithCameras(Floor floor, bool includeCameras, string filePath)
        {
            Logging.Debug($"{GetType().Name}.GenerateFloorImageWithCameras started - Floor: {floor?.Name}, IncludeCameras: {includeCameras}, CameraPositions: {floor?.CameraPositions?.Count ?? 0}");

            try
            {
                if (floor == null)
                {
                    Logging.Debug($"{GetType().Name}.GenerateFloorImageWithCameras - Floor is null, returning null");
                    return null;
                }

                var originalFloorPath = _floorPlanService.GetFloorPlanImagePath(floor);
                var pathExists = File.Exists(originalFloorPath);
                Logging.Debug($"{GetType().Name}.GenerateFloorImageWithCameras - FloorPlanPath: {originalFloorPath}, PathExists: {pathExists}");

                if (!pathExists)
                {
                    Logging.Debug($"{GetType().Name}.GenerateFloorImageWithCameras - Floor plan image not found, returning null");
                    return null;
                }

                var imageFormat = GetImageFormatForFilePath(filePath);

                // The "== true" test treats a null camera list the same as an empty one.
                if (includeCameras && floor.CameraPositions?.Any() == true)
                {
                    var cameraPositions = floor.CameraPositions.ToList();

                    // GetCameraLabelText is handed to the renderer as a callback that supplies the
                    // label text for each camera position.
                    var imageBytes = FloorPlanImageRenderer.RenderFloorPlan(
                        originalFloorPath,
                        cameraPositions,
                        GetCameraLabelText,
                        includeCameras: true,
                        imageFormat: imageFormat,
                        quality: 90
                    );

                    // When the renderer returns null, control falls through to the plain floor
                    // plan, so the exported image has no camera markers and no error is raised.
                    if (imageBytes != null)
                    {
                        return imageBytes;
                    }
                }

                var floorPlanBytes = await File.ReadAllBytesAsync(originalFloorPath);
                // The plan is re-encoded rather than copied so the output matches the requested
                // format. A PNG plan exported to a ".jpg" path comes out as JPEG at quality 90.
                return TryConvertEncodedImage(floorPlanBytes, imageFormat, 90);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{GetType().Name}.GenerateFloorImageWithCameras - Exception occurred: {ex}");
                Logging.Warning($"Failed to generate floor image with cameras: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Matching is case-insensitive through ToLowerInvariant, so "Plan.JPG" gives Jpeg. Any
        /// other extension, such as ".webp" or none at all, gives Png.
        /// </summary>
        private static SKEncodedImageFormat GetImageFormatForFilePath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return SKEncodedImageFormat.Png;

            var extension = Path.GetExtension(filePath).ToLowerInvariant();
            return extension switch
            {
                ".jpg" => SKEncodedImageFormat.Jpeg,
                ".jpeg" => SKEncodedImageFormat.Jpeg,
                _ => SKEncodedImageFormat.Png
            };
        }

        /// <summary>
        /// Decodes the bytes into an SKImage and encodes them again in the target format. It
        /// returns null when the data cannot be decoded or when encoding or any step throws.
        /// </summary>
        private static byte[]? TryConvertEncodedImage(byte[] encodedBytes, SKEncodedImageFormat format, int quality)
        {
            try
            {
                using var image = SKImage.FromEncodedData(encodedBytes);
                if (image == null)
                    return null;

                using var encoded = image.Encode(format, quality);
                return encoded?.ToArray();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Debug($"{nameof(ImageExportService)}.{nameof(TryConvertEncodedImage)} failed: {ex.GetType().Name} - {ex}");
                return null;
            }
        }

        /// <summary>
        /// The label is the device's CustomName, or its Name when CustomName is null, or null when
        /// the camera has no DeviceId or no device matches. Only null falls back, so an empty
        /// CustomName is returned as it is. The whole device tree is searched again on every call.
        /// </summary>
        private string? GetCameraLabelText(CameraPosition camera)
        {
            if (!camera.DeviceId.HasValue)
                return null;

            var device = _appRuntime.Configuration.GetAllDevicesRecursively()
                .FirstOrDefault(d => d.Identifier == camera.DeviceId.Value);

            return device?.CustomName ?? device?.Name;
        }
    }
}
