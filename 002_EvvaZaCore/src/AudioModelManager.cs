using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EvvaZa.Core;

namespace EvvaZa.Core
{
    /// <summary>
    /// Manages downloading and caching of audio detection model files
    /// </summary>
    public static class AudioModelManager
    {
        /// <summary>
        /// One client is shared by every download. The ten-minute timeout applies to each request
        /// made through it, so a large model file on a slow link can run out of time.
        /// </summary>
        private static readonly HttpClient _httpClient = new()
        {
            Timeout = TimeSpan.FromMinutes(10)
        };

        /// <summary>
        /// Gets the directory path for a specific audio detection model
        /// </summary>
        /// <param name="model">The audio detection model</param>
        /// <returns>The directory path where model files are stored</returns>
        public static string GetModelDirectory(IAudioDetectionModel model)
        {
            // Every call creates the model folder and its "variables" and "assets" subfolders. Any
            // method that resolves a path therefore leaves those folders on disk, even when
            // nothing is downloaded.
            string modelDirectory = Path.Combine(CoreHelper.WorkingDirectoryPath, "AudioDetection", model.Id);
            Directory.CreateDirectory(modelDirectory);
            Directory.CreateDirectory(Path.Combine(modelDirectory, "variables"));
            Directory.CreateDirectory(Path.Combine(modelDirectory, "assets"));
            return modelDirectory;
        }

        /// <summary>
        /// Gets the full path to the model file
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static string GetModelPath(IAudioDetectionModel model)
        {
            return Path.Combine(GetModelDirectory(model), model.ModelFileName);
        }

        /// <summary>
        /// Gets the full path to the labels file
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static string GetLabelsPath(IAudioDetectionModel model)
        {
            return Path.Combine(GetModelDirectory(model), model.LabelsFileName);
        }

        /// <summary>
        /// Ensures all required files for a model are downloaded
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static async Task EnsureModelFilesExistAsync(IAudioDetectionModel model)
        {
            var modelDirectory = GetModelDirectory(model);

            // Collect all files to check/download
            var filesToCheck = new List<(string url, string localPath, string description)>
            {
                (model.ModelUrl, Path.Combine(modelDirectory, model.ModelFileName), "model"),
                (model.LabelsUrl, Path.Combine(modelDirectory, model.LabelsFileName), "labels")
            };

            // Add additional files
            foreach (var (fileName, url) in model.AdditionalFiles)
            {
                // Additional file names are relative to the model folder and may point into the
                // subfolders created above. The file name also serves as the log description.
                filesToCheck.Add((url, Path.Combine(modelDirectory, fileName), fileName));
            }

            // Download missing files
            foreach (var (url, localPath, description) in filesToCheck)
            {
                // Only existence is checked. A file that is present is never downloaded again,
                // whatever its size or content.
                if (!File.Exists(localPath))
                {
                    // Downloads run one at a time in list order. The first failure throws and
                    // leaves the later files untouched.
                    await DownloadFileAsync(url, localPath, description, model.Name);
                }
                else
                {
                    Logging.Debug($"{model.Name} {description} already exists at {localPath}");
                }
            }

            Logging.Info($"All {model.Name} model files are ready");
        }

        /// <summary>
        /// Downloads a file from URL to local path
        /// </summary>
        private static async Task DownloadFileAsync(string url, string localPath, string description, string modelName)
        {
            try
            {
                Logging.Info($"Downloading {modelName} {description} from {url}...");

                // Create directory if it doesn't exist
                var directory = Path.GetDirectoryName(localPath);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Reading only the headers first lets the body stream to disk instead of being
                // held whole in memory.
                using var response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();

                // When the server sends no length, the total is 0 and progress is never logged.
                // The download itself still completes.
                var totalBytes = response.Content.Headers.ContentLength ?? 0;
                using var contentStream = await response.Content.ReadAsStreamAsync();
                // FileMode.Create truncates any existing file. The final true argument opens the
                // stream for asynchronous I/O.
                using var fileStream = new FileStream(localPath, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true);

                var buffer = new byte[8192];
                var totalRead = 0L;
                var lastReportTime = DateTime.Now;

                int bytesRead;
                while ((bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    await fileStream.WriteAsync(buffer, 0, bytesRead);
                    totalRead += bytesRead;

                    // Progress reporting (every second)
                    if ((DateTime.Now - lastReportTime).TotalSeconds >= 1.0 && totalBytes > 0)
                    {
                        // For example, 5 MiB read of a 20 MiB total gives 25.0%.
                        var percentage = (double)totalRead / totalBytes * 100;
                        var downloaded = BinarySizeFormatter.FormatBytePair(totalRead, totalBytes, "0.0");
                        Logging.Debug($"Download progress: {percentage:F1}% ({downloaded})");
                        lastReportTime = DateTime.Now;
                    }
                }

                var fileSize = BinarySizeFormatter.FormatBytes(totalRead, "0.0");
                Logging.Info($"Successfully downloaded {description} ({fileSize})");
            }
            catch (Exception ex)
            {
                Logging.Error($"Failed to download {description}: {ex}");

                // Clean up partial file
                if (File.Exists(localPath))
                {
                    try
                    {
                        File.Delete(localPath);
                    }
                    catch (Exception cleanupEx)
                    {
                        // A failed cleanup is only logged, so the original download error is still
                        // the one rethrown.
                        Logging.Debug(cleanupEx);
                    }
                }

                // The original exception is kept as the inner exception. Callers get a message
                // that names the model, the file and the URL.
                throw new Exception($"Failed to download {modelName} {description} from {url}", ex);
            }
        }

        /// <summary>
        /// Loads class names from the CSV labels file
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static async Task<string[]> LoadClassNamesAsync(IAudioDetectionModel model)
        {
            var labelsPath = GetLabelsPath(model);

            // A missing labels file triggers a download of every missing file for the model, not
            // just the labels.
            if (!File.Exists(labelsPath))
            {
                await EnsureModelFilesExistAsync(model);
            }

            var lines = await File.ReadAllLinesAsync(labelsPath);
            var classNames = new List<string>();

            // Skip header line in labels file
            foreach (var line in lines.Skip(1))
            {
                // For example, the line 1,/m/x,"Child speech, kid speaking" yields three fields,
                // and the third is the full quoted name without its quotes.
                var parts = SplitCsvLine(line);
                if (parts.Length >= 3)
                {
                    // Extract class name
                    var className = parts[2].Trim();
                    classNames.Add(className);
                }
            }

            return classNames.ToArray();
        }

        /// <summary>
        /// Checks if all required model files are available
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static bool AreModelFilesAvailable(IAudioDetectionModel model)
        {
            var modelPath = GetModelPath(model);
            var labelsPath = GetLabelsPath(model);

            if (!File.Exists(modelPath) || !File.Exists(labelsPath))
            {
                return false;
            }

            // Check additional files
            foreach (var (fileName, _) in model.AdditionalFiles)
            {
                var additionalFilePath = Path.Combine(GetModelDirectory(model), fileName);
                if (!File.Exists(additionalFilePath))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the total size of all downloaded model files in bytes
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static long GetModelSize(IAudioDetectionModel model)
        {
            long totalSize = 0;
            var modelDirectory = GetModelDirectory(model);

            if (Directory.Exists(modelDirectory))
            {
                // The search is recursive, so files in "variables", "assets" and any other
                // subfolder are counted.
                var files = Directory.GetFiles(modelDirectory, "*", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    var fileInfo = new FileInfo(file);
                    totalSize += fileInfo.Length;
                }
            }

            return totalSize;
        }

        /// <summary>
        /// Deletes all downloaded model files for a specific model
        /// </summary>
        /// <param name="model">The audio detection model</param>
        public static void DeleteModelFiles(IAudioDetectionModel model)
        {
            var modelDirectory = GetModelDirectory(model);
            if (Directory.Exists(modelDirectory))
            {
                try
                {
                    // The recursive delete removes the whole model folder, including the
                    // subfolders. A failure is logged and not thrown, so callers cannot tell
                    // whether the files are gone.
                    Directory.Delete(modelDirectory, true);
                    Logging.Info($"Deleted {model.Name} model files");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Failed to delete model files: {ex}");
                }
            }
        }

        /// <summary>
        /// Splits a CSV line handling quoted values with commas
        /// </summary>
        private static string[] SplitCsvLine(string line)
        {
            // This is a minimal splitter. Quote characters only toggle the quoted state and are
            // never kept, so a doubled quote inside a field disappears.
            var parts = new List<string>();
            var currentPart = new StringBuilder();
            var inQuotes = false;

            foreach (var c in line)
            {
                switch (c)
                {
                    case '"':
                        inQuotes = !inQuotes;
                        break;
                    case ',' when !inQuotes:
                        parts.Add(currentPart.ToString().Trim());
                        currentPart.Clear();
                        break;
                    default:
                        currentPart.Append(c);
                        break;
                }
            }

            // The last field has no trailing comma, so it is added here. An empty line therefore
            // yields one empty field.
            parts.Add(currentPart.ToString().Trim());
            return parts.ToArray();
        }
    }
}
