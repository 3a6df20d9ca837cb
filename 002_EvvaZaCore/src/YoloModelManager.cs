/*
 * Maps each model to a folder named by its Id under the working directory's ObjectDetection
 * folder, and builds the weights, config and names paths inside it. It downloads any of those
 * three files that are missing. It also reads the names file into the class-name array used for
 * labelling.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public static class YoloModelManager
{
    public static string GetModelDirectory(IObjectDetectionModel model)
    {
        var modelDir = Path.Combine(CoreHelper.WorkingDirectoryPath, "ObjectDetection", model.Id);
        // Runs on every path lookup, so the folder exists before any read or download.
        // CreateDirectory does nothing if it is already there.
        Directory.CreateDirectory(modelDir);
        return modelDir;
    }

    public static string GetModelPath(IObjectDetectionModel model) =>
        Path.Combine(GetModelDirectory(model), model.WeightsFileName);

    public static string GetConfigPath(IObjectDetectionModel model) =>
        Path.Combine(GetModelDirectory(model), model.ConfigFileName);

    public static string GetClassesPath(IObjectDetectionModel model) =>
        Path.Combine(GetModelDirectory(model), model.NamesFileName);

    public static async Task EnsureModelFilesExistAsync(IObjectDetectionModel model)
    {
        var modelDir = GetModelDirectory(model);

        var filesToEnsure = new[]
        {
            (Name: model.WeightsFileName, Url: model.WeightsUrl, Path: GetModelPath(model)),
            (Name: model.ConfigFileName, Url: model.ConfigUrl, Path: GetConfigPath(model)),
            (Name: model.NamesFileName, Url: model.NamesUrl, Path: GetClassesPath(model))
        };

        // One client serves all three downloads. The 10-minute timeout applies to each request.
        using var httpClient = new HttpClient();
        httpClient.Timeout = TimeSpan.FromMinutes(10); // Long timeout for large model files

        foreach (var file in filesToEnsure)
        {
            // Presence is the only check, so an existing file is never downloaded again or checked
            // for content.
            if (!File.Exists(file.Path))
            {
                Logging.Info($"Downloading {model.Name} {file.Name} from {file.Url}...");
                try
                {
                    var response = await httpClient.GetAsync(file.Url);
                    response.EnsureSuccessStatusCode();
                    // The whole response is buffered in memory before it is written. Files
                    // downloaded before a failure stay on disk, and the next call fetches only the
                    // rest.
                    var content = await response.Content.ReadAsByteArrayAsync();
                    await File.WriteAllBytesAsync(file.Path, content);
                    Logging.Info($"Successfully downloaded {file.Name} ({content.Length:N0} bytes)");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error($"Failed to download {file.Name}: {ex}");
                    throw new Exception($"Failed to download {model.Name} model file {file.Name} from {file.Url}", ex);
                }
            }
        }
    }

    public static async Task<string[]> LoadClassNamesAsync(IObjectDetectionModel model)
    {
        var classesPath = GetClassesPath(model);
        if (!File.Exists(classesPath))
            await EnsureModelFilesExistAsync(model);

        // Each line, blank ones included, becomes one entry. A line's index is the class id that
        // ObjectDetectionService looks up.
        return await File.ReadAllLinesAsync(classesPath);
    }
}
