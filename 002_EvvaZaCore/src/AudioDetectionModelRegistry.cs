/*
 * Keeps a process-wide list of audio detection models keyed by Id, seeded with a YamnetModel by
 * the static constructor, and wraps every read and write in LockHelper over one shared lock
 * object. Callers either look a model up by Id or fall back to the default, and the two forwarding
 * methods resolve a model that way before calling it. After ClearRegistry empties the list,
 * GetDefaultModel and the forwarding methods throw until a model is registered again.
 */
using EvvaZa.Core;

namespace EvvaZa.Core;

public static class AudioDetectionModelRegistry
{
    private static readonly List<IAudioDetectionModel> _models = new();
    private static readonly object _lock = new();

    static AudioDetectionModelRegistry()
    {
        Register(new YamnetModel());
    }

    public static void Register(IAudioDetectionModel model)
    {
        using (LockHelper.Enter(_lock, true))
        {
            // Duplicate Ids are dropped silently, so the first model registered under an Id stays,
            // and nothing is logged for the rejected one.
            if (_models.Any(m => m.Id == model.Id))
            {
                return;
            }

            _models.Add(model);
            Logging.Info($"Registered audio detection model: {model.Name}");
        }
    }

    public static IReadOnlyList<IAudioDetectionModel> GetAllModels()
    {
        using (LockHelper.Enter(_lock, true))
        {
            // AsReadOnly wraps the live list instead of copying it, so later registrations or
            // clears show through the returned view.
            return _models.AsReadOnly();
        }
    }

    public static IReadOnlyList<IAudioDetectionModel> AllModels => GetAllModels();

    public static IAudioDetectionModel? GetModel(string id)
    {
        using (LockHelper.Enter(_lock, true))
        {
            return _models.FirstOrDefault(m => m.Id == id);
        }
    }

    public static IAudioDetectionModel GetDefaultModel()
    {
        using (LockHelper.Enter(_lock, true))
        {
            // If no model has the yamnet-v1 Id, the first registered model is used, and First
            // throws InvalidOperationException when the list is empty.
            return _models.FirstOrDefault(m => m.Id == "yamnet-v1") 
                   ?? _models.First();
        }
    }

    public static async Task<List<DetectableSound>> GetDetectableSoundsAsync(string? modelId = null)
    {
        // A null or empty id, or an id with no registered model, resolves to the default model
        // instead of failing.
        var model = string.IsNullOrEmpty(modelId) 
            ? GetDefaultModel() 
            : GetModel(modelId) ?? GetDefaultModel();

        return await model.GetDetectableSoundsAsync();
    }

    public static List<string> GetSecurityRelevantClasses(string? modelId = null)
    {
        var model = string.IsNullOrEmpty(modelId) 
            ? GetDefaultModel() 
            : GetModel(modelId) ?? GetDefaultModel();

        return model.GetSecurityRelevantClasses();
    }

    public static bool IsModelAvailable(string modelId)
    {
        using (LockHelper.Enter(_lock, true))
        {
            return _models.Any(m => m.Id == modelId);
        }
    }

    public static int ModelCount
    {
        get
        {
            using (LockHelper.Enter(_lock, true))
            {
                return _models.Count;
            }
        }
    }

    public static void ClearRegistry()
    {
        using (LockHelper.Enter(_lock, true))
        {
            _models.Clear();
        }
    }

    public static void ResetToDefaults()
    {
        using (LockHelper.Enter(_lock, true))
        {
            _models.Clear();
            Register(new YamnetModel());
        }
    }
}
