using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;

namespace EvvaZa.Core;

/// <summary>
/// Service for managing floor plan data, buildings, floors, and camera positions
/// </summary>
public class FloorPlanService : IFloorPlanService
{
    /// <summary>
    /// This is read from the shelf on every access, never cached, so each call sees whichever
    /// Configuration the runtime holds at that moment.
    /// </summary>
    private Configuration _configuration => GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;

    /// <summary>
    /// Initializes a new instance of the <see cref="FloorPlanService"/> class
    /// </summary>
    public FloorPlanService()
    {
        Logging.Debug($"{GetType().Name}.Constructor completed - FloorPlan storage directory: {FloorPlanStorageDirectory}");
    }

    /// <summary>
    /// Gets the FloorPlanStorageDirectory directory
    /// </summary>
    /// <value>
    /// The storage directory for floor plan images
    /// </value>
    public static string FloorPlanStorageDirectory
    {
        // Each read creates the directory if it is missing. Code that uses this property can rely
        // on the folder existing.
        get
        {
            var directory = Path.Combine(CoreHelper.WorkingDirectoryPath, "FloorPlans");
            Directory.CreateDirectory(directory);
            return directory;
        }
    }

    /// <summary>
    /// Validates if the provided file is a valid image format for floor plans
    /// </summary>
    /// <param name="fileName">The file name to validate</param>
    /// <returns>True if the file format is valid, false otherwise</returns>
    public bool IsValidImageFormat(string fileName)
    {
        Logging.Debug($"{GetType().Name}.IsValidImageFormat started - FileName: {fileName}");
        if (string.IsNullOrEmpty(fileName))
        {
            Logging.Debug($"{GetType().Name}.IsValidImageFormat - FileName is null or empty, returning false");
            return false;
        }

        // Extensions are compared in lowercase, so "PLAN.PNG" passes. A name with no extension
        // gives an empty string, which is not in the list.
        var extension = Path.GetExtension(fileName).ToLowerInvariant();
        var result = ValidImageExtensions.Contains(extension);
        Logging.Debug($"{GetType().Name}.IsValidImageFormat completed - Extension: {extension}, IsValid: {result}");
        return result;
    }

    /// <summary>
    /// Saves a floor plan image to the local storage
    /// </summary>
    /// <param name="imageStream">The image stream to save</param>
    /// <param name="fileName">The original file name</param>
    /// <returns>The local file path where the image was saved</returns>
    public async Task<FilePath> SaveFloorPlanImageAsync(Stream imageStream, string fileName)
    {
        Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync started - FileName: {fileName}, StreamLength: {imageStream?.Length ?? 0}");

        if (imageStream == null)
        {
            Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync - Image stream is null, throwing exception");
            throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "Image stream is null");
        }

        if (!IsValidImageFormat(fileName))
        {
            Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync - Invalid image format: {fileName}, throwing exception");
            throw new FloorPlanException(FloorPlanErrorType.InvalidImageFormat, $"Invalid image format: {fileName}");
        }

        // Check file size limit (50MB default)
        if (imageStream.Length > MaxImageSizeBytes)
        {
            Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync - Image too large: {imageStream.Length} bytes > {MaxImageSizeBytes} bytes, throwing exception");
            throw new FloorPlanException(FloorPlanErrorType.ImageTooLarge,
                $"Image size ({imageStream.Length} bytes) exceeds maximum allowed size ({MaxImageSizeBytes} bytes)");
        }

        try
        {
            // Generate unique filename and create building directory
            var buildingId = Guid.NewGuid();
            var buildingDir = Path.Combine(FloorPlanStorageDirectory, buildingId.ToString());
            Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync - Creating building directory: {buildingDir}");
            Directory.CreateDirectory(buildingDir);

            var extension = Path.GetExtension(fileName);
            Logging.Debug($"{GetType().Name}.SaveFloorPlanImageAsync - File extension: {extension}");
            var uniqueId = Guid.NewGuid();
            // The "_original" suffix is what DeleteFloorPlanImageAsync looks for when it derives a
            // "_thumbnail.jpg" sibling to remove.
            var uniqueFileName = $"{uniqueId}_original{extension}";
            var filePath = Path.Combine(buildingDir, uniqueFileName);

            // Save the image
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                // Seek throws on a stream that cannot seek. That NotSupportedException is wrapped
                // as FileSystemError by the outer catch.
                imageStream.Seek(0, SeekOrigin.Begin);
                await imageStream.CopyToAsync(fileStream);
            }

            // Validate the saved image
            try
            {
                // SVG is only checked for being non-empty, because the Bitmap decoder is not used
                // for it here.
                if (extension.ToLowerInvariant() == ".svg")
                {
                    // Basic SVG validation for planned format
                    if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
                    {
                        throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "SVG file is empty or invalid");
                    }
                }
                else
                {
                    // Validate with Avalonia bitmap
                    using var fileStreamForValidation = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    // Building the Bitmap fully decodes the file, so unreadable data throws here.
                    // The inner catch then deletes the saved file and reports ImageCorrupted.
                    using var bitmap = new Bitmap(fileStreamForValidation);
                    // Just loading the bitmap validates it
                }
            }
            catch (Exception ex) when (!(ex is FloorPlanException))
            {
                Logging.Debug(ex);
                // Clean up the corrupted file
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "Saved image is corrupted or invalid");
            }

            return filePath;
        }
        catch (Exception ex) when (!(ex is FloorPlanException))
        {
            Logging.Debug(ex);
            throw new FloorPlanException(FloorPlanErrorType.FileSystemError, "Failed to save floor plan image", ex);
        }
    }

    /// <summary>
    /// Saves a floor plan image to the local storage and assigns it to a specific floor.
    /// </summary>
    /// <param name="floor">The floor to assign the image to</param>
    /// <param name="imageStream">The image stream to save</param>
    /// <param name="fileName">The original file name</param>
    /// <returns>The local file path where the image was saved</returns>
    public async Task<FilePath> SaveFloorPlanImageForFloorAsync(Floor floor, Stream imageStream, string fileName)
    {
        Logging.Debug($"{GetType().Name}.SaveFloorPlanImageForFloorAsync started - FloorId: {floor?.Identifier}, FileName: {fileName}, StreamLength: {(imageStream != null && imageStream.CanSeek ? imageStream.Length : 0)}");

        if (floor == null)
        {
            throw new ArgumentNullException(nameof(floor));
        }

        if (imageStream == null)
        {
            throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "Image stream is null");
        }

        if (!IsValidImageFormat(fileName))
        {
            throw new FloorPlanException(FloorPlanErrorType.InvalidImageFormat, $"Invalid image format: {fileName}");
        }

        // The folder is named after the floor's Identifier. GetFloorPlanImagePath uses the same
        // layout to find relative image names.
        var floorDir = Path.Combine(FloorPlanStorageDirectory, floor.Identifier.ToString());
        Directory.CreateDirectory(floorDir);

        var originalFileName = Path.GetFileName(fileName);
        // Every run of invalid file-name characters becomes one "_" and any leading or trailing
        // invalid characters are dropped, so "a:b?.png" becomes "a_b_.png". The result stays
        // within the floor directory.
        var safeFileName = string.Join("_", originalFileName.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries));
        // A name made only of invalid characters leaves nothing after the split. The stored name
        // then falls back to "floorplan" plus the extension of the supplied name.
        if (string.IsNullOrWhiteSpace(safeFileName))
        {
            var extension = Path.GetExtension(originalFileName);
            safeFileName = "floorplan" + extension;
        }

        var destPath = Path.Combine(floorDir, safeFileName);
        var tempPath = destPath + ".tmp";
        // The old path is resolved before the floor is changed, so it still points at the image
        // this upload replaces. The old file is only deleted after the new one is fully written.
        string oldImagePath = GetFloorPlanImagePath(floor);

        try
        {
            if (imageStream.CanSeek)
            {
                imageStream.Seek(0, SeekOrigin.Begin);
            }

            var buffer = new byte[1024 * 80];
            long bytesWritten = 0;
            await using (var fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                while (true)
                {
                    var read = await imageStream.ReadAsync(buffer, 0, buffer.Length);
                    if (read <= 0)
                    {
                        break;
                    }

                    bytesWritten += read;
                    // Size is counted while the stream is copied rather than read from Length,
                    // which also covers streams that cannot report a length. Going over the limit
                    // throws, and the catch below deletes the partial file.
                    if (bytesWritten > MaxImageSizeBytes)
                    {
                        throw new FloorPlanException(FloorPlanErrorType.ImageTooLarge,
                            $"Image size exceeds maximum allowed size ({MaxImageSizeBytes} bytes)");
                    }

                    await fileStream.WriteAsync(buffer.AsMemory(0, read));
                }
            }

            // An empty stream still creates a zero-byte file, so this throw goes through the catch
            // below, which removes it.
            if (bytesWritten == 0)
            {
                throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "Image stream is empty");
            }

            var extension = Path.GetExtension(destPath).ToLowerInvariant();
            if (extension == ".svg")
            {
                if (!File.Exists(tempPath) || new FileInfo(tempPath).Length == 0)
                {
                    throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "SVG file is empty or invalid");
                }
            }

            File.Move(tempPath, destPath, true);

            // Only the bare file name is stored. GetFloorPlanImagePath later resolves it against
            // the storage directory and this floor's Identifier.
            floor.FloorPlanImagePath = safeFileName;
            floor.ModifiedAt = DateTime.Now;

            // Eliminar imagen anterior si fue reemplazada
            if (!string.IsNullOrWhiteSpace(oldImagePath) &&
                !oldImagePath.Equals(destPath, StringComparison.OrdinalIgnoreCase) &&
                File.Exists(oldImagePath))
            {
                await DeleteFloorPlanImageAsync(oldImagePath);
            }

            return destPath;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            throw;
        }
    }

    /// <summary>
    /// Deletes a floor plan image from local storage
    /// </summary>
    /// <param name="imagePath">The path to the image file</param>
    /// <returns>True if the image was deleted successfully, false if it didn't exist</returns>
    public async Task<bool> DeleteFloorPlanImageAsync(FilePath imagePath)
    {
        Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync started - ImagePath: {imagePath}");
        try
        {
            var pathExists = !string.IsNullOrEmpty(imagePath);
            var fileExists = pathExists && File.Exists(imagePath);
            Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - ImagePathExists: {pathExists}, FileExists: {fileExists}");

            if (!pathExists || !fileExists)
            {
                Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Path is null/empty or file doesn't exist, returning false");
                return false;
            }

            Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Deleting main image file");
            // After this point, a failure while removing the thumbnail still throws
            // FileSystemError even though the main image is already gone.
            await Task.Run(() => File.Delete(imagePath));

            // Also try to delete thumbnail if it exists
            var directory = Path.GetDirectoryName(imagePath);
            var originalFileName = Path.GetFileNameWithoutExtension(imagePath);
            // A thumbnail is looked for only when the name ends in "_original". For
            // "abc_original.png", that is "abc_thumbnail.jpg" in the same folder.
            if (originalFileName.EndsWith("_original", StringComparison.OrdinalIgnoreCase))
            {
                var baseFileName = originalFileName.Substring(0, originalFileName.Length - "_original".Length);
                var thumbnailFileName = baseFileName + "_thumbnail";
                var thumbnailPath = Path.Combine(directory!, thumbnailFileName + ".jpg");
                Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Checking for thumbnail: {thumbnailPath}");

                var thumbnailExists = File.Exists(thumbnailPath);
                Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Thumbnail exists: {thumbnailExists}");

                if (thumbnailExists)
                {
                    File.Delete(thumbnailPath);
                    Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Thumbnail deleted");
                }
            }

            Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync completed - Successfully deleted image and thumbnail");
            return true;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Debug($"{GetType().Name}.DeleteFloorPlanImageAsync - Exception occurred: {ex}");
            throw new FloorPlanException(FloorPlanErrorType.FileSystemError, "Failed to delete floor plan image", ex);
        }
    }

    /// <summary>
    /// Loads a floor plan image from the specified path
    /// </summary>
    /// <param name="imagePath">The path to the image file</param>
    /// <returns>The loaded Avalonia Bitmap, or null if the image doesn't exist</returns>
    public async Task<Bitmap?> LoadFloorPlanImageAsync(FilePath imagePath)
    {
        Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync started - ImagePath: {imagePath}");
        try
        {
            var pathExists = !string.IsNullOrEmpty(imagePath);
            var fileExists = pathExists && File.Exists(imagePath);
            Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - ImagePathExists: {pathExists}, FileExists: {fileExists}");

            if (!pathExists || !fileExists)
            {
                Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Path is null/empty or file doesn't exist, returning null");
                return null;
            }

            return await Task.Run(() =>
            {
                var extension = Path.GetExtension(imagePath).ToLowerInvariant();
                Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - File extension: {extension}");

                // SVG is tried with the raster decoder. Any failure is reported as
                // InvalidImageFormat rather than ImageCorrupted.
                if (extension == ".svg")
                {
                    Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Processing SVG file");
                    // SVG rendering is not supported; attempt to load it as a regular image
                    try
                    {
                        Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Attempting to load SVG as regular image");
                        using var svgFileStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read);
                        var svgBitmap = new Bitmap(svgFileStream);
                        Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - SVG loaded successfully as bitmap");
                        return svgBitmap;
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - SVG loading failed: {ex}");
                        throw new FloorPlanException(FloorPlanErrorType.InvalidImageFormat,
                            "SVG format is planned but not yet supported. Please use PNG, JPG, or other raster formats.");
                    }
                }

                // For non-SVG images, use standard Avalonia bitmap loading
                Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Loading raster image");
                using var fileStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read);
                var bitmap = new Bitmap(fileStream);
                Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Raster image loaded successfully, Size: {bitmap.PixelSize.Width}x{bitmap.PixelSize.Height}");
                return bitmap;
            });
        }
        catch (Exception ex) when (!(ex is FloorPlanException))
        {
            Logging.Debug(ex);
            Logging.Debug($"{GetType().Name}.LoadFloorPlanImageAsync - Exception occurred: {ex}");
            throw new FloorPlanException(FloorPlanErrorType.ImageCorrupted, "Failed to load floor plan image", ex);
        }
    }

    /// <summary>
    /// Creates a new building
    /// </summary>
    /// <param name="name">The building name</param>
    /// <returns>The created building</returns>
    public async Task<Building> CreateBuildingAsync(string name)
    {
        Logging.Debug($"{GetType().Name}.CreateBuildingAsync started - Name: {name}");
        if (string.IsNullOrWhiteSpace(name))
        {
            Logging.Debug($"{GetType().Name}.CreateBuildingAsync - Building name is null or whitespace, throwing ArgumentException");
            throw new ArgumentException("Building name cannot be empty", nameof(name));
        }

        var building = new Building(name);
        Logging.Debug($"{GetType().Name}.CreateBuildingAsync - Building created with ID: {building.Identifier}");

        await Task.Run(() =>
        {
            _configuration.Buildings.Add(building);
        });

        Logging.Debug($"{GetType().Name}.CreateBuildingAsync - Building added to configuration, total buildings: {_configuration.Buildings.Count}");
        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.CreateBuildingAsync completed - Building created and saved");
        return building;
    }

    /// <summary>
    /// Gets a building by ID
    /// </summary>
    /// <param name="buildingId">The building ID</param>
    /// <returns>The building, or null if not found</returns>
    public async Task<Building?> GetBuildingAsync(Guid buildingId)
    {
        Logging.Debug($"{GetType().Name}.GetBuildingAsync started - BuildingId: {buildingId}");
        var result = await Task.Run(() => _configuration.Buildings.FirstOrDefault(b => b.Identifier == buildingId));
        Logging.Debug($"{GetType().Name}.GetBuildingAsync completed - Building found: {result != null}, Name: {result?.Name}");
        return result;
    }

    /// <summary>
    /// Updates an existing building
    /// </summary>
    /// <param name="building">The building to update</param>
    /// <returns>True if the building was updated, false if it wasn't found</returns>
    public async Task<bool> UpdateBuildingAsync(Building building)
    {
        Logging.Debug($"{GetType().Name}.UpdateBuildingAsync started - Building: {building?.Name} (ID: {building?.Identifier})");
        if (building == null)
        {
            Logging.Debug($"{GetType().Name}.UpdateBuildingAsync - Building is null, returning false");
            return false;
        }

        var existingBuilding = await GetBuildingAsync(building.Identifier);
        if (existingBuilding == null)
        {
            Logging.Debug($"{GetType().Name}.UpdateBuildingAsync - Existing building not found, returning false");
            return false;
        }

        var oldName = existingBuilding.Name;
        var oldCustomName = existingBuilding.CustomName;

        // Update the existing building's properties instead of replacing the reference
        existingBuilding.Name = building.Name;
        existingBuilding.CustomName = building.CustomName;
        existingBuilding.ModifiedAt = DateTime.Now;

        Logging.Debug($"{GetType().Name}.UpdateBuildingAsync - Building updated - Name: {oldName} -> {building.Name}, CustomName: {oldCustomName} -> {building.CustomName}");
        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.UpdateBuildingAsync completed - Building updated and saved");
        return true;
    }

    /// <summary>
    /// Deletes a building and all its floors
    /// </summary>
    /// <param name="buildingId">The building ID</param>
    /// <returns>True if the building was deleted, false if it wasn't found</returns>
    public async Task<bool> DeleteBuildingAsync(Guid buildingId)
    {
        Logging.Debug($"{GetType().Name}.DeleteBuildingAsync started - BuildingId: {buildingId}");
        var building = await GetBuildingAsync(buildingId);
        if (building == null)
        {
            Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Building not found, returning false");
            return false;
        }

        Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Building found: {building.Name}, Floors: {building.Floors.Count}");

        // Delete floor plan images for all floors before deleting the building
        var imagesDeleted = 0;
        // The loop iterates over a copy. Only images are deleted here, because the floors go away
        // with the building below.
        foreach (var floor in building.Floors.ToList())
        {
            if (!string.IsNullOrEmpty(floor.FloorPlanImagePath))
            {
                Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Deleting floor plan image for floor: {floor.Name}");
                // GetFloorPlanImagePath can resolve to a file that does not exist. The count still
                // goes up because DeleteFloorPlanImageAsync just returns false.
                var imagePath = GetFloorPlanImagePath(floor);
                if (!string.IsNullOrWhiteSpace(imagePath))
                {
                    await DeleteFloorPlanImageAsync(imagePath);
                }
                imagesDeleted++;
            }
        }

        Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Deleted {imagesDeleted} floor plan images");

        var result = await Task.Run(() => _configuration.Buildings.Remove(building));
        Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Building removed from configuration: {result}");

        if (result)
        {
            GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
            Logging.Debug($"{GetType().Name}.DeleteBuildingAsync - Configuration saved");
        }

        Logging.Debug($"{GetType().Name}.DeleteBuildingAsync completed - Result: {result}");
        return result;
    }

    /// <summary>
    /// Gets all buildings
    /// </summary>
    /// <returns>A collection of all buildings</returns>
    public async Task<IEnumerable<Building>> GetAllBuildingsAsync()
    {
        Logging.Debug($"{GetType().Name}.GetAllBuildingsAsync started");
        var result = await Task.Run(() => _configuration.Buildings.ToList());
        Logging.Debug($"{GetType().Name}.GetAllBuildingsAsync completed - Buildings count: {result.Count}");
        return result;
    }

    /// <summary>
    /// Creates a new floor in a building
    /// </summary>
    /// <param name="buildingId">The building ID</param>
    /// <param name="name">The floor name</param>
    /// <param name="imagePath">Optional path to the floor plan image</param>
    /// <returns>The created floor</returns>
    public async Task<Floor> CreateFloorAsync(Guid buildingId, string name, FilePath? imagePath = null)
    {
        Logging.Debug($"{GetType().Name}.CreateFloorAsync started - BuildingId: {buildingId}, Name: {name}, ImagePath: {imagePath}");
        if (string.IsNullOrWhiteSpace(name))
        {
            Logging.Debug($"{GetType().Name}.CreateFloorAsync - Floor name is null or whitespace, throwing ArgumentException");
            throw new ArgumentException("Floor name cannot be empty", nameof(name));
        }

        var building = await GetBuildingAsync(buildingId);
        if (building == null)
        {
            Logging.Debug($"{GetType().Name}.CreateFloorAsync - Building not found, throwing FloorPlanException");
            throw new FloorPlanException(FloorPlanErrorType.BuildingNotFound, $"Building with ID {buildingId} not found");
        }

        Logging.Debug($"{GetType().Name}.CreateFloorAsync - Building found: {building.Name}, Current floors: {building.Floors.Count}");

        // The image path is stored as given. GetFloorPlanImagePath treats a rooted path as
        // absolute and any other path as relative to this floor's folder.
        var floor = new Floor(name, buildingId) { FloorPlanImagePath = imagePath };
        Logging.Debug($"{GetType().Name}.CreateFloorAsync - Floor created with ID: {floor.Identifier}");

        await Task.Run(() =>
        {
            building.Floors.Add(floor);
        });

        building.ModifiedAt = DateTime.Now;
        Logging.Debug($"{GetType().Name}.CreateFloorAsync - Floor added to building, total floors: {building.Floors.Count}");
        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.CreateFloorAsync completed - Floor created and saved");
        return floor;
    }

    /// <summary>
    /// Gets a floor by ID
    /// </summary>
    /// <param name="floorId">The floor ID</param>
    /// <returns>The floor, or null if not found</returns>
    public async Task<Floor?> GetFloorAsync(Guid floorId)
    {
        Logging.Debug($"{GetType().Name}.GetFloorAsync started - FloorId: {floorId}");
        var result = await Task.Run(() =>
        {
            foreach (var building in _configuration.Buildings)
            {
                var floor = building.Floors.FirstOrDefault(f => f.Identifier == floorId);
                if (floor != null)
                {
                    Logging.Debug($"{GetType().Name}.GetFloorAsync - Floor found in building: {building.Name}");
                    return floor;
                }
            }
            return null;
        });

        Logging.Debug($"{GetType().Name}.GetFloorAsync completed - Floor found: {result != null}, Name: {result?.Name}");
        return result;
    }

    /// <summary>
    /// Updates an existing floor
    /// </summary>
    /// <param name="floor">The floor to update</param>
    /// <returns>True if the floor was updated, false if it wasn't found</returns>
    public async Task<bool> UpdateFloorAsync(Floor floor)
    {
        Logging.Debug($"{GetType().Name}.UpdateFloorAsync started - Floor: {floor?.Name} (ID: {floor?.Identifier})");
        if (floor == null)
        {
            Logging.Debug($"{GetType().Name}.UpdateFloorAsync - Floor is null, returning false");
            return false;
        }

        var existingFloor = await GetFloorAsync(floor.Identifier);
        if (existingFloor == null)
        {
            Logging.Debug($"{GetType().Name}.UpdateFloorAsync - Existing floor not found, returning false");
            return false;
        }

        var oldName = existingFloor.Name;
        var oldCustomName = existingFloor.CustomName;
        var oldImagePath = existingFloor.FloorPlanImagePath;

        // Update the existing floor's properties instead of replacing the reference
        existingFloor.Name = floor.Name;
        existingFloor.CustomName = floor.CustomName;
        existingFloor.FloorPlanImagePath = floor.FloorPlanImagePath;
        existingFloor.ModifiedAt = DateTime.Now;

        Logging.Debug($"{GetType().Name}.UpdateFloorAsync - Floor updated - Name: {oldName} -> {floor.Name}, CustomName: {oldCustomName} -> {floor.CustomName}, ImagePath: {oldImagePath} -> {floor.FloorPlanImagePath}");

        // Update building timestamp
        var building = await GetBuildingAsync(existingFloor.BuildingId);
        if (building != null)
        {
            building.ModifiedAt = DateTime.Now;
            Logging.Debug($"{GetType().Name}.UpdateFloorAsync - Parent building modified timestamp updated");
        }

        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.UpdateFloorAsync completed - Floor updated and saved");
        return true;
    }

    /// <summary>
    /// Deletes a floor and all its camera positions
    /// </summary>
    /// <param name="floorId">The floor ID</param>
    /// <returns>True if the floor was deleted, false if it wasn't found</returns>
    public async Task<bool> DeleteFloorAsync(Guid floorId)
    {
        var floor = await GetFloorAsync(floorId);
        if (floor == null)
        {
            return false;
        }

        var building = await GetBuildingAsync(floor.BuildingId);
        if (building == null)
        {
            return false;
        }

        // Delete floor plan image if exists
        var imagePath = GetFloorPlanImagePath(floor);
        if (!string.IsNullOrWhiteSpace(imagePath))
        {
            await DeleteFloorPlanImageAsync(imagePath);
        }

        // Unlink all cameras first
        foreach (var camera in floor.CameraPositions.ToList())
        {
            await UnlinkCameraFromDeviceAsync(camera.Identifier);
        }

        // The timestamp is updated even when Remove returns false, but the save only happens when
        // the floor was removed.
        var result = await Task.Run(() => building.Floors.Remove(floor));
        building.ModifiedAt = DateTime.Now;

        if (result)
        {
            GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        }

        return result;
    }

    /// <summary>
    /// Gets all floors for a building
    /// </summary>
    /// <param name="buildingId">The building ID</param>
    /// <returns>A collection of floors</returns>
    public async Task<IEnumerable<Floor>> GetFloorsForBuildingAsync(Guid buildingId)
    {
        Logging.Debug($"{GetType().Name}.GetFloorsForBuildingAsync started - BuildingId: {buildingId}");
        var building = await GetBuildingAsync(buildingId);
        var result = building?.Floors.ToList() ?? Enumerable.Empty<Floor>();
        Logging.Debug($"{GetType().Name}.GetFloorsForBuildingAsync completed - Building found: {building != null}, Floors count: {result.Count()}");
        return result;
    }

    /// <summary>
    /// Creates a new camera position on a floor
    /// </summary>
    /// <param name="floorId">The floor ID</param>
    /// <param name="x">The X coordinate</param>
    /// <param name="y">The Y coordinate</param>
    /// <returns>The created camera position</returns>
    public async Task<CameraPosition> CreateCameraPositionAsync(Guid floorId, double x, double y)
    {
        // NaN and infinity are rejected here. Range against the image size is not checked.
        if (double.IsNaN(x) || double.IsInfinity(x) || double.IsNaN(y) || double.IsInfinity(y))
        {
            throw new FloorPlanException(FloorPlanErrorType.CameraPositionOutOfBounds,
                "Camera position coordinates must be finite values");
        }

        var floor = await GetFloorAsync(floorId);
        if (floor == null)
        {
            throw new FloorPlanException(FloorPlanErrorType.FloorNotFound, $"Floor with ID {floorId} not found");
        }

        var cameraPosition = new CameraPosition(floorId, x, y);

        await Task.Run(() =>
        {
            floor.CameraPositions.Add(cameraPosition);
        });

        // Update parent building and floor timestamps
        var building = await GetBuildingAsync(floor.BuildingId);
        // Both timestamps are set only when the parent building is found.
        if (building != null)
        {
            building.ModifiedAt = DateTime.Now;
            floor.ModifiedAt = DateTime.Now;
        }

        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        return cameraPosition;
    }

    /// <summary>
    /// Gets a camera position by ID
    /// </summary>
    /// <param name="cameraPositionId">The camera position ID</param>
    /// <returns>The camera position, or null if not found</returns>
    public async Task<CameraPosition?> GetCameraPositionAsync(Guid cameraPositionId)
    {
        return await Task.Run(() =>
        {
            var cameraPositions = _configuration.GetAllCameraPositionsRecursively();
            return cameraPositions.FirstOrDefault(cp => cp.Identifier == cameraPositionId);
        });
    }

    /// <summary>
    /// Updates an existing camera position
    /// </summary>
    /// <param name="cameraPosition">The camera position to update</param>
    /// <returns>True if the camera position was updated, false if it wasn't found</returns>
    public async Task<bool> UpdateCameraPositionAsync(CameraPosition cameraPosition)
    {
        if (cameraPosition == null)
        {
            return false;
        }

        if (double.IsNaN(cameraPosition.X) || double.IsInfinity(cameraPosition.X) ||
            double.IsNaN(cameraPosition.Y) || double.IsInfinity(cameraPosition.Y))
        {
            throw new FloorPlanException(FloorPlanErrorType.CameraPositionOutOfBounds,
                "Camera position coordinates must be finite values");
        }

        var existingCamera = await GetCameraPositionAsync(cameraPosition.Identifier);
        if (existingCamera == null)
        {
            return false;
        }

        // Si es la misma instancia, solo actualizar el timestamp
        if (ReferenceEquals(existingCamera, cameraPosition))
        {
            existingCamera.ModifiedAt = DateTime.Now;
            GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
            return true;
        }

        // Transferir propiedades solo si tienen diferencias
        bool hasChanges = false;

        // Doubles differing by at most 0.0001 count as unchanged. For example, X 10.00005 against
        // 10.0 is not copied and is not saved.
        if (Math.Abs(existingCamera.X - cameraPosition.X) > 0.0001)
        {
            existingCamera.X = cameraPosition.X;
            hasChanges = true;
        }

        if (Math.Abs(existingCamera.Y - cameraPosition.Y) > 0.0001)
        {
            existingCamera.Y = cameraPosition.Y;
            hasChanges = true;
        }

        if (Math.Abs(existingCamera.Rotation - cameraPosition.Rotation) > 0.0001)
        {
            existingCamera.Rotation = cameraPosition.Rotation;
            hasChanges = true;
        }

        if (existingCamera.CustomLabel != cameraPosition.CustomLabel)
        {
            existingCamera.CustomLabel = cameraPosition.CustomLabel;
            hasChanges = true;
        }

        // Status, FloorId and DeviceId are not copied here. Only Status is, among these, so
        // linking must go through LinkCameraToDeviceAsync.
        if (existingCamera.Status != cameraPosition.Status)
        {
            existingCamera.Status = cameraPosition.Status;
            hasChanges = true;
        }

        if (existingCamera.IconSize != cameraPosition.IconSize)
        {
            existingCamera.IconSize = cameraPosition.IconSize;
            hasChanges = true;
        }

        if (existingCamera.IsLocked != cameraPosition.IsLocked)
        {
            existingCamera.IsLocked = cameraPosition.IsLocked;
            hasChanges = true;
        }

        if (existingCamera.IconType != cameraPosition.IconType)
        {
            existingCamera.IconType = cameraPosition.IconType;
            hasChanges = true;
        }

        if (existingCamera.BackgroundColor != cameraPosition.BackgroundColor)
        {
            existingCamera.BackgroundColor = cameraPosition.BackgroundColor;
            hasChanges = true;
        }

        if (existingCamera.IsCameraViewVisible != cameraPosition.IsCameraViewVisible)
        {
            existingCamera.IsCameraViewVisible = cameraPosition.IsCameraViewVisible;
            hasChanges = true;
        }

        if (Math.Abs(existingCamera.CameraViewAngleDegrees - cameraPosition.CameraViewAngleDegrees) > 0.0001)
        {
            existingCamera.CameraViewAngleDegrees = cameraPosition.CameraViewAngleDegrees;
            hasChanges = true;
        }

        if (Math.Abs(existingCamera.CameraViewRange - cameraPosition.CameraViewRange) > 0.0001)
        {
            existingCamera.CameraViewRange = cameraPosition.CameraViewRange;
            hasChanges = true;
        }

        // Nothing is saved when no field differs, but the method still returns true because the
        // camera exists.
        if (hasChanges)
        {
            existingCamera.ModifiedAt = DateTime.Now;
            GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        }

        return true;
    }

    /// <summary>
    /// Deletes a camera position
    /// </summary>
    /// <param name="cameraPositionId">The camera position ID</param>
    /// <returns>True if the camera position was deleted, false if it wasn't found</returns>
    public async Task<bool> DeleteCameraPositionAsync(Guid cameraPositionId)
    {
        var cameraPosition = await GetCameraPositionAsync(cameraPositionId);
        if (cameraPosition == null)
        {
            return false;
        }

        var floor = await GetFloorAsync(cameraPosition.FloorId);
        if (floor == null)
        {
            return false;
        }

        // Unlink camera before deleting
        await UnlinkCameraFromDeviceAsync(cameraPositionId);

        var result = await Task.Run(() => floor.CameraPositions.Remove(cameraPosition));

        // Update floor and building timestamps
        floor.ModifiedAt = DateTime.Now;
        var building = await GetBuildingAsync(floor.BuildingId);
        if (building != null)
        {
            building.ModifiedAt = DateTime.Now;
        }

        if (result)
        {
            GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        }

        return result;
    }

    /// <summary>
    /// Gets all camera positions for a floor
    /// </summary>
    /// <param name="floorId">The floor ID</param>
    /// <returns>A collection of camera positions</returns>
    public async Task<IEnumerable<CameraPosition>> GetCameraPositionsForFloorAsync(Guid floorId)
    {
        var floor = await GetFloorAsync(floorId);
        return floor?.CameraPositions.ToList() ?? Enumerable.Empty<CameraPosition>();
    }

    /// <summary>
    /// Gets all unassigned camera positions (camera positions without a device)
    /// </summary>
    /// <returns>A collection of unassigned camera positions</returns>
    public async Task<IEnumerable<CameraPosition>> GetUnassignedCameraPositionsAsync()
    {
        return await Task.Run(() =>
        {
            var allCameraPositions = _configuration.GetAllCameraPositionsRecursively();
            return allCameraPositions.Where(cp => !cp.DeviceId.HasValue).ToList();
        });
    }

    /// <summary>
    /// Gets the camera position linked to a specific device
    /// </summary>
    /// <param name="deviceId">The device ID</param>
    /// <returns>The camera position linked to the device, or null if not found</returns>
    public async Task<CameraPosition?> GetCameraPositionByDeviceIdAsync(Guid deviceId)
    {
        return await Task.Run(() =>
        {
            return _configuration.GetCameraPositionByDeviceId(deviceId);
        });
    }

    /// <summary>
    /// Links a camera position to a device
    /// </summary>
    /// <param name="cameraPositionId">The camera position ID</param>
    /// <param name="deviceId">The device ID</param>
    /// <returns>True if the link was created successfully, false otherwise</returns>
    public async Task<bool> LinkCameraToDeviceAsync(Guid cameraPositionId, Guid deviceId)
    {
        Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync started - CameraPositionId: {cameraPositionId}, DeviceId: {deviceId}");
        var cameraPosition = await GetCameraPositionAsync(cameraPositionId);
        if (cameraPosition == null)
        {
            Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Camera position not found, throwing FloorPlanException");
            throw new FloorPlanException(FloorPlanErrorType.CameraPositionNotFound,
                $"Camera position with ID {cameraPositionId} not found");
        }

        Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Camera position found, checking for existing device links");
        // Check if device is already linked to another camera position
        var existingLink = await GetCameraPositionByDeviceIdAsync(deviceId);
        // Linking a device to the camera it is already on is allowed and simply refreshes the
        // status.
        if (existingLink != null && existingLink.Identifier != cameraPositionId)
        {
            Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Device already linked to another camera position: {existingLink.Identifier}, throwing FloorPlanException");
            throw new FloorPlanException(FloorPlanErrorType.DeviceAlreadyLinked,
                $"Device {deviceId} is already linked to another camera position");
        }

        // Check if device exists in configuration
        var device = _configuration.GetAllDevicesRecursively().FirstOrDefault(d => d.Identifier == deviceId);
        if (device == null)
        {
            Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Device not found in configuration, throwing FloorPlanException");
            throw new FloorPlanException(FloorPlanErrorType.DeviceNotFound,
                $"Device with ID {deviceId} not found");
        }

        Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Device found: {device.Name}, linking to camera position");
        var oldDeviceId = cameraPosition.DeviceId;
        var oldStatus = cameraPosition.Status;
        cameraPosition.DeviceId = deviceId;
        // The status becomes Online at link time without checking the device's connection.
        cameraPosition.Status = CameraPositionStatus.Online;
        cameraPosition.ModifiedAt = DateTime.Now;
        Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync - Camera position updated - DeviceId: {oldDeviceId} -> {deviceId}, Status: {oldStatus} -> {cameraPosition.Status}");

        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.LinkCameraToDeviceAsync completed - Device linked and saved");
        return true;
    }

    /// <summary>
    /// Unlinks a device from a camera position
    /// </summary>
    /// <param name="cameraPositionId">The camera position ID</param>
    /// <returns>True if the unlink was successful, false otherwise</returns>
    public async Task<bool> UnlinkCameraFromDeviceAsync(Guid cameraPositionId)
    {
        Logging.Debug($"{GetType().Name}.UnlinkCameraFromDeviceAsync started - CameraPositionId: {cameraPositionId}");
        var cameraPosition = await GetCameraPositionAsync(cameraPositionId);
        // Unlinking a camera that has no device still resets its status, updates the timestamp and
        // saves.
        if (cameraPosition == null)
        {
            Logging.Debug($"{GetType().Name}.UnlinkCameraFromDeviceAsync - Camera position not found, returning false");
            return false;
        }

        var oldDeviceId = cameraPosition.DeviceId;
        var oldStatus = cameraPosition.Status;
        cameraPosition.DeviceId = null;
        cameraPosition.Status = CameraPositionStatus.Unassigned;
        cameraPosition.ModifiedAt = DateTime.Now;
        Logging.Debug($"{GetType().Name}.UnlinkCameraFromDeviceAsync - Camera position unlinked - DeviceId: {oldDeviceId} -> null, Status: {oldStatus} -> {cameraPosition.Status}");

        GlobalShelf.GetFromShelf<IAppRuntime>().SavePersistenceObjectState();
        Logging.Debug($"{GetType().Name}.UnlinkCameraFromDeviceAsync completed - Device unlinked and saved");
        return true;
    }

    /// <summary>
    /// Updates the status of a camera position based on its linked device's connection status
    /// </summary>
    /// <param name="cameraPositionId">The camera position ID</param>
    /// <param name="status">The new status</param>
    /// <returns>True if the status was updated, false if the camera position wasn't found</returns>
    public async Task<bool> UpdateCameraPositionStatusAsync(Guid cameraPositionId, CameraPositionStatus status)
    {
        var cameraPosition = await GetCameraPositionAsync(cameraPositionId);
        if (cameraPosition == null)
        {
            return false;
        }

        // The change is kept in memory only. No save happens here, so it persists only when
        // another operation saves.
        cameraPosition.Status = status;
        cameraPosition.ModifiedAt = DateTime.Now;
        return true;
    }

    /// <summary>
    /// Refreshes the status of all camera positions based on their linked devices
    /// </summary>
    public async Task RefreshCameraStatusesAsync()
    {
        Logging.Debug($"{GetType().Name}.RefreshCameraStatusesAsync started");
        // Statuses are written from a background thread and are not saved here. Only the Online
        // branch updates ModifiedAt.
        await Task.Run(() =>
        {
            var allDevices = _configuration.GetAllDevicesRecursively().ToList();
            var allCameraPositions = _configuration.GetAllCameraPositionsRecursively().ToList();
            
            Logging.Debug($"{GetType().Name}.RefreshCameraStatusesAsync - Processing {allCameraPositions.Count} camera positions with {allDevices.Count} available devices");
            
            var unassignedCount = 0;
            var errorCount = 0;
            var onlineCount = 0;

            foreach (var cameraPosition in allCameraPositions)
            {
                if (!cameraPosition.DeviceId.HasValue)
                {
                    cameraPosition.Status = CameraPositionStatus.Unassigned;
                    unassignedCount++;
                    continue;
                }

                var device = allDevices.FirstOrDefault(d => d.Identifier == cameraPosition.DeviceId.Value);
                if (device == null)
                {
                    Logging.Debug($"{GetType().Name}.RefreshCameraStatusesAsync - Device not found for camera position: {cameraPosition.DeviceId.Value}");
                    cameraPosition.Status = CameraPositionStatus.Error;
                    errorCount++;
                    continue;
                }

                // Devices that exist in the configuration are considered online
                cameraPosition.Status = CameraPositionStatus.Online;
                cameraPosition.ModifiedAt = DateTime.Now;
                onlineCount++;
            }
            
            Logging.Debug($"{GetType().Name}.RefreshCameraStatusesAsync completed - Status counts: Unassigned={unassignedCount}, Error={errorCount}, Online={onlineCount}");
        });
    }

    /// <summary>
    /// Validates and saves a floor plan image from a local file path
    /// </summary>
    /// <param name="floor">The floor to associate the image with</param>
    /// <param name="sourceImagePath">The source image file path</param>
    /// <returns>The saved image path, or null if validation failed</returns>
    public async Task<FilePath?> ValidateAndSaveFloorPlanImageAsync(Floor floor, FilePath sourceImagePath)
    {
        // A missing source gives null rather than an exception. The other validation failures
        // throw.
        if (!File.Exists(sourceImagePath))
        {
            return null;
        }

        if (!IsValidImageFormat(sourceImagePath))
        {
            throw new FloorPlanException(FloorPlanErrorType.InvalidImageFormat, $"Invalid image format: {sourceImagePath}");
        }

        var fileInfo = new FileInfo(sourceImagePath);
        if (fileInfo.Length > MaxImageSizeBytes)
        {
            throw new FloorPlanException(FloorPlanErrorType.ImageTooLarge,
                $"Image size ({fileInfo.Length} bytes) exceeds maximum allowed size ({MaxImageSizeBytes} bytes)");
        }

        // Always save in a subfolder named after the floor ID
        var floorDir = Path.Combine(FloorPlanStorageDirectory, floor.Identifier.ToString());
        Directory.CreateDirectory(floorDir);

        // The source file name is used as-is and copied with overwrite. A same-named file already
        // in the floor folder is replaced, and the floor's previous image, if named differently,
        // is left on disk.
        var fileName = Path.GetFileName(sourceImagePath);
        var destPath = Path.Combine(floorDir, fileName);

        await Task.Run(() =>
        {
            File.Copy(sourceImagePath, destPath, true);
        });

        floor.FloorPlanImagePath = fileName;
        floor.ModifiedAt = DateTime.Now;

        return destPath;
    }

    private static readonly string[] ValidImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".svg" };
    /// <summary>
    /// 50 × 1024 × 1024 = 52,428,800 bytes. All three save paths compare against this with "&gt;",
    /// so exactly this size is accepted.
    /// </summary>
    private static readonly long MaxImageSizeBytes = 50 * 1024 * 1024; // Max Image Size: 50MB

    /// <summary>
    /// A null or empty stored path gives string.Empty, never null. Callers test it with
    /// IsNullOrWhiteSpace before deleting.
    /// </summary>
    public FilePath? GetFloorPlanImagePath(Floor floor)
    {
        if (string.IsNullOrEmpty(floor.FloorPlanImagePath))
        {
            return string.Empty;
        }
        // If the path is absolute, return as is
        if (Path.IsPathRooted(floor.FloorPlanImagePath))
        {
            return floor.FloorPlanImagePath;
        }
        // Otherwise, combine with directory and floor Identifier
        return Path.Combine(FloorPlanStorageDirectory, floor.Identifier.ToString(), floor.FloorPlanImagePath);
    }
}
