/*
 * Keeps a process-wide list of object detection models, looked up by Id. The static constructor
 * registers YOLOv4 and YOLOv4-tiny before any member can be used. Lookups that get a null, empty
 * or unknown id fall back to the tiny model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public static class ObjectDetectionModelRegistry
{
    private static readonly List<IObjectDetectionModel> _models = new();

    static ObjectDetectionModelRegistry()
    {
        Register(new YoloV4Model());
        Register(new YoloV4TinyModel());
    }

    public static void Register(IObjectDetectionModel model)
    {
        // Deduplicates by Id. The first model registered under an Id wins, and a later one with
        // the same Id is dropped without a log entry.
        if (!_models.Any(m => m.Id == model.Id))
        {
            _models.Add(model);
            Logging.Info($"Registered object detection model: {model.Name}");
        }
    }

    public static IReadOnlyList<IObjectDetectionModel> GetAllModels() => _models.AsReadOnly();
    public static IReadOnlyList<IObjectDetectionModel> AllModels => GetAllModels();

    public static IObjectDetectionModel? GetModel(string id) => _models.FirstOrDefault(m => m.Id == id);

    /// <summary>
    /// First throws InvalidOperationException if no model has this Id. The static constructor
    /// registers one, so it is always present unless the list is changed elsewhere.
    /// </summary>
    public static IObjectDetectionModel GetDefaultModel() =>
        _models.First(m => m.Id == "yolov4-tiny"); // Fast default

    public static async Task<List<DetectableObject>> GetDetectableObjectsAsync(string? modelId = null)
    {
        // Both a null or empty id and an id missing from the registry resolve to the default
        // model, so this never yields null.
        var model = string.IsNullOrEmpty(modelId) ? GetDefaultModel() : GetModel(modelId) ?? GetDefaultModel();
        return await model.GetDetectableObjectsAsync();
    }

    public static List<string> GetDefaultWhitelistedClasses(string? modelId = null)
    {
        var model = string.IsNullOrEmpty(modelId) ? GetDefaultModel() : GetModel(modelId) ?? GetDefaultModel();
        return model.GetDefaultWhitelistedClasses();
    }
}
